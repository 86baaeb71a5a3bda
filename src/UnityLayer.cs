/*
 * The project's fixed render layers.
 */
public enum UnityLayer
{
    Hologram = 30,
}
