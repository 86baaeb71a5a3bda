/*
 * The mixer's base: the player switches it on and off with a click, and what sits in its slot
 * follows the switch.
 */
using System;
using DarkTonic.MasterAudio;

public class MixerStand : WorkStand
{
    public event Action OnSwitchOn;
    public event Action OnSwitchOff;

    public bool IsRunning { get; private set; }

    public override void OnLeftClick()
    {
        base.OnLeftClick();
        if (IsRunning)
        {
            StopBlend();
        }
        else
        {
            StartBlend();
        }
    }

    public void StartBlend()
    {
        IsRunning = true;
        MasterAudio.PlaySound3DFollowTransform("Mixer", transform);
        OnSwitchOn?.Invoke();
    }

    public void StopBlend()
    {
        IsRunning = false;
        MasterAudio.StopSoundGroupOfTransform(transform, "Mixer");
        OnSwitchOff?.Invoke();
    }
}
