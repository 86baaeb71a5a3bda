using System;

/// <summary>
/// What a Christmas dinner game is set to: how many guests and courses.
/// </summary>
[Serializable]
public class ChristmasDinnerData
{
    public int guests;
    public int courses;
}
