/// <summary>
/// Marker perk; all state and saving come from BasicPerk.
/// </summary>
public class ThermalVision : BasicPerk
{
}
