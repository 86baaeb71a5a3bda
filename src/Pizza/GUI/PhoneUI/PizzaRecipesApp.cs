/*
 * The phone's pizza recipes app; its views lie under it.
 */
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    public class PizzaRecipesApp : MonoBehaviour
    {
    }
}
