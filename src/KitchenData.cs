/*
 * A kitchen the game can be played in: its id (the name of its scene), its name and the game
 * modes it can be played in.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class KitchenData
{
    public string ID;
    public string NameLocID;
    public List<GameState> GameModes = new List<GameState>();
}
