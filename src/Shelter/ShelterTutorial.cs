namespace Shelter
{
    /// <summary>
    /// The shelter kitchen's tutorial.
    /// </summary>
    public class ShelterTutorial
    {
        public bool IsActive { get; set; }
    }
}
