/*
 * The game's music: the main-menu music and the kitchen radio, each of which can be muted at once.
 */
using System.Collections.Generic;
using CS.Settings.INI;
using DarkTonic.MasterAudio;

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

    /// <summary>The music playing: the main menu's or the radio's.</summary>
    public MusicMode CurrentMode { get; private set; } = MusicMode.Radio;

    /// <summary>Whether the radio plays quieter, under the pause menu.</summary>
    public bool RadioDecreased { get; private set; }

    /// <summary>The volumes the player saved take effect when the game starts.</summary>
    private void Start()
    {
        float Saved(string key) => GlobalConfig.GetFloat("audio", key, Constants.DefaultSettings.GetFloat("audio", key, 1));
        MasterAudio.SetBusVolumeByName("[SFX]", Saved("sounds"));
        MasterAudio.SetBusVolumeByName("[Ambient]", Saved("ambient"));
        MasterAudio.SetBusVolumeByName("[Music]", Volume = Saved("music"));
    }

    /// <summary>Switches to the music of the mode, muted or not.</summary>
    public void ChangeMusicSource(MusicMode mode, bool mute, bool instantly)
    {
        CurrentMode = mode;
        if (mode == MusicMode.Radio)
        {
            RadioDecreased = false;
        }

        if (mute)
        {
            InstantMute(mode);
        }
        else
        {
            InstantUnmute(mode);
        }
    }

    public void DecreaseRadio()
    {
        RadioDecreased = true;
    }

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
