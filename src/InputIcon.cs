using System;

/// <summary>
/// A key name with its icons, as the icon asset lists them.
/// </summary>
[Serializable]
public class InputIcon
{
    public string keyName;
    public InputSpritePack keyIcon;
}
