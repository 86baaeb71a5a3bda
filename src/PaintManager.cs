/*
 * The paint (stains, splashes) on the kitchen's materials; resetting gives every painted material
 * its clean look back. Nothing in this code paints a material, so there is none to reset.
 */
public class PaintManager : Singleton<PaintManager>
{
    public void ResetAllMaterials()
    {
    }
}
