/*
 * The player's skill points and the perks and skills the kitchen offers; they are its children.
 */
using System.Collections.Generic;
using System.Linq;

public class SkillSystem : TemporalSingleton<SkillSystem>
{
    public int SkillPoints;
    public int PerkPoints;

    /// <summary>The skill points each new experience level gives.</summary>
    public int SkillPointsRewardOnSkip = 1;

    private List<BasicPerk> perks;

    /// <summary>Every perk and skill under the skill system, inactive ones too.</summary>
    public List<BasicPerk> Perks => perks ?? (perks = GetComponentsInChildren<BasicPerk>(true).ToList());

    /// <summary>The skills that can still be upgraded at the player's fame level.</summary>
    public List<BasicSkill> GetAllAccessibleSkills()
    {
        return Perks.OfType<BasicSkill>().Where(s => s.UpgradeLevel < 3 && PlayerStats.Me.fameLevel >= s.MinimalFameLevel).ToList();
    }

    public static BasicPerk GetPerk(int id)
    {
        return Me.Perks.Find(p => p.ID == id);
    }

    /// <summary>The perk of the type; none while no skill system is loaded.</summary>
    public static T GetPerk<T>() where T : BasicPerk
    {
        return Me == null ? null : Me.Perks.OfType<T>().FirstOrDefault();
    }

    public static bool TryGetPerk<T>(out T perk) where T : BasicPerk
    {
        perk = GetPerk<T>();
        return perk != null;
    }

    public static T GetSkill<T>() where T : BasicSkill
    {
        return GetPerk<T>();
    }
}
