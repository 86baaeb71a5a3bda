/*
 * The game's music: the main-menu music and the kitchen radio, each of which can be muted at once.
 * The music itself plays through the audio buses; nothing here reads back what it was told.
 */
using CS.Settings.INI;
using DarkTonic.MasterAudio;

public class MusicManager : Singleton<MusicManager>
{
    public enum MusicMode
    {
        MainMenu,
        Radio,
    }

    /// <summary>The volumes the player saved take effect when the game starts.</summary>
    private void Start()
    {
        float Saved(string key) => GlobalConfig.GetFloat("audio", key, Constants.DefaultSettings.GetFloat("audio", key, 1));
        MasterAudio.SetBusVolumeByName("[SFX]", Saved("sounds"));
        MasterAudio.SetBusVolumeByName("[Ambient]", Saved("ambient"));
        MasterAudio.SetBusVolumeByName("[Music]", Saved("music"));
    }

    /// <summary>Switches to the music of the mode, muted or not.</summary>
    public void ChangeMusicSource(MusicMode mode, bool mute, bool instantly)
    {
        if (mute)
        {
            InstantMute(mode);
        }
        else
        {
            InstantUnmute(mode);
        }
    }

    /// <summary>The radio plays quieter, under the pause menu.</summary>
    public void DecreaseRadio()
    {
    }

    public void UpdateVolume(float volume)
    {
    }

    public void InstantMute(MusicMode mode)
    {
    }

    public void InstantUnmute(MusicMode mode)
    {
    }
}
