using System;

/// <summary>
/// The mode the game runs in; sandbox variants carry the Sandbox flag beside their mode.
/// </summary>
[Flags]
public enum GameState
{
    None = 0,
    Menu = 1 << 0,
    Career = 1 << 1,
    Sandbox = 1 << 2,
    CookingSchool = 1 << 3,
    FoodNetwork = 1 << 4,
    ChristmasDinner = 1 << 5,
    Leaderboards = 1 << 6,
    SuperhotMode = 1 << 7,
    Baking = 1 << 8,
    Pizza = 1 << 9,
    Shelter = 1 << 10,
    BakingSandbox = Baking | Sandbox,
    PizzaSandbox = Pizza | Sandbox,
    ShelterSandbox = Shelter | Sandbox,
}
