/*
 * The register of who receives the game's tips, by kind of tip.
 */
using System;
using System.Collections.Generic;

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
}
