using System.Collections.Generic;
using System.Linq;
using CS.Level;
using DarkTonic.MasterAudio;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class KitchenObjectsTests
{
    private static T Find<T>(string name = null) where T : Component
    {
        return Object.FindObjectsOfType<T>().Single(x => name == null || x.name == name);
    }

    /// <summary>The player turns to face the thing from a step away.</summary>
    private static void LookAt(Component target)
    {
        Transform view = Camera.main.transform;
        view.position = target.transform.position + new Vector3(0f, 0f, -1f);
        view.rotation = Quaternion.identity;
        Engine.Step(0.1f);
    }

    private static void Press(KeyCode key)
    {
        UnityEngine.Input.SetKey(key, true);
        Engine.Step(0.1f);
        UnityEngine.Input.SetKey(key, false);
        Engine.Step(0.1f);
    }

    private static void Click(Component target)
    {
        LookAt(target);
        Press(KeyCode.Mouse0);
    }

    [Fact]
    public void TheExtinguisherIsTakenFromItsRackAndHungBackKinematic()
    {
        KitchenRun.Start();
        var rack = Find<ExtinguisherSpawnPoint>();
        var extinguisher = Find<Extinguisher>();
        var registered = new List<IMovable>();
        var unregistered = new List<IMovable>();
        rack.MovableRegistered += registered.Add;
        rack.MovableUnregistered += unregistered.Add;
        Assert.True(extinguisher.GetComponent<Rigidbody>().isKinematic);

        Click(rack);
        Assert.Same(extinguisher, Player.Me.ActiveMovable);
        Assert.Equal(new IMovable[] { extinguisher }, unregistered);
        Assert.Null(rack.spawn);
        Assert.Same(rack, extinguisher.PreviousSpawnPoint);
        Assert.Same(Player.Me.HandSpawnPoint, extinguisher.OwnerSpawnPoint);
        Assert.Contains(MasterAudio.Played, s => s.Name == "ExtinguisherPick");

        Click(rack);
        Assert.Same(extinguisher, rack.spawn);
        Assert.Equal(new IMovable[] { extinguisher }, registered);
        Assert.Null(Player.Me.ActiveMovable);
        Assert.True(extinguisher.GetComponent<Rigidbody>().isKinematic);
        Assert.True(rack.IsBusy);
    }

    [Fact]
    public void ASlotTakesWhatItsRulesAllowAndTheStandListsIt()
    {
        KitchenRun.Start();
        var counter = Find<WorkStand>("Counter");
        var counterSlot = Find<SpawnPoint>("CounterSlot");
        var mixerSlot = Find<MixerSpawnPoint>();
        var extinguisher = Find<Extinguisher>();
        Click(Find<ExtinguisherSpawnPoint>());

        // The mixer's base takes only its jugs.
        Assert.False(SpawnPoint.CheckDestination(extinguisher, mixerSlot, out CS.PlayerLogic.MoveCode code));
        Assert.Equal(CS.PlayerLogic.MoveCode.SpawnPoint_Function, code);

        Click(counterSlot);
        Assert.Same(extinguisher, counterSlot.spawn);
        Assert.Same(counter, extinguisher.Owner);
        var fan = Find<MovableFan>();
        Assert.Equal(new Tool[] { fan, extinguisher }, counter.Tools);
        Assert.Same(extinguisher, counter.ActiveMovable);
        Assert.False(counterSlot.GetComponent<Collider>().enabled || !counterSlot.IsBusy);

        Click(counterSlot);
        Assert.Same(extinguisher, Player.Me.ActiveMovable);
        Assert.Equal(new Tool[] { fan }, counter.Tools);
        Assert.Null(counter.ActiveMovable);
        Assert.True(counterSlot.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void TheJugMixesWhileTheMixerRunsAndTakingItOutStopsTheMixer()
    {
        KitchenRun.Start();
        var mixer = Find<MixerStand>();
        var jug = Find<MixContainer>();
        var jugSlot = Find<MixContainerSpawnPoint>();

        Click(mixer);
        Assert.True(mixer.IsRunning && jug.IsMixing && jugSlot.IsMixerOn);

        Click(jug);
        Assert.Same(jug, Player.Me.ActiveMovable);
        Assert.False(mixer.IsRunning || jug.IsMixing || jugSlot.IsMixerOn);

        // Back on its base the jug follows the switch again, once.
        Click(Find<MixerSpawnPoint>());
        Click(mixer);
        Click(mixer);
        Assert.False(jug.IsMixing);
    }

    [Fact]
    public void TheMopIsPinnedOnItsSlotAndItsSaveRestoresThePairing()
    {
        KitchenRun.Start();
        var slot = Find<MopSpawnPoint>();
        var handle = Find<MopGrabberHand>();
        Assert.Same(handle, slot.spawn);

        Click(slot);
        Assert.Same(handle, Player.Me.ActiveMovable);
        string emptySlot = JsonConvert.SerializeObject(slot.SaveYourself());

        Mop.IsActive = true;
        Click(slot);
        Assert.Same(handle, slot.spawn);
        Assert.True(handle.rb.isKinematic && handle.mop.rb.isKinematic);
        Assert.False(Mop.IsActive);
        Assert.Equal(slot.transform.Find("MopPosHandle").position, handle.mop.transform.position);
        Assert.Same(slot.LookAtTarget, handle.mopStick.lookAtTarget);

        ISavePack pinned = (ISavePack)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(slot.SaveYourself()), slot.SaveYourself().GetType());
        Click(slot);
        Assert.Null(slot.spawn);
        pinned.AfterLoad();
        Assert.Same(handle, slot.spawn);
        Assert.Contains("\"mopId\":-1", emptySlot);
    }
}
