/*
 * What lies on a pizza: the attached product pieces and the sauce. It checks whether a piece fits
 * inside the pizza's round, and tells when a piece is added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pizza
{
    public class PizzaIngredientsComponent : MonoBehaviour
    {
        [SerializeField] private float radius = 0.15f;
        [SerializeField] private float pizzaSizeClampDistance = 300f;

        public event Action<IPizzaDecorationProduct> OnDecorationProductAdded;

        public List<IPizzaDecorationProduct> AttachedProducts { get; } = new List<IPizzaDecorationProduct>();

        public PizzaSauceStats PizzaSauceStats { get; private set; }

        /// <summary>How far, in pixels on a 1080-high screen, a cursor may stray from the pizza's centre.</summary>
        public float PizzaSizeClampDistance => pizzaSizeClampDistance;

        /// <summary>True when a piece with these bounds, put at the position, lies wholly inside the round.</summary>
        public bool CheckPositionOfObject(Bounds bounds, Vector3 position)
        {
            Vector3 offset = position - transform.position;
            offset.y = 0f;
            return offset.magnitude + Mathf.Max(bounds.extents.x, bounds.extents.z) <= radius;
        }

        public void AttachProduct(IPizzaDecorationProduct product)
        {
            product.ProductGameObject.transform.SetParent(transform, true);
            AttachedProducts.Add(product);
            OnDecorationProductAdded?.Invoke(product);
        }

        /// <summary>Sauce of the same kind adds up; another sauce replaces it.</summary>
        public void AddSauce(PizzaSauceStats sauce)
        {
            if (PizzaSauceStats != null && PizzaSauceStats.RecipeID == sauce.RecipeID)
            {
                PizzaSauceStats.Grams += sauce.Grams;
                return;
            }

            PizzaSauceStats = new PizzaSauceStats { RecipeID = sauce.RecipeID, Grams = sauce.Grams, FluidColorData = sauce.FluidColorData };
        }
    }
}
