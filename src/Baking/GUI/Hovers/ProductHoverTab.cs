/*
 * One tab of a product hover's info (tags, binary tags): shown and hidden as the hover switches
 * tabs.
 */
using UnityEngine;

namespace Baking.GUI.Hovers
{
    public class ProductHoverTab : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
