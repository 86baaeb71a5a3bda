/*
 * A hashtag with its intensity, as the baking hovers list them.
 */
using System.Collections.Generic;
using System.Linq;

namespace Baking
{
    public class BakingHashtag
    {
        public static readonly IComparer<BakingHashtag> IntensityBasedDescendingComparer =
            Comparer<BakingHashtag>.Create((a, b) => b.HashtagIntensity.CompareTo(a.HashtagIntensity));

        public BakingHashtag(string hashtag, float intensity)
        {
            Hashtag = hashtag;
            HashtagIntensity = intensity;
        }

        public string Hashtag { get; }
        public float HashtagIntensity { get; private set; }

        public void SetIntensity(float intensity)
        {
            HashtagIntensity = intensity;
        }

        /// <summary>The strongest hashtags, as many as the configuration counts as a cake's own.</summary>
        public static Dictionary<string, float> CalculateTopHashtags(Dictionary<string, float> hashtags)
        {
            return hashtags.OrderByDescending(x => x.Value)
                .Take(Game.Configurations.Baking.HashtagsConfiguration.TopHashtagsCount)
                .ToDictionary(x => x.Key, x => x.Value);
        }
    }
}
