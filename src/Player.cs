/*
 * The player in the kitchen. Outside the cooking school every action is the player's; in school
 * only the ones taught so far.
 */
using System.Collections.Generic;
using CS.CookingSchool;

public class Player : Singleton<Player>
{
    public List<PlayerActionAbility> schoolAbilities = new List<PlayerActionAbility>();

    /// <summary>Whether the player runs rather than walks.</summary>
    public bool IsRunning;

    public void ClearIsRuning()
    {
        IsRunning = false;
    }

    public bool HasAbilityForSchool(PlayerActionAbility ability)
    {
        return !CookSchoolManager.Active || schoolAbilities.Contains(ability);
    }
}
