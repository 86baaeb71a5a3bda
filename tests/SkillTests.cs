/*
 * Upgrade tests for skills reached through the shared skill system after a fresh KitchenRun.Start.
 * The first spends points up to the level cap and checks the level event, the multiplier, the
 * highlighted description and the SpendSP achievement count. The second checks that an upgrade is
 * refused for too few points or too low fame. The third checks that a preparation skill changes
 * the clock's phase acceleration.
 */
using System.Collections.Generic;
using Xunit;

public class SkillTests
{
    [Fact]
    public void UpgradeSpendsTheLevelsCostUpToLevelThree()
    {
        KitchenRun.Start();
        var tips = SkillSystem.GetSkill<BetterTips>();
        var levels = new List<int>();
        tips.OnLevelUpgrade += levels.Add;
        // Three upgrades use up exactly these six points, so the fourth Upgrade call must leave
        // both the level and the points unchanged.
        SkillSystem.Me.SkillPoints = 6;

        tips.Upgrade();
        tips.Upgrade();
        Assert.Equal(1.2f, tips.GetMultipler(), 3);
        // At level two, the middle one of the three values is the one wrapped in the colour tag.
        Assert.Equal("Tips are 10%/<color=#54CC4C>20%</color>/30% higher.", tips.GetDescription(false));
        tips.Upgrade();
        tips.Upgrade();

        Assert.Equal((3, 0), (tips.UpgradeLevel, SkillSystem.Me.SkillPoints));
        Assert.Equal(new[] { 1, 2, 3 }, levels);
        Assert.Equal(6, Singleton<AchievementsManager>.Me.GetCount(AchievementsManager.Action.SpendSP));
    }

    [Fact]
    public void UpgradeIsRefusedWhenPointsFallShortOrFameIsTooLow()
    {
        KitchenRun.Start();
        var cold = SkillSystem.GetSkill<SlowerGettingCold>();
        SkillSystem.Me.SkillPoints = 0;
        cold.Upgrade();
        Assert.Equal(0, cold.UpgradeLevel);

        SkillSystem.Me.SkillPoints = 5;
        // Five points are now enough, so only the fame requirement of 1 can block this upgrade; a
        // multiplier still at 1 shows that nothing took effect.
        cold.MinimalFameLevel = 1;
        cold.Upgrade();
        Assert.Equal((0, 5), (cold.UpgradeLevel, SkillSystem.Me.SkillPoints));
        Assert.Equal(1f, cold.GetMultipler());
    }

    [Fact]
    public void ALongerPreparationSkillSlowsThePreparationClock()
    {
        KitchenRun.Start();
        SkillSystem.Me.SkillPoints = 1;
        SkillSystem.GetSkill<LongerPreparationPhaseTime>().Upgrade();

        KitchenRun.Clock.PrepareNextDay();

        // Preparation normally runs at 60, four game hours in four real minutes; one level of this
        // skill multiplies the length by 1.1, so the acceleration is about 54.55.
        Assert.Equal(60f * 4f / (4f * 1.1f), KitchenRun.Clock.GetPhaseAcceleration(DayTimeType.Preparation), 3);
    }
}
