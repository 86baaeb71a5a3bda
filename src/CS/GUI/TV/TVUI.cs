/*
 * Drives an in-world TV screen that shows recipe orders. Each instance registers itself in a
 * static list on Awake and leaves it on OnDestroy, and the static methods broadcast order
 * creation, removal, clearing and the time-skip panel to every registered TV. Each frame Update
 * projects the mouse onto a plane through the screen and moves the cursor sprite there. It then
 * forwards the cursor's screen position to a FakeCanvasPointer so the canvas UI receives hover and
 * clicks. SetMode switches the screen between the order grid and the recipe detail panel, and the
 * cursor works only while the player is within activityDistance and the photo camera is off.
 */
using UnityEngine;
using UnityEngine.UI;
using CS;
using System.Collections.Generic;
using System;
using LanleTix;

namespace CS.GUI.TV
{
    public class TVUI : MonoBehaviour
    {
        /// <summary>
        /// Sprite set assigned in the inspector and read by each order icon through its menu's TV,
        /// which picks backgrounds, masks, bar colours and ribbons by state.
        /// </summary>
        [System.Serializable]
        public class SpritesBase
        {
            [Header("Backgrounds")]
            public Sprite standardBackground;
            public Sprite modifiedStandardBackground;
            public Sprite highlightedBackground;
            public Sprite modifiedHighlightedBackground;

            [Header("Masks")]
            public Sprite standardMask;
            public Sprite modifiedMask;

            [Header("Bars")]
            public Sprite green;
            public Sprite yellow;
            public Sprite orange;
            public Sprite subzero;
            public Sprite pulsating;

            /// <summary>
            /// Ribbon sprites for each time band; one set serves grid icons and another serves
            /// recipe entries.
            /// </summary>
            [System.Serializable]
            public class RibbonsBase
            {
                public Sprite green;
                public Sprite yellow;
                public Sprite orange;
                public Sprite subzero;
            }

            public RibbonsBase iconRibbons;
            public RibbonsBase recipeRibbons;

            [Header("Highlights")]
            public Sprite dishHighlight;
            public Sprite modifiedDishHighlight;
        }
        [SerializeField] public SpritesBase Sprites;

