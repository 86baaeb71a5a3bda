/*
 * The kitchen's objects: the player's hand, a counter, the extinguisher on its rack, the mop on its
 * wall slot, the mixer with its jug, a fan, the spoon in its slot, a cabinet with a door and a
 * drawer, the order card on its board, the magic wand's spawn spot and the Fairy Touch perk that
 * brings the wand.
 */
using System.Collections.Generic;
using CS.Level;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilding;

public static partial class Scenes
{
    /// <summary>Lays what the scene holds into its slots once the kitchen has woken.</summary>
    private class StartingPlacements : MonoBehaviour
    {
        /// <summary>
        /// Filled by Place while the scene is built and read once in Start. Each tool is already a
        /// child of its slot when its pair is added.
        /// </summary>
        public readonly List<(SpawnPoint slot, MovableTool movable)> placements = new List<(SpawnPoint, MovableTool)>();

        /// <summary>
        /// Applies each pair in the order Place added it. OnCreate gives the tool its slot, and
        /// then the slot registers the tool.
        /// </summary>
        private void Start()
        {
            foreach (var (slot, movable) in placements)
            {
                movable.OnCreate(slot);
                slot.RegisterMovable(movable, false, false, false, true);
            }
        }
    }

    /// <summary>
    /// Looks up a GUIKitchen, Camera, Player, RecipesManager and SkillSystem under root, including
    /// inactive objects, and uses each result without a null check. It also sets the icon of every
    /// group in productGroups. It must therefore run after those objects and groups exist.
    /// </summary>
    private static void BuildKitchenObjects(Transform root)
    {
        Add<ContextStrategyController>("ContextStrategy", root);
        Add<RepairMode>("RepairMode", root);
        var gui = root.GetComponentInChildren<CS.GUI.GUIKitchen>(true);
        gui.hoverWindow = Add<CS.GUI.GUIHoverWindow>("HoverWindow", gui.transform);
        BuildMistakesGrid(gui.transform);
        // The icon name comes from the group's id, so a group with id 3 gets "icon_product_3".
        foreach (ProductGroup group in productGroups.Values)
        {
            group.icon = new Sprite("icon_product_" + group.id);
        }

        // Every Place call below queues its tool here, and the pairs are applied when this
        // component starts.
        var placements = Add<StartingPlacements>("StartingPlacements", root);

        // The hand sits low and to the right of the view, out of the line the player points along.
        Transform view = root.GetComponentInChildren<Camera>(true).transform;
        // The hand is a child of the camera, so it moves with the view. Its destination list keeps
        // its existing entries and gains Any. Player.HandSpawnPoint is then set to it.
        var hand = Add<PlayerHandSpawnPoint>("Hand", view);
        hand.transform.localPosition = new Vector3(0.3f, -0.3f, 0.5f);
        hand.movableDestinations.Add(MovableDestination.Any);
        root.GetComponentInChildren<Player>(true).HandSpawnPoint = hand;

        // The ids given in this file are distinct. Counter 10 has slots 11 and 12, and the other
        // objects use 15, 20, 21, 30, 31, 35 to 38, 40, 45, 46, 50 to 52 and 60.
        var counter = Add<WorkStand>("Counter", root);
        counter.id = 10;
        counter.transform.position = new Vector3(2f, 1f, 0f);
        var counterSlot = Slot<SpawnPoint>("CounterSlot", counter.transform, 11, MovableDestination.Any);
        // The slot uses the 0.2 by 0.1 by 0.2 box that Slot added as its colliderToDisable.
        counterSlot.colliderToDisable = counterSlot.GetComponent<BoxCollider>();
        counter.spawnPoints.Add(counterSlot);
        // The fan's slot sits 1.5 to the side of the counter's origin and belongs to the counter's
        // spawnPoints list, like the first slot.
        var fanSlot = Slot<TableSpawnPoint>("FanSlot", counter.transform, 12, MovableDestination.Any);
        fanSlot.transform.localPosition = new Vector3(1.5f, 0f, 0f);
        counter.spawnPoints.Add(fanSlot);

        // A spot that passes on what is put there rather than holding it.
        Slot<DummySpawnPoint>("DropZone", root, 15, MovableDestination.Any).transform.position = new Vector3(-5f, 1f, 0f);

        // With the UniqueID destination, the rack lists 501, the same uniqueId the extinguisher is
        // created with below.
        var rack = Slot<ExtinguisherSpawnPoint>("ExtinguisherRack", root, 20, MovableDestination.UniqueID);
        rack.transform.position = new Vector3(-2f, 1f, 0f);
        rack.uniqueId = new List<int> { 501 };
        // Replaces Slot's 0.2 by 0.1 by 0.2 box with a 0.5 by 0.6 by 0.5 box.
        rack.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.6f, 0.5f);
        Place(placements, rack, Movable<Extinguisher>("Extinguisher", 21, 501, MovableDestination.Tools));

