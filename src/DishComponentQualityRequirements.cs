/*
 * What a dish component asks of the product that makes it: how it is cooked, cut, flavoured and
 * served warm, and how much each of these weighs in its score.
 */
using System.Collections.Generic;

[System.Serializable]
public class DishComponentQualityRequirements
{
    /// <summary>A range of grams, from X to Y.</summary>
    [System.Serializable]
    public struct Limits
    {
        public float X;
        public float Y;
    }

    public int productID;
    public float targetQuantity;

    public float thermalWeight;
    public float technicalWeight;
    public float tasteWeight;
    public float temperatureWeight;

    public List<GoodnessTypeValue> cookingType = new List<GoodnessTypeValue>();

    /// <summary>The size of a piece cut just right, and the sizes scored perfect and good.</summary>
    public float CutPartPerfectQuantity;
    public Limits SmallTechnicalLimit;
    public Limits BigTechnicalLimit;

    public List<DishComponentTasteDescription> tasteRequirements = new List<DishComponentTasteDescription>();
    public List<int> possibleWantedTastes = new List<int>();
    public List<int> alternativeProductsID = new List<int>();

    public float goodTemperature;
    public float MinExpectedTemperature;
    public float MaxExpectedTemperature;
    /// <summary>Set on dishes that may be served as hot as can be: above the minimum is perfect.</summary>
    public bool checkGoodOrGreater;
}
