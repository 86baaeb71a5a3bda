/*
 * The decoration view's tools: it picks the tool that fits the chosen provider, switches the old
 * one off and the new one on, and steps the current tool each frame (from the frame after the
 * click that chose it, so that click does not also use the tool).
 */
using System;
using System.Linq;
using UnityEngine;

namespace Pizza.Decoration
{
    public class PizzaDecorationViewController : MonoBehaviour
    {
        private IPizzaDecorationInputProvider currentProvider;
        private int setFrame = -1;

        public IPizzaDecorationInputSystemComponent CurrentInputSystem { get; private set; }

        public event Action<IPizzaDecorationInputSystemComponent> CurrentInputSystemSet;
        public event Action<IPizzaDecorationInputSystemComponent> CurrentInputSystemCleared;

        public T GetInputSystem<T>() where T : class, IPizzaDecorationInputSystemComponent
        {
            return GetComponentsInChildren<IPizzaDecorationInputSystemComponent>(true).OfType<T>().FirstOrDefault();
        }

        /// <summary>Taking the provider already in the hand changes nothing.</summary>
        public void SetInputProvider(IPizzaDecorationInputProvider provider, Vector3 position)
        {
            if (provider == currentProvider)
            {
                return;
            }

            ClearInputSystem();
            currentProvider = provider;
            setFrame = Time.frameCount;
            if (provider == null)
            {
                return;
            }

            CurrentInputSystem = GetComponentsInChildren<IPizzaDecorationInputSystemComponent>(true)
                .FirstOrDefault(system => system.IsValidForSystemType(provider.DecorationInputSystemType));
            if (CurrentInputSystem != null)
            {
                CurrentInputSystem.InitFromProvider(provider);
                CurrentInputSystemSet?.Invoke(CurrentInputSystem);
                CurrentInputSystem.Trigger(true, position);
            }
        }

        public void ClearInputSystem()
        {
            if (CurrentInputSystem != null)
            {
                var inputSystem = CurrentInputSystem;
                CurrentInputSystem = null;
                inputSystem.Trigger(false, Vector3.zero);
                inputSystem.Kill();
                CurrentInputSystemCleared?.Invoke(inputSystem);
            }

            currentProvider = null;
        }

        private void Update()
        {
            if (CurrentInputSystem != null && CurrentInputSystem.CanUpdate && Time.frameCount != setFrame)
            {
                CurrentInputSystem.StepUpdate(currentProvider);
            }
        }
    }
}
