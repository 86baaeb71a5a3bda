/*
 * A frame photo mode can lay over the picture: its name key, how the image is drawn, its picture
 * and the pictures drawn for particular languages.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhotomodeFrameData : ScriptableObject
{
    [SerializeField] private string frameName;
    [SerializeField] private Image.Type imageType = Image.Type.Sliced;
    [SerializeField] private Sprite baseFrameSprite;
    [SerializeField] private List<PhotomodeLanguageSprite> languageFrames = new List<PhotomodeLanguageSprite>();

    public string FrameName => frameName;
    public Image.Type ImageType => imageType;
    public Sprite BaseFrameSprite => baseFrameSprite;

    /// <summary>The frame drawn for the language, or null where it has none.</summary>
    public Sprite GetFrameForLangauge(string language)
    {
        return languageFrames.Find(frame => frame.language == language)?.sprite;
    }
}
