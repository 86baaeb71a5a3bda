/*
 * One recipe in the sandbox list: pressing it runs the given action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI.ScreenUI
{
    public class SandboxRecipeButton : MonoBehaviour
    {
        [SerializeField] private Button button;
        [SerializeField] private AutoLocalizedText recipeName;

        public void SetData(Recipe recipe, Action onClick)
        {
            recipeName.text = $"recipe_{recipe.ID}";
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => onClick());
        }
    }
}
