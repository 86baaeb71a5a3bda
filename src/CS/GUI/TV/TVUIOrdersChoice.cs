/*
 * The TV's grid of orders: an icon (with its bar and background) for each order of the day and
 * each pinned recipe, and the
 * perks panel that shares the bottom of the screen with the time-skip panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CS.GUI.TV
{
    public class TVUIOrdersChoice : MonoBehaviour
    {
        [SerializeField] private TVUI tv;
        [SerializeField] private TVUIOrderIcon orderIconPrefab;
        [SerializeField] private Transform content;
        [SerializeField] private GameObject perksPanel;
        [SerializeField] private List<GameObject> perkWindows = new List<GameObject>();

        private readonly Dictionary<Recipe, TVUIOrderIcon> icons = new Dictionary<Recipe, TVUIOrderIcon>();

        public TVUI TV => tv;
        public int Count => icons.Count;

        public void CreateOrder(Recipe recipe)
        {
            TVUIOrderIcon icon = Instantiate(orderIconPrefab, content);
            icon.gameObject.SetActive(true);
            icon.SetData(recipe, this);
            icons[recipe] = icon;
        }

        /// <summary>A pinned recipe goes before the orders.</summary>
        public void CreateRecipeTemplate(Recipe recipe)
        {
            CreateOrder(recipe);
            icons[recipe].transform.SetAsFirstSibling();
        }

        public void RemoveOrder(Recipe recipe)
        {
            if (icons.TryGetValue(recipe, out TVUIOrderIcon icon))
            {
                icons.Remove(recipe);
                Destroy(icon.gameObject);
            }
        }

        public void ClearOrders()
        {
            foreach (TVUIOrderIcon icon in icons.Values)
            {
                Destroy(icon.gameObject);
            }

            icons.Clear();
        }

        /// <summary>A click on an order shows its recipe on the TV.</summary>
        public void ReactToClick(TVUIOrderIcon icon)
        {
            tv.ShowRecipeInfo(icon.recipe);
        }

        public void DeactivatePerkWindows()
        {
            perkWindows.ForEach(w => w.SetActive(false));
        }

        public void HidePerksPanel()
        {
            perksPanel.SetActive(false);
        }

        public void ShowPerksPanel()
        {
            perksPanel.SetActive(true);
        }
    }
}
