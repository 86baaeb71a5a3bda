/*
 * Fills the tablet grid with one button per recipe from RecipesManager each time the window is
 * shown, and removes them all again on show and hide. Each button starts its own recipe through
 * Assign. After the buttons are spawned, the content size fitter is enabled so the grid is
 * measured. One second later the fitter is switched off again, and the measured size is kept.
 */
using System;
using System.Collections.Generic;
using CS.GUI.ScreenUI;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace CS.GUI.ScreenUI
{
  public class TabletGUIStartRecipe : ScreenGUIWindowBase
  {
    [HideInInspector] public TabletGUI parent;
    [SerializeField] private TabletGUIRecipeChoiceButton buttonTemplate;
    [SerializeField] private Transform gridParent;
    [SerializeField] private Scrollbar scrollbar;
    [SerializeField] private FakeCanvasPointer pointer;
    [SerializeField] private ContentSizeFitter contentFitter;
    /// <summary>
    /// Enabling the fitter also schedules SaveAndDisableContentFitter one second later, so the
    /// fitter runs only long enough to size the freshly spawned grid. Setting the value it already
    /// has does nothing and schedules nothing.
    /// </summary>
    private bool ContentFitterActive
    {
      get
      {
        return contentFitter.enabled;
      }
      set
      {
        if (contentFitter.enabled == value)
          return;
        contentFitter.enabled = value;
        if (!contentFitter.enabled)
          return;
        Game.Coroutines.StartWaitForSeconds(SaveAndDisableContentFitter, 1f);
      }
    }
    /// <summary>
    /// Buttons created by Show; Clear destroys exactly these, so every spawned button must be added
    /// here.
    /// </summary>
    private List<TabletGUIRecipeChoiceButton> spawnedButtons = new List<TabletGUIRecipeChoiceButton>();
    public override void Show()
    {
      base.Show();
      // Clearing first keeps a second Show from stacking a duplicate set of buttons on the
      // existing ones.
      Clear();
      gameObject.SetActive(true);
      foreach (var recipe in WIUtils.TemporalSingleton<RecipesManager>.Me.GetRecipes())
      {
        var newButton = Instantiate(buttonTemplate, gridParent);
        newButton.SetData(recipe);
        newButton.Action = () =>
        {
          Assign(recipe);
        };
        spawnedButtons.Add(newButton);
      }
      ContentFitterActive = true;
    }
    public override void Hide()
    {
      base.Hide();
      Clear();
    }
    private void Clear()
    {
      foreach (var button in spawnedButtons)
      {
        Destroy(button.gameObject);
      }
      spawnedButtons.Clear();
    }
    public void Assign(Recipe selectedRecipe)
    {
      if (selectedRecipe != null)
        WIUtils.TemporalSingleton<RecipesManager>.Me.StartRecipe(selectedRecipe, -1f, true);
    }

    /// <summary>
    /// Reads the size first and writes it back after disabling, so the grid keeps the size the
    /// fitter computed.
    /// </summary>
    private void SaveAndDisableContentFitter()
    {
      Vector2 size = ((RectTransform)contentFitter.transform).sizeDelta;
      ContentFitterActive = false;
      ((RectTransform)contentFitter.transform).sizeDelta = size;
    }
  }
}
