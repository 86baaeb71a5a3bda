/*
 * The rich-text icons that the game's labels put inline.
 */
namespace CS.GUI
{
    public class TMPCreator : Singleton<TMPCreator>
    {
        public string textIconArrow = "<sprite name=\"arrow\">";
    }
}
