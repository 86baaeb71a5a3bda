/*
 * The state of a product part that scoring reads: which product it is, how much of it (grams),
 * how it is cooked, the flavours it took from others (by product id) and its temperature.
 */
using System.Collections.Generic;

[System.Serializable]
public class ProductPartStats
{
    public int productID;
    public float quantity;
    public ProductType type;
    public float temperature = 20f;
    public ThermalGoodness thermalGoodness = new ThermalGoodness();
    public Dictionary<int, float> takenFlavours = new Dictionary<int, float>();
}
