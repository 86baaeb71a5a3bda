/*
 * The hover window on a kitchen's canvas, as its prefab holds it: every panel it picks between,
 * each with the texts, images, rows and parts its fields point at, the pooled container windows
 * and the canvas group it fades. Panels are laid out 320 by 240 canvas units, so the window can
 * keep them on the 1920 by 1080 canvas. The pizza kitchen adds what its hovers describe: a tomato
 * for sale and a slice of one, stacks of plates and bowls, the sauce machine on the sauce pot, and
 * the pizzaiolo's eye among its perks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CS.GUI;
using Shelter;
using Pizza;
using Rewired;
using UnityEngine;
using static SceneBuilding;

public static partial class Scenes
{
    private static void BuildHoverWindow(Transform root)
    {
        GUIKitchen gui = root.GetComponentInChildren<GUIKitchen>(true);
        if (gui.GetComponent<RectTransform>().sizeDelta == Vector2.zero)
            gui.GetComponent<RectTransform>().sizeDelta = new Vector2(1920f, 1080f);
        if (gui.hoverWindow == null)
            gui.hoverWindow = Add<GUIHoverWindow>("HoverWindow", gui.transform);
        GUIHoverWindow window = gui.hoverWindow;
        window.gameObject.AddComponent<RectTransform>();
        window.Set("canvasGroup", window.gameObject.AddComponent<CanvasGroup>())
            .Set("posOffset", new Vector2(40f, 0f))
            .Set("stackWindow", HoverPart<Pizza.GUI.Hovers.StackHover>("stackWindow", window.transform))
            .Set("containerWindows", new List<GUIHoverInfoContainer>
            {
                HoverPart<GUIHoverInfoContainer>("ContainerWindow1", window.transform),
                HoverPart<GUIHoverInfoContainer>("ContainerWindow2", window.transform),
                HoverPart<GUIHoverInfoContainer>("ContainerWindow3", window.transform),
            });
        Wire(window, 0);
        foreach (var productHover in window.GetComponentsInChildren<Pizza.GUI.Hovers.ProductHover>(true))
            productHover.Set("propertyEnabledColor", Color.white).Set("propertyDisabledColor", Color.gray);
        foreach (var stackHover in window.GetComponentsInChildren<Pizza.GUI.Hovers.StackHover>(true))
            stackHover.Set("canAffordColor", Color.white).Set("cannotAffordColor", Color.red);
        foreach (var header in window.GetComponentsInChildren<Pizza.GUI.Hovers.PizzaHoverHeader>(true))
            header.Set("colorDark", Color.black).Set("colorLight", Color.white);
    }

    /// <summary>The hover content input (a panel's fold, stacking or next tab): a key, and the pad's left shoulder.</summary>
    private static readonly string[] hoverActions = { "Change Pick Mode (type)", "Left Shoulder Button" };

    private static void DefineHoverInputActions()
    {
        for (int i = 0; i < hoverActions.Length; i++)
            ReInput.AddAction(actions.Length + shelterActions.Length + i, hoverActions[i], InputActionType.Button, hoverActions[i]);

        ReInput.AddMapCategory(4, "Hover");
    }

    private static void AddHoverInputMaps(InputManagerConfiguration configuration, List<ActionMapCategory> categories)
    {
        categories.AddRange(hoverActions.Select(a => new ActionMapCategory { ActionName = a, CategoryName = "Hover" }));
        foreach (string layout in new[] { "QWERTY", "AZERTY" })
            configuration.DefaultKeyboardMaps.Add(Map("Hover", layout, (hoverActions[0], "keyCode=\"Y\"")));
        configuration.XoneJoystickMaps.Add(Map("Hover", "Default", (hoverActions[1], "elementName=\"Left Shoulder\"")));
    }

    private static List<ItemPrice> Prices => Game.Configurations.Common.Prices;

    private static void BuildPizzaHovers(Transform root)
    {
        BuildHoverWindow(root);
        Transform shelf = Object("HoverShelf", root).transform;
        var tomatoGroup = ProductGroupOf(7);
        if (!Prices.Exists(x => x.id == 7))
        {
            Prices.Add(new ItemPrice { type = AssetBundleType.PRODUCT, id = 7, price = 3f });
            Game.Configurations.Pizza.SlicedProducts.SlicedProducts.Add(new SlicedProductData { ProductID = 7, Type = BemarInsidesType.Sliced });
        }

        HoverThing<Product>("Tomato", shelf, new Vector3(-0.6f, 1f, 1.2f)).group = tomatoGroup;
        var slice = HoverThing<ProductPart>("TomatoSlice", shelf, new Vector3(-0.9f, 1f, 1.2f));
        slice.stats.productID = 7;
        slice.stats.takenFlavours[9] = 5f;
        slice.stats.thermalGoodness.AddDoneness(GoodnesType.Baked, 40f);

        foreach (var (name, id, cost, x) in new[] { ("Plates", 70, 15f, -1.2f), ("Bowls", 71, 5f, -1.6f) })
        {
            HoverThing<Stack>(name, shelf, new Vector3(x, 1f, 1.2f)).Set("idToCreate", id).Set("cost", cost);
            GameObject template = Engine.CreatePrefab(id.ToString());
            template.AddComponent<Container>().icon = new Sprite("icon_container_" + id);
            Game.AssetBundles.Add("container", template);
        }

        var machine = HoverThing<PizzaSauceMachine>("SauceMachine", shelf, new Vector3(0.9f, 1f, 0.5f));
        var bowl = Add<SauceMachineContainer>("SauceMachineBowl", machine.transform);
        bowl.AddIngredient(7, 30f);
        bowl.AddIngredient(8, 20f);
        machine.Set("container", bowl).Set("attachedBemar", root.GetComponentInChildren<SauceBemar>(true));

        Add<SkillSystem>("PizzaSkills", root);
        Add<PizzaioloEyePizzaPerk>("PizzaioloEye", root.Find("PizzaSkills")).ID = 300;
        root.GetComponentInChildren<PizzaService>(true).Cash = 10f;
    }

    /// <summary>
    /// The baking kitchen's hover things: a bowl with flour and cocoa pieces, a cake tin with a
    /// cake baking, a cookie sheet with two, the dough dispenser and a piece of dough, and a
    /// figurine; with the doughs, hashtags and prices they are described by.
    /// </summary>
    private static void BuildBakingHovers(Transform root)
    {
        BuildHoverWindow(root);
        AddBakingHoverConfiguration();
        Add<StandardProductsManager>("Products", root);
        Add<Constants>("Constants", root);
        var player = Add<Player>("Player", root);
        player.HandSpawnPoint = Add<PlayerHandSpawnPoint>("Hand", root.GetComponentInChildren<Camera>(true).transform);
        player.HandSpawnPoint.transform.localPosition = new Vector3(0.3f, -0.3f, 0.5f); // out of the line the player points along

        Transform counter = Object("BakingCounter", root).transform;
        var bowl = HoverThing<Container>("MixingBowl", counter, new Vector3(-0.6f, 1f, 1.2f));
        bowl.id = 80;
        bowl.gameObject.AddComponent<ContextObjectData>();
        foreach (var (id, mass) in new[] { (11, 0.2f), (11, 0.3f), (12, 0.1f) })
        {
            var piece = Piece(id, mass, bowl.transform);
            piece.stats.type = ProductType.LooseProduct;
            bowl.movables.Add(piece);
        }

        var tin = HoverThing<Baking.ContainerBakingForm>("CakeTin", counter, new Vector3(-1.2f, 1f, 1.2f));
        tin.DoughSlots.Add(DoughSlot("TinSlot", tin, "ChocolateCake", 600f, 8));
        var sheet = HoverThing<Baking.DummyBakingForm>("CookieSheet", counter, new Vector3(-1.6f, 1f, 1.2f));
        sheet.DoughSlots.Add(DoughSlot("SheetSlot1", sheet, "StrawberryCake", 600f, 1));
        sheet.DoughSlots.Add(DoughSlot("SheetSlot2", sheet, "StrawberryCakeTop", 900f, 1));

        var dispenser = HoverThing<Baking.BakingDoughDispenser>("DoughDispenser", counter, new Vector3(0.6f, 1f, 1.2f));
        foreach (var (id, ml) in new[] { (11, 300f), (12, 100f), (13, 100f) })
            dispenser.CurrentRawDoughIngredients[id] = ml;
        var dough = HoverThing<Baking.RawDough>("RawDough", counter, new Vector3(1.2f, 1f, 1.2f));
        dough.DoughIngredients[11] = 60f;
        dough.DoughIngredients[13] = 40f;
        dough.MillilitersVolume = 100f;
        HoverThing<DecorationItem>("Figurine", counter, new Vector3(1.6f, 1f, 1.2f)).id = 40;
    }

    /// <summary>A slot of the form with one of the kitchen's cakes baking in it.</summary>
    private static Baking.BakingFormDoughSlot DoughSlot(string name, MovableTool form, string cakeName, float seconds, int portions)
    {
        var cake = form.transform.root.GetComponentsInChildren<Cake>(true).First(x => x.name == cakeName);
        cake.BakingParameters = new Baking.BakingParameters { PreferredSecondsTime = seconds, PreferredCelsiusTemperature = 180f };
        cake.CurrentRoundedPortionCount = portions;
        var slot = Add<Baking.BakingFormDoughSlot>(name, form.transform);
        slot.OwnerContainerBakingForm = form;
        slot.CurrentCake = cake;
        return slot;
    }

    private static void AddBakingHoverConfiguration()
    {
        BakingConfiguration baking = Game.Configurations.Baking;
        if (baking.Doughs.Count > 0)
            return;
        foreach (int id in new[] { 11, 12, 13 })
            Game.Configurations.Common.Products.Groups.Add(ProductGroupOf(id));
        baking.Doughs.Add(new Baking.DoughDefinition
        {
            ID = 1, ProductIDs = { 11, 12, 13 }, RecipeComponent = 5,
            BakingParameters = new Baking.BakingParameters { PreferredSecondsTime = 600f, PreferredCelsiusTemperature = 180f },
        });
        BakingHashtagsConfiguration hashtags = baking.HashtagsConfiguration;
        foreach (var (category, tags) in new[] { ("Ingredients", new[] { "#chocolate", "#strawberry", "#vanilla" }), ("Taste", new[] { "#sweet" }), ("Texture", new[] { "#fluffy", "#crunchy" }), ("Special", new[] { "#cute" }) })
            hashtags.Categories.Add(new BakingHashtagCategory { Name = category, AvailableHashtags = tags.ToDictionary(t => t, t => new Sprite("icon_" + t)) });
        hashtags.ProductHashtags[11] = new Dictionary<string, float> { { "#fluffy", 0.02f } };
        hashtags.ProductHashtags[12] = new Dictionary<string, float> { { "#chocolate", 0.05f }, { "#sweet", 0.01f } };
        hashtags.ProductHashtags[13] = new Dictionary<string, float> { { "#sweet", 0.04f } };
        hashtags.ProductBinaryHashtags[12] = new List<string> { "#cocoa" };
        baking.DecorationItems.FigurinesHashtags[40] = new Dictionary<string, float> { { "#cute", 3f }, { "#sweet", 1f } };
        Prices.Add(new ItemPrice { type = AssetBundleType.DUMMY, id = 40, price = 12f });
    }

    /// <summary>
    /// The shelter kitchen's hover window, on a kitchen GUI of its own, and its hover things: a pot
    /// and a bowl of food, a skewer, three dishes at the checkout (for a quest, a special order and
    /// plain trade), the rifle, the ammunition shelf, a booster spot, a crate of jars, a limited
    /// product and a plant pot grown into a monster.
    /// </summary>
    private static void BuildShelterHovers(Transform root)
    {
        // The shelter's own canvas runs its windows; the kitchen GUI here only holds the hover window
        // and the key hints.
        var gui = Add<GUIKitchen>("GUIKitchen", root);
        gui.gameObject.AddComponent<Canvas>();
        gui.enabled = false;
        BuildTutorial(gui);
        BuildHoverWindow(root);
        Add<ContextStrategyController>("ContextStrategy", root);
        Add<ActionsManager>("ActionsManager", root);
        var player = Add<Player>("Player", root);
        player.HandSpawnPoint = Add<PlayerHandSpawnPoint>("Hand", root.GetComponentInChildren<Camera>(true).transform);
        player.HandSpawnPoint.movableDestinations.Add(MovableDestination.Any);
        player.HandSpawnPoint.transform.localPosition = new Vector3(0.3f, -0.3f, 0.5f);
        var service = root.GetComponentInChildren<Shelter.ShelterGameService>(true);
        service.gameObject.AddComponent<Shelter.WeaponManager>().Set("rifleAmmo", 12);
        ShelterConfiguration shelter = Game.Configurations.Shelter;
        if (shelter.Farm.BoostersData.Count == 0)
            shelter.Farm.BoostersData.Add(new Configuration.ShelterFarmConfigurationNode.BoosterData
            {
                type = Shelter.Booster.Types.C60, nameLocalizationKey = "booster_c60", descriptionLocalizationKey = "booster_c60_desc", icon = new Sprite("icon_c60"),
            });

        Transform counter = Object("HoverCounter", root).transform;
        Container Food(string name, float x, params (int id, float mass)[] pieces)
        {
            var container = HoverThing<Container>(name, counter, new Vector3(x, 1f, 1.2f));
            container.id = 90;
            foreach (var (id, mass) in pieces)
                container.movables.Add(Piece(id, mass, container.transform));
            return container;
        }

        Food("Pot", -0.6f, (4, 0.2f), (4, 0.3f), (1, 0.1f));
        Food("Bowl", -1.2f, (1, 0.4f));
        var skewer = HoverThing<Skewer>("Skewer", counter, new Vector3(-1.6f, 1f, 1.2f));
        skewer.AttachedProducts.Add(Piece(5, 0.1f, skewer.transform));
        skewer.AttachedProducts.Add(Piece(5, 0.2f, skewer.transform));

        ShelterFaction faction = service.FactionsService.Factions[0];
        foreach (var (name, x, quest, order) in new[] { ("QuestDish", 0.6f, true, false), ("OrderDish", 1.2f, false, true), ("TradeDish", 1.6f, false, false) })
        {
            var dish = Add<Shelter.Checkout.ShelterCheckoutDish>(name, counter);
            dish.DishContainer = Food(name + "Plate", x, (2, 0.3f));
            dish.CheckoutChoices.Faction = faction;
            dish.CheckoutChoices.FactionQuest = quest ? faction.Quests[0] : null;
            dish.CheckoutChoices.SpecialOrder = order ? new FactionOrder { Faction = faction } : null;
            dish.Score.Radiation = 2;
        }

        HoverThing<Shelter.Rifle>("Rifle", counter, new Vector3(0f, 1f, 1.6f)).gameObject.AddComponent<ContextObjectData>();
        HoverThing<Shelter.AmmoSpawner>("AmmoShelf", counter, new Vector3(-0.4f, 1f, 1.6f));
        HoverThing<Shelter.BoosterSpawnSpot>("BoosterSpot", counter, new Vector3(0.4f, 1f, 1.6f)).Set("spotType", Shelter.Booster.Types.C60).Set("boosterCount", 3);
        var jar = Engine.CreatePrefab("Jar").AddComponent<DummyMovable>();
        jar.id = 95;
        jar.icon = new Sprite("icon_jar");
        HoverThing<CustomSpawner>("JarCrate", counter, new Vector3(-0.8f, 1f, 1.6f)).Set("itemTemplate", jar).Set("itemCount", 2);
        var can = HoverThing<LimitedProduct>("CannedMeat", counter, new Vector3(0.8f, 1f, 1.6f));
        can.group = ProductGroupOf(4);
        can.Count = 2;
        can.Radiation = 3;
        var pot = root.GetComponentsInChildren<Shelter.Farm.PlantPot>(true)[0];
        pot.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        Add<Shelter.Farm.SeedlingMonster>("Monster", pot.transform).Owner = pot;
    }

    private static ProductPart Piece(int id, float mass, Transform parent)
    {
        var part = Add<ProductPart>("Piece" + id, parent);
        part.stats.productID = id;
        part.gameObject.AddComponent<Rigidbody>().mass = mass;
        return part;
    }

    private static T HoverThing<T>(string name, Transform parent, Vector3 position) where T : Component
    {
        var thing = Add<T>(name, parent);
        thing.transform.position = position;
        thing.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        if (thing is MovableTool)
            thing.gameObject.AddComponent<Rigidbody>();
        return thing;
    }

    private static T HoverPart<T>(string name, Transform parent) where T : Component
    {
        return (T)HoverPart(typeof(T), name, parent, 0);
    }

    private static Component HoverPart(Type type, string name, Transform parent, int depth)
    {
        bool prefab = name.EndsWith("Prefab", StringComparison.OrdinalIgnoreCase);
        GameObject go = prefab ? Engine.CreatePrefab(name, typeof(RectTransform)) : Object(name, parent);
        if (!prefab)
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(320f, 240f);
        Component part = go.AddComponent(type == typeof(TMPro.TMP_Text) ? typeof(TMPro.TextMeshProUGUI) : type);
        Wire(part, depth + 1);
        return part;
    }

    /// <summary>Points every empty serialized reference of the part at a new child of its type.</summary>
    private static void Wire(object part, int depth, Component owner = null, string prefix = "")
    {
        owner = part as Component ?? owner;
        for (Type type = part.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsDefined(typeof(NonSerializedAttribute)))
                    continue;
                object value = field.GetValue(part);
                Type f = field.FieldType;
                string name = prefix + field.Name;
                if (f.IsAssignableFrom(owner.GetType()) && typeof(Component).IsAssignableFrom(f) && value == null && depth > 0 && !(part is Component))
                    field.SetValue(part, owner);
                else if (f == typeof(GameObject) && value == null)
                    field.SetValue(part, Object(name, owner.transform));
                else if (typeof(Component).IsAssignableFrom(f) && (!f.IsAbstract || f == typeof(TMPro.TMP_Text)) && (value == null || value.Equals(null)) && depth < 6)
                    field.SetValue(part, f == typeof(Transform) || f == typeof(RectTransform)
                        ? Add<RectTransform>(name, owner.transform)
                        : HoverPart(f, name, owner.transform, depth));
                else if (f.IsGenericType && f.GetGenericTypeDefinition() == typeof(List<>) && typeof(Component).IsAssignableFrom(f.GetGenericArguments()[0])
                         && (value == null || ((IList)value).Count == 0) && field.Name != "containerWindows")
                {
                    // Lists of icons hold three, as the product hover's properties need.
                    var list = (IList)Activator.CreateInstance(f);
                    for (int i = 0; i < 3; i++)
                        list.Add(HoverPart(f.GetGenericArguments()[0], name + i, owner.transform, depth));
                    field.SetValue(part, list);
                }
                else if (f == typeof(List<GameObject>) && value == null)
                    field.SetValue(part, new List<GameObject> { Object(name, owner.transform) });
                else if (f.IsGenericType && f.GetGenericTypeDefinition() == typeof(List<>) && f.GetGenericArguments()[0].IsDefined(typeof(SerializableAttribute))
                         && f.GetGenericArguments()[0].IsClass && value == null && depth < 6)
                {
                    // A list of records holds one.
                    var list = (IList)Activator.CreateInstance(f);
                    object record = Activator.CreateInstance(f.GetGenericArguments()[0], true);
                    Wire(record, depth + 1, owner, name + ".");
                    list.Add(record);
                    field.SetValue(part, list);
                }
                else if (f.IsClass && f.IsDefined(typeof(SerializableAttribute)) && !typeof(IEnumerable).IsAssignableFrom(f) && depth < 6)
                {
                    value = value ?? Activator.CreateInstance(f, true);
                    Wire(value, depth + 1, owner, name + ".");
                    field.SetValue(part, value);
                }
            }
        }
    }
}
