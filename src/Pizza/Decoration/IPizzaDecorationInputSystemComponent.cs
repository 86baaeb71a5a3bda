/*
 * A decoration tool: it is set up from a provider, switched on and off, and stepped each frame
 * while it can update.
 */
using System;
using UnityEngine;

namespace Pizza.Decoration
{
    public interface IPizzaDecorationInputSystemComponent
    {
        bool CanUpdate { get; }

        event Action<bool> Triggered;

        void InitFromProvider(IPizzaDecorationInputProvider provider);
        bool IsValidForSystemType(PizzaDecorationInputSystemType systemType);
        void Trigger(bool state, Vector3 position);
        float StepUpdate(IPizzaDecorationInputProvider provider);
        void Kill();
    }
}
