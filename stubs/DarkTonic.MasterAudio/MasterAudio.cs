// Stand-in for Master Audio (DarkTonic.MasterAudio; Dark Tonic's asset, not available here): plays nothing;
// keeps what was played, the mute state and the bus volumes in memory for the host and tests.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio;

public class PlaySoundResult
{
    public bool SoundPlayed { get; set; }
    public bool SoundScheduled { get; set; }
}

// One play call as recorded by the stand-in.
public sealed class PlayedSound
{
    public string Name, Variation;
    public Transform Transform;
    public float Volume, Delay, Time;
    public bool Follows, Stopped;
}

public class MasterAudio : MonoBehaviour
{
    static readonly List<PlayedSound> s_Played = new List<PlayedSound>();
    static readonly Dictionary<string, float> s_Buses = new Dictionary<string, float>();

    // Host side: every sound played since the last Engine.Reset or ClearPlayed, in order.
    public static IReadOnlyList<PlayedSound> Played => s_Played;
    public static void ClearPlayed() => s_Played.Clear();
    public static bool IsMuted { get; private set; }
    public static IReadOnlyDictionary<string, float> BusVolumes => s_Buses;
    internal static void ResetState() { s_Played.Clear(); s_Buses.Clear(); IsMuted = false; }

    static PlaySoundResult Record(string name, Transform t, float volume, float delay, string variation, bool follows)
    {
        if (string.IsNullOrEmpty(name)) return new PlaySoundResult();
        s_Played.Add(new PlayedSound { Name = name, Transform = t, Volume = volume, Delay = delay, Variation = variation, Follows = follows, Time = UnityEngine.Time.time });
        return new PlaySoundResult { SoundPlayed = !IsMuted, SoundScheduled = delay > 0f };
    }

    public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        => Record(sType, null, volumePercentage, delay, variationName, false);
    public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null)
        => Record(sType, null, volumePercentage, delay, variationName, false).SoundPlayed;
    public static PlaySoundResult PlaySound3DAtTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        => Record(sType, sourceTrans, volumePercentage, delay, variationName, false);
    public static bool PlaySound3DAtTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null)
        => Record(sType, sourceTrans, volumePercentage, delay, variationName, false).SoundPlayed;
    public static PlaySoundResult PlaySound3DFollowTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        => Record(sType, sourceTrans, volumePercentage, delay, variationName, true);

    public static void StopSoundGroupOfTransform(Transform sourceTrans, string sType)
    {
        foreach (var p in s_Played) if (p.Transform == sourceTrans && p.Name == sType) p.Stopped = true;
    }
    public static void StopAllOfSound(string sType)
    {
        foreach (var p in s_Played) if (p.Name == sType) p.Stopped = true;
    }
    public static void FadeOutAllOfSound(string sType, float fadeTime) => StopAllOfSound(sType);

    public static void MuteEverything() => IsMuted = true;
    public static void UnmuteEverything() => IsMuted = false;
    public static void SetBusVolumeByName(string busName, float newVolume) => s_Buses[busName] = newVolume;
    public static float GetBusVolume(string busName) => s_Buses.TryGetValue(busName, out var v) ? v : 1f;
}
