/*
 * Exercises kitchen objects through the player's own clicks: tools taken from and hung back on
 * slots, work stand slots and their rules, the drop zone, mixer, mop, fan, magic wand, drawer and
 * doors, the darts replay, the delivery cart and order cards. Find returns the one active
 * component of a type, optionally by name, and Click confirms open windows, aims and presses the
 * left mouse button, so steps run in the order a player would take them. Several tests serialise
 * an object's save with Newtonsoft.Json, change the scene, then deserialise it and call AfterLoad
 * to restore the earlier state. Run steps the engine in 0.1 s frames.
 */
using System.Collections.Generic;
using System.Linq;
using CS.Level;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static KitchenRun;

public class KitchenObjectsTests
{
    private static T Find<T>(string name = null) where T : Component
    {
        // Single throws when no object or more than one matches, so each lookup also asserts
        // uniqueness; without a name, the type alone must be unique. This FindObjectsOfType
        // overload skips inactive objects.
        return Object.FindObjectsOfType<T>().Single(x => name == null || x.name == name);
    }

    /// <summary>Closes a tip still open, as the player would, then aims at the target and clicks.</summary>
    internal static void Click(Component target)
    {
        Program.ConfirmOpenWindows();
        LookAt(target);
        Press(KeyCode.Mouse0);
    }

    [Fact]
    public void ToolsAreTakenFromTheirSlotsAndTheExtinguisherIsHungBackKinematic()
    {
        KitchenRun.Start();
        var rack = Find<ExtinguisherSpawnPoint>();
        var extinguisher = Find<Extinguisher>();
        var registered = new List<IMovable>();
        var unregistered = new List<IMovable>();
        rack.MovableRegistered += registered.Add;
        rack.MovableUnregistered += unregistered.Add;
        Assert.True(extinguisher.GetComponent<Rigidbody>().isKinematic);

        // Taking the extinguisher unregisters it from the rack, clears the rack's spawn, makes the
        // hand its owner slot and records the rack as its previous slot.
        Click(rack);
        Assert.Same(extinguisher, Player.Me.ActiveMovable);
        // The first tool taken brings its tip.
        Assert.True(CS.GUI.GUIKitchen.Me.hintorialWindow.IsActive);
        Assert.Equal("Tools", CS.GUI.GUIKitchen.Me.hintorialWindow.Title);
        Assert.Equal(new IMovable[] { extinguisher }, unregistered);
        Assert.Null(rack.spawn);
        Assert.Same(rack, extinguisher.PreviousSpawnPoint);
        Assert.Same(Player.Me.HandSpawnPoint, extinguisher.OwnerSpawnPoint);

        // Hanging it back registers it once, empties the hand, keeps it kinematic and marks the
        // rack busy.
        Click(rack);
        Assert.Same(extinguisher, rack.spawn);
        Assert.Equal(new IMovable[] { extinguisher }, registered);
        Assert.Null(Player.Me.ActiveMovable);
        Assert.True(extinguisher.GetComponent<Rigidbody>().isKinematic);
        Assert.True(rack.IsBusy);

        var spoon = Find<SpoonController>();
        Click(spoon);
        // Compared by game object, since the held movable may be another component on the spoon's
        // object.
        Assert.Same(spoon.gameObject, Player.Me.ActiveMovable.gameObject);
    }

