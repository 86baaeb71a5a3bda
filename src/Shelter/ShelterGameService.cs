/*
 * The shelter kitchen's service, with its tutorial and its factions.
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
    }
}