        BuildMop(root, placements);
        BuildMixer(root, placements);

        // The fan has uniqueId 0 and is placed on the counter's second slot. Its blade curve rises
        // from 0 at time 0 to 720 at time 2.
        var fan = Movable<MovableFan>("Fan", 40, 0, MovableDestination.Any);
        fan.Set("bladesParent", Object("Blades", fan.transform).transform)
            .Set("rotationAxis", Vector3.forward)
            .Set("bladesRotationCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(2f, 720f)))
            .Set("turnOnSound", "FanOn").Set("turnOffSound", "FanOff").Set("workingSound", "FanWorking")
            .Set("clickButtonSound", "FanClick").Set("workingSoundStartDelay", 0.5f);
        Place(placements, fanSlot, fan);

        // The slot and the spoon both use the Cutlery destination.
        var spoonSlot = Slot<SpawnPoint>("SpoonSlot", root, 45, MovableDestination.Cutlery);
        spoonSlot.transform.position = new Vector3(-6.5f, 1f, 0f);
        var spoon = Movable<MovableTool>("Spoon", 46, 0, MovableDestination.Cutlery);
        spoon.gameObject.AddComponent<SpoonController>();
        Place(placements, spoonSlot, spoon);

        BuildCabinet(root);

        // The bottle is not a movable and not queued. It stands on its own at (8, 1, 0) with a
        // child object as its Fill.
        var bottle = Add<InfiniteFluidProductWithFill>("OilBottle", root);
        bottle.transform.position = new Vector3(8f, 1f, 0f);
        bottle.Set("mass", 200f).Set("Fill", Object("Fill", bottle.transform));

        var shield = Add<DartsShieldSlowMontion>("DartsShield", root);
        shield.transform.position = new Vector3(-8f, 1f, 0f);
        // Needs the same Player that the hand is attached to above.
        shield.Player = root.GetComponentInChildren<Player>(true).gameObject;
        shield.SlowMoCamera = Object("SlowMoCamera", shield.transform, false);
        shield.SlowMoCamera.AddComponent<DartsShieldCamera>();
        // BuildOrderBoard reads the first known recipe, and BuildFairyTouch puts the perk under
        // the SkillSystem, so both depend on those objects being under root.
        BuildOrderBoard(root);
        BuildFairyTouch(root);
    }

    /// <summary>The paint the wand resets, the wand's spawn spot, and the Fairy Touch perk that brings the wand, under the kitchen's skill system.</summary>
    private static void BuildFairyTouch(Transform root)
    {
        // The wand spawn is a plain object found by its tag and placed at (0, 1, 3). The wand is
        // built like any movable with id 60 but is not placed. Instead it is turned into a prefab,
        // and the perk (ID 100) holds that prefab as an asset reference.
        Add<PaintManager>("PaintManager", root);
        var wandSpawn = Object("MagicWandSpawn", root);
        wandSpawn.tag = "MagicWandSpawnPosition";
        wandSpawn.transform.position = new Vector3(0f, 1f, 3f);
        var wand = Movable<MagicWand>("MagicWand", 60, 0, MovableDestination.Tools);
        var fairyTouch = Object("FairyTouch", root.GetComponentInChildren<SkillSystem>(true).transform).AddComponent<FairyTouch>();
        fairyTouch.ID = 100;
        fairyTouch.MagicWand = new AssetBundleAssetReference { asset = Engine.MakePrefab(wand.gameObject) };
    }

