/*
 * The sauce tool: taking a sauce pot fills the ladle with the sauce, as much as the pizza in view
 * needs (or what is left in the pot), tinted with its colour; a left click with the camera on a
 * pizza pours the ladle onto it.
 */
using System;
using UnityEngine;

namespace Pizza.Decoration
{
    public class PizzaDecorationSauceComponent : MonoBehaviour, IPizzaDecorationInputSystemComponent
    {
        [SerializeField] private PizzaDecorationLadleComponent ladle;

        private SauceBemar sauceBemar;

        public static event Action OnAddSauceToPizza;

        public bool CanUpdate => sauceBemar != null && IsTriggered;
        public bool IsTriggered { get; private set; }

        public event Action<bool> Triggered;

        public void InitFromProvider(IPizzaDecorationInputProvider provider)
        {
            sauceBemar = provider as SauceBemar;
            if (sauceBemar != null)
            {
                ladle.UpdateMaterial(sauceBemar.Sauce);
            }
        }

        public bool IsValidForSystemType(PizzaDecorationInputSystemType systemType)
        {
            return systemType == PizzaDecorationInputSystemType.Sauce;
        }

        public void Trigger(bool state, Vector3 position)
        {
            IsTriggered = state;
            if (!state)
            {
                ladle.ClearLadle();
                ladle.MoveTo(ladle.PizzaSauceLadleDefaultTransform);
            }

            Triggered?.Invoke(state);
        }

        public float StepUpdate(IPizzaDecorationInputProvider provider)
        {
            Camera camera = Camera.main;
            if (!RaycastHelpers.TryHitFromPosition(camera.transform.position, camera.transform.forward, float.MaxValue,
                    LayerMask.GetMask("Ingredient"), null, out PizzaBase pizza, out Vector3 hitPosition))
            {
                return 0f;
            }

            if (ladle.GramsWeight <= 0f)
            {
                FillLadle(pizza.Size);
            }

            if (ladle.GramsWeight > 0f && Game.Input.LeftClick.GetButtonDown(true, "pizza_decorate_sauce"))
            {
                pizza.PizzaIngredientsComponent.AddSauce(new PizzaSauceStats
                {
                    RecipeID = sauceBemar.Sauce.RecipeID,
                    Grams = ladle.GramsWeight,
                    FluidColorData = sauceBemar.Sauce.FluidColorData,
                });
                sauceBemar.Take(ladle.GramsWeight);
                ladle.ClearLadle();
                OnAddSauceToPizza?.Invoke();
                Triggered?.Invoke(false);
            }

            return 0f;
        }

        /// <summary>A full ladle for the pizza's size, or what is left in the pot.</summary>
        private void FillLadle(PizzaSize size)
        {
            float needed = ladle.LadleStatesDatas.GetGramsWeightByPizzaSize(size);
            if (needed > 0f && sauceBemar.Amount >= needed)
            {
                ladle.UpdateFillVolume(needed, size);
            }
            else
            {
                ladle.UpdateFillVolume(sauceBemar.Amount);
            }
        }

        public void Kill()
        {
            sauceBemar = null;
        }
    }
}
