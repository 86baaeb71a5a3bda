/*
 * Sets one star image per score entry, choosing the failed, bronze, silver or gold sprite for the
 * values 0 to 3.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pizza.GUI
{
    public class PizzaScoreUI : UIBehaviour
    {
        #region Serialize Fields
        [SerializeField]
        Image[] stars;

        [SerializeField]
        PizzaScoreStarsSet starIcons;
        #endregion

        #region Public Method
        public void SetData(int[] scores)
        {
            // A length mismatch is only logged. The loop below still fills as many stars as both
            // arrays cover.
            if(scores.Length != stars.Length)
            {
                Debug.LogError("UI has different settings than data sent");
            }

            for (int i = 0; i < stars.Length && i < scores.Length; i++)
            {
                switch (scores[i])
                {
                    case 0:
                        stars[i].sprite = starIcons.failed;
                        break;
                    case 1:
                        stars[i].sprite = starIcons.bronze;
                        break;
                    case 2:
                        stars[i].sprite = starIcons.silver;
                        break;
                    case 3:
                        stars[i].sprite = starIcons.gold;
                        break;
                    // Any other value clears the sprite. Example: scores {3, 0, 5} give gold,
                    // failed and no sprite.
                    default:
                        stars[i].sprite = null;
                        break;
                }
            }
        }
        #endregion
    }
}
