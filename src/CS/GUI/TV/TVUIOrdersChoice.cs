/*
 * The TV's grid of orders: an icon for each order of the day and each pinned recipe, and the
 * perks panel that shares the bottom of the screen with the time-skip panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CS.GUI.TV
{
    public class TVUIOrdersChoice : MonoBehaviour
    {
        [SerializeField] private TVUI tv;
        [SerializeField] private GameObject orderIconPrefab;
        [SerializeField] private Transform content;
        [SerializeField] private GameObject perksPanel;
        [SerializeField] private List<GameObject> perkWindows = new List<GameObject>();

        private readonly Dictionary<Recipe, GameObject> icons = new Dictionary<Recipe, GameObject>();

        public TVUI TV => tv;
        public int Count => icons.Count;

        public void CreateOrder(Recipe recipe)
        {
            icons[recipe] = Instantiate(orderIconPrefab, content);
        }

        /// <summary>A pinned recipe goes before the orders.</summary>
        public void CreateRecipeTemplate(Recipe recipe)
        {
            CreateOrder(recipe);
            icons[recipe].transform.SetAsFirstSibling();
        }

        public void RemoveOrder(Recipe recipe)
        {
            if (icons.TryGetValue(recipe, out GameObject icon))
            {
                icons.Remove(recipe);
                Destroy(icon);
            }
        }

        public void ClearOrders()
        {
            foreach (GameObject icon in icons.Values)
            {
                Destroy(icon);
            }

            icons.Clear();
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
