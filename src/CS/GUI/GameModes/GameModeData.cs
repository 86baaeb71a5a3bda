/*
 * How a game mode presents itself in the menu: its icons, name, description and banner, with a
 * banner per language where one exists.
 */
using System.Collections.Generic;
using UnityEngine;
using WIUtils;

namespace CS.GUI.GameModes
{
    public class GameModeData : ScriptableObject
    {
        public Sprite icon;
        public Sprite iconHighlight;
        public string nameLocID;
        public string descriptionLocID;
        public Sprite banner;
        public List<SerializablePair<SystemLanguage, Sprite>> localizedBannerSprites = new List<SerializablePair<SystemLanguage, Sprite>>();
    }
}
