/*
 * A logo photo mode can put on the picture: its name key, its picture and the pictures drawn for
 * particular languages.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhotomodeLogoData : ScriptableObject
{
    [SerializeField] private string logoName;
    [SerializeField] private Sprite baseLogoSprite;
    [SerializeField] private List<PhotomodeLanguageSprite> languageLogos = new List<PhotomodeLanguageSprite>();

    public string LogoName => logoName;
    public Sprite BaseLogoSprite => baseLogoSprite;

    /// <summary>The logo drawn for the language, or null where it has none.</summary>
    public Sprite GetLogoForLangauge(string language)
    {
        return languageLogos.Find(logo => logo.language == language)?.sprite;
    }
}
