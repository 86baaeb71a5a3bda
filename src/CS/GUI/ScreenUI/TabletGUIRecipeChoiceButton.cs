/*
 * One recipe on the tablet: pressing it runs its action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.ScreenUI
{
    public class TabletGUIRecipeChoiceButton : MonoBehaviour
    {
        [SerializeField] private Button button;
        [SerializeField] private AutoLocalizedText recipeName;

        /// <summary>
        /// Read at click time, so it can be set or replaced after Awake; while it is null, a press
        /// does nothing.
        /// </summary>
        public Action Action { get; set; }

        private void Awake()
        {
            button.onClick.AddListener(() => Action?.Invoke());
        }

        public void SetData(Recipe recipe)
        {
            // Only the label changes here; Action must be set separately.
            recipeName.text = $"recipe_{recipe.ID}";
        }
    }
}
