/// <summary>
/// Description fills its {0} placeholder with the Shift button sprite.
/// </summary>
public class SteadyHand : BasicPerk
{
  public override string GetDescription()
  {
      return string.Format(base.GetDescription (), LanleTix.Singleton<TextIconsBank>.Me.GetButtonSprite ("Shift", 1f));
  }
}
