/*
 * Fills the contest intro panel when it becomes active, if EventsManager holds a contest to
 * trigger. The header gets the contest's localized name, the message gets an introduction
 * formatted with that name, and the image gets the representative dish.
 */
using System;
using CS.GUI.RecipeMenu;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace CS.GUI.RecipeMenu
{
  public class GUIContestDecision : MonoBehaviour
  {
    [SerializeField] private AutoLocalizedTextMeshProUGUI header;
    [SerializeField] private AutoLocalizedTextMeshProUGUI message;
    [SerializeField] private Image dishImage;
  
    private void OnEnable()
    {
      // With no pending contest the panel keeps whatever text and image it already has.
      if (WIUtils.Singleton<EventsManager>.Me.contestToTrigger == null)
        return;

      // Auto-localization is switched off because the strings written below are already localized.
      header.LocalizeText = false;
      message.LocalizeText = false;
      Contest contest = WIUtils.Singleton<EventsManager>.Me.contestToTrigger;
      
      string contestName = Localization.Get(Contest.GetLocId(contest.ID));
      header.text = contestName;
      message.text = Localization.Format("ui_contestIntroduction_1", contestName);

      Recipe representativeRecipe = contest.GetRepresentativeRecipe();
      // No representative recipe leaves the image with no sprite.
      dishImage.sprite = representativeRecipe != null ? representativeRecipe.image : null;
    }
  }
}
