/*
 * Pad navigation between photo mode's controls. Each control links to its neighbours; the one
 * selected moves the selection along its links when the pad's directions are pressed, selecting
 * the neighbour's control for the event system and highlighting it.
 */
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CS.GUI
{
    public class PhotoModeDPadNavigation : MonoBehaviour
    {
        public PhotoModeDPadNavigation up;
        public PhotoModeDPadNavigation down;
        public PhotoModeDPadNavigation left;
        public PhotoModeDPadNavigation right;

        [SerializeField] private GameObject highlight;

        public static PhotoModeDPadNavigation Selected { get; private set; }

        /// <summary>One step a press: the control moved to does not move on again in the same frame.</summary>
        private static int lastMoveFrame = -1;

        public static void SetSelected(PhotoModeDPadNavigation navigation)
        {
            if (Selected != null && Selected != navigation)
            {
                Selected.SetHighlight(false);
            }

            Selected = navigation;
            navigation.SetHighlight(true);
            EventSystem.current.SetSelectedGameObject(navigation.gameObject);
        }

        public static void DehighlightNeighbors(PhotoModeDPadNavigation navigation)
        {
            foreach (PhotoModeDPadNavigation neighbor in new[] { navigation.up, navigation.down, navigation.left, navigation.right })
            {
                if (neighbor != null)
                {
                    neighbor.SetHighlight(false);
                }
            }
        }

        public void SetHighlight(bool highlighted)
        {
            if (highlight != null)
            {
                highlight.SetActive(highlighted);
            }
        }

        private void Update()
        {
            if (Selected != this || lastMoveFrame == Time.frameCount)
            {
                return;
            }

            PhotoModeDPadNavigation next =
                Game.Input.UIVertical.GetButtonDown(AxisRange.Positive) ? up :
                Game.Input.UIVertical.GetButtonDown(AxisRange.Negative) ? down :
                Game.Input.UIHorizontal.GetButtonDown(AxisRange.Negative) ? left :
                Game.Input.UIHorizontal.GetButtonDown(AxisRange.Positive) ? right : null;
            if (next != null && next.isActiveAndEnabled)
            {
                lastMoveFrame = Time.frameCount;
                SetSelected(next);
            }
        }
    }
}
