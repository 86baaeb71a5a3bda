/*
 * A picture drawn for one language, such as a frame or logo with words on it.
 */
using System;
using UnityEngine;

[Serializable]
public class PhotomodeLanguageSprite
{
    public string language;
    public Sprite sprite;
}
