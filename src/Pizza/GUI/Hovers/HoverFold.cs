/*
 * Tracks a folded/unfolded state that starts folded. ChangeFold flips the state and calls Refresh.
 * Refresh notifies listeners, enables phone scrolling and the folded object only when unfolded,
 * and flips the arrow vertically while folded. If either reference is missing, both methods do
 * nothing.
 */
using System;
using Baking.GUI.Hovers;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.Hovers
{
    [System.Serializable]
    public class HoverFold
    {
        [SerializeField] GameObject foldedGameObject;
        public GameObject FoldedGameObject => foldedGameObject;

        [SerializeField] Image arrow;

        public bool Fold
        {
            get;
            set;
        } = true;

        public event Action Refreshing;

        public void ChangeFold()
        {
            if(foldedGameObject == null || arrow == null)
            {
                return;
            }

            Fold = !Fold;
            Refresh();
        }

        public void Refresh()
        {
            if(foldedGameObject == null || arrow == null)
            {
                return;
            }

            // Listeners run before the folded object and arrow change, and they already see the
            // new Fold value.
            Refreshing?.Invoke();

            Game.Input.PhoneScrollable = !Fold;

            foldedGameObject.SetActive(!Fold);

            arrow.transform.localScale = new Vector3(1, Fold ? -1 : 1, 1);
        }
    }
}