        /// <summary>
        /// Registry of live TVs; the static broadcasts iterate it, so a TV receives orders only
        /// between its Awake and its OnDestroy.
        /// </summary>
        static List<TVUI> all = new List<TVUI>();
        public static bool UnregisterUI(TVUI to)
        {
            return all.Remove(to);
        }
        /// <summary>
        /// A duplicate registration is ignored and reported by returning false.
        /// </summary>
        public static bool RegisterUI(TVUI to)
        {
            if (!all.Contains(to))
            {
                all.Add(to);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the registry list itself, not a copy, so changes made through it alter which TVs
        /// the broadcasts reach.
        /// </summary>
        public static List<TVUI> GetTVs() => all;

        public static event Action<Recipe> onOrderRemove;

        /// <summary>
        /// True when the TV's forward and the player's facing are 90 degrees or more apart (dot
        /// product at most zero); Update then skips all cursor work.
        /// </summary>
        private bool IsNotVisible => Vector3.Dot(transform.forward.normalized, Player.Me.transform.forward.normalized) <= 0 && Vector3.Dot(transform.forward.normalized, Player.Me.transform.forward.normalized) >= -1;

        [SerializeField] private Transform top;
        [SerializeField] private Transform bottom;
        [SerializeField] private Transform topForward;
        [SerializeField] private Transform left;

        [SerializeField] private GameObject locker;
        [SerializeField] private GameObject desktop;

        /// <summary>
        /// Input is frozen while the photo camera is enabled; a missing photo camera counts as
        /// unlocked.
        /// </summary>
        public bool Locked => Game.KitchenServices.KitchenInput.PhotoCamera?.CameraEnabled ?? false;

        public Transform cursorSprite;

        public GameObject cursorArrow;
        public GameObject cursorScroll;

        public TVUIMode CurrentMode { get; private set; }

        private FakeCanvasPointer pointer;

        private bool lockVideo;

        /// <summary>
        /// True if any registered TV has the cursor inside its screen while the player is within
        /// range.
        /// </summary>
        public static bool CursorIsOverAnyTV
        {
            get
            {
                foreach (TVUI tv in all)
                {
                    if (tv.CursorIsInRectangle && tv.PlayerInRange)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True if any in-range TV is showing a recipe that was opened by clicking an order.
        /// </summary>
        public static bool ShowingRecipeInfoInAnyTV
        {
            get
            {
                foreach (TVUI tv in all)
                {
                    if (tv.ClickedOnOrder && tv.PlayerInRange)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Plane the mouse ray is cast onto; SetAimingPlane rebuilds it.
        /// </summary>
        private Plane aimingPlane;

        public TVUIOrdersChoice orders;
        public TVUIRecipeInfo recipeInfo;
        public TVUIDaySkipping daySkipPanel;
        [SerializeField] private TVUIDaySkipping daySkipPanelSmall;
        public bool ClickedOnOrder { get; private set; }

        void Awake()
        {
            RegisterUI(this);
        }

        void OnDisable()
        {
            pointer?.OnDisable();
        }

        private void OnDestroy() => UnregisterUI(this);

        /// <summary>
        /// Adds the recipe as an order on every registered TV.
        /// </summary>
        public static void CreateOrder(Recipe recipe)
        {
            foreach (TVUI tv in all)
                tv.orders.CreateOrder(recipe);
        }

        /// <summary>
        /// The pinned ID list also serves as the duplicate guard. A recipe whose ID is already
        /// pinned is ignored; otherwise its modifiers and discard flag are cleared, the ID is
        /// pinned, and each TV adds a template entry.
        /// </summary>
        public static void CreateRecipeTemplate(Recipe recipe)
        {
            if(TemporalSingleton<RecipesManager>.Me.pinnedRecipeTemplates.Contains(recipe.ID))
            {
                return;
            }
            
            recipe.ShouldDiscardNotification = false;
            recipe.recipeModifiers = null;
            TemporalSingleton<RecipesManager>.Me.pinnedRecipeTemplates.Add(recipe.ID);
            foreach (TVUI tv in all)
                tv.orders.CreateRecipeTemplate(recipe);
        }

        /// <summary>
        /// Removes the order from every TV first, then raises onOrderRemove once for the recipe.
        /// </summary>
        public static void RemoveOrder(Recipe recipe)
        {
            foreach (TVUI tv in all)
                tv.orders.RemoveOrder(recipe);
            if (onOrderRemove != null)
                onOrderRemove(recipe);
        }

        public static void ClearOrders()
        {
            foreach (TVUI tv in all)
                tv.orders.ClearOrders();
        }

        public const float activityDistance = 1.85f;
        /// <summary>
        /// The straight-line distance must be strictly below 1.85 units, so a player exactly 1.85
        /// away counts as out of range.
        /// </summary>
        public bool PlayerInRange => (Player.Me.transform.position - transform.position).magnitude < activityDistance;

        /// <summary>
        /// Tests the cursor in the TV's local space against a rectangle centred on the origin: x
        /// lies between left.x and its negation, and y lies between the negated top.y and top.y.
        /// With left at x -0.5 and top at y 0.3, a cursor at (0.2, 0.1) is inside. The cursor must
        /// also be active, and the camera's forward must point along the vector from topForward to
        /// top, so the back of the screen never reports hits.
        /// </summary>
        public bool CursorIsInRectangle
        {
            get
            {
                Vector3 cursorPos = transform.InverseTransformPoint(cursorSprite.position);
                Vector3 leftPos = transform.InverseTransformPoint(left.position);
                Vector3 topPos = transform.InverseTransformPoint(top.position);
                return cursorSprite.gameObject.activeInHierarchy && Vector3.Dot(Camera.main.transform.forward, top.transform.position - topForward.transform.position) > 0f
                    && cursorPos.x > leftPos.x && cursorPos.x < -leftPos.x && cursorPos.y < topPos.y && cursorPos.y > -topPos.y;
            }
        }

        /// <summary>
        /// The pointer needs the GraphicRaycaster on this object, and the plane is built here so
        /// Update can cast onto it.
        /// </summary>
        void Start()
        {
            pointer = new FakeCanvasPointer(GetComponent<GraphicRaycaster>());
            SetAimingPlane();

            SetMode(TVUIMode.IconGrid);
        }

        /// <summary>
        /// The plane passes through top with its normal pointing from top toward topForward; call
        /// this again after the TV moves or turns, because nothing else updates the plane.
        /// </summary>
        public void SetAimingPlane()
        {
            aimingPlane = new Plane((topForward.position - top.position).normalized, top.position);
        }

        private bool CursorWasInRect;
        /// <summary>
        /// Per-frame loop for cursor tracking, falling back to the grid, and right-click
        /// navigation.
        /// </summary>
        void Update()
        {
            if (GameManager.Paused || GameManager.Me.IsMenu || IsNotVisible)
                return;

            // If the detail panel shows a recipe that is neither a current order nor pinned, such
            // as one that was just cancelled, the screen falls back to the grid.
            if (CurrentMode != TVUIMode.IconGrid && !TemporalSingleton<RecipesManager>.Me.currentRecipes.Contains(recipeInfo.Recipe) 
                && !TemporalSingleton<RecipesManager>.Me.pinnedRecipeTemplates.Contains(recipeInfo.Recipe.ID))
                ShowGrid();

            lockVideo = false;

            // While locked, the locker overlay is shown and the frame ends before any cursor
            // handling.
            if (Locked)
            {
                if (!locker.activeSelf)
                    locker.SetActive(true);
                return;
            }

            // Cursor tracking runs only while the desktop is visible and the player is in range;
            // otherwise the cursor sprite is hidden and hover state is cleared.
            if (desktop.activeInHierarchy && PlayerInRange)
            {
                if (!cursorSprite.gameObject.activeSelf)
                    cursorSprite.gameObject.SetActive(true);

                // Update mouse position.
                cursorSprite.position = CastMouseOnPlane();
                
                // Outside the rectangle the pointer gets no update, so the canvas sees no hover
                // from this TV.
                if (CursorIsInRectangle)
                {
                    CursorWasInRect = true;

                    // The pointer works in screen coordinates, so the world-space cursor is
                    // projected back through the player camera.
                    pointer.Update((Vector2)FpsCamera.Me.normalCamera.WorldToScreenPoint(cursorSprite.position));

                    // The scroll cursor shows when the pointer can scroll and either the orders
                    // grid is hidden or it holds more than 6 orders; a grid with 5 orders keeps
                    // the arrow. A missing cursorScroll object also forces the arrow.
                    bool scroll = pointer.CanScroll && (orders.gameObject.activeInHierarchy && orders.Count > 6 || !orders.gameObject.activeInHierarchy) && cursorScroll;
                    if(cursorScroll)
                        cursorScroll.SetActive(scroll);
                    
                    if(cursorArrow)
                        cursorArrow.SetActive(!scroll);
                    
                    // Right-click steps back one level, from RecipeInfo to the grid or from Video
                    // to RecipeInfo, and ends the frame; it requires the player's RightClickTV
                    // ability.
                    if (Game.Input.RightClick.GetButtonDown() && Player.Me.HasAbilityForSchool(PlayerActionAbility.RightClickTV))
                    {
                        if (CurrentMode == TVUIMode.RecipeInfo)
                        {
                            ShowGrid();
                            return;
                        }
                        else if (CurrentMode == TVUIMode.Video)
                        {
                            SetMode(TVUIMode.RecipeInfo);
                            return;
                        }
                    }
                }
                else
                {
                    cursorSprite.gameObject.SetActive(false);

                    HoverOut();
                }
            }
            else
            {
                if (cursorSprite.gameObject.activeSelf)
                    cursorSprite.gameObject.SetActive(false);

                HoverOut();
            }
        }

        /// <summary>
        /// Runs the exit actions once per departure. CursorWasInRect is set on every frame the
        /// cursor is inside and cleared here, so repeated calls do nothing until the cursor
        /// re-enters.
        /// </summary>
        public void HoverOut()
        {
            if (CursorWasInRect)
            {
                CursorWasInRect = false;
                DeactivateExtraFunctions();
            }
        }

        private void DeactivateExtraFunctions()
        {
            orders.DeactivatePerkWindows();
        }

        /// <summary>
        /// The mouse position is shifted down 20 pixels before building the ray. The result is the
        /// ray origin plus the direction times the distance that Plane.Raycast reports; its hit
        /// flag is not read.
        /// </summary>
        Vector3 CastMouseOnPlane()
        {
            Ray ray = FpsCamera.Me.normalCamera.ScreenPointToRay(Input.mousePosition - new Vector3(0,20f,0));
            aimingPlane.Raycast(ray, out var enter);
            return ray.origin + ray.direction * enter;
        }
        public void ShowGrid()
        {
            SetMode(TVUIMode.IconGrid);
            ClickedOnOrder = false;
        }

        /// <summary>
        /// The mode is switched before SetData, so the detail panel is active when it receives the
        /// recipe; ClickedOnOrder feeds ShowingRecipeInfoInAnyTV.
        /// </summary>
        public void ShowRecipeInfo(Recipe r)
        {
            SetMode(TVUIMode.RecipeInfo);
            recipeInfo.SetData(r);
            lockVideo = true;
            ClickedOnOrder = true;
        }

        /// <summary>
        /// Acts only when the mode changes, and only for IconGrid and RecipeInfo: each hides every
        /// panel and then enables one. Any other value leaves CurrentMode and the panels unchanged.
        /// </summary>
        private void SetMode(TVUIMode mode)
        {
            if (CurrentMode != mode)
            {
                switch (mode)
                {
                    case TVUIMode.IconGrid:
                        CurrentMode = mode;
                        SwitchOffAllObjects();
                        orders.gameObject.SetActive(true);
                        break;
                    case TVUIMode.RecipeInfo:
                        CurrentMode = mode;
                        SwitchOffAllObjects();
                        recipeInfo.gameObject.SetActive(true);
                        break;
                }
            }
        }

        private void SwitchOffAllObjects()
        {
            orders.gameObject.SetActive(false);
            recipeInfo.gameObject.SetActive(false);
        }

        /// <summary>
        /// Applies to every registered TV: active hides the perks panel and shows the day-skip
        /// panel, and inactive does the reverse.
        /// </summary>
        public static void ToggleOptionToSkipTime(bool anyRecipesShown, bool active = true)
        {
            foreach (TVUI tv in all)
            {
                tv.ToggleSkipTime(anyRecipesShown,active);
            }
        }

        private void ToggleSkipTime(bool anyRecipesShown, bool active)
        {
            if (active)
            {
                orders.HidePerksPanel();
                daySkipPanel.Show(anyRecipesShown);
            }
            else
            {
                orders.ShowPerksPanel();
                daySkipPanel.Hide();
            }
        }
    }
}
