/*
 * The pizza kitchen's tutorial messages panel, looked up by the pizza GUI.
 */
using UnityEngine;

namespace Pizza
{
    public class UIPizzaTutorialMessageController : MonoBehaviour
    {
    }
}
