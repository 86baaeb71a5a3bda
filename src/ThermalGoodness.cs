/*
 * How done a product part is in each way of cooking: 0 raw, 100 done just right, beyond 100
 * overdone and burning. Scoring compares it with the doneness a dish component asks for.
 */
using System.Collections.Generic;
using Recipes.Scoring;
using UnityEngine;

[System.Serializable]
public class ThermalGoodness
{
    private readonly Dictionary<GoodnesType, float> doneness = new Dictionary<GoodnesType, float>();

    /// <summary>The log of the last GetScoreValue.</summary>
    public string ScoreValueLog { get; private set; } = "";

    public void AddDoneness(GoodnesType type, float amount)
    {
        doneness[type] = GetAverageVisualValue(type) + amount;
    }

    public float GetAverageVisualValue(GoodnesType type)
    {
        return doneness.TryGetValue(type, out float value) ? value : 0f;
    }

    /// <summary>
    /// The average over the required ways of cooking of how near the doneness is to the wanted one
    /// (1 on the mark, 0 at twice or none of it); with nothing required, 1. Ways of cooking that
    /// were not asked for lower the score when countUnrequired is set.
    /// </summary>
    public float GetScoreValue(List<GoodnessTypeValue> required, out List<ThermalsReceivedScore> scores, bool countUnrequired)
    {
        scores = new List<ThermalsReceivedScore>();
        ScoreValueLog = "";
        if (required == null || required.Count == 0)
        {
            return 1f;
        }

        float sum = 0f;
        var requiredTypes = new HashSet<GoodnesType>();
        foreach (GoodnessTypeValue wanted in required)
        {
            requiredTypes.Add(wanted.goodnesType);
            float done = GetAverageVisualValue(wanted.goodnesType);
            float score = Mathf.Clamp01(1f - Mathf.Abs(done - wanted.value) / wanted.value);
            ProductScoreOutcomeType outcome = done <= 0f ? ProductScoreOutcomeType.Missing
                : score >= 0.9f ? ProductScoreOutcomeType.Perfect : score >= 0.5f ? ProductScoreOutcomeType.Good : ProductScoreOutcomeType.Bad;
            scores.Add(ThermalsReceivedScore.Set(wanted.goodnesType, score, outcome));
            ScoreValueLog += $"{wanted.goodnesType}: {done} of {wanted.value} Score: {score}\n";
            sum += score;
        }

        int count = required.Count;
        if (countUnrequired)
        {
            foreach (KeyValuePair<GoodnesType, float> done in doneness)
            {
                if (!requiredTypes.Contains(done.Key) && done.Value > 0f)
                {
                    scores.Add(ThermalsReceivedScore.Set(done.Key, 0f, ProductScoreOutcomeType.Unwanted));
                    count++;
                }
            }
        }

        return sum / count;
    }
}
