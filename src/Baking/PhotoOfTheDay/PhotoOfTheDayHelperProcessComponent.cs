/*
 * Computes the social reactions and perk points that a highlighted cake earns at day end. The
 * inputs are the bakery's current ranking tier, how many of the cake's top hashtags match today's
 * hashtags, and the cake's complexity. The tier and the match count give a base reaction count,
 * and each reaction type then receives a percentage of that base from the complexity table. Perk
 * points depend on the tier alone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Baking.PhotoOfTheDay
{
    public class PhotoOfTheDayHelperProcessComponent : MonoBehaviour
    {
        public int GetPerkPointsAmonut()
        {
            BakeryRankingTier tier = GetCurrentBakeryRankingTier();
            return Game.Configurations.Baking.Perks.GetPerkPointsRewardForPhotoOfTheDay(tier);
        }

        /// <summary>
        /// Each type's count is the base count times its percentage, rounded: a base of 40 with a
        /// like percentage of 50 gives 20 likes. Mathf.RoundToInt sends halves to the even number,
        /// so 12.5 gives 12. The base is read once, so all four types scale the same random draw.
        /// </summary>
        public Dictionary<SocialReactionType, int> GetReactionsAmount(Cake cake)
        {
            int reactionsAmountByTierAndPairedHashtags = GetReactionsAmountByTierAndPairedHashtags(cake);
            Dictionary<SocialReactionType, float> complexityAndSocialReactionsValues = GetReactionsAmountByComplexityAndSocialReactions(cake);

            int likesAmount = Mathf.RoundToInt(reactionsAmountByTierAndPairedHashtags * complexityAndSocialReactionsValues[SocialReactionType.Like]);
            int wowsAmount = Mathf.RoundToInt(reactionsAmountByTierAndPairedHashtags * complexityAndSocialReactionsValues[SocialReactionType.Wow]);
            int hahasAmount = Mathf.RoundToInt(reactionsAmountByTierAndPairedHashtags * complexityAndSocialReactionsValues[SocialReactionType.Haha]);
            int heartsAmount = Mathf.RoundToInt(reactionsAmountByTierAndPairedHashtags * complexityAndSocialReactionsValues[SocialReactionType.Heart]);

            return new Dictionary<SocialReactionType, int>
            {
                { SocialReactionType.Like, likesAmount },
                { SocialReactionType.Wow, wowsAmount },
                { SocialReactionType.Haha, hahasAmount },
                { SocialReactionType.Heart, heartsAmount }
            };
        }

        private int GetReactionsAmountByTierAndPairedHashtags(Cake cake)
        {
            BakingPhotoOfTheDayConfiguration configuration = 
                Game.Configurations.Baking.PhotoOfTheDay;
            BakeryRankingTier tier = GetCurrentBakeryRankingTier();

            // Tier and match count pick one row of the amount table; a pair with no row gives 0
            // reactions.
            int countPairedHashtags = GetCountOfPairedCakeAndDailyHashtags(cake);
            
            return configuration.ReactionsAmountData[tier, countPairedHashtags];
        }

        private int GetCountOfPairedCakeAndDailyHashtags(Cake cake)
        {
            IReadOnlyList<string> dailyHashtags = Game.Services.GetService<BakingService>().DayHashtags.TodayHashtags;
            List<string> cakeHashtags = new List<string>(cake.GetTopHashtags().Keys);

            // Intersect yields distinct values, so a duplicate counts once: today's #a, #b, #c
            // against the cake's #b, #c, #d gives 2.
            return dailyHashtags.Intersect(cakeHashtags).Count();
        }

        /// <summary>
        /// Looks up one quality row per reaction type for the tier and the cake's complexity
        /// string, and turns its ComplexityValue percentage into a fraction, so 75 becomes 0.75.
        /// </summary>
        private Dictionary<SocialReactionType, float> GetReactionsAmountByComplexityAndSocialReactions(Cake cake)
        {
            BakingPhotoOfTheDayConfiguration configuration = Game.Configurations.Baking.PhotoOfTheDay;
            BakeryRankingTier tier = GetCurrentBakeryRankingTier();
            string cakeComplexity = cake.GetCakeComplexity();
            ReactionsQualityData likesComplexityData =
                configuration.ReactionsQualityData[tier, SocialReactionType.Like, cakeComplexity];
            ReactionsQualityData wowsComplexityData =
                configuration.ReactionsQualityData[tier, SocialReactionType.Wow, cakeComplexity];
            ReactionsQualityData hahasComplexityData =
                configuration.ReactionsQualityData[tier, SocialReactionType.Haha, cakeComplexity];
            ReactionsQualityData heartsComplexityData =
                configuration.ReactionsQualityData[tier, SocialReactionType.Heart, cakeComplexity];

            return new Dictionary<SocialReactionType, float>
            {
                { SocialReactionType.Like, likesComplexityData.ComplexityValue / 100.0f },
                { SocialReactionType.Wow, wowsComplexityData.ComplexityValue / 100.0f },
                { SocialReactionType.Haha, hahasComplexityData.ComplexityValue / 100.0f },
                { SocialReactionType.Heart, heartsComplexityData.ComplexityValue / 100.0f }
            };
        }

        private BakeryRankingTier GetCurrentBakeryRankingTier()
        {
            return Game.Services.GetService<BakingService>().PlayerStats.CurrentTier;
        }
    }
}
