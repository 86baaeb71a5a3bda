/*
 * Places two info panels over the oven's two pizza spots and shows each pizza's name, icon and
 * heat. Show reads the oven's spots, fades each panel in or out, and starts a short coroutine that
 * moves the panel to follow its pizza's screen position. Update then pushes the current heat into
 * each active panel through the getters stored by Show. Hide moves the panels once more and fades
 * both out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza
{
    public class PizzaInOvenUI : MonoBehaviour
    {
        #region Properties
        public PizzaOvenStand PizzaOven
        {
            get; private set;
        }
        #endregion

        #region Serialize Fields
        /// <summary>
        /// Vertical offset in canvas units that is added to both panels' positions.
        /// </summary>
        [SerializeField]
        float SpotHeightOffset = 25f;

        [SerializeField]
        float rightWidthSpotOffset = 300f;

        [SerializeField]
        float leftWidtSpotOffset = 400f;

        [SerializeField]
        RectTransform canvasRect;

        [SerializeField]
        GameObject leftPanel;

        [SerializeField]
        RectTransform leftPanelRect;

        [SerializeField]
        Image leftPanelOutline;

        [SerializeField]
        ThermalProductBar leftPizzaInfo;

        [SerializeField]
        GameObject rightPanel;

        [SerializeField]
        RectTransform rightPanelRect;

        [SerializeField]
        Image rightPanelOutline;

        [SerializeField]
        ThermalProductBar rightPizzaInfo;
        #endregion

        #region Private Fields
        /// <summary>
        /// Seconds for each panel's fade in or out.
        /// </summary>
        float fadeDuration = 1f;
        /// <summary>
        /// Seconds between position updates. With the 30 steps in SetPosition, a panel tracks its
        /// pizza for about 0.9 seconds.
        /// </summary>
        float refreshRate = 0.03f;
        Func<float> leftHeatGetter;
        Func<float> rightHeatGetter;

        Vector2 uiOffset;
        CanvasGroup leftPanelCanvasGroup;
        CanvasGroup rightPanelCanvasGroup;
        Camera camera;
        #endregion

        #region Unity Event Method
        private void Awake()
        {
            camera = Camera.main;
            leftPanelCanvasGroup = leftPanel.GetComponent<CanvasGroup>();
            rightPanelCanvasGroup = rightPanel.GetComponent<CanvasGroup>();
            // Half the canvas size, used to shift viewport-based positions, which start at the
            // bottom-left corner, to the canvas centre that localPosition measures from.
            uiOffset = new Vector2(canvasRect.sizeDelta.x / 2, canvasRect.sizeDelta.y / 2);
        }

        private void Update()
        {
            // With no oven, both panels are faded out again on every frame until Show assigns one.
            if (PizzaOven == null)
            {
                Hide(PizzaOven);
                return;
            }

            // Heat is read only for active panels. The getter is set in Show, so Show must run
            // before a panel is active.
            if (leftPanel.activeSelf)
            {
                leftPizzaInfo.UpdateThermal(leftHeatGetter.Invoke());
            }

            if (rightPanel.activeSelf)
            {
                rightPizzaInfo.UpdateThermal(rightHeatGetter.Invoke());
            }
        }
        #endregion

        #region Public Method
        public void Show(PizzaOvenStand oven)
        {
            PizzaOven = oven;

            List<(bool, PizzaBase)> pizzas = oven.PizzaOvenFlowManager.GetPizzas();

            // Index 0 is the left spot and index 1 the right spot; GetPizzas must return at least
            // two entries.
            bool showLeftPanel = pizzas[0].Item1;
            bool showRightPanel = pizzas[1].Item1;

            // The bool becomes 1 or 0, so the panel fades fully in when its spot holds a pizza and
            // fully out when it does not.
            leftPanelCanvasGroup.DOFade(Convert.ToSingle(showLeftPanel), fadeDuration);
            if (showLeftPanel)
            {
                leftPizzaInfo.SetProductData(pizzas[0].Item2.LocalizationKey, pizzas[0].Item2.GetIcon(out Color primaryColor), primaryColor);
                // Forces a layout pass so rect.width below reflects the text and icon just set.
                Canvas.ForceUpdateCanvases();

                // Example: a 500-wide left panel gives (500 - 400, 25) = (100, 25) added to the
                // pizza's canvas position.
                Vector2 spotPositionOffset = new Vector2(leftPanelRect.rect.width - leftWidtSpotOffset, SpotHeightOffset);
                // The lambda captures the list, so it reads whichever pizza is in slot 0 when
                // Update calls it.
                leftHeatGetter = () => pizzas[0].Item2.PizzaHeatTakerComponent.TakenHeat;
                StartCoroutine(SetPosition(pizzas[0].Item2, leftPanelRect, spotPositionOffset));
            }
            else
            {
                // An empty spot reports zero heat, so the getter is never left unset.
                leftHeatGetter = () => 0;
            }

            rightPanelCanvasGroup.DOFade(Convert.ToSingle(showRightPanel), fadeDuration);
            if (showRightPanel)
            {
                rightPizzaInfo.SetProductData(pizzas[1].Item2.LocalizationKey, pizzas[1].Item2.GetIcon(out Color primaryColor), primaryColor);
                Canvas.ForceUpdateCanvases();

                Vector2 spotPositionOffset = new Vector2(rightPanelRect.rect.width - rightWidthSpotOffset, SpotHeightOffset);
                rightHeatGetter = () => pizzas[1].Item2.PizzaHeatTakerComponent.TakenHeat;
                StartCoroutine(SetPosition(pizzas[1].Item2, rightPanelRect, spotPositionOffset));
            }
            else
            {
                rightHeatGetter = () => 0;
            }


        }

        /// <summary>
        /// Moves the panel to the pizza's screen position 30 times, one step every refreshRate
        /// seconds, so it follows the pizza for a short time rather than permanently.
        /// </summary>
        IEnumerator SetPosition(PizzaBase pizza, RectTransform rect, Vector2 additionalOffset)
        {
            for (int i = 0; i < 30f; i++)
            {
                Vector2 viewportPosition = camera.WorldToViewportPoint(pizza.transform.position);
                // Viewport coordinates run from 0 to 1 and are scaled to the canvas size. On a
                // 1920x1080 canvas, (0.5, 0.5) becomes (960, 540).
                Vector2 proportionalPosition = new Vector2(viewportPosition.x * canvasRect.sizeDelta.x, viewportPosition.y * canvasRect.sizeDelta.y);

                // Continuing the example, (960, 540) minus uiOffset (960, 540) gives the centre
                // (0, 0), and then the spot offset is added.
                rect.localPosition = proportionalPosition - uiOffset + additionalOffset;
                yield return new WaitForSeconds(refreshRate);
            }
        }

        public void Hide(PizzaOvenStand oven)
        {
            // While the panels fade out, they keep tracking any pizzas still in the oven.
            if (oven != null)
            {
                var pizzas = oven.PizzaOvenFlowManager.GetPizzas();
                Vector2 rightSpotOffset = new Vector2(rightPanelRect.rect.width - rightWidthSpotOffset, SpotHeightOffset);
                Vector2 leftSpotOffset = new Vector2(leftPanelRect.rect.width - leftWidtSpotOffset, SpotHeightOffset);
                if (pizzas[0].Item1)
                {
                    StartCoroutine(SetPosition(pizzas[0].Item2, leftPanelRect, leftSpotOffset));
                }

                if (pizzas[1].Item1)
                {
                    StartCoroutine(SetPosition(pizzas[1].Item2, rightPanelRect, rightSpotOffset));
                }
            }

            leftPanelCanvasGroup.DOFade(0, fadeDuration);
            rightPanelCanvasGroup.DOFade(0, fadeDuration);
        }

        /// <summary>
        /// Only the spot given gets an outline. Any value other than 0 or 1 turns both outlines
        /// off.
        /// </summary>
        public void ShowOutline(int spot)
        {
            leftPanelOutline.enabled = spot == 0;
            rightPanelOutline.enabled = spot == 1;
        }
        #endregion
    }
}
