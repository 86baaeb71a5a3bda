/// <summary>
/// A cooking contest that the events manager can offer for a day.
/// </summary>
[System.Serializable]
public class Contest
{
    public int ID;

    /// <summary>The day the contest is held on.</summary>
    public int day;

    /// <summary>The recipes judged at the contest; the first one stands for it.</summary>
    public System.Collections.Generic.List<int> recipeIDs = new System.Collections.Generic.List<int>();

    public static string GetLocId(int id)
    {
        return "contest_" + id;
    }

    public Recipe GetRepresentativeRecipe()
    {
        return recipeIDs.Count > 0 ? TemporalSingleton<RecipesManager>.Me.GetRecipeTemplate(recipeIDs[0]) : null;
    }
}
