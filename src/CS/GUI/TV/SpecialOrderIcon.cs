/*
 * The mark on a special order's TV icon: the fame juror's order, or an order with changes asked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.TV
{
    public class SpecialOrderIcon : TemporalSingleton<SpecialOrderIcon>
    {
        [SerializeField] private Sprite jurorIcon;
        [SerializeField] private Sprite modifiedIcon;
        [SerializeField] private Color highlightColor = Color.yellow;

        public void SetSpecialIcon(Recipe recipe, Image image, bool highlighted)
        {
            image.sprite = recipe.IsJurorRecipe ? jurorIcon : recipe.recipeModifiers != null && recipe.recipeModifiers.Count > 0 ? modifiedIcon : null;
            image.enabled = image.sprite != null;
            image.color = highlighted ? highlightColor : Color.white;
        }
    }
}