    /// <summary>
    /// SetParent is called with worldPositionStays set to false, so the tool keeps its local
    /// position relative to the slot rather than its world position.
    /// </summary>
    private static void Place(StartingPlacements placements, SpawnPoint slot, MovableTool movable)
    {
        movable.transform.SetParent(slot.transform, false);
        placements.placements.Add((slot, movable));
    }

    /// <summary>
    /// Each slot gets its id, a new list holding only the one destination, and a 0.2 by 0.1 by 0.2
    /// box collider. Callers resize this collider, as the rack does, or hand it on, as the counter
    /// slot does.
    /// </summary>
    private static T Slot<T>(string name, Transform parent, int id, MovableDestination destination) where T : SpawnPoint
    {
        var slot = Add<T>(name, parent);
        slot.id = id;
        slot.movableDestinations = new List<MovableDestination> { destination };
        slot.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.1f, 0.2f);
        return slot;
    }

    /// <summary>
    /// Creates the tool at the scene's top level. Its uniqueId and destination list are set through
    /// Set, and it gets a Rigidbody, a 0.3 cube collider and a ContextObjectData. Tools that no
    /// UniqueID slot expects use uniqueId 0.
    /// </summary>
    private static T Movable<T>(string name, int id, int uniqueId, MovableDestination destination) where T : MovableTool
    {
        var movable = Add<T>(name);
        movable.id = id;
        movable.Set("uniqueId", uniqueId).Set("movableDestinations", new List<MovableDestination> { destination });
        movable.gameObject.AddComponent<Rigidbody>();
        movable.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        movable.gameObject.AddComponent<ContextObjectData>();
        return movable;
    }

    /// <summary>
    /// The slot lists uniqueId 502, matching the handle below. The slot's mopSpawnPointId 1 equals
    /// the mop's mopId, and registeredMopId starts at -1.
    /// </summary>
    private static void BuildMop(Transform root, StartingPlacements placements)
    {
        var slot = Slot<MopSpawnPoint>("MopSlot", root, 30, MovableDestination.UniqueID);
        slot.transform.position = new Vector3(-3.5f, 1f, 0f);
        slot.uniqueId = new List<int> { 502 };
        slot.LookAtTarget = Object("MopLookAt", slot.transform);
        slot.Set("MopPosHandle", Object("MopPosHandle", slot.transform).transform).Set("mopSpawnPointId", 1).Set("registeredMopId", -1);

        // The mop itself is not a movable. The player carries it through the handle. The mop and
        // the handle point to each other through grabber.mop and mop.grabberHand.
        var mop = Add<Mop>("Mop", root);
        mop.mopId = 1;
        mop.rb = mop.gameObject.AddComponent<Rigidbody>();
        var grabber = Movable<MopGrabberHand>("MopHandle", 31, 502, MovableDestination.UniqueID);
        grabber.mop = mop;
        // The handle's rb is the Rigidbody that Movable added, not a new one.
        grabber.rb = grabber.GetComponent<Rigidbody>();
        // The stick is a child of the mop, not of the handle.
        grabber.mopStick = Add<MopStick>("Stick", mop.transform);
        mop.grabberHand = grabber;
        Place(placements, slot, grabber);
    }

    /// <summary>
    /// The mixer's slot allows container id 37, which is the jug's id, not its uniqueId (0). The
    /// jug carries its own slot, 38, as a child.
    /// </summary>
    private static void BuildMixer(Transform root, StartingPlacements placements)
    {
        var mixer = Add<MixerStand>("Mixer", root);
        mixer.id = 35;
        mixer.transform.position = new Vector3(6f, 1f, 0f);
        mixer.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.2f, 0.4f);
        var slot = Slot<MixerSpawnPoint>("MixerSlot", mixer.transform, 36, MovableDestination.Any);
        slot.transform.localPosition = new Vector3(0f, 0.3f, 0f);
        slot.Set("allowedMixContainerIds", new List<int> { 37 });
        mixer.spawnPoints.Add(slot);

        var jug = Movable<MixContainer>("Jug", 37, 0, MovableDestination.Any);
        jug.spawnPoints.Add(Slot<MixContainerSpawnPoint>("JugSlot", jug.transform, 38, MovableDestination.Any));
        Place(placements, slot, jug);
    }

    /// <summary>
    /// The door and the drawer reference each other, the door through _drawers and _checkDrawers
    /// and the drawer through _doors and _checkDoors. The pantry door has an empty drawer list.
    /// </summary>
    private static void BuildCabinet(Transform root)
    {
        Transform cabinet = Object("Cabinet", root).transform;
        cabinet.position = new Vector3(0f, 0.5f, -3f);

        var door = Add<Door>("CabinetDoor", cabinet);
        door.id = 50;
        door.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.8f, 0.05f);
        door.gameObject.AddComponent<DoorDestruction>();
        // The door's Rigidbody sits on a child named Wing, not on the door's own object.
        door.doorRigidbody = Add<Rigidbody>("Wing", door.transform);
        door.kinematicOpen = true;
        // The cabinet door turns to 90 about the y axis. The pantry door below uses -90.
        door.tweenTo = new Vector3(0f, 90f, 0f);
        door.openSound = "CabinetOpen";
        door.closeSound = "CabinetClose";

        var drawer = Add<Drawer>("Drawer", cabinet);
        drawer.id = 51;
        drawer.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        drawer.transform.localPosition = new Vector3(1f, 0f, 0f);
        drawer.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.05f, 0.5f);
        // _direction is the member "z" of Drawer's non-public nested enum "direction". If that
        // type is not found, GetNestedType returns null and Enum.Parse throws. If the enum has no
        // member "z", Enum.Parse also throws. The drawer moves 0.4 over a duration of 0.3.
        drawer.Set("_doors", new List<Door> { door }).Set("_checkDoors", true)
            .Set("_direction", System.Enum.Parse(typeof(Drawer).GetNestedType("direction", System.Reflection.BindingFlags.NonPublic), "z")).Set("_distance", 0.4f).Set("_duration", 0.3f).Set("canHoldMovableItems", true)
            .Set("_playerBlockCollider", Object("PlayerBlock", drawer.transform, false));
        // Both triggers are 0.2 tall. Inside spans y 0.05 to 0.25 and AboveRim spans y 0.3 to 0.5,
        // so they leave a gap of 0.05 and do not overlap.
        Collector<DrawerValidItemCollector>("Inside", drawer, new Vector3(0f, 0.15f, 0f), new Vector3(0.5f, 0.2f, 0.4f));
        Collector<DrawerInvalidItemCollector>("AboveRim", drawer, new Vector3(0f, 0.4f, 0f), new Vector3(0.5f, 0.2f, 0.4f));
        // The door's drawer list is set here because the drawer only exists after the lines above.
        door.Set("_drawers", new List<Drawer> { drawer }).Set("_checkDrawers", true);

        // The pantry's light door swings on its hinge without a body.
        var pantry = Add<Door>("PantryDoor", cabinet);
        pantry.id = 52;
        pantry.transform.localPosition = new Vector3(3f, 0f, 0f);
        pantry.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.8f, 0.05f);
        pantry.tweenTo = new Vector3(0f, -90f, 0f);
        pantry.Set("_drawers", new List<Drawer>());
    }

    /// <summary>
    /// Each collector gets its drawer through Set and a trigger box with the given center and size,
    /// both local to the drawer.
    /// </summary>
    private static void Collector<T>(string name, Drawer drawer, Vector3 center, Vector3 size) where T : DrawerItemCollector
    {
        var collector = Add<T>(name, drawer.transform).Set("drawer", drawer);
        var trigger = collector.gameObject.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = center;
        trigger.size = size;
    }

    private static void BuildOrderBoard(Transform root)
    {
        Transform board = Object("OrderBoard", root).transform;
        board.position = new Vector3(-2f, 1.5f, -2f);
        var order = Add<Order>("OrderCard", board);
        order.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.3f, 0.02f);
        // Index 0 throws if the RecipesManager has no known recipes.
        order.recipe = root.GetComponentInChildren<RecipesManager>(true).knownRecipes[0];
        // The texts, the star bar and its Fill image are all children of the card itself, not of
        // the note.
        var note = Add<OrderCardComponentNote>("Component", order.transform)
            .Set("number", Add<Text>("Number", order.transform)).Set("name", Add<Text>("Name", order.transform))
            .Set("score", Add<Text>("Score", order.transform))
            .Set("stars", Add<StarsBar>("Stars", order.transform).Set("fill", Add<Image>("Fill", order.transform)));
        // componentsPanel is the note's own transform.
        order.Set("timeLeft", Add<Text>("TimeLeft", order.transform)).Set("componentsPanel", note.transform)
            .Set("layoutStars", Add<StarsBar>("LayoutStars", order.transform));
        // The photo sits 0.4 to the side of the board and the tray 0.5 below it. Neither is linked
        // to the card.
        var photo = Add<OrderPhoto>("OrderPhoto", board);
        photo.transform.localPosition = new Vector3(0.4f, 0f, 0f);
        photo.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.02f);
        var tray = Add<OrderDrop>("OrderTray", board);
        tray.transform.localPosition = new Vector3(0f, -0.5f, 0f);
        tray.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.05f, 0.3f);
    }

    /// <summary>The dish score panel's grid of taste, technique and temperature mistakes.</summary>
    private static void BuildMistakesGrid(Transform gui)
    {
        // Mistakes sits under a DishScore RectTransform added to the GUI.
        var mistakes = Add<CS.GUI.GUIMistakes>("Mistakes", Add<RectTransform>("DishScore", gui).transform);
        // Row creates a "<name>Row" object and a "<name>Perfect" object under Mistakes, plus three
        // elements in the row, each with an Icon image and a Frame image. The row and perfect
        // objects go back through the out parameters, which the calls below point straight at the
        // mistakes fields.
        CS.Recipes.Scoring.GUIMistakeElement[] Row(string name, out GameObject row, out GameObject perfect)
        {
            row = Object(name + "Row", mistakes.transform);
            perfect = Object(name + "Perfect", mistakes.transform);
            var icons = new CS.Recipes.Scoring.GUIMistakeElement[3];
            for (int i = 0; i < icons.Length; i++)
            {
                icons[i] = Add<CS.Recipes.Scoring.GUIMistakeElement>(name + i, row.transform);
                icons[i].MistakeImg = Add<Image>("Icon", icons[i].transform);
                icons[i].Frame = Add<Image>("Frame", icons[i].transform);
            }

            return icons;
        }

        // The three calls give three rows of three elements, nine in all. Each row's name prefixes
        // its objects, so Taste gives TasteRow, TastePerfect and Taste0 to Taste2.
        mistakes.TasteImages = Row("Taste", out mistakes.TasteRow, out mistakes.TastePerfect);
        mistakes.TechnicalImages = Row("Technical", out mistakes.TechnicalRow, out mistakes.TechnicalPerfect);
        mistakes.TemperatureImages = Row("Temperature", out mistakes.TemperatureRow, out mistakes.TemperaturePerfect);
        mistakes.TasteComponentText = Add<CS.GUI.AutoLocalizedText>("TasteComponent", mistakes.transform);
        mistakes.TechnicalComponentText = Add<CS.GUI.AutoLocalizedText>("TechnicalComponent", mistakes.transform);
        mistakes.TemperatureComponentText = Add<CS.GUI.AutoLocalizedText>("TemperatureComponent", mistakes.transform);
        // Only taste gets an info panel with its own text.
        mistakes.TasteInfoTransform = Add<RectTransform>("Info", mistakes.transform);
        mistakes.TasteInfoText = Add<CS.GUI.AutoLocalizedText>("InfoText", mistakes.TasteInfoTransform);
        mistakes.Set("UnhealthyProductSprite", new Sprite("icon_unhealthy")).Set("targetParentStateOnAwake", true);
    }
}
