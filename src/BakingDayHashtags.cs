/*
 * The hashtags the baking day calls for, drawn from the configured pool when the day starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class BakingDayHashtags
{
    private readonly List<string> todayHashtags = new List<string>();

    public IReadOnlyList<string> TodayHashtags => todayHashtags;

    /// <summary>Draws the configured number of different hashtags, or the whole pool when it is smaller.</summary>
    public void PickTodayHashtags()
    {
        BakingHashtagsConfiguration configuration = Game.Configurations.Baking.HashtagsConfiguration;
        var pool = new List<string>(configuration.DailyHashtagsPool);
        todayHashtags.Clear();
        while (todayHashtags.Count < configuration.DailyHashtagsCount && pool.Count > 0)
        {
            int index = Random.Range(0, pool.Count);
            todayHashtags.Add(pool[index]);
            pool.RemoveAt(index);
        }
    }
}
