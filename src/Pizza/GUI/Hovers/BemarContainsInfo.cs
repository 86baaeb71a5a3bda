/*
 * Fills the part of a hover panel that describes a warming container. A null container switches to
 * the "no container" layout. Otherwise the panel shows whether the container holds anything, which
 * it does if it has sauce stats or is not empty. For sauce, the icon comes from the matching known
 * sauce recipe, or a custom icon is tinted with the sauce color when no recipe matches. For a
 * plain product, the name, icon and quantities come from its product group. Both cases show
 * current and maximum weight in grams.
 */
using Baking.GUI.PhoneUI.CMSApp;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.Hovers
{
    public class BemarContainsInfo: MonoBehaviour
    {
        #region hover UI references
        [SerializeField] private AutoLocalizedTextMeshProUGUI bemarNoContainsText;
        [SerializeField] private AutoLocalizedTextMeshProUGUI bemarContainsText;
        
        [SerializeField] private Image bemarNoContainsIcon;
        [SerializeField] private Image bemarContainsIcon;

        [SerializeField] private TMPro.TMP_Text bemarCurrentQuantityText;
        [SerializeField] private TMPro.TMP_Text bemarMaxQuantityText;

        [SerializeField] private GameObject bemarQuantityParent;
        [SerializeField] private GameObject bemarSeparatorToQuantity;

        [SerializeField] private GameObject noBemarBackground;
        [SerializeField] private GameObject bemarInsideBackground;

        [SerializeField] private GameObject noBemarInfo;
        [SerializeField] private GameObject bemarInsideInfo;

        [SerializeField] private GameObject bemarInsideFillingInfo;

        [SerializeField] private CustomColoredProduct customIcon;

        public void ShowBemar(BemarBase bemarBase)
        {
            // A null argument means no container: the two layouts are swapped, and the content
            // widgets below are left untouched.
            bool insideBemar = bemarBase != null;

            noBemarBackground.SetActive(!insideBemar);
            bemarInsideBackground.SetActive(insideBemar);

            noBemarInfo.SetActive(!insideBemar);
            bemarInsideInfo.SetActive(insideBemar);

            bemarInsideFillingInfo.SetActive(insideBemar);

            if (insideBemar)
            {
                // Sauce stats count as content even if IsEmpty is true, so the sauce display wins
                // over the empty state.
                bool bemarContains = bemarBase.BemarContains.PizzaSauceStats != null || !bemarBase.BemarContains.IsEmpty;

                bemarNoContainsText.gameObject.SetActive(!bemarContains);
                bemarNoContainsIcon.gameObject.SetActive(!bemarContains);

                bemarContainsText.gameObject.SetActive(bemarContains);
                bemarContainsIcon.gameObject.SetActive(bemarContains);
                // The custom icon is hidden without touching the standard icon, which clears state
                // left from an earlier call; the sauce path then picks an icon.
                customIcon.SetActive(false, false);

                bemarQuantityParent.SetActive(bemarContains);
                bemarSeparatorToQuantity.SetActive(bemarContains);

                if(bemarBase.BemarContains.PizzaSauceStats != null)
                {
                    var recipeBase = Game.Services.GetService<PizzaService>().RecipesManager.GetRecipe(PizzaRecipeType.SauceRecipe, bemarBase.BemarContains.PizzaSauceStats.RecipeID);

                    // When no known sauce recipe matches the ID, the standard icon is hidden and a
                    // custom icon tinted with the sauce color is shown instead.
                    if (recipeBase != null)
                    {
                        customIcon.SetActive(false, true);
                        bemarContainsIcon.sprite = recipeBase.RecipeIcon;
                    }
                    else
                    {
                        customIcon.SetActive(true, true);
                        customIcon.SetColor(bemarBase.BemarContains.PizzaSauceStats.GetColor());
                    }

                    bemarContainsText.text = bemarBase.BemarContains.PizzaSauceStats.LocalizationKey;

                    // Current and maximum grams are formatted with the same options so the two
                    // numbers line up.
                    bemarCurrentQuantityText.text = PresentationUtils.GetProductCountString(bemarBase.BemarContains.CurrentGramsWeight,
                        true, false, "", true);
                    bemarMaxQuantityText.text = PresentationUtils.GetProductCountString(bemarBase.BemarContains.CurrentContainsMaximumGramsWeight,
                                            true, false, "", true);
                }
                else if(!bemarBase.BemarContains.IsEmpty)
                {
                    // The name key is built from CurrentContainsIDToCreate, while the icon and
                    // quantities come from the group for CurrentContainsID.
                    bemarContainsText.text = $"product_{bemarBase.BemarContains.CurrentContainsIDToCreate}";
                    var match = ProductsManager.Me.GetProductGroup(bemarBase.BemarContains.CurrentContainsID);

                    // With no product group the name is still set, but the icon and quantity
                    // labels keep their previous values.
                    if(match != null)
                    {
                        bemarContainsIcon.sprite = match.icon;

                        bemarCurrentQuantityText.text = PresentationUtils.GetProductCountString(match,
                            bemarBase.BemarContains.CurrentGramsWeight, "", true);
                        bemarMaxQuantityText.text = PresentationUtils.GetProductCountString(match,
                            bemarBase.BemarContains.CurrentContainsMaximumGramsWeight, "", true);
                    }
                }
            }
        }
    }
    #endregion
}
