/*
 * The bakery's social standing: the reactions it has gained by type, the points they are worth,
 * the ranking tier those points reach, and its perk points.
 */
using System;
using System.Collections.Generic;

public class BakingPlayerStats
{
    private readonly Dictionary<SocialReactionType, int> reactions = new Dictionary<SocialReactionType, int>();

    /// <summary>Raised with each gain: the reaction, what earned it and how many.</summary>
    public event Action<SocialReactionType, SocialReactionSource, int> ReactionGained;

    public int ReactionPoints { get; private set; }
    public int PerkPoints { get; private set; }

    public BakeryRankingTier CurrentTier => Game.Configurations.Baking.SocialReactions.GetTier(ReactionPoints);

    public int GetReactions(SocialReactionType type)
    {
        return reactions.TryGetValue(type, out int amount) ? amount : 0;
    }

    public void GainReaction(SocialReactionType type, SocialReactionSource source, int amount)
    {
        reactions[type] = GetReactions(type) + amount;
        ReactionPoints += amount * Game.Configurations.Baking.SocialReactions.GetReactionPoints(type);
        ReactionGained?.Invoke(type, source, amount);
    }

    public void ChangePerkPoints(int amount)
    {
        PerkPoints += amount;
    }
}
