/// <summary>
/// Perk with no logic, holding MinStars, 7 unless set otherwise.
/// </summary>
public class Contacts : BasicPerk
{
  public int MinStars = 7;
}
