/*
 * Finds icons in two inspector-filled lists, one by temperature range and one by product type;
 * List.Find returns the type's default value when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;
using LanleTix;
using Cardboards;

public class IconsBank : Singleton<IconsBank>
{
    [SerializeField] private List<TemperatureIcon> temperatureIcon = default;
    [SerializeField] private List<ProductTypeIcon> productTypeIcon = default;

    public TemperatureIcon GetTemperatureIcon(float temp)
    {
        // The range is half-open and the first match in list order wins: with ranges [0,50) and
        // [50,100), a temperature of 50 gets the second icon.
        return temperatureIcon.Find(x => temp<x.maxTemperature && x.minTemperature<=temp);
    }

    public ProductTypeIcon GetProductTypeIcon(DishProductType productType)
    {
        return productTypeIcon.Find(x => x.ProductType == productType);
    }
}
