/*
 * The player's skill points and the perks and skills the kitchen offers; they are its children.
 */
using System.Collections.Generic;
using System.Linq;

public class SkillSystem : TemporalSingleton<SkillSystem>
{
    public int SkillPoints;

    private List<BasicPerk> perks;

    /// <summary>Every perk and skill under the skill system, inactive ones too.</summary>
    public List<BasicPerk> Perks => perks ?? (perks = GetComponentsInChildren<BasicPerk>(true).ToList());

    public static BasicPerk GetPerk(int id)
    {
        return Me.Perks.Find(p => p.ID == id);
    }

    /// <summary>The perk of the type; none while no skill system is loaded.</summary>
    public static T GetPerk<T>() where T : BasicPerk
    {
        return Me == null ? null : Me.Perks.OfType<T>().FirstOrDefault();
    }

    public static T GetSkill<T>() where T : BasicSkill
    {
        return GetPerk<T>();
    }
}
