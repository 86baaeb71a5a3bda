namespace Shelter
{
    /// <summary>Where a faction order stands: waiting its day or running.</summary>
    public enum FactionOrderState
    {
        Pending,
        Active,
    }
}
