/*
 * A control hint drawn with TextMesh Pro labels.
 */
namespace CS.GUI
{
    public class GUIInputTutorialTMP : GUIInputTutorial
    {
    }
}
