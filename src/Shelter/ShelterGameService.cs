/*
 * The shelter kitchen's service, with its tutorial and its factions. The tutorial is active when the
 * shelter mode was started with it on.
 */
using UnityEngine;

namespace Shelter
{
    public class ShelterGameService : GameService
    {
        [SerializeField] private ShelterTutorial tutorial = new ShelterTutorial();
        [SerializeField] private ShelterFactionsService factionsService;

        public ShelterTutorial Tutorial => tutorial;

        public ShelterFactionsService FactionsService => factionsService;

        public Parcel.Parcels Parcels { get; } = new Parcel.Parcels();
    
        public WeaponManager WeaponManager => GetComponent<WeaponManager>();

        public Checkout.CheckoutService CheckoutService { get; } = new Checkout.CheckoutService();

        protected override void Awake()
        {
            base.Awake();
            tutorial.IsActive = GameManager.Me.TutorialActive;
        }
    }
}
