/*
 * Checks that each of the 24 basic skills describes itself with a sentence that starts with a
 * capital and holds three slash-separated values, each optionally ending in % or x, and that two
 * perks start with "Hold ".
 */
using System.Linq;
using Xunit;

public class SkillTextTests
{
    [Fact]
    public void EverySkillAndTheKeyPerksDescribeThemselvesWithTheirValues()
    {
        KitchenRun.Start();
        var skills = SkillSystem.Me.Perks.OfType<BasicSkill>().ToList();
        Assert.Equal(24, skills.Count);
        Assert.All(skills, skill => Assert.Matches("^[A-Z].*[0-9]+(%|x)?/[0-9]+(%|x)?/[0-9]+(%|x)?", skill.GetDescription(false)));
        Assert.All(new BasicPerk[] { SkillSystem.GetPerk<QuickSteps>(), SkillSystem.GetPerk<SteadyHand>() }, perk => Assert.StartsWith("Hold ", perk.GetDescription()));
    }
}
