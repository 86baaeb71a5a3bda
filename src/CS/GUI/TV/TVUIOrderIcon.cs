/*
 * Shows one recipe order as a clickable icon on a TV grid. SetData binds the recipe and picks
 * sprites from the owning TV. Each frame, Update turns the recipe's remaining time into timer
 * text, a coloured bar and ribbon, and a pulsing overtime overlay. Clicks are detected by
 * measuring the TV's cursor sprite against circular hit areas built from marker transforms. A
 * click on the red cross cancels the order across all TVs, and any other click on the button is
 * passed to the owning TVUIOrdersChoice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using System.Collections.Generic;
using ch.sycoforge.Decal.Projectors.Geometric;
using DG.Tweening;
using TMPro;
using UnityEngine.Serialization;
using LanleTix;

namespace CS.GUI.TV
{
    public class TVUIOrderIcon : MonoBehaviour, ITVDisplayable
    {
        public GameObject outline;
        public GUIContentMover contentMover;
        
        [SerializeField] private Text name;
        [SerializeField] private Text timer;
        [SerializeField] private Image image;

        [SerializeField] private Image timerBackground;
        [SerializeField] private Image background;
        [SerializeField] private Image mask;

        [SerializeField] private Image progress;
        [SerializeField] private Image subzeroBar;
        [SerializeField] private Image specialIcon;

        int lastTime = int.MaxValue;
        int lastBorderType = -1;

        private TVUIOrdersChoice choiceMenu;

        public LayoutElement layout;

        TVUI.SpritesBase spritesToUse;

        public bool Modified = false;

        public Recipe recipe;

        [SerializeField] private GameObject ribbon;
        [SerializeField] private GameObject redCross;
        [SerializeField] private GameObject progressBar;

        [SerializeField] private Button mainButton;
        [SerializeField] private Button cancelButton;
        [SerializeField] private RectTransform cancelRT;
        [SerializeField] private RectTransform top;
        [SerializeField] private RectTransform left;
        [SerializeField] private RectTransform topForward;
        [SerializeField] private RectTransform buttonRT;
        [SerializeField] private RectTransform buttonLeftSideRT;
        [SerializeField] private RectTransform buttonTopSideRT;
        [SerializeField] private RectTransform buttonTopForwardideRT;

        public TVUIPerkTimeAnimation anim;
        
        public void SetData(Recipe r, TVUIOrdersChoice choiceMenu)
        {
            recipe = r;
            this.choiceMenu = choiceMenu;
            // Sprites come from the TV that owns the menu, so the menu's TV must be set before
            // this is called.
            spritesToUse = choiceMenu.TV.Sprites;

            (name as AutoLocalizedText).text = $"recipe_{recipe.ID}";

            if (r.image)
            {
                image.sprite = r.image;
                image.enabled = true;
            }
            else
                image.enabled = false;
            
            // Drawn first with the current Modified value; the special icon is resolved at the end
            // of the frame, and SetSpecialIcon then redraws with the resolved value.
            SetGraphics(false, Modified);

            Game.Coroutines.StartWaitForEndOfFrame(()=> SetSpecialIcon(r));
            
            // Sandbox games show no ribbon or progress bar, and the red cross appears only for
            // cancelable recipes.
            ribbon.SetActive(!GameManager.Me.GameState.HasFlag(GameState.Sandbox));
            progressBar.SetActive(!GameManager.Me.GameState.HasFlag(GameState.Sandbox));
            redCross.SetActive(r.IsCancelable);
            contentMover.realParent = transform;
        }

        /// <summary>
        /// The icon counts as modified exactly when the special icon ends up with a sprite, and
        /// that choice selects the modified background and mask.
        /// </summary>
        private void SetSpecialIcon(Recipe r, bool highlighted = false)
        {
            TemporalSingleton<SpecialOrderIcon>.Me.SetSpecialIcon(r, specialIcon, highlighted);
            Modified = specialIcon.sprite != null;
            SetGraphics(highlighted, Modified);
        }

        /// <summary>
        /// Deferred to the end of the frame like SetData, so the highlight and the special icon are
        /// applied together.
        /// </summary>
        public void SetHighlight(bool highlight)
        {
            Game.Coroutines.StartWaitForEndOfFrame(()=> SetSpecialIcon(recipe, highlight));
        }
        
        void SetGraphics(bool highlighted, bool modified)
        {
            if (modified)
            {
                SetMask(spritesToUse.modifiedMask);
                if (highlighted)
                    SetBackground(spritesToUse.modifiedHighlightedBackground);
                else
                    SetBackground(spritesToUse.modifiedStandardBackground);
            }
            else
            {
                SetMask(spritesToUse.standardMask);
                if (highlighted)
                    SetBackground(spritesToUse.highlightedBackground);
                else
                    SetBackground(spritesToUse.standardBackground);
            }
        }

        /// <summary>
        /// Maps the fraction of time left to a band: above 0.5 is green, above 0.2 yellow, above 0
        /// orange, and anything else overtime, so 0.3 is yellow. Sprites are swapped only when the
        /// band changes, and because lastBorderType starts at -1 the first call always applies.
        /// </summary>
        public void SetBordersByProgress(float value)
        {
            int type = 0;
            if (value > 0.5f)
                type = 3;
            else if (value > 0.2f)
                type = 2;
            else if (value > 0f)
                type = 1;
            else
                type = 0;

            if (type != lastBorderType)
            {
                switch (type)
                {
                    case 3:
                        SetBarGraphics(spritesToUse.green);
                        SetRibbon(spritesToUse.iconRibbons.green);
                        break;
                    case 2:
                        SetBarGraphics(spritesToUse.yellow);
                        SetRibbon(spritesToUse.iconRibbons.yellow);
                        break;
                    case 1:
                        SetBarGraphics(spritesToUse.orange);
                        SetRibbon(spritesToUse.iconRibbons.orange);
                        break;
                    case 0:
                        SetBarGraphics(spritesToUse.subzero);
                        SetRibbon(spritesToUse.iconRibbons.subzero);
                        break;
                    default:
                        break;
                }
                lastBorderType = type;
            }
        }

        /// <summary>
        /// The bar width is the parent's width times the fraction left; at zero or below the bar
        /// stays at full width and shows the overtime sprite.
        /// </summary>
        public void SetProgress(float value)
        {
            if (value > 0f)
                progress.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, progress.rectTransform.parent.GetComponent<RectTransform>().rect.width * value);
            else
                progress.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, progress.rectTransform.parent.GetComponent<RectTransform>().rect.width);
        }

        void SetBackground(Sprite s)
        {
            background.sprite = s;
        }

        void SetRibbon(Sprite s)
        {
            timerBackground.sprite = s;
        }

        void SetMask(Sprite s)
        {
            mask.sprite = s;
        }

        public void TriggerOutline(bool active)
        {
            Debug.Log("setting outline to: " + active.ToString());
            outline.gameObject.SetActive(active);
        }

        public void SetBarGraphics(Sprite s)
        {
            progress.sprite = s;
        }

        /// <summary>
        /// progressValue is the fraction of the estimated time still left: 120 estimated and 90
        /// elapsed give 0.25. Text, bar and ribbon refresh only when the whole-second remaining
        /// time changes, and lastTime starting at int.MaxValue forces the first refresh.
        /// </summary>
        private void Update()
        {
            float progressValue = (recipe.EstimatedTime - recipe.currentTime) / recipe.EstimatedTime;
            int currentIntTime = (int)recipe.RemainingTime;

            if (currentIntTime != lastTime)
            {
                timer.text = Recipe.TimeToMinuteString(recipe.RemainingTime);
                SetBordersByProgress(progressValue);
                SetProgress(progressValue);
                lastTime = currentIntTime;
            }

            UpdateSubzeroSprite(recipe.RemainingTime, progressValue);

            // Clicks are ignored while any generic window is open, though the display keeps
            // updating.
            if (GUIGenericWindow.AnyWindowActive) return;
            HandleInput();
        }

        /// <summary>
        /// Fades the overtime overlay. While progress is negative and time is below zero, alpha
        /// ping-pongs on half the overtime seconds: -1 gives 0.5, -2 gives 1 and -3 gives 0.5
        /// again, so a full pulse takes 4 seconds. Positive progress with an already transparent
        /// overlay exits early; otherwise alpha returns to 0.
        /// </summary>
        public void UpdateSubzeroSprite(float time, float progress)
        {
            if (progress > 0 && subzeroBar.color.a == 0) return;
            Color currentColor = subzeroBar.color;
            if (progress < 0)
            {
                float lerpValue = 0;
                if (time < 0)
                    lerpValue = Mathf.PingPong(-time * 0.5f, 1f);
                if (subzeroBar.color.a != lerpValue)
                {
                    currentColor.a = lerpValue;
                }
            }
            else if (subzeroBar.color.a != 0)
            {
                currentColor.a = 0;
            }
            subzeroBar.color = currentColor;
        }

        /// <summary>
        /// The cancel circle takes priority: while the cursor is over it, a click cancels the order
        /// and the main button is never checked, even on frames without a click.
        /// </summary>
        void HandleInput()
        {
            if(redCross.activeSelf && CursorInCancelCircle)
            {
                if (Input.GetKeyDown(KeyCode.Mouse0))
                    CancelRecipe();
                return;
            }
            else if (CursorHoveringButton && Input.GetKeyDown(KeyCode.Mouse0))
            {
                Click();
            }
        }

        public void Click()
        {
            choiceMenu.ReactToClick(this);
        }

        /// <summary>
        /// Hit test for a circle around cancelRT whose radius is the distance to the left marker in
        /// cancelRT's local space. It also needs an active cursor and a camera looking along the
        /// vector from topForward to top, so the back face never hits.
        /// </summary>
        public bool CursorInCancelCircle =>
                cancelRT.InverseTransformPoint(choiceMenu.TV.cursorSprite.position).magnitude < cancelRT.InverseTransformPoint(left.position).magnitude
                && choiceMenu.TV.cursorSprite.gameObject.activeInHierarchy && Vector3.Dot(Camera.main.transform.forward, top.transform.position - topForward.transform.position) > 0;

        public bool CursorHoveringButton =>
                buttonRT.InverseTransformPoint(choiceMenu.TV.cursorSprite.position).magnitude < buttonRT.InverseTransformPoint(buttonLeftSideRT.position).magnitude
                && choiceMenu.TV.cursorSprite.gameObject.activeInHierarchy && Vector3.Dot(Camera.main.transform.forward, buttonTopSideRT.transform.position - buttonTopForwardideRT.transform.position) > 0;
        
        /// <summary>
        /// Removes the recipe from the manager's current list, then from every TV, which also
        /// raises TVUI.onOrderRemove.
        /// </summary>
        public void CancelRecipe()
        {
            TemporalSingleton<RecipesManager>.Me.currentRecipes.Remove(recipe);

            TVUI.RemoveOrder(recipe);
            Singleton<Hintorial>.Me?.Send(HintorialType.NotificationOrderCancelled);
        }

        public GUIContentMover GetContentMover()
        {
            return contentMover;
        }

        public Transform GetTransform()
        {
            return transform;
        }

        public Recipe GetRecipe()
        {
            return recipe;
        }

        public void HideRibbon()
        {
            timerBackground.gameObject.SetActive(false);
        }

        /// <summary>
        /// The content mover's object is destroyed along with the icon; SetData sets its realParent
        /// to this icon.
        /// </summary>
        private void OnDestroy()
        {
            Destroy(contentMover.gameObject);
        }
    }
}
