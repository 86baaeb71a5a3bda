// Stand-in for Master Audio (DarkTonic.MasterAudio; Dark Tonic's asset, not available here): a sound device
// that plays nothing.
using UnityEngine;

namespace DarkTonic.MasterAudio;

public class MasterAudio : MonoBehaviour
{
    /// <summary>
    /// Every method in this stub has an empty body, so no sound plays and no bus or mute setting
    /// changes, unlike Master Audio.
    /// </summary>
    public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null, bool isChaining = false, bool isSingleSubscribedPlay = false) { }
    public static void PlaySound3DAtTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null, bool isChaining = false, bool isSingleSubscribedPlay = false) { }
    public static void PlaySound3DAtTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null) { }
    public static void PlaySound3DFollowTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delay = 0f, string variationName = null, double? timeToSchedulePlay = null, bool isChaining = false, bool isSingleSubscribedPlay = false) { }
    public static void StopSoundGroupOfTransform(Transform sourceTrans, string sType) { }
    public static void MuteEverything() { }
    public static void UnmuteEverything() { }
    public static void SetBusVolumeByName(string busName, float newVolume) { }
}
