/*
 * A category of hashtags (ingredients, taste, texture, special): its hashtags with their icons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BakingHashtagCategory
{
    public string Name;
    public Dictionary<string, Sprite> AvailableHashtags = new Dictionary<string, Sprite>();
}
