/*
 * The radiation a dish brings to the faction it goes to.
 */
using TMPro;
using UnityEngine;

namespace Shelter.GUI
{
    public class GUIRadiationChangeMeter : MonoBehaviour
    {
        [SerializeField] private TMP_Text radiationText;

        public void Set(ShelterFaction faction, FactionQuest quest, FactionOrder specialOrder, int radiation)
        {
            radiationText.text = radiation > 0 ? "+" + radiation : radiation.ToString();
        }
    }
}
