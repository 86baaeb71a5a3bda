using System;

/// <summary>
/// What a Christmas dinner game is set to: its game time and number of cardboards, whether it is
/// a new game and whether it plays its tutorial.
/// </summary>
[Serializable]
public class ChristmasDinnerData
{
    public int gameTime;
    public int cardboardsNumber;
    public bool newGame;
    public bool withTutorial;

    public ChristmasDinnerData(int gameTime, int cardboardsNumber, bool newGame, bool withTutorial)
    {
        this.gameTime = gameTime;
        this.cardboardsNumber = cardboardsNumber;
        this.newGame = newGame;
        this.withTutorial = withTutorial;
    }
}
