/*
 * The register of who receives the game's tips, by kind of tip, and the sender the game calls at
 * each tip's moment. A tip's title and text are its kind's keys ("hintorial_<kind>" and
 * "hintorial_<kind>_desc"); the player gets each kind once, but notifications every time.
 */
using System;
using System.Collections.Generic;
using CS.GUI;
using UnityEngine;

public class Hintorial : Singleton<Hintorial>
{
    private readonly Dictionary<HintorialType, Action<HintorialArgs>> receivers = new Dictionary<HintorialType, Action<HintorialArgs>>();

    public void Register(HintorialType type, Action<HintorialArgs> receiver)
    {
        receivers.TryGetValue(type, out var existing);
        receivers[type] = existing + receiver;
    }

    public void Deregister(HintorialType type, Action<HintorialArgs> receiver)
    {
        if (receivers.TryGetValue(type, out var existing))
        {
            receivers[type] = existing - receiver;
        }
    }

    public void Send(HintorialType type)
    {
        string key = "hintorial_" + type;
        bool notification = type.ToString().StartsWith("Notification");
        if ((!notification && PlayerPrefs.GetInt(key) == 1) || !receivers.TryGetValue(type, out var receiver) || receiver == null)
        {
            return;
        }

        if (!notification)
        {
            PlayerPrefs.SetInt(key, 1);
        }

        receiver(new HintorialArgs { title = key, description = key + "_desc" });
    }

    /// <summary>The kitchen has started, its tip window registered: the player's first tip.</summary>
    private void Start()
    {
        Send(HintorialType.Start);
    }

    /// <summary>A tip that came while another window was open is offered again each frame.</summary>
    private void Update()
    {
        GUIKitchen.Me?.hintorialWindow.TrialUpdate();
    }
}
