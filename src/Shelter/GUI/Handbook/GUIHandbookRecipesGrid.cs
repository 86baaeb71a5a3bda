/*
 * Builds the handbook's recipe grid from known then locked recipes, reusing element objects from a
 * pool, and lays them out as one logical grid split across a left and a right GridLayoutGroup.
 * Every element lives in activeElements in display order. Each sort or search runs in a fixed
 * order: reorder or hide entries, reassign visible elements to the left or right panel by
 * position, then rebuild explicit controller navigation. Only the right ScrollRect scrolls. Every
 * frame the left content copies its position, and joystick or simulated-mouse scrolling is handled
 * here as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;
using LanleTix;

namespace Shelter.GUI.Handbook
{
    public class GUIHandbookRecipesGrid : MonoBehaviour
    {
        /// <summary>
        /// Raised with the element's recipe when its details button or the joystick accept hotkey
        /// is used; the handler is attached only when an element is first instantiated.
        /// </summary>
        public event Action<Recipe> RecipeDetailsRequested;

        /// <summary>
        /// Starts at the enum's default value until ApplySortType is called, and SpawnRecipes sorts
        /// with whatever value is current.
        /// </summary>
        public GenericGridContentSortType CurrentSortType { get; private set; }

        /// <summary>
        /// Speed passed to FakeCanvasPointer for non-joystick scrolling of the right scrollbar.
        /// </summary>
        [SerializeField] private float scrollSpeed = 10f;
        [SerializeField] private GUIHandbookRecipesGridElement recipeGridElementTemplate;
        [SerializeField] private GridLayoutGroup leftSideGrid;
        [SerializeField] private GridLayoutGroup rightSideGrid;
        [SerializeField] private RectTransform leftSideContentRectTransform;
        [SerializeField] private ScrollRect rightSideScrollRect;
        [SerializeField] private GameObject pooledElementsParent;
        [SerializeField] private RectTransform leftSideGridSpawnParent;
        [SerializeField] private RectTransform rightSideGridSpawnParent;
        [SerializeField] private GUIJoystickScrollViewUpdater gridJoystickScrollUpdater;
        /// <summary>
        /// Selectables above the grid; the whole first row navigates up to the first entry, and
        /// every entry here navigates down to the first grid element.
        /// </summary>
        [SerializeField] private List<Selectable> upSelectables;

        /// <summary>
        /// Elements in use, in display order; entries hidden by the search stay in this list with
        /// their GameObject inactive, so it is not the same as the visible set.
        /// </summary>
        private List<GUIHandbookRecipesGridElement> activeElements = new List<GUIHandbookRecipesGridElement>();
        /// <summary>
        /// Spare elements parked under pooledElementsParent; the last one is reused first.
        /// </summary>
        private List<GUIHandbookRecipesGridElement> pooledElements = new List<GUIHandbookRecipesGridElement>();
        /// <summary>
        /// Empty means no filtering; kept so that a respawn reapplies the last search.
        /// </summary>
        private string currentSearchValue = string.Empty;
        private Selectable lastHoveredScrollRect;
        /// <summary>
        /// Right ScrollRect sensitivity captured in Start so SetScrollEnabled(true) can restore it
        /// after setting it to zero.
        /// </summary>
        private float cachedScrollSensitivity;
        private bool scrollEnabled = true;

        /// <summary>
        /// Known recipes come first, then locked ones, so before any sort the unlocked entries lead
        /// the grid.
        /// </summary>
        public void SpawnRecipes()
        {
            List<Recipe> recipes = new List<Recipe>();
            recipes.AddRange(RecipesManager.Me.knownRecipes);
            recipes.AddRange(RecipesManager.Me.lockedRecipes);

            SpawnRecipes(recipes);
            // Called after the spawn so the right spawn parent matches the size the left one holds
            // at that moment.
            CopyLeftGridSetupToRight();
        }

        /// <summary>
        /// Returns the first element in sort order, which may be one hidden by the current search;
        /// null when nothing has been spawned.
        /// </summary>
        public GameObject FirstGridElementGameObject()
        {
            if (activeElements.Count > 0)
            {
                return activeElements[0].gameObject;
            }

            return null;
        }

        /// <summary>
        /// Matches by Recipe reference and may return an element hidden by the search; null if the
        /// recipe was never spawned.
        /// </summary>
        public GUIHandbookRecipesGridElement FindGridElement(Recipe recipe)
        {
            return activeElements.Find(x => x.Recipe == recipe);
        }

        /// <summary>
        /// Sorting must come before reparenting, because ReparentGridElementsToProperSides picks
        /// each element's panel from its list position, and navigation is rebuilt last from the new
        /// order.
        /// </summary>
        public void ApplySortType(GenericGridContentSortType sortType)
        {
            CurrentSortType = sortType;
            SortContent();
            ReparentGridElementsToProperSides();
            SetupNavigation();
        }

        /// <summary>
        /// Filtering changes which elements count as visible, so the panel assignment and
        /// navigation must be rebuilt after it.
        /// </summary>
        public void ApplySearch(string searchValue)
        {
            currentSearchValue = searchValue;
            FilterContent();
            ReparentGridElementsToProperSides();
            SetupNavigation();
        }

        /// <summary>
        /// Disabling sets sensitivity to zero, turns off vertical movement and locks the scrollbar;
        /// enabling restores the sensitivity cached in Start. Update also checks the flag before
        /// simulated-mouse scrolling.
        /// </summary>
        public void SetScrollEnabled(bool scrollEnabled)
        {
            this.scrollEnabled = scrollEnabled;
            if (rightSideScrollRect != null)
            {
                if (this.scrollEnabled)
                {
                    rightSideScrollRect.scrollSensitivity = cachedScrollSensitivity;
                }
                else
                {
                    rightSideScrollRect.scrollSensitivity = 0;
                }

                rightSideScrollRect.vertical = this.scrollEnabled;

                if (rightSideScrollRect.verticalScrollbar != null)
                {
                    rightSideScrollRect.verticalScrollbar.interactable = scrollEnabled;
                }
            }
        }

        public void DeselectAll()
        {
            activeElements.ForEach(x => x.SetSelected(false));
        }

        /// <summary>
        /// Caches the ScrollRect's designed sensitivity before SetScrollEnabled can overwrite it
        /// with zero.
        /// </summary>
        protected virtual void Start()
        {
            if (rightSideScrollRect != null)
            {
                cachedScrollSensitivity = rightSideScrollRect.scrollSensitivity;
            }
        }

        /// <summary>
        /// Joystick mode hands all in-use element objects to the joystick scroll updater; otherwise
        /// mouse-style scrolling runs only while scrolling is enabled. Sync runs in either mode, so
        /// the left panel follows any scroll movement.
        /// </summary>
        protected virtual void Update()
        {
            if (Game.Input.JoystickControl)
            {
                gridJoystickScrollUpdater.Update(activeElements.Select(x => x.gameObject), false);
            }
            else if (scrollEnabled)
            {
                FakeCanvasPointer.ControlVerticalScroll(rightSideScrollRect.verticalScrollbar, scrollSpeed, true);
            }

            SynchronizeScrollRects();
        }

        /// <summary>
        /// Pools every current element, then fills the grid again from the pool or with new
        /// instances, and applies the current sort, search, layout and navigation.
        /// </summary>
        private void SpawnRecipes(List<Recipe> recipes)
        {
            // All in-use elements go back to the pool and under the pool parent first, so reused
            // ones are handed out again from the end of the pool.
            pooledElements.AddRange(activeElements);
            pooledElements.ForEach(x => x.transform.SetParent(pooledElementsParent.transform));
            activeElements.Clear();

            int gridColumnsLeft = leftSideGrid.constraintCount;
            int gridColumnsRight = rightSideGrid.constraintCount;
            int gridColumnCount = gridColumnsLeft + gridColumnsRight;
            for (int i = 0; i < recipes.Count; i++)
            {
                Recipe recipe = recipes[i];

                // Positions fill full rows across both panels. With 3 left and 3 right columns,
                // indexes 0–2 go left, 3–5 go right, and 6–8 go left again.
                bool isLeftSide = i % gridColumnCount < gridColumnsLeft;
                // Unlock state is read from the manager's known list, not from which list the
                // recipe came from.
                bool recipeIsUnlocked = RecipesManager.Me.knownRecipes.Contains(recipe);
                if (isLeftSide)
                {
                    SpawnRecipeGridElement(leftSideGridSpawnParent, recipe, recipeIsUnlocked);
                }
                else
                {
                    SpawnRecipeGridElement(rightSideGridSpawnParent, recipe, recipeIsUnlocked);
                }
            }

            // The spawn-time side choice is only provisional; sort and filter change the order,
            // and reparenting assigns the final sides.
            SortContent();
            FilterContent();
            ReparentGridElementsToProperSides();
            SetupNavigation();

            // Runs last, so only pool entries left over after reuse are deactivated.
            pooledElements.ForEach(x => x.gameObject.SetActiveWithNullCheck(false));
        }

        /// <summary>
        /// Takes the last pooled element and removes it from the pool, or instantiates a new one;
        /// either way it is configured and appended to activeElements.
        /// </summary>
        private void SpawnRecipeGridElement(RectTransform contentParent, Recipe recipe, bool isUnlocked)
        {
            GUIHandbookRecipesGridElement element = null;

            if (pooledElements.Count > 0)
            {
                // Taking from the end lets RemoveAt avoid shifting the list.
                element = pooledElements[pooledElements.Count - 1];

                // Only reparent the element if it's not the same parent (which causes it to be pooled at the end of the children list).
                if (element.transform.parent != contentParent)
                {
                    element.transform.SetParent(contentParent);
                }
                else
                {
                    element.transform.SetAsLastSibling();
                }

                element.gameObject.SetActiveWithNullCheck(true);
                pooledElements.RemoveAt(pooledElements.Count - 1);
            }
            else
            {
                // Only new instances get the DetailsClicked handler; reused ones already have it,
                // so reuse never subscribes twice.
                element = Instantiate(recipeGridElementTemplate, contentParent);
                element.DetailsClicked += HandleOnRecipeDetailsClicked;
            }

            element.Setup(recipe, isUnlocked);
            activeElements.Add(element);
        }

        /// <summary>
        /// Visible elements are counted separately from list indexes so hidden ones leave no gaps.
        /// If entries 0 and 1 are hidden with 3+3 columns, entry 2 becomes visible slot 0 and goes
        /// left.
        /// </summary>
        private void ReparentGridElementsToProperSides()
        {
            int gridColumnsLeft = leftSideGrid.constraintCount;
            int gridColumnsRight = rightSideGrid.constraintCount;
            int gridColumnCount = gridColumnsLeft + gridColumnsRight;
            int countedActiveElements = 0;
            for (int i = 0; i < activeElements.Count; i++)
            {
                if (activeElements[i].gameObject.activeSelf)
                {
                    // Same row split as at spawn, but applied to the running count of visible
                    // elements.
                    if (countedActiveElements % gridColumnCount < gridColumnsLeft)
                    {
                        activeElements[i].transform.SetParent(leftSideGridSpawnParent);
                    }
                    else
                    {
                        activeElements[i].transform.SetParent(rightSideGridSpawnParent);
                    }

                    // Appending in list order makes the hierarchy order match the sort order
                    // within each panel.
                    activeElements[i].transform.SetAsLastSibling();

                    // Precaution - in case the pooled element was somehow rotated.
                    activeElements[i].transform.localRotation = Quaternion.identity;

                    countedActiveElements++;
                }
            }
        }

        private void CopyLeftGridSetupToRight()
        {
            // Only the size is copied, and only once after spawning.
            rightSideGridSpawnParent.sizeDelta = leftSideGridSpawnParent.sizeDelta;
        }

        private void SynchronizeScrollRects()
        {
            // This is a hack to render the background of the grid content on the right side (background panel for the left content).
            rightSideScrollRect.content.sizeDelta = leftSideContentRectTransform.sizeDelta;
            // The left content copies the right content's position, so a single ScrollRect drives
            // both panels.
            leftSideContentRectTransform.anchoredPosition = rightSideScrollRect.content.anchoredPosition;
        }

        /// <summary>
        /// Sorts by the current sort type, then mirrors the new order into the hierarchy; an
        /// unlisted sort type leaves the order unchanged.
        /// </summary>
        private void SortContent()
        {
            switch (CurrentSortType)
            {
                // The date sort values map to radiation order: DateNewest is highest first and
                // DateOldest is lowest first.
                case GenericGridContentSortType.DateNewest:
                    activeElements.Sort(GUIHandbookRecipesGridSort.RadiationHighestToLowestSort);
                    break;

                case GenericGridContentSortType.DateOldest:
                    activeElements.Sort(GUIHandbookRecipesGridSort.RadiationLowestToHighestSort);
                    break;

                case GenericGridContentSortType.NameAscending:
                    activeElements.Sort(GUIHandbookRecipesGridSort.NameAscendingSort);
                    break;

                case GenericGridContentSortType.NameDescending:
                    activeElements.Sort(GUIHandbookRecipesGridSort.NameDescendingSort);
                    break;
            }

            // Needed because the grids lay out children by sibling index, not by list order.
            UpdateElementsSiblingIndexesByOrderInCollection();
        }

        /// <summary>
        /// Splits the search on spaces into lowercase keys. For "Meat  Soup" the empty entry
        /// between the spaces is dropped, leaving ["meat","soup"], and an element stays visible
        /// only if it matches every key.
        /// </summary>
        private void FilterContent()
        {
            List<string> searchKeys = new List<string>(currentSearchValue.Split(' '));
            for (int i = 0; i < searchKeys.Count; i++)
            {
                if (string.IsNullOrWhiteSpace(searchKeys[i]))
                {
                    searchKeys.RemoveAt(i);
                    // Steps back after RemoveAt so the entry that moved into this index is checked
                    // too.
                    i--;
                }
                else
                {
                    searchKeys[i] = searchKeys[i].ToLowerInvariant();
                }
            }

            foreach (GUIHandbookRecipesGridElement element in activeElements)
            {
                // With no keys, every element, including locked ones, is shown again.
                if (searchKeys.Count == 0)
                {
                    element.gameObject.SetActiveWithNullCheck(true);
                }
                else
                {
                    // Locked elements dont contain translated names and matching materials, therefore it causes NRE's all over the place.
                    // Currently we simply hide them while at least one search key is provided.
                    bool wasMatched = element.IsUnlocked && DoesElementMatchSearch(element, searchKeys);
                    element.gameObject.SetActiveWithNullCheck(wasMatched);
                }
            }
        }

        /// <summary>
        /// Keys combine with AND, and each key may hit any of three fields. For ["soup","raider"]
        /// the name can contain "soup" while the faction contains "raider". The cached fields are
        /// lowercase, matching the lowercase keys.
        /// </summary>
        private bool DoesElementMatchSearch(GUIHandbookRecipesGridElement gridElement, List<string> searchKeys)
        {
            foreach (string searchKey in searchKeys)
            {
                bool recipeNameContainsKey = gridElement.TranslatedNameContainsString(searchKey);
                bool neededProductsContainsTheKey = gridElement.AnyTranslatedNeededProductContainsString(searchKey);
                // FactionTranslatedName is set to an empty string when no faction resolves, so
                // this check simply fails rather than reading null.
                bool factionContainsTheKey = gridElement.FactionTranslatedName.Contains(searchKey);

                if (!recipeNameContainsKey && !neededProductsContainsTheKey && !factionContainsTheKey)
                {
                    return false;
                }
            }

            return true;
        }

        // Grid always shows elements by their hierarchy order, so the collection order needs to be reflected there.
        private void UpdateElementsSiblingIndexesByOrderInCollection()
        {
            for (int i = 0; i < activeElements.Count; i++)
            {
                activeElements[i].transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Turns an element's click into the grid-level event carrying only the recipe.
        /// </summary>
        private void HandleOnRecipeDetailsClicked(GUIHandbookRecipesGridElement gridElement)
        {
            RecipeDetailsRequested?.Invoke(gridElement.Recipe);
        }

        /// <summary>
        /// Navigation treats both panels as one row of the combined column count, matching the
        /// split in ReparentGridElementsToProperSides.
        /// </summary>
        private void SetupNavigation()
        {
            GUIHandbookRecipesGridNavigationHelper.SetupGridElementsNavigation(activeElements,
                leftSideGrid.constraintCount + rightSideGrid.constraintCount, upSelectables);

            // Link first element with up selectables.
            if (activeElements.Count > 0)
            {
                GUIHandbookRecipesGridNavigationHelper.SetupUpSelectablesNavigation(upSelectables,
                    activeElements[0].Selectable);
            }
        }

        /// <summary>
        /// Looks up by recipe ID rather than reference; the element may be hidden by search.
        /// Returns false with pos null when nothing matches.
        /// </summary>
        public bool GetRecipePosition(int recipeID, out Transform pos)
        {
            pos = null;
            GUIHandbookRecipesGridElement gridElement = activeElements.Find(elementData => elementData.Recipe.ID == recipeID);
            if (gridElement != null)
                pos = gridElement.transform;
            return gridElement != null;
        }
    }
}
