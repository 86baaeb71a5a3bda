/*
 * End-of-day window that lists the recipes offered for unlocking as buttons and lets the player
 * pick one. Opening sizes the window to the recipe count, rebuilds the buttons, computes their
 * target positions and runs a coroutine that eases them in from a start point. A button's info
 * action fills RecipesInfo, and its unlock action closes the window. A virtual cursor is shown for
 * pads and hidden for keyboard and mouse, and it follows controller changes while the window is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using CS.GUI.ScreenUI;
using CS.GUI.TV;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{

public class GUIUnlockRecipeAtEndDayManager : GUIGenericWindow
{
    [Header("GUIUnlockRecipeAtEndDayManager")]
    [SerializeField]
    GUIVirtualCursor virtualCursor;
    [SerializeField]
    GraphicRaycaster graphicRaycaster;
    
    public List<ScreenGUIRecipeButton> RecipeButtons;
    public ScreenGUIRecipeButton       ButtonTemplate;
    public TVUIRecipeInfo              RecipesInfo;
    public Transform                   ParentForRecipeButtons;
    public RectTransform               MainRectTransform;

    public float SizeXPx              = 1100;
    public float MarginXPx            = 50;
    public float AnimationSpeed       = 0.5f;
    public float PivotMultiplerForRecipesButton = 0.3f;

    [Header("AnimationSettings")]
    public RectTransform StartPositionRecipeButton;
    public float         TargetY;
    public CanvasGroup   fader;
    List<Vector3> _targetPositionRecipeButton;
    
    private void Awake()
    {
        // Gives the cursor the raycaster it needs before any of its updates run.
        virtualCursor.Init(graphicRaycaster);
    }

    void OnEnable()
    {
        // Subscribes, then applies the current controller type at once, so the cursor state is
        // right as soon as the window is enabled; OnDisable removes the subscription.
        Game.Input.OnControllerChanged += OnControllerChanged;

        OnControllerChanged(Game.Input.CurrentControllerType);
    }

    void OnDisable()
    {
        Game.Input.OnControllerChanged -= OnControllerChanged;
    }
    
    private void OnControllerChanged(ControllerType type)
    {
        switch (type)
        {
            case ControllerType.Keyboard:
            case ControllerType.Mouse:
                virtualCursor.Hide();
                Game.KitchenServices.KitchenInput.SetCursor(false, true);
                break;
            case ControllerType.Joystick:
            case ControllerType.Custom:
                virtualCursor.ShowAtCenter();
                Game.KitchenServices.KitchenInput.SetCursor(true, false);
                break;
        }
    }

    public void OpenWindow(List<Recipe> recipesToShow)
    {
        // Order matters: old buttons are destroyed before new ones are made, and the window width
        // is set before positions are computed, because those positions read the rect width.
        OpenWindow();
        SetWindowSize(recipesToShow.Count);
        ClearRecipeButtons();
        CreateRecipeButtons(recipesToShow);
        ResetRecipeButtonsScale();
        CalculateRecipeButtonPosition();
        StartCoroutine(StartShowAnimation());
    }

    void SetWindowSize(int recipeCount)
    {
        // Width scales with the recipe count against the configured maximum, so half the maximum
        // gives 1100 * 0.5 = 550 px; the height is kept.
        MainRectTransform.sizeDelta = new Vector2(SizeXPx * recipeCount / Constants.Me.MaxRecipesCountInUnlockRecipeAtEndDayManager,
                                                    MainRectTransform.sizeDelta.y);
    }

    void CreateRecipeButtons(List<Recipe> recipesToShow)
    {
        foreach (Recipe recipe in recipesToShow)
        {
            ScreenGUIRecipeButton recipeButton = Instantiate(ButtonTemplate);
            SetButtonReferences(ref recipeButton, recipe);
            RecipeButtons.Add(recipeButton);
        }
    }

    void ClearRecipeButtons()
    {
        if (RecipeButtons != null && RecipeButtons.Count > 0)
            for (int i = 0; i < RecipeButtons.Count; i++) Destroy(RecipeButtons[i].gameObject);
        RecipeButtons = new List<ScreenGUIRecipeButton>();
    }

    void SetButtonReferences(ref ScreenGUIRecipeButton button, Recipe r)
    {
        button.transform.SetParent(transform);

        // Both callbacks capture r and ignore their own arguments: the info callback always shows
        // r, and the unlock callback just ends unlocking.
        void showRecipeInfo(Recipe recipe, bool showUpgraded)
        {
            RecipesInfo.SetData(r);
            RecipesInfo.gameObject.SetActive(true);
        }

        void unlockRecipe(int recipeID)
        {
            EndUnlocking();
        }

        button.SetData(r, showRecipeInfo, unlockRecipe);
    }

    void CalculateRecipeButtonPosition()
    {
        _targetPositionRecipeButton = new List<Vector3>();

        float windowWidth = MainRectTransform.rect.width;

        // Only one to three buttons get target positions; any other count logs an error and leaves
        // the list empty. With two buttons in a 733 px wide window, the buttons sit at about -220
        // and 220.
        switch (RecipeButtons.Count)
        {
            case 1:
                _targetPositionRecipeButton.Add(new Vector3(0, TargetY));
                break;
            case 2:
                _targetPositionRecipeButton.Add(new Vector3(-windowWidth * PivotMultiplerForRecipesButton, TargetY));
                _targetPositionRecipeButton.Add(new Vector3(windowWidth * PivotMultiplerForRecipesButton, TargetY));
                break;
            case 3:
                // With three buttons: one at the centre and one on each side at width divided by
                // the maximum, pulled inward by MarginXPx.
                _targetPositionRecipeButton
                    .Add(new Vector3(-windowWidth / Constants.Me.MaxRecipesCountInUnlockRecipeAtEndDayManager + MarginXPx,
                                        TargetY));
                _targetPositionRecipeButton.Add(new Vector3(0, TargetY));
                _targetPositionRecipeButton
                    .Add(new Vector3(windowWidth / Constants.Me.MaxRecipesCountInUnlockRecipeAtEndDayManager - MarginXPx,
                                        TargetY));
                break;
            default:
                Debug.LogError("RecipeButtons positions are not specified " + RecipeButtons.Count, gameObject);
                break;
        }
    }

    void ResetRecipeButtonsScale()
    {
        foreach (ScreenGUIRecipeButton button in RecipeButtons)
        {
            button.transform.localScale = Vector3.one;
        }
    }

    void EndUnlocking()
    {
        // Hides the virtual cursor and sets the kitchen cursor with the same arguments as the
        // joystick branch, then closes the window.
        virtualCursor.Hide();
        Game.KitchenServices.KitchenInput.SetCursor(true, false);
        CloseWindow();
    }

    IEnumerator StartShowAnimation()
    {
        foreach (ScreenGUIRecipeButton recipeButton in RecipeButtons)
        {
            // All buttons start from the same point before they ease out.
            recipeButton.transform.localPosition = StartPositionRecipeButton.localPosition;
        }

        float lerpTime = 0;
        while (lerpTime < 1) 
        {
            for (int i = 0; i < RecipeButtons.Count; i++)
            {
                // Each frame lerps from the button's current position rather than the start, so
                // the motion eases toward the target; the loop lasts about 1 / AnimationSpeed
                // seconds, which is 2 s at 0.5.
                RecipeButtons[i].transform.localPosition =
                    Vector3.Lerp(RecipeButtons[i].transform.localPosition, _targetPositionRecipeButton[i],
                                    PresentationUtils.SinPow01WithMargins(lerpTime, 0.6f, 0f, 0.2f));
            }
            lerpTime += Time.deltaTime * AnimationSpeed; 
            yield return null;
        }
	    
    }

    void Update()
    {
        // Cancel or right click closes only the recipe info panel, not the window.
        if ((Game.Input.Cancel.GetButtonDown() || Game.Input.RightClick.GetButtonDown()))
            CloseRecipeInfo();
	    
        // Any key press applies the same cursor setting that the keyboard and mouse branch uses.
        if (Input.anyKeyDown)
            Game.KitchenServices.KitchenInput.SetCursor(false, true);
    }

    public void CloseRecipeInfo()
    {
        RecipesInfo.gameObject.SetActive(false);
    }
}

}
