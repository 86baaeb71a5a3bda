/*
 * Cooks a pot's seedling on through the booster the player puts into the pot's booster spot. The
 * progress runs from 0 to 1 over the booster's seconds: a growing seedling then is grown and
 * cooking starts over, and a grown one left to the end turns into a monster, which ends the cooking.
 */
using System;
using UnityEngine;

namespace Shelter.Farm
{
    public class PlantPotBoosters : MonoBehaviour
    {
        public event Action StartedCookingViaBooster;
        public event Action StoppedCookingViaBooster;

        [SerializeField] private DummySpawnPoint boosterSpawnPoint;

        private PlantPot plantPot;
        private Booster booster;

        public bool CookingViaBooster => booster != null;

        public float CookingProgress { get; private set; }

        private void Awake()
        {
            plantPot = GetComponent<PlantPot>();
            boosterSpawnPoint.MovableRegistered += movable => AddBooster((Booster)movable);
        }

        public void AddBooster(Booster booster)
        {
            this.booster = booster;
            CookingProgress = 0f;
            StartedCookingViaBooster?.Invoke();
        }

        private void Update()
        {
            if (!CookingViaBooster || plantPot.Seedling == null)
            {
                return;
            }

            CookingProgress = Mathf.Min(1f, CookingProgress + Time.deltaTime / booster.CookingSeconds);
            if (CookingProgress < 1f)
            {
                return;
            }

            if (plantPot.Seedling.CurrentState == Seedling.SeedlingState.Growing)
            {
                plantPot.Seedling.CurrentState = Seedling.SeedlingState.Grown;
                CookingProgress = 0f;
                return;
            }

            plantPot.Seedling.CurrentState = Seedling.SeedlingState.Monster;
            booster = null;
            StoppedCookingViaBooster?.Invoke();
        }
    }
}
