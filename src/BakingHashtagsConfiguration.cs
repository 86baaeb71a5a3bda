/*
 * The hashtags of the baking kitchen: those the day may call for, how many it calls for, and how
 * many of a cake's strongest hashtags count as its own.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BakingHashtagsConfiguration
{
    public List<string> DailyHashtagsPool = new List<string>();
    public int DailyHashtagsCount = 3;
    public int TopHashtagsCount = 3;
}
