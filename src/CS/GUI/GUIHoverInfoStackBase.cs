/*
 * The standard hover of a stack of containers: the container's name key. Mode panels extend it.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIHoverInfoStackBase : GUIObjectHover
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI nameText;

        public virtual void Show(Stack stack)
        {
            gameObject.SetActive(true);
            nameText.text = "container_" + stack.idToCreate;
        }
    }
}
