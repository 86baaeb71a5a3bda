/*
 * Leads the player through the end of the day's experience: the experience summary, then the
 * recipes offered for unlocking when there are any. Ended once the last of them is closed.
 */
using UnityEngine;

namespace CS.GUI.Common
{
    public class GUIExperienceController : MonoBehaviour
    {
        [SerializeField] private GuiExperienceSummary experienceSummary;
        [SerializeField] private GUIUnlockRecipeAtEndDayManager unlockRecipes;

        public bool Ended { get; private set; } = true;

        /// <summary>The closed day's figures are final now: its experience is credited, then shown.</summary>
        public void ShowFlow()
        {
            Ended = false;
            PlayerStats.Me.CreditExperience(PlayerStats.Me.dayHistory[PlayerStats.Me.dayHistory.Count - 1]);
            experienceSummary.WindowClosed -= OfferRecipes;
            experienceSummary.WindowClosed += OfferRecipes;
            experienceSummary.OpenWindow();
        }

        private void OfferRecipes()
        {
            experienceSummary.WindowClosed -= OfferRecipes;
            UnlockRecipeAtEndDayManager offers = TemporalSingleton<UnlockRecipeAtEndDayManager>.Me;
            if (!offers.ShouldShowWindow())
            {
                Ended = true;
                return;
            }

            unlockRecipes.WindowClosed -= End;
            unlockRecipes.WindowClosed += End;
            unlockRecipes.OpenWindow(offers.GetRecipesToOffer());
        }

        private void End()
        {
            unlockRecipes.WindowClosed -= End;
            Ended = true;
        }
    }
}
