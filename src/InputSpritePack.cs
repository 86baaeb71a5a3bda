using System;
using UnityEngine;

/// <summary>
/// A button's icon, as shown normally and while held.
/// </summary>
[Serializable]
public class InputSpritePack
{
    public Sprite Normal;
    public Sprite Pressed;
}
