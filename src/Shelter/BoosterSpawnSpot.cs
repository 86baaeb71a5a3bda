/*
 * A spot where boosters of one kind are taken from, with how many are left.
 */
using CS.GUI;
using UnityEngine;

namespace Shelter
{
    public class BoosterSpawnSpot : Clickable
    {
        [SerializeField] private Booster.Types spotType;
        [SerializeField] private int boosterCount;

        public Booster.Types SpotType => spotType;

        public int GetCurrentBoosterCount() => boosterCount;

        protected override void sendInfoToHoverWindow()
        {
            GUIKitchen.Me.hoverWindow.Show(this);
        }
    }
}
