/*
 * Something the decoration panels show: its name key, icon (or a custom icon tinted with a
 * colour), and the amounts in its bain-marie, its capacity and in the hand.
 */
using UnityEngine;

namespace Pizza.GUI
{
    public interface IUIPizzaDecorateElement
    {
        bool DecorateEnabled { get; }
        string DecorateNameKey { get; }
        Sprite DecorateIcon { get; }
        bool DecorateUseCustomIcon { get; }
        Color DecorateIconColor { get; }
        string DecorateInBemarValue { get; }
        string DecorateBemarCapacity { get; }
        string DecorateInHandValue { get; }
    }
}
