/// <summary>
/// Sets MinimalLvL to int.MinValue when true and int.MaxValue when false.
/// </summary>
public class ManagersTrust : BasicPerk
{
  public void ChangePerkUnlockability(bool desiredValue)
  {
    this.MinimalLvL = desiredValue ? int.MinValue : int.MaxValue;
  }
}
