/*
 * Opens the dish analyzer for a recipe and spends today's use.
 */
using CS.GUI;

public class DishAnalyzerPerk : OncePerDayPerk
{
  public void Execute(Recipe recipe)
  {
    GUIKitchen.Me.dishAnalyzerWindow.OpenWindow(recipe);
    this.PerkUsed();
  }
}
