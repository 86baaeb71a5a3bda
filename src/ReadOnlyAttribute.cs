/*
 * Marks a field the inspector shows but does not let be edited.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
}
