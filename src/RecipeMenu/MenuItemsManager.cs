/*
 * The picking of the day's menu.
 */
namespace RecipeMenu
{
    public class MenuItemsManager
    {
        private readonly MenuService service;
        private readonly int recipeThreshold;
        private bool pickingFinished;

        public MenuItemsManager(MenuService service, int recipeThreshold)
        {
            this.service = service;
            this.recipeThreshold = recipeThreshold;
        }

        /// <summary>Whether the player knows enough recipes for a menu.</summary>
        public bool IsRecipeThresholdReached => TemporalSingleton<RecipesManager>.Me.knownRecipes.Count >= recipeThreshold;

        public bool IsPickingMenuFinished
        {
            get => pickingFinished;
            set
            {
                pickingFinished = value;
                if (value)
                {
                    service.OnPickingFinished();
                }
            }
        }
    }
}
