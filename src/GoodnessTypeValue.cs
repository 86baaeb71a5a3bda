/// <summary>
/// A way of cooking a dish component asks for, and the doneness it wants (100 is done just right).
/// </summary>
[System.Serializable]
public class GoodnessTypeValue
{
    public GoodnesType goodnesType;
    public float value = 100f;
}
