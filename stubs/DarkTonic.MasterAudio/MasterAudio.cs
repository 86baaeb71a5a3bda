// Stand-in for Master Audio (DarkTonic.MasterAudio; Dark Tonic's asset, not available here): plays nothing,
// keeps what was played, the mute state and bus volumes in memory for the host and tests.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaySoundResult
    {
        public bool SoundPlayed { get; set; }
        public bool SoundScheduled { get; set; }
        public SoundGroupVariation ActingVariation { get; set; }
    }

    public class SoundGroupVariation : MonoBehaviour
    {
        public bool IsPlaying { get; internal set; }
        public void Stop() => IsPlaying = false;
        public void FadeOutNow() => IsPlaying = false;
    }

    // One PlaySound call as recorded by the stand-in.
    public sealed class PlayedSound
    {
        public string Name;
        public string Variation;
        public Transform Transform;
        public float Volume;
        public float Delay;
        public bool Follows;
        public float Time;
        public bool Stopped;
    }

    public class MasterAudio : MonoBehaviour
    {
        static readonly List<PlayedSound> s_Played = new List<PlayedSound>();
        static readonly Dictionary<string, float> s_Buses = new Dictionary<string, float>();

        // Host side: every sound played since the last Reset/ClearPlayed, in order.
        public static IReadOnlyList<PlayedSound> Played => s_Played;
        public static void ClearPlayed() => s_Played.Clear();
        public static bool IsMuted { get; private set; }
        public static float MasterVolumeLevel { get; set; } = 1f;
        public static float PlaylistMasterVolume { get; set; } = 1f;
        public static bool MixerMuted { get => IsMuted; set => IsMuted = value; }
        internal static void ResetState() { s_Played.Clear(); s_Buses.Clear(); IsMuted = false; MasterVolumeLevel = 1f; PlaylistMasterVolume = 1f; }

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
        public static bool PlaySound3DFollowTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null)
            => Record(sType, sourceTrans, volumePercentage, delay, variationName, true).SoundPlayed;
        public static PlaySoundResult PlaySound3DAtVector3(string sType, Vector3 position, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null)
            => Record(sType, null, volumePercentage, delay, variationName, false);
        public static bool PlaySound3DAtVector3AndForget(string sType, Vector3 position, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null)
            => Record(sType, null, volumePercentage, delay, variationName, false).SoundPlayed;

        public static void StopSoundGroupOfTransform(Transform sourceTrans, string sType)
        {
            foreach (var p in s_Played) if (p.Transform == sourceTrans && p.Name == sType) p.Stopped = true;
        }
        public static void StopAllSoundsOfTransform(Transform sourceTrans)
        {
            foreach (var p in s_Played) if (p.Transform == sourceTrans) p.Stopped = true;
        }
        public static void FadeOutSoundGroupOfTransform(Transform sourceTrans, string sType, float fadeTime) => StopSoundGroupOfTransform(sourceTrans, sType);
        public static void StopAllOfSound(string sType)
        {
            foreach (var p in s_Played) if (p.Name == sType) p.Stopped = true;
        }
        public static void FadeOutAllOfSound(string sType, float fadeTime) => StopAllOfSound(sType);
        public static void StopEverything() { foreach (var p in s_Played) p.Stopped = true; }
        public static bool IsTransformPlayingSoundGroup(string sType, Transform sourceTrans) =>
            s_Played.Exists(p => p.Transform == sourceTrans && p.Name == sType && !p.Stopped && p.Follows);

        public static void MuteEverything() => IsMuted = true;
        public static void UnmuteEverything() => IsMuted = false;
        public static void PauseEverything() { }
        public static void UnpauseEverything() { }

        public static void SetBusVolumeByName(string busName, float newVolume) => s_Buses[busName] = newVolume;
        public static float GetBusVolume(string busName) => s_Buses.TryGetValue(busName, out var v) ? v : 1f;
        public static IReadOnlyDictionary<string, float> BusVolumes => s_Buses;
    }
}
