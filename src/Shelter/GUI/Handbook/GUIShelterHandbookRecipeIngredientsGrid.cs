/*
 * Shows a recipe's ingredient products as a row of slots that is never shorter than
 * minimumElementsToSpawn. SetData hides every existing slot, then reveals max(product count,
 * minimum) of them, instantiating more from the template only when too few exist. Slots are never
 * destroyed, so the list only grows. Slots past the product count are set empty: for example, a
 * minimum of 4 with 2 products shows 2 filled slots and 2 empty ones.
 */
using System.Collections.Generic;
using Baking.GUI.PhoneUI.Bakedex;
using UnityEngine;

namespace Shelter.GUI.Handbook
{
    public class GUIShelterHandbookRecipeIngredientsGrid : MonoBehaviour
    {
        [SerializeField] private int minimumElementsToSpawn;
        [SerializeField] private RecipeIngredientElement templateToSpawn = null;
        [SerializeField] private Transform spawnRoot = null;

        private List<RecipeIngredientElement> spawnedElements = new List<RecipeIngredientElement>();

        public void SetData(List<ProductGroup> products)
        {
            int maxElements = Mathf.Max(products.Count, minimumElementsToSpawn);
            spawnedElements.ForEach(x => x.SetVisible(false));

            for (int i = 0; i < maxElements; i++)
            {
                if (i >= spawnedElements.Count)
                {
                    spawnedElements.Add(Instantiate(templateToSpawn, spawnRoot));
                }

                spawnedElements[i].SetVisible(true);
                if (i < products.Count)
                {
                    spawnedElements[i].SetData(products[i].icon, "product_" + products[i].id);
                }
                else
                {
                    spawnedElements[i].SetEmpty();
                }
            }
        }
    }
}
