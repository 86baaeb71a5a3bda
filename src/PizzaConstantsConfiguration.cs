/*
 * The pizza add-on's tuning values.
 */
using UnityEngine;

public class PizzaConstantsConfiguration : ScriptableObject
{
    /// <summary>How far, in percent of the target, a measured amount may miss and still count as right.</summary>
    public float ProcentageTresholdForRecipeApp = 10f;
}
