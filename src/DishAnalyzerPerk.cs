/*
 * Opens the dish analyzer for a recipe and spends today's use.
 */
using CS.GUI;

public class DishAnalyzerPerk : OncePerDayPerk
{
  public void Execute(Recipe r)
  {
    GUIKitchen.Me.dishAnalyzerWindow.OpenWindow(r);
    this.PerkUsed();
  }
}
