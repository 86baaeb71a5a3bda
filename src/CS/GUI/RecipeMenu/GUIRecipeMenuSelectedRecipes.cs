/*
 * The recipe menu builder's list of the dishes on the day's menu. It starts from the last menu
 * picked, adds or removes a dish as the available recipes ask, and tells whether the menu holds
 * enough dishes to start the day. Rows are reused rather than destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RecipeMenu;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.RecipeMenu
{
    public class GUIRecipeMenuSelectedRecipes : MonoBehaviour
    {
        [SerializeField] private GUIRecipeMenuSelectedRecipe rowTemplate;
        [SerializeField] private Transform content;
        [SerializeField] private Text workloadText;

        private readonly List<GUIRecipeMenuSelectedRecipe> rows = new List<GUIRecipeMenuSelectedRecipe>();

        /// <summary>Raised with whether the menu now meets its requirements.</summary>
        public event Action<bool> MenuWorkloadChanged;

        public List<GUIRecipeMenuSelectedRecipe> CurrentlySelectedRecipes => rows.Where(r => r.IsActive).ToList();

        public bool SelectedMenuMeetsAllRequirements => CurrentlySelectedRecipes.Count >= Game.Configurations.MenuSelectionSettings.MinRecipesInMenu;

        /// <summary>Starts from the last menu picked, with the recipes still owned.</summary>
        public void PrepareWindow(MenuService menuService)
        {
            rows.ForEach(r => r.gameObject.SetActive(false));
            GUIRecipeMenuSelectedRecipe.DishesOfDayID = -1;
            List<int> available = menuService.MenuItemsManager.AvailableRecipes;
            foreach (int id in menuService.MenuItemsManager.LastNonContestMenu.Where(available.Contains))
            {
                AddRow(TemporalSingleton<RecipesManager>.Me.GetRecipeTemplate(id));
            }

            OnChanged();
        }

        /// <summary>Adds the recipe to the menu, or takes it off when it is on already.</summary>
        public void HandleRecipeChange(Recipe recipe)
        {
            GUIRecipeMenuSelectedRecipe row = Find(recipe);
            if (row != null)
            {
                row.gameObject.SetActive(false);
            }
            else
            {
                AddRow(recipe);
            }

            OnChanged();
        }

        public void RemoveRecipeFromList(Recipe recipe)
        {
            Find(recipe)?.gameObject.SetActive(false);
            OnChanged();
        }

        public List<int> GetMenu()
        {
            return CurrentlySelectedRecipes.Select(r => r.RecipeID).ToList();
        }

        private GUIRecipeMenuSelectedRecipe Find(Recipe recipe)
        {
            return CurrentlySelectedRecipes.FirstOrDefault(r => r.RecipeID == recipe.ID);
        }

        private void AddRow(Recipe recipe)
        {
            GUIRecipeMenuSelectedRecipe row = rows.FirstOrDefault(r => !r.IsActive);
            if (row == null)
            {
                row = Instantiate(rowTemplate, content);
                rows.Add(row);
            }

            row.transform.SetAsLastSibling();
            row.gameObject.SetActive(true);
            row.Set(recipe.ID, recipe.WorkloadIntensity);
        }

        private void OnChanged()
        {
            workloadText.text = CurrentlySelectedRecipes.Sum(r => TemporalSingleton<RecipesManager>.Me.GetRecipeTemplate(r.RecipeID).WorkloadIntensity).ToString();
            MenuWorkloadChanged?.Invoke(SelectedMenuMeetsAllRequirements);
        }
    }
}
