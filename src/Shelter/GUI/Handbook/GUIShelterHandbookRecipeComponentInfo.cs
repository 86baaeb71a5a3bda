/*
 * Fills one recipe component info panel. The description is always written, and the name label is
 * shown with the given name or hidden when the name is null or empty, which is the default when
 * only a description is passed.
 */
using UnityEngine;

namespace Shelter.GUI.Handbook
{
    public class GUIShelterHandbookRecipeComponentInfo : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI componentNameLabel = null;
        [SerializeField] private AutoLocalizedTextMeshProUGUI componentDescriptionLabel = null;

        public void SetData(string actionDescription, string componentName = "")
        {
            if (string.IsNullOrEmpty(componentName))
            {
                componentNameLabel.gameObject.SetActiveWithNullCheck(false);
            }
            else
            {
                componentNameLabel.gameObject.SetActiveWithNullCheck(true);
                componentNameLabel.text = componentName;
            }

            componentDescriptionLabel.text = actionDescription;
        }
    }
}
