/// <summary>
/// Perk with no logic, holding QuestCount, 2 unless set otherwise.
/// </summary>
public class BusyDay : BasicPerk
{
  public int QuestCount = 2;
}
