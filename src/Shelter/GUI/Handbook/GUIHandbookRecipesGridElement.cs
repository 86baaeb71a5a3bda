/*
 * One recipe tile in the handbook grid. Setup fills it for a recipe and locked or unlocked state,
 * computes radiation, and caches lowercase translated name, ingredient and faction strings for
 * search and sorting. Pointer hover and UI selection both drive a fading highlight. The details
 * button or joystick accept raises DetailsClicked. Pin and unpin go through GUIHandbook, whose
 * events then refresh every tile's pin visuals.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Shelter.GUI.Handbook
{
    public class GUIHandbookRecipesGridElement : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        /// <summary>
        /// Raised at the end of every Setup, after all displayed and cached values are set.
        /// </summary>
        public event Action DataSet;
        public event Action<GUIHandbookRecipesGridElement> DetailsClicked;

        public Recipe Recipe => recipe;
        public Selectable Selectable => targetSelectable;
        public bool IsUnlocked => isUnlocked;

        [SerializeField] private GameObject unlockedPresentation;
        [SerializeField] private GameObject lockedPresentation;
        [SerializeField] private CanvasGroup hoverCanvasGroup;
        /// <summary>
        /// Fade duration for the highlight CanvasGroup in SetSelected.
        /// </summary>
        [SerializeField] private float hoverAnimationSeconds;
        [SerializeField] private AutoLocalizedTextMeshProUGUI recipeNameLabel;
        [SerializeField] private TextMeshProUGUI radiationLabel;
        [SerializeField] private Image recipeIconImage;
        [SerializeField] private Button detailsButton;
        [SerializeField] private Button pinButton;
        [SerializeField] private Button unpinButton;
        [SerializeField] private Selectable targetSelectable;
        /// <summary>
        /// Objects shown while this recipe is pinned; the unpinned list gets the opposite state.
        /// </summary>
        [SerializeField] private List<GameObject> pinnedActiveGameObjects;
        [SerializeField] private List<GameObject> unpinnedActiveGameObjects;

        public bool IsSelected { get; private set; }
        /// <summary>
        /// Lowercase translated name, refreshed on each Setup and language change and used by
        /// search and name sorting.
        /// </summary>
        public string TranslatedName { get; private set; }

        /// <summary>
        /// Set by RadiationCalculator in Setup; used for the label and radiation sorting.
        /// </summary>
        public int RecipeRadiation { get; private set; }
        public string FactionTranslatedName { get; private set; }
        /// <summary>
        /// Lowercase translated names of needed product groups, rebuilt on every language change.
        /// </summary>
        public List<string> TranslatedNeededProductsNames { get; private set; } = new List<string>();

        private Recipe recipe;
        private bool isUnlocked;

        public void OnSelect(BaseEventData eventData)
        {
            SetSelected(true);
        }

        public void OnDeselect(BaseEventData eventData)
        {
            SetSelected(false);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            SetSelected(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            SetSelected(false);
        }

        /// <summary>
        /// Sets the flag for every tile, but only unlocked tiles animate the highlight; the flag
        /// also gates the joystick hotkeys in Update. Hover and selection share this method, so a
        /// pointer exit clears the highlight even if UI selection has stayed.
        /// </summary>
        public void SetSelected(bool selected)
        {
            IsSelected = selected;
            
            if(isUnlocked)
                hoverCanvasGroup.DOFade(selected ? 1 : 0, hoverAnimationSeconds);
        }

        /// <summary>
        /// Locked tiles ignore pin state, so their pin buttons are never switched.
        /// </summary>
        public void SetPinned(bool pinned)
        {
            if (isUnlocked)
            {
                pinButton.gameObject.SetActive(!pinned);
                unpinButton.gameObject.SetActive(pinned);
                pinnedActiveGameObjects.ForEach(x => x.SetActive(pinned));
                unpinnedActiveGameObjects.ForEach(x => x.SetActive(!pinned));
            }
        }
        
        /// <summary>
        /// Can be called again on a reused pooled tile; every displayed value and cache is
        /// overwritten, so nothing from the previous recipe remains.
        /// </summary>
        public void Setup(Recipe recipe, bool isUnlocked)
        {
            this.recipe = recipe;
            this.isUnlocked = isUnlocked;

            RecipeRadiation = RadiationCalculator.Calculate(recipe);

            // The label receives a "recipe_" + ID key string, not the translated name.
            recipeNameLabel.text = "recipe_" + recipe.ID;
            radiationLabel.text = RecipeRadiation.ToString();
            recipeIconImage.sprite = recipe.image;
            // Pin state is taken from GUIHandbook right away, because a reused tile may have
            // missed pin events for its new recipe.
            SetPinned(GUIHandbook.Me.PinnedRecipe == recipe);
            SetSelected(false);

            unlockedPresentation.SetActive(isUnlocked);
            lockedPresentation.SetActive(!isUnlocked);

            // Translation depends on Localization.language, not our selectedLanguageID.
            HandleOnLanguageChange(Localization.language);

            // Listeners run only after the translation caches have been filled.
            DataSet?.Invoke();
        }

        // Search
        public bool TranslatedNameContainsString(string value)
        {
            // Ordinal, case-sensitive match; callers pass lowercase keys to match the lowercase
            // cache.
            return TranslatedName.Contains(value);
        }

        /// <summary>
        /// True as soon as any ingredient name contains the value; false for an empty ingredient
        /// list.
        /// </summary>
        public bool AnyTranslatedNeededProductContainsString(string value)
        {
            foreach (string neededProductsName in TranslatedNeededProductsNames)
            {
                if (neededProductsName.Contains(value))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Start runs once per object, so a pooled tile keeps these subscriptions while inactive;
        /// they are removed only in OnDestroy.
        /// </summary>
        protected virtual void Start()
        {
            detailsButton.onClick.AddListener(DetailsButtonOnClick);
            pinButton.onClick.AddListener(PinButtonOnClick);
            unpinButton.onClick.AddListener(UnpinButtonOnClick);
            Localization.OnLanguageChange += HandleOnLanguageChange;
            GUIHandbook.Me.RecipePinned += HandleOnRecipePinned;
            GUIHandbook.Me.RecipeUnpinned += RecipeUnpinned;
        }

        protected virtual void OnDestroy()
        {
            detailsButton.onClick.RemoveListener(DetailsButtonOnClick);
            pinButton.onClick.RemoveListener(PinButtonOnClick);
            unpinButton.onClick.RemoveListener(UnpinButtonOnClick);
            Localization.OnLanguageChange -= HandleOnLanguageChange;
            GUIHandbook.Me.RecipePinned -= HandleOnRecipePinned;
            GUIHandbook.Me.RecipeUnpinned -= RecipeUnpinned;
        }

        /// <summary>
        /// Joystick-only hotkeys act only on the selected tile; the pin hotkey toggles depending on
        /// whether this recipe is the one GUIHandbook has pinned.
        /// </summary>
        protected virtual void Update()
        {
            // Hotkey is separated from the UI nav input to allow possibility to set e.g. different buttons.
            if (IsSelected && Game.Input.JoystickControl && Game.Input.ShelterHandbookAccept.GetButtonDown())
            {
                DetailsClicked?.Invoke(this);
            }

            if (IsSelected && Game.Input.JoystickControl && Game.Input.ShelterHandbookPinRecipe.GetButtonDown())
            {
                // The tile does not change its visuals here; they update through the RecipePinned
                // or RecipeUnpinned event handlers.
                if (GUIHandbook.Me.PinnedRecipe == recipe)
                {
                    UnpinButtonOnClick();
                }
                else
                {
                    PinButtonOnClick();
                }
            }
        }

        private void DetailsButtonOnClick()
        {
            DetailsClicked?.Invoke(this);
        }

        private void PinButtonOnClick()
        {
            GUIHandbook.Me.PinRecipe(recipe);
        }

        private void UnpinButtonOnClick()
        {
            GUIHandbook.Me.UnpinRecipe();
        }

        /// <summary>
        /// Every tile receives this event, so pinning one recipe switches all other tiles back to
        /// unpinned.
        /// </summary>
        private void HandleOnRecipePinned(Recipe pinnedRecipe)
        {
            SetPinned(recipe == pinnedRecipe);
        }

        private void RecipeUnpinned()
        {
            SetPinned(false);
        }

        // Cache all values for search purposes - they won't change during the same Localization.language anyway.
        private void HandleOnLanguageChange(string newLanguage)
        {
            TranslatedName = Localization.Get(recipe).ToLowerInvariant();

            TranslatedNeededProductsNames.Clear();
            // Each product group ID is resolved through ProductsManager to a translated,
            // lowercased name.
            foreach (int productGroupID in recipe.GetRecipeNeededProducts(true))
            {
                string productTranslatedName = Localization.Get(ProductsManager.Me.GetProductGroup(productGroupID));
                TranslatedNeededProductsNames.Add(productTranslatedName.ToLowerInvariant());
            }

            int factionSourceId = Game.CurrentShelterGameService.FactionsService.GetRecipeFactionSourceId(recipe);
            ShelterFaction shelterFaction = Game.CurrentShelterGameService.FactionsService.GetFaction(factionSourceId);
            // Null-conditional calls fall back to an empty string when no faction or name exists,
            // so search and Contains never see null.
            FactionTranslatedName = shelterFaction?.GetLocalizedName()?.ToLowerInvariant() ?? string.Empty;
        }
    }
}
