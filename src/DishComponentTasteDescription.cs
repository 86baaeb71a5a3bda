/*
 * A flavour a dish component wants: how much per gram, and how far over or under it may go and
 * still count as perfect, good or eatable.
 */
using System.Collections.Generic;

[System.Serializable]
public class DishComponentTasteDescription
{
    public int productID;
    public List<int> alternativesProductIDs = new List<int>();
    public float targetTasteValuePerGram;
    public float TargetTastePerfectRangeOverPerGram;
    public float TargetTasteGoodRangeOverPerGram;
    public float TargetTasteEatableRangeOverPerGram;
    public float TargetTastePerfectRangeUnderPerGram;
    public float TargetTasteGoodRangeUnderPerGram;
    public float TargetTasteEatableRangeUnderPerGram;
}
