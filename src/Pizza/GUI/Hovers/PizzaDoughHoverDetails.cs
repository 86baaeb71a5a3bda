/*
 * The dough line of the pizza hover: shown only for a pizza, with the size its dough was made in.
 */
using UnityEngine;

namespace Pizza.GUI.Hovers
{
    public class PizzaDoughHoverDetails : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI sizeText;

        public void Show(bool isPizza, PizzaSize size)
        {
            gameObject.SetActive(isPizza);
            sizeText.text = "DLC_Pizza_size_" + size;
        }
    }
}
