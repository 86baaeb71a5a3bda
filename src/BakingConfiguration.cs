/*
 * The baking kitchen's configuration: the photo of the day's tables, the social reactions, the
 * perk rewards, the hashtags and the names of a cake's complexity.
 */
using System.Collections.Generic;
using UnityEngine;

public class BakingConfiguration : ScriptableObject
{
    public BakingPhotoOfTheDayConfiguration PhotoOfTheDay = new BakingPhotoOfTheDayConfiguration();
    public BakingSocialReactionsConfiguration SocialReactions = new BakingSocialReactionsConfiguration();
    public BakingPerksConfiguration Perks = new BakingPerksConfiguration();
    public BakingHashtagsConfiguration HashtagsConfiguration = new BakingHashtagsConfiguration();
    public List<Baking.DoughDefinition> Doughs = new List<Baking.DoughDefinition>();
    /// <summary>The product ID of the batter a bowl mixes.</summary>
    public int BatterID;
    public BakingDecorationItemsConfiguration DecorationItems = new BakingDecorationItemsConfiguration();

    /// <summary>A cake's complexity by its layers: the first for one layer, the last for that many or more.</summary>
    public List<string> CakeComplexities = new List<string>();
}
