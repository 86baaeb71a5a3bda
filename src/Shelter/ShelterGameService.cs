/*
 * The shelter kitchen's service, with its tutorial.
 */
namespace Shelter
{
    public class ShelterGameService : GameService
    {
        public ShelterTutorial Tutorial { get; } = new ShelterTutorial();

        public Parcel.Parcels Parcels { get; } = new Parcel.Parcels();
    }
}
