/*
 * A pot in the shelter's farm that grows a seedling. Its boosters cook the seedling on, and the
 * environment GUI puts a progress marker over it.
 */
using CS.GUI;
using Shelter.GUI;
using UnityEngine;

namespace Shelter.Farm
{
    [RequireComponent(typeof(PlantPotBoosters))]
    public class PlantPot : Clickable
    {
        [SerializeField] private Seedling seedling;

        public Seedling Seedling => seedling;

        public PlantPotBoosters PlantPotBoosters { get; private set; }

        private void Awake()
        {
            PlantPotBoosters = GetComponent<PlantPotBoosters>();
        }

        private void Start()
        {
            EGUIShelter.Me.SpawnMarker(this);
        }

        /// <summary>A pot whose seedling grew into a living monster shows the monster.</summary>
        protected override void sendInfoToHoverWindow()
        {
            var monster = GetComponentInChildren<SeedlingMonster>();
            if (monster != null && !monster.IsDead)
                GUIKitchen.Me.hoverWindow.Show(monster);
            else
                GUIKitchen.Me.hoverWindow.Show(this);
        }
    }
}
