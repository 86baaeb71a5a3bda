/*
 * One hashtag of a tags panel, with its share in percent.
 */
using UnityEngine;

namespace Baking.GUI.Hovers
{
    public class CakeHoverTagElement : MonoBehaviour
    {
        [SerializeField] private TMPro.TMP_Text hashtagText;
        [SerializeField] private TMPro.TMP_Text percentText;

        public void SetData(string hashtag, float percent)
        {
            hashtagText.text = hashtag;
            percentText.text = percent.ToString("0") + "%";
        }
    }
}
