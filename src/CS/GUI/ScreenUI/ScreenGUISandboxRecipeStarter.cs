/*
 * Lists every recipe from RecipesManager in sandbox mode as pooled buttons, each opening that
 * recipe's details in ScreenGUISandbox. The buttons are created once, spread over frames by a
 * coroutine, in an order set by the configured content IDs. On each Show, and once more when the
 * last button is in, the content size fitter is enabled for one frame. The size it computes is
 * then kept and the fitter switched off again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.ScreenUI
{
    public class ScreenGUISandboxRecipeStarter : MonoBehaviour
    {
        [Header("Sandbox recipe starter")]
        [SerializeField]
        private ScreenGUISandbox windowManager = null;

        [SerializeField]
        private SandboxRecipeButton prefabRecipeButton = null;

        [SerializeField]
        private RectTransform rtContentParent = null;

        [SerializeField]
        private ContentSizeFitter csfContent = null;

        public bool IsHovered { get; set; }

        /// <summary>
        /// Content IDs in display order. Recipes whose content ID is not listed follow after, in
        /// the order GetRecipes returns them.
        /// </summary>
        [SerializeField]
        private List<string> contentIDSortOrder = null;

        private List<SandboxRecipeButton> lstRecipeButtons = new List<SandboxRecipeButton>();

        [SerializeField]
        private Scrollbar scrContentScroll = null;

        private bool ready = false;

        public void Show()
        {
            gameObject.SetActive(true);
            SpawnRecipeButtons();

            this.ContentFitterActive = true;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void SpawnRecipeButtons()
        {
            // ready is set before the build starts and never cleared here, so buttons are made on
            // the first Show only.
            if (!ready)
            {
                ready = true;
                foreach (var recipeButton in lstRecipeButtons)
                {
                    recipeButton.gameObject.SetActive(false);
                }
                Game.Coroutines.StartCoroutine(CreateRecipeButtons());
            }
        }

        private IEnumerator CreateRecipeButtons()
        {
            var recipes = GetSortedRecipes();

            int count = 0;
            foreach (var recipe in recipes)
            {
                count++;
                var recipeButton = PrepareButton();
                recipeButton.SetData(recipe, delegate () { windowManager.ShowDetails(recipe); });
                recipeButton.gameObject.SetActive(true);

                // The first 12 buttons come in one frame, then three per frame, since the loop
                // yields after the 12th, 15th, 18th and so on.
                if (count >= 12 && count % 3 == 0)
                {
                    yield return null;
                }
            }

            // The fitter sized the list on Show while buttons were still coming; it sizes it
            // again now that all are in.
            this.ContentFitterActive = true;
        }

        private List<Recipe> GetSortedRecipes()
        {
            var knownRecipes = RecipesManager.Me.GetRecipes();

            var sortedRecipes = new List<Recipe>();

            // For example, order [A, B] with recipes x(B), y(none) and z(A) gives z, x, y. A
            // content ID listed twice adds its recipes twice.
            foreach (var sortID in contentIDSortOrder)
            {
                foreach (var recipe in knownRecipes)
                {
                    if (recipe.GetContentID() == sortID)
                    {
                        sortedRecipes.Add(recipe);
                    }
                }
            }

            foreach (var recipe in knownRecipes)
            {
                if(!sortedRecipes.Contains(recipe))
                {
                    sortedRecipes.Add(recipe);
                }
            }

            return sortedRecipes;
        }

        private SandboxRecipeButton PrepareButton()
        {
            var rb = lstRecipeButtons.FirstOrDefault(x => !x.gameObject.activeSelf);
            if (rb == null)
            {
                rb = Instantiate(prefabRecipeButton, rtContentParent);
                lstRecipeButtons.Add(rb);
            }
            return rb;
        }

        private bool ContentFitterActive
        {
            get
            {
                return csfContent.enabled;
            }
            set
            {
                // Only a real change acts. Enabling schedules SaveAndDisableContentFitter for the
                // next frame, after the fitter has sized the content.
                if (csfContent.enabled != value)
                {
                    csfContent.enabled = value;

                    if (csfContent.enabled)
                    {
                        Game.Coroutines.StartWaitForNextFrame(SaveAndDisableContentFitter);
                    }
                }
            }
        }

        private void SaveAndDisableContentFitter()
        {
            // The size read here is written back after the fitter is disabled, so the content
            // keeps the size the fitter computed once the fitter no longer drives it.
            var originalSizeDelta = ((RectTransform)csfContent.transform).sizeDelta;
            this.ContentFitterActive = false;
            ((RectTransform)csfContent.transform).sizeDelta = originalSizeDelta;
        }

        void Awake()
        {
            // Buttons already under the content parent, inactive ones included, become the
            // starting pool.
            lstRecipeButtons = rtContentParent.GetComponentsInChildren<SandboxRecipeButton>(true).ToList();
        }

        void Update()
        {
            // Drives the list's scrollbar every frame through FakeCanvasPointer.
            FakeCanvasPointer.ControlVerticalScroll(scrContentScroll, 1, false, true);
        }

    }
}
