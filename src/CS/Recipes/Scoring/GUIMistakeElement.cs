using UnityEngine;
using UnityEngine.UI;

namespace CS.Recipes.Scoring
{
    /// <summary>
    /// One icon slot of the mistakes grid: the product's icon and the frame that marks the slot the
    /// pad's cursor is on.
    /// </summary>
    public class GUIMistakeElement : MonoBehaviour
    {
        public Image MistakeImg;
        public Image Frame;
    }
}
