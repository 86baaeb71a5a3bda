/*
 * The list of UI rows the baking hovers' tag panels name without the GUI namespace: the GUI's
 * content panel.
 */
using UnityEngine;

public abstract class UIContentPanel<TParent, TElement, TData> : CS.GUI.UIContentPanel<TParent, TElement, TData>
    where TElement : Component
{
}
