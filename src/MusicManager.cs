/*
 * The game's music: the main-menu music and the kitchen radio, each of which can be muted at once.
 */
using System.Collections.Generic;

public class MusicManager : Singleton<MusicManager>
{
    public enum MusicMode
    {
        MainMenu,
        Radio,
    }

    private readonly HashSet<MusicMode> muted = new HashSet<MusicMode>();

    /// <summary>The music volume the player has set.</summary>
    public float Volume { get; private set; } = 1f;

    public void UpdateVolume(float volume)
    {
        Volume = volume;
    }

    public bool IsMuted(MusicMode mode) => muted.Contains(mode);

    public void InstantMute(MusicMode mode)
    {
        muted.Add(mode);
    }

    public void InstantUnmute(MusicMode mode)
    {
        muted.Remove(mode);
    }
}
