/*
 * Hashtags by name, from a list of them.
 */
using System.Collections.Generic;
using System.Linq;

namespace Baking
{
    public static class BakingHashtagExtensions
    {
        public static Dictionary<string, float> ToDictionary(this IEnumerable<BakingHashtag> hashtags)
        {
            return hashtags.ToDictionary(x => x.Hashtag, x => x.HashtagIntensity);
        }
    }
}
