/*
 * The hover of a decorating tool or the measuring cup: its name.
 */
using CS.GUI;

namespace Baking.GUI.Hovers
{
    public class CakeCoveringToolHover : GUIHoverNamePanel
    {
        [UnityEngine.SerializeField] private TMPro.TMP_Text quantityText;

        public void Show(MovableTool tool)
        {
            ShowName("tool_" + tool.id);
        }

        /// <summary>The filling tool adds the quantity it holds.</summary>
        public void Show(FillingDecorationTool tool, float quantity)
        {
            ShowName("tool_" + tool.id);
            quantityText.text = quantity.ToString("0");
        }
    }
}
