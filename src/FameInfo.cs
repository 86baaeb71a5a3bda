using System;

/// <summary>
/// One fame level: the fame it starts at and how long each day phase lasts in real minutes.
/// </summary>
[Serializable]
public class FameInfo
{
    public int level;
    public int minFame;
    public float PreparationPhaseInRealMinutes = 4f;
    public float serveTimeInRealMinutes = 5f;
    public float CleaningPhaseInRealMinutes = 2f;
}
