/*
 * A spot that gives out copies of one item, with a limited count.
 */
using CS.GUI;
using UnityEngine;

public class CustomSpawner : Clickable
{
    [SerializeField] private MovableTool itemTemplate;
    [SerializeField] private int itemCount;

    public int ItemCount => itemCount;

    public Clickable GetItemTemplate() => itemTemplate;

    public string GetLocalizationString() => (itemTemplate is DummyMovable ? "dummy_" : "tool_") + itemTemplate.id;

    public Sprite GetItemIconTemplate() => itemTemplate.icon;

    protected override void sendInfoToHoverWindow()
    {
        GUIKitchen.Me.hoverWindow.Show(this);
    }
}
