/*
 * An empty component with no fields or methods; adding it to a GameObject only marks that object.
 */
using UnityEngine;

public class IgnoreOutline : MonoBehaviour
{
}
