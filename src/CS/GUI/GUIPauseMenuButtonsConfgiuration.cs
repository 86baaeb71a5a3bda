/*
 * Which pause menu buttons each game mode offers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CS.GUI
{
    public class GUIPauseMenuButtonsConfgiuration : ScriptableObject
    {
        [Serializable]
        public class GameStateButtons
        {
            public GameState gameState;
            public List<GUIPauseMenuButtonType> buttons = new List<GUIPauseMenuButtonType>();
        }

        public List<GameStateButtons> configurations = new List<GameStateButtons>();

        /// <summary>The buttons of the game mode; none for a mode the configuration lacks.</summary>
        public List<GUIPauseMenuButtonType> GetAllGUIPauseMenuButtonsByGameState(GameState gameState)
        {
            return configurations.Find(c => c.gameState == gameState)?.buttons ?? new List<GUIPauseMenuButtonType>();
        }
    }
}
