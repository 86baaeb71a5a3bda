/*
 * The photo of the day's tables: how many reactions a tier and its matching hashtags bring, and
 * how a cake's complexity shares them out among the reaction types.
 */
using System;
using Baking.PhotoOfTheDay;

[Serializable]
public class BakingPhotoOfTheDayConfiguration
{
    public PhotoOfTheDayReactionsAmountConfigurationData ReactionsAmountData = new PhotoOfTheDayReactionsAmountConfigurationData();
    public PhotoOfTheDayReactionsQualityConfigurationData ReactionsQualityData = new PhotoOfTheDayReactionsQualityConfigurationData();
}
