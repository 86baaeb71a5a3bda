/*
 * The hover of a tool or a plain movable: its name key and icon. An empty can is shown here too,
 * by its product's name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{
    public class GUIHoverToolBase : GUIObjectHover
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI nameText;
        [SerializeField] private Image icon;

        public void Show(MovableTool tool)
        {
            gameObject.SetActive(true);
            nameText.text = (tool is DummyMovable ? "dummy_" : "tool_") + tool.id;
            icon.sprite = tool.icon;
        }

        public void Show(Product product)
        {
            gameObject.SetActive(true);
            nameText.text = "product_" + product.ID;
            icon.sprite = product.group.icon;
        }
    }
}
