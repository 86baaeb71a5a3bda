/*
 * The pizza kitchen's skip-day panel, looked up by the pizza GUI.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIPizzaSkipDay : MonoBehaviour
    {
    }
}