    [Fact]
    public void ASlotTakesWhatItsRulesAllowAndTheStandListsIt()
    {
        KitchenRun.Start();
        var counter = Find<WorkStand>("Counter");
        var counterSlot = Find<SpawnPoint>("CounterSlot");
        var mixerSlot = Find<MixerSpawnPoint>();
        var extinguisher = Find<Extinguisher>();
        // The extinguisher is taken first so it can be tried against the slots.
        Click(Find<ExtinguisherSpawnPoint>());

        // The mixer's base takes only its jugs.
        Assert.False(SpawnPoint.CheckDestination(extinguisher, mixerSlot, out CS.PlayerLogic.MoveCode code));
        Assert.Equal(CS.PlayerLogic.MoveCode.SpawnPoint_Function, code);

        Click(counterSlot);
        Assert.Same(extinguisher, counterSlot.spawn);
        Assert.Same(counter, extinguisher.Owner);
        var fan = Find<MovableFan>();
        // The counter lists the fan first, then the newly placed extinguisher.
        Assert.Equal(new Tool[] { fan, extinguisher }, counter.Tools);
        Assert.Same(extinguisher, counter.ActiveMovable);
        // Fails if the slot's collider is still enabled or the slot is not busy.
        Assert.False(counterSlot.GetComponent<Collider>().enabled || !counterSlot.IsBusy);

        Click(counterSlot);
        Assert.Same(extinguisher, Player.Me.ActiveMovable);
        Assert.Equal(new Tool[] { fan }, counter.Tools);
        Assert.Null(counter.ActiveMovable);
        Assert.True(counterSlot.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void TheDropZonePassesOnWhatIsPutThere()
    {
        KitchenRun.Start();
        var zone = Find<DummySpawnPoint>();
        var passed = new List<IMovable>();
        zone.MovableRegistered += passed.Add;
        // An empty-handed click passes nothing on; holding the extinguisher, the click hands it
        // over once and leaves both zone and hand empty.
        Click(zone);
        Assert.Empty(passed);

        Click(Find<ExtinguisherSpawnPoint>());
        Click(zone);
        Assert.Equal(new IMovable[] { Find<Extinguisher>() }, passed);
        Assert.Null(zone.spawn);
        Assert.Null(Player.Me.ActiveMovable);
    }

    [Fact]
    public void TheJugMixesWhileTheMixerRunsAndTakingItOutStopsTheMixer()
    {
        KitchenRun.Start();
        var mixer = Find<MixerStand>();
        var jug = Find<MixContainer>();
        var jugSlot = Find<MixContainerSpawnPoint>();

        // Switching the mixer on also turns on the jug slot's mixing state.
        Click(mixer);
        Assert.True(mixer.IsRunning && jugSlot.IsMixerOn);

        Click(jug);
        Assert.Same(jug, Player.Me.ActiveMovable);
        Assert.False(mixer.IsRunning || jugSlot.IsMixerOn);

        // Back on its base the jug follows the switch again, once.
        Click(Find<MixerSpawnPoint>());
        // Two clicks switch the mixer on and off again, and the slot ends off along with it.
        Click(mixer);
        Click(mixer);
        Assert.False(jugSlot.IsMixerOn);
    }

    [Fact]
    public void TheMopIsPinnedOnItsSlotAndItsSaveRestoresThePairing()
    {
        KitchenRun.Start();
        var slot = Find<MopSpawnPoint>();
        var handle = Find<MopGrabberHand>();
        // The handle starts out on its slot.
        Assert.Same(handle, slot.spawn);

        Click(slot);
        Assert.Same(handle, Player.Me.ActiveMovable);
        // Saved while the slot is empty; the final check expects mopId -1 in this save.
        string emptySlot = JsonConvert.SerializeObject(slot.SaveYourself());

        // Mop is set active before the handle is hung back, and hanging sets it inactive again.
        Mop.IsActive = true;
        Click(slot);
        Assert.Same(handle, slot.spawn);
        Assert.True(handle.rb.isKinematic && handle.mop.rb.isKinematic);
        Assert.False(Mop.IsActive);
        // Hanging places the mop at the slot's MopPosHandle child and aims the stick at the slot's
        // LookAtTarget.
        Assert.Equal(slot.transform.Find("MopPosHandle").position, handle.mop.transform.position);
        Assert.Same(slot.LookAtTarget, handle.mopStick.lookAtTarget);

        // The save holds the mop on its slot; after it is moved to the counter, loading brings it
        // back under the slot and leaves the counter slot empty, its collider on and the mop off
        // the counter's tools.
        Game.SaveLoadManager.SaveProgress("pinned");
        var counterSlot = Find<SpawnPoint>("CounterSlot");
        Click(slot);
        Click(counterSlot);
        Assert.Null(slot.spawn);
        Game.SaveLoadManager.LoadProgress("pinned");
        Assert.Same(handle, slot.spawn);
        Assert.Same(slot.transform, handle.transform.parent);
        Assert.Null(counterSlot.spawn);
        Assert.True(counterSlot.GetComponent<Collider>().enabled);
        Assert.DoesNotContain(handle, Find<WorkStand>("Counter").Tools);
        Assert.Contains("\"mopId\":-1", emptySlot);
    }

    private static void Run(float seconds)
    {
        // Run(1f) steps about ten frames; since t is summed in floats, the count can be off by
        // one.
        for (float t = 0f; t < seconds; t += 0.1f)
        {
            Engine.Step(0.1f);
        }
    }

    [Fact]
    public void AToolRaisesItsEventsGoesToTheHandsPivotAndSavesWhereItLies()
    {
        KitchenRun.Start();
        var extinguisher = Find<Extinguisher>();
        var rack = Find<ExtinguisherSpawnPoint>();
        int picked = 0, threw = 0;
        var hits = new List<Collision>();
        extinguisher.OnPicked += () => picked++;
        extinguisher.OnThrew += () => threw++;
        extinguisher.OnThrowCollisionEvent += hits.Add;
        // The pivot is set before picking so the hand's pivot target takes this value.
        extinguisher.PivotInHand = new Vector3(0f, 0.1f, 0f);
        // Id and save are captured while the extinguisher hangs on the rack, to be restored at the
        // end.
        int saveId = extinguisher.GlobalId;
        string onRack = JsonConvert.SerializeObject(extinguisher.SaveYourself());

        Click(rack);
        Assert.Equal(1, picked);
        Assert.Equal(new Vector3(0f, 0.1f, 0f), Player.Me.HandSpawnPoint.itemPivotTarget);
        Assert.Same(Player.Me.HandSpawnPoint.transform, extinguisher.transform.parent);
        // The animation controller must exist, as a component or through the property, and both
        // must be the same object.
        Assert.NotNull(extinguisher.GetComponent<CS.PhysicsController.MovableAnimationController>() ?? extinguisher.AnimationController);
        Assert.Same(extinguisher.AnimationController, extinguisher.GetComponent<CS.PhysicsController.MovableAnimationController>());

        // OnThrow and OnThrowCollision are called directly; each raises its event once, and the
        // collision passed in is the one reported.
        extinguisher.OnThrow();
        var hit = new Collision();
        extinguisher.OnThrowCollision(hit);
        Assert.Equal(1, threw);
        Assert.Same(hit, hits.Single());

        // The save made on the rack puts it back there, under the same save id.
        ((ISavePack)JsonConvert.DeserializeObject(onRack, typeof(ToolSave))).AfterLoad();
        Assert.Same(rack, extinguisher.OwnerSpawnPoint);
        Assert.Null(Player.Me.ActiveMovable);
        Assert.Equal(saveId, extinguisher.GlobalId);
        Assert.Contains(extinguisher, Game.SaveLoadManager.Saveables);
    }

    [Fact]
    public void TheFanSpinsUpAlongItsCurveWhenSwitchedAndItsSaveSwitchesItBack()
    {
        KitchenRun.Start();
        var fan = Find<MovableFan>();
        Transform blades = fan.transform.Find("Blades");
        // Degrees the blades turn during one 0.1 s step, from 2·acos(|dot|) of the two rotations;
        // Abs treats q and -q as one rotation and Min keeps rounding from pushing acos past 1. A
        // dot of about 0.809 gives 72 degrees.
        float Turn()
        {
            Quaternion before = blades.localRotation;
            Engine.Step(0.1f);
            return 2f * System.MathF.Acos(Mathf.Min(1f, Mathf.Abs(Quaternion.Dot(before, blades.localRotation)))) * Mathf.Rad2Deg;
        }

        LookAt(fan);
        Assert.Same(fan, CS.GUI.GUIKitchen.Me.hoverWindow.CurrentDisplayed);
        Press(KeyCode.F);
        Assert.True(fan.BladesAreSetOn);
        string on = JsonConvert.SerializeObject(fan.SaveYourself());
        // Just after switching on the turn per step is between 1 and 71 degrees, still spinning
        // up; after three seconds it reaches 72, rounded to one decimal.
        Assert.InRange(Turn(), 1f, 71f);
        Run(3f);
        Assert.Equal(72f, Turn(), 1);

        // The pad's X is the special action too, once the pad has taken over.
        Rewired.Joystick pad = Rewired.ReInput.AddJoystick("XInput Gamepad 1", new System.Guid(Scenes.XOneGuid));
        pad.SetButton("Left Stick Button", true);
        Engine.Step(0.1f);
        pad.SetButton("Left Stick Button", false);
        pad.SetButton("X", true);
        Engine.Step(0.1f);
        pad.SetButton("X", false);
        Engine.Step(0.1f);
        // X is released before the check, and the fan has been switched off.
        Assert.False(fan.BladesAreSetOn);
        Run(3f);
        Assert.Equal(0f, Turn(), 1);

        ((ISavePack)JsonConvert.DeserializeObject(on, typeof(MovableFan.MovableFanSave))).AfterLoad();
        Assert.True(fan.BladesAreSetOn);
    }

    [Fact]
    public void FairyTouchBringsOneWandAndTheWandsSpecialActionTidiesTheKitchen()
    {
        KitchenRun.Start();
        Assert.Empty(Object.FindObjectsOfType<MagicWand>());
        var perk = SkillSystem.GetPerk<FairyTouch>();

        perk.Unlock();
        // After Unlock and CreateMagicWand and one step, exactly one wand exists, at (0, 1, 3).
        perk.CreateMagicWand();
        Engine.Step(0.1f);
        var wand = Object.FindObjectsOfType<MagicWand>().Single();
        Assert.Equal(new Vector3(0f, 1f, 3f), wand.transform.position);

        // A bare object registered as a fractured piece; the wand's special action on F destroys
        // it, which Unity's overloaded == reports as null.
        var piece = new GameObject("Piece");
        Game.KitchenServices.FracturedObjects.Pieces.Add(piece);

        Click(wand);
        Program.ConfirmOpenWindows();
        Press(KeyCode.F);
        Assert.True(piece == null);

        // Locking the perk again removes the wand after one step.
        perk.ForceSetUnlock(false);
        Engine.Step(0.1f);
        Assert.Empty(Object.FindObjectsOfType<MagicWand>());

        // The wand that unlocking brings back is taken into the emptied hand.
        perk.Unlock();
        Engine.Step(0.1f);
        wand = Object.FindObjectsOfType<MagicWand>().Single();
        Click(wand);
        Assert.Same(wand, Player.Me.ActiveMovable);
    }

    /// <summary>
    /// A 0.1 m box with a rigidbody and MovablePhysics at the given position, used to put things in
    /// and above the drawer.
    /// </summary>
    private static MovablePhysics Cup(Vector3 position)
    {
        var cup = new GameObject("Cup");
        cup.transform.position = position;
        cup.AddComponent<Rigidbody>();
        cup.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
        return cup.AddComponent<MovablePhysics>();
    }

    [Fact]
    public void TheCabinetDoorGatesTheDrawerWhichCarriesItsContentsAndKeepsOutWhatStandsAboveIt()
    {
        KitchenRun.Start();
        var door = Find<Door>("CabinetDoor");
        var drawer = Find<Drawer>();
        Vector3 closed = drawer.transform.position;
        // Placed 0.1 above the closed drawer; after one step the drawer has parented it and made
        // it kinematic.
        MovablePhysics inside = Cup(closed + new Vector3(0f, 0.1f, 0f));
        Engine.Step(0.1f);
        Assert.Same(drawer.transform, inside.transform.parent);
        Assert.True(inside.MoveRigidbody.isKinematic);

        // With the cabinet door shut, clicking the drawer leaves it closed.
        Click(drawer);
        Assert.False(drawer.IsDrawerOpen);

        Click(door);
        Assert.True(door.IsDoorOpened);
        Run(1f);
        // One second after the click the door stands at 90 degrees, rounded to one decimal.
        Assert.Equal(90f, door.doorRigidbody.transform.localRotation.eulerAngles.y, 1);

        Click(drawer);
        Assert.True(drawer.IsDrawerOpen);
        Run(0.5f);
        // Half a second slides the drawer 0.4 forward on z; the cup is unparented and no longer
        // kinematic.
        Assert.Equal(closed + new Vector3(0f, 0f, 0.4f), drawer.transform.position);
        Assert.Null(inside.transform.parent);
        Assert.False(inside.MoveRigidbody.isKinematic);
        // Clicking the door while the drawer is open leaves the door open.
        Click(door);
        Assert.True(door.IsDoorOpened);

        string open = JsonConvert.SerializeObject(drawer.SaveYourself());
        // A cup 0.4 above the open drawer blocks closing: the drawer stays open and in place until
        // the cup is destroyed.
        MovablePhysics tooTall = Cup(drawer.transform.position + new Vector3(0f, 0.4f, 0f));
        Click(drawer);
        Run(0.5f);
        Assert.True(drawer.IsDrawerOpen);
        Assert.Equal(closed + new Vector3(0f, 0f, 0.4f), drawer.transform.position);
        Object.Destroy(tooTall.gameObject);
        Engine.Step(0.1f);

        // Closing now returns the drawer to its start position and takes the cup back as a child.
        Click(drawer);
        Run(0.5f);
        Assert.False(drawer.IsDrawerOpen);
        Assert.Equal(closed, drawer.transform.position);
        Assert.Same(drawer.transform, inside.transform.parent);

        var pantry = Find<Door>("PantryDoor");
        // The pantry door swings to 270 degrees and back to 0, each within half a second.
        Click(pantry);
        Run(0.5f);
        Assert.Equal(270f, pantry.transform.localEulerAngles.y, 1);
        Click(pantry);
        Run(0.5f);
        Assert.Equal(0f, pantry.transform.localEulerAngles.y, 1);

        ((ISavePack)JsonConvert.DeserializeObject(open, typeof(DrawerSave))).AfterLoad();
        // Restoring the save taken while open reopens the drawer; the door's own save round trip
        // keeps it open.
        Assert.True(drawer.IsDrawerOpen);
        ((ISavePack)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(door.SaveYourself()), typeof(DoorSave))).AfterLoad();
        Assert.True(door.IsDoorOpened);
    }

    [Fact]
    public void TheDartsReplayRunsAtHalfSpeedFliesTheDartBackAndEndsOnItsHitPose()
    {
        KitchenRun.Start();
        var shield = Find<DartsShieldSlowMontion>();
        var dart = new GameObject("Dart");
        // The dart sits 0.1 right and 0.2 above the shield, turned 30 degrees; this pose is the
        // hit pose the replay must end on.
        dart.transform.position = shield.transform.position + new Vector3(0.1f, 0.2f, 0f);
        dart.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
        Vector3 hit = dart.transform.position;

        // Starting the replay halves the time scale and turns on the slow-motion camera aimed at
        // the dart; after one step the dart is more than 0.5 away from its hit point.
        shield.StartSlowMontion(dart);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(shield.SlowMoCamera.activeSelf && DartsShieldSlowMontion.isInSlowMotion);
        Assert.Same(dart, shield.SlowMoCamera.GetComponent<DartsShieldCamera>().Target);
        Engine.Step(0.1f);
        Assert.True(Vector3.Distance(hit, dart.transform.position) > 0.5f);

        // Up to a hundred steps for the replay to finish, after which time scale is 1 again and
        // the dart is back exactly at its hit pose.
        for (int frame = 0; frame < 100 && DartsShieldSlowMontion.isInSlowMotion; frame++)
        {
            Engine.Step(0.1f);
        }

        Assert.False(DartsShieldSlowMontion.isInSlowMotion || shield.SlowMoCamera.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(hit, dart.transform.position);
        Assert.True(Quaternion.Euler(0f, 30f, 0f) == dart.transform.rotation);

        // A key skips the replay.
        shield.StartSlowMontion(dart);
        Engine.Step(0.1f);
        Press(KeyCode.Space);
        Assert.Equal((false, 1f), (DartsShieldSlowMontion.isInSlowMotion, Time.timeScale));
        Assert.Equal(hit, dart.transform.position);
    }

    [Fact]
    public void TheDeliveryCartMergesLinesByPrice()
    {
        KitchenRun.Start();
        var cart = new FastDeliveryCart();
        // Initialized with null; ValueChanged reports the running total after each add.
        cart.Initialize(null);
        var totals = new List<float>();
        var added = new List<string>();
        cart.ValueChanged += totals.Add;
        cart.ItemAdded += x => added.Add("+");
        var tomato = new Configuration.PricesConfigurationData.PriceData { price = 2.5f };
        var salt = new Configuration.PricesConfigurationData.PriceData { price = 4f };

        // The two tomato adds share a price and merge into one line of 4, so ItemAdded fires only
        // for the two distinct lines; the first total is 3 × 2.5 = 7.5.
        cart.AddItem(tomato, 3, 1f);
        cart.AddItem(tomato, 1, 2f);
        cart.AddItem(salt, 1, 0.5f);
        Assert.Equal(new[] { 4, 1 }, cart.Items.Select(x => x.Quantity));
        Assert.Equal(new[] { 7.5f, 10f, 12f }, totals);
        Assert.Equal(new[] { "+", "+" }, added);
    }

    [Fact]
    public void TheOrderCardFollowsItsRecipeAndIsTakenAndDroppedOnTheTray()
    {
        KitchenRun.Start();
        var order = Find<Order>();
        Transform board = order.transform.parent;
        Text timeLeft = order.transform.Find("TimeLeft").GetComponent<Text>();
        // The time label shows the recipe's remaining time as formatted by TimeToMinuteString.
        Assert.Equal(Recipe.TimeToMinuteString(order.recipe.RemainingTime), timeLeft.text);

        var note = order.GetComponentInChildren<OrderCardComponentNote>();
        Text number = order.transform.Find("Number").GetComponent<Text>();
        Text score = order.transform.Find("Score").GetComponent<Text>();
        note.Number = 2;
        number.text = "edited";
        // Setting Number to the value it already holds does not rewrite the label, so the manual
        // edit survives.
        note.Number = 2;
        // A score of 7 shows "7" and gives the stars bar 73.5; a score of -1 shows X and hides the
        // stars.
        note.Score = 7f;
        Assert.Equal(("edited", "7", 73.5f), (number.text, score.text, order.transform.Find("Stars").GetComponent<StarsBar>().Score));
        note.Score = -1f;
        Assert.Equal("X", score.text);
        Assert.False(order.transform.Find("Stars").gameObject.activeSelf);

        // Clicking the card puts it in the hand as currentPage; dropping it on the tray returns it
        // to its board.
        Click(order);
        Assert.Same(order, Player.Me.currentPage);
        Assert.Same(Player.Me.HandSpawnPoint.transform, order.transform.parent);
        Click(Find<OrderDrop>());
        Assert.Null(Player.Me.currentPage);
        Assert.Same(board, order.transform.parent);
    }
}
