/*
 * The choice of a kitchen: arrows stepping through the kitchens it is given, each shown by its
 * name.
 */
using System.Linq;
using UnityEngine;

namespace CS.GUI
{
    public class GUIKitchenSceneSelection : MonoBehaviour
    {
        [SerializeField] private GUISettingsArrows arrows;

        private string[] kitchenIDs = new string[0];

        public GUISettingsArrows Arrows => arrows;

        public string SelectedKitchenID => kitchenIDs[arrows.Value];

        public int Value
        {
            get { return arrows.Value; }
            set { arrows.Value = value; }
        }

        /// <summary>
        /// Fills the choice with the kitchens (named by the given names, or else by their own) and
        /// places it on the start index, or on the first kitchen when the index is outside the list.
        /// </summary>
        public void SetKitchenIDs(string[] kitchenIDs, GameState[] gameTypes, string[] names, int startIndex)
        {
            this.kitchenIDs = kitchenIDs;
            arrows.TextValues = names ?? kitchenIDs.Select(id => Localization.Get(Kitchens.GetKitchenData(id).NameLocID)).ToArray();
            arrows.SetValueWithoutNotify(startIndex < 0 || startIndex >= kitchenIDs.Length ? 0 : startIndex);
        }
    }
}
