/*
 * Defines the game's named input actions as InputAxis and InputButton fields and ties them to
 * Rewired player 0. Initialize copies icon lists, default XML map assets and hardware GUID strings
 * from the game configuration. It then lets DefaultMapsManager and LayoutManager either rebuild or
 * restore the controller maps, depending on a first-launch PlayerPrefs flag. After that, a
 * persistent InputManagerUpdater object drives Update every frame, which raises OnGetInput and
 * reports switches between the keyboard/mouse group and the gamepad group through
 * OnControllerChanged. IconsManager uses the last active controller to find the elements bound to
 * an action and the sprites shown in tutorial hints.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CS.GUI;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Most members depend on Initialize having run: ActionMaps, the icon lists, the map lists and the
/// three managers are all filled there, and Initialized turns true only at its end.
/// </summary>
public class InputManager : Initialization.IInitializable
{
	/// <summary>
	/// Static, so subscribers need no instance; Update raises it first on every frame, before the
	/// controller-change check.
	/// </summary>
	public static event Action OnGetInput;

	/// <summary>
	/// Raised only when input crosses between the keyboard/mouse group and the joystick/custom
	/// group, not on every type change; the argument is the new type.
	/// </summary>
	public event Action<ControllerType> OnControllerChanged;

	/// <summary>
	/// UIVertical and UIHorizontal take part in the inversion settings below, so menu navigation
	/// flips together with the camera.
	/// </summary>
	public InputAxis UIVertical = new InputAxis("UIVertical", false);

	public InputAxis UIHorizontal = new InputAxis("UIHorizontal", false);

	public InputAxis UITabs = new InputAxis("UITabs", false);

	/// <summary>
	/// The UI accept fields are built from "UISubmit" names that differ from the field names, so
	/// search by the string when tracing an action.
	/// </summary>
	public InputButton UIAccept = new InputButton("UISubmit");

	public InputButton UICancel = new InputButton("UICancel");

	public InputButton UIAccept2 = new InputButton("UISubmit2");

	public InputButton UICancel2 = new InputButton("UICancel2");

	public InputButton UICancel3 = new InputButton("UICancel3");

	/// <summary>
	/// The movement axes are left out of SetXAxisInvert and SetYAxisInvert, so inversion never
	/// flips walking direction.
	/// </summary>
	public InputAxis MoveHorizontal = new InputAxis("Horizontal Movement", false);

	public InputAxis MoveVertical = new InputAxis("Vertical Movement", false);

	/// <summary>
	/// The Strategy fields read actions named "Context ..."; all four horizontal and vertical
	/// context axes follow the inversion settings.
	/// </summary>
	public InputAxis StrategyHorizontal = new InputAxis("Context Horizontal", false);

	public InputAxis StrategyVertical = new InputAxis("Context Vertical", false);

	public InputAxis StrategyRotateHorizontal = new InputAxis("Context Rotate Horizontal", false);

	public InputAxis StrategyAltRotateHorizontal = new InputAxis("Context Alt Rotate Horizontal", false);

	public InputAxis StrategyRotateVertical = new InputAxis("Context Rotate Vertical", false);

	/// <summary>
	/// The camera look axes are inverted by the same calls that flip UI and context axes.
	/// </summary>
	public InputAxis CameraHorizontal = new InputAxis("Look (horizontal)", false);

	public InputAxis CameraVertical = new InputAxis("Look (vertical)", false);

	public InputAxis Scroll = new InputAxis("Scroll", false);

	public InputButton LeftClick = new InputButton("Left Click");

	public InputButton RightClick = new InputButton("Right Click");

	public InputButton Accept = new InputButton("Accept");

	public InputButton SpecialAction = new InputButton("Special Action");

	public InputButton Cancel = new InputButton("Cancel");

	public InputButton Menu = new InputButton("Menu");

	/// <summary>
	/// AdvancedControls reads the action named "Object Manipulation", another case where the field
	/// and action names differ.
	/// </summary>
	public InputButton AdvancedControls = new InputButton("Object Manipulation");

	public InputButton Throw = new InputButton("Throw");

	public InputButton Photomode = new InputButton("Photomode");

	public InputButton TimerMinutesUp = new InputButton("Timer Minutes Up");

	public InputButton TimerMinutesDown = new InputButton("Timer Minutes Down");

	public InputButton TimerSecondsUp = new InputButton("Timer Seconds Up");

	public InputButton TimerSecondsDown = new InputButton("Timer Seconds Down");

	public InputButton ChangePickMode = new InputButton("Change Pick Mode (type)");

	public InputButton PickRangeUp = new InputButton("Pick More (amount)");

	public InputButton PickRangeDown = new InputButton("Pick Less (amount)");

	/// <summary>
	/// WalkRun reads the action named "Run".
	/// </summary>
	public InputButton WalkRun = new InputButton("Run");

	public InputButton NoGravity = new InputButton("No Gravity");

	public InputButton TutorialWindow = new InputButton("Tutorial Window");

	public InputButton WinterTutorialWindow = new InputButton("Winter Tutorial Window");

	public InputButton Crouch = new InputButton("Crouch");

	public InputButton SortNext = new InputButton("Sort Next");

	public InputButton SortPrevious = new InputButton("Sort Previous");

	public InputButton Screenshot = new InputButton("Screenshot");

	public InputButton Quicksave = new InputButton("Quicksave");

	public InputButton Toggle = new InputButton("Toggle Action");

	public InputButton BakingTutorialTrigger = new InputButton("Baking Tutorial Trigger");

	public InputButton ChaosGunShoot = new InputButton("Chaos Gun Shoot");

	public InputButton ChaosGunShootAlt1 = new InputButton("Chaos Gun Shoot Alt1");

	public InputButton ChaosGunShootAlt2 = new InputButton("Chaos Gun Shoot Alt2");

	public InputButton ChaosGunNextMode = new InputButton("Chaos Gun Next Mode");

	public InputButton ChaosGunPreviousMode = new InputButton("Chaos Gun Previous Mode");

	public InputButton LeftStickButton = new InputButton("Left Stick Button");

	public InputButton RightStickButton = new InputButton("Right Stick Button");

	public InputButton LeftShoulderButton = new InputButton("Left Shoulder Button");

	public InputButton RightShoulderButton = new InputButton("Right Shoulder Button");

	public InputButton DPadUp = new InputButton("D-Pad Up");

	public InputButton DPadDown = new InputButton("D-Pad Down");

	/// <summary>
	/// These use InputButtonCustomHintParent and identifier-style names without spaces, unlike the
	/// InputButton fields around them.
	/// </summary>
	public InputButtonCustomHintParent RecipeSelected = new InputButtonCustomHintParent("RecipeSelected");

	public InputButtonCustomHintParent RecipeLevelChanged = new InputButtonCustomHintParent("RecipeLevelChanged");

	public InputButtonCustomHintParent RecipeMoreDetails = new InputButtonCustomHintParent("RecipeMoreDetails");

	public InputButtonCustomHintParent RecipeLessDetails = new InputButtonCustomHintParent("RecipeLessDetails");

	public InputButtonCustomHintParent RecipeBuy = new InputButtonCustomHintParent("RecipeBuy");

	public InputButtonCustomHintParent SelectDishOfTheDay = new InputButtonCustomHintParent("SelectDishOfTheDay");

	public InputButtonCustomHintParent RecipeMenuStartDay = new InputButtonCustomHintParent("RecipeMenuStartDay");

	public InputButtonCustomHintParent RecipeMenuAddAllRecipes = new InputButtonCustomHintParent("RecipeMenuAddAllRecipes");

	public InputButtonCustomHintParent RecipeMenuEnableSort = new InputButtonCustomHintParent("RecipeMenuEnableSort");

	public InputButtonCustomHintParent RecipeMenuSort1 = new InputButtonCustomHintParent("RecipeMenuSort1");

	public InputButtonCustomHintParent RecipeMenuSort2 = new InputButtonCustomHintParent("RecipeMenuSort2");

	public InputButtonCustomHintParent RecipeMenuSort3 = new InputButtonCustomHintParent("RecipeMenuSort3");

	/// <summary>
	/// The handbook actions use names without spaces, while the later shelter actions use spaced
	/// names; each string has to stay exactly as written.
	/// </summary>
	public InputButton ShelterHandbookToggle = new InputButton("ShelterHandbookToggle");

	public InputButton ShelterHandbookAccept = new InputButton("ShelterHandbookAccept");

	public InputButton ShelterHandbookBack = new InputButton("ShelterHandbookBack");

	public InputButton ShelterHandbookNextPage = new InputButton("ShelterHandbookNextPage");

	public InputButton ShelterHandbookPreviousPage = new InputButton("ShelterHandbookPreviousPage");

	public InputButton ShelterHandbookPinRecipe = new InputButton("ShelterHandbookPinRecipe");

	public InputButton ShelterReloadAmmo = new InputButton("ShelterReloadAmmo");

	public InputButton ShelterRifleZoom = new InputButton("Shelter Rifle Zoom");

	public InputButton ShelterRifleFire = new InputButton("Shelter Rifle Fire");

	public InputButton ShelterFastDeliveryAccept = new InputButton("Shelter Fast Delivery Accept");

	public InputButton ShelterFastDeliveryBack = new InputButton("Shelter Fast Delivery Back");

	public InputButton ShelterFastDeliveryNextPage = new InputButton("Shelter Fast Delivery Next Page");

	public InputButton ShelterFastDeliveryPreviousPage = new InputButton("Shelter Fast Delivery Previous Page");

	public InputButton ShelterFastDeliverySelect = new InputButton("Shelter Fast Delivery Select");

	public InputButton ShelterDaySummaryAccept = new InputButton("Shelter Day Summary Accept");

	public InputButton ShelterDaySummaryBack = new InputButton("Shelter Day Summary Back");

	public InputButton ShelterFactionDetailsBack = new InputButton("Shelter Faction Details Back");

	public InputButton ShelterFactionDetailsAccept = new InputButton("Shelter Faction Details Accept");

	public InputButton ShelterFactionDetailsPreviousPage = new InputButton("Shelter Faction Details Previous Page");

	public InputButton ShelterFactionDetailsNextPage = new InputButton("Shelter Faction Details Next Page");

	public InputButton ShelterEarningsSummaryDetails = new InputButton("Shelter Earnings Summary Details");

	public InputButton ShelterEarningsSummaryDetailsBack = new InputButton("Shelter Earnings Summary Details Back");

	public InputButton ShelterWorldMapCaravanAccept = new InputButton("Shelter World Map Caravan Accept");

	public InputButton ShelterDishesSummaryChangeTab = new InputButton("Shelter Dishes Summary Change Tab");

	/// <summary>
	/// Starts as Custom, which belongs to the non-keyboard group in Update. If the first frame
	/// reports keyboard or mouse (including the fallback when no controller is active yet), the
	/// group changes and OnControllerChanged fires once at startup; a joystick on the first frame
	/// fires nothing.
	/// </summary>
	private ControllerType lastControllerType = ControllerType.Custom;

	/// <summary>
	/// Owned by this manager; it keeps its own showDebug flag.
	/// </summary>
	private InputDebugger debugger = new InputDebugger();

	/// <summary>
	/// Filled in Initialize from configuration; TargetIcons picks one of the three lists on every
	/// call.
	/// </summary>
	private List<InputIcons> keyboardAndMouseIcons;

	private List<InputIcons> xIcons;

	private List<InputIcons> psIcons;

	/// <summary>
	/// The default* sets are loaded by LoadDefaultMapsFromXml. ResetDefaultMaps uses the keyboard
	/// and mouse default sets, but for joysticks it uses the xone or dualshock set instead.
	/// </summary>
	private List<TextAsset> defaultMouseMaps;

	private List<TextAsset> defaultKeyboardMaps;

	private List<TextAsset> defaultJoystickMaps;

	private List<TextAsset> xoneJoystickMaps;

	private List<TextAsset> dualshockJoystickMaps;

	/// <summary>
	/// Source of ActionMaps, which GetMapForAction uses to turn an action name into a map category
	/// name.
	/// </summary>
	private ActionsMapsDictionary actionMapsAsset;

	/// <summary>
	/// Both GUID strings are parsed with new Guid on every comparison, so they must hold a valid
	/// GUID format or those comparisons throw FormatException.
	/// </summary>
	private string xOneJoystickGUID;

	private string dualShockJoystickGUID;

	public const float AxisSensivityDamper = 0.005f;

	/// <summary>
	/// Base mouse factor in UpdateInputSensitivity: a user value of 1 gives mouse axes 0.2 while
	/// joystick axes get 1.
	/// </summary>
	public const float AxisBasicSensitivity = 0.2f;

	public const float JoystickSensitivityMultiplier = 5f;

	/// <summary>
	/// DefaultMapsManager and Initialize write this key text as literals rather than through these
	/// constants, so any change must be made in every place.
	/// </summary>
	private const string firstInitPref = "RewiredInputInitialized_v20";

	private const string joystickInitPref = "JoystickInitialized_v20";

	public const string inputActionLocPrefix = "inputAction_";

	/// <summary>
	/// Always Rewired player 0; every map, controller and behaviour query in this class goes
	/// through this single player.
	/// </summary>
	public Rewired.Player PlayerInput
	{
		get
		{
			return ReInput.players.GetPlayer(0);
		}
	}

	/// <summary>
	/// The last controller that produced input, or null when none has yet; the properties below
	/// treat null as keyboard.
	/// </summary>
	public Rewired.Controller CurrentController
	{
		get
		{
			return PlayerInput.controllers.GetLastActiveController();
		}
	}

	/// <summary>
	/// Falls back to Keyboard when no controller has been active yet, so hints start with keyboard
	/// icons.
	/// </summary>
	public ControllerType CurrentControllerType
	{
		get
		{
			if (CurrentController != null)
			{
				return CurrentController.type;
			}
			return ControllerType.Keyboard;
		}
	}

	/// <summary>
	/// Custom controllers count as joystick control. JoystickControl and KeyboardControl cover
	/// disjoint types, and a type outside these four makes both false.
	/// </summary>
	public bool JoystickControl
	{
		get
		{
			return CurrentControllerType == ControllerType.Joystick || CurrentControllerType == ControllerType.Custom;
		}
	}

	public bool KeyboardControl
	{
		get
		{
			return CurrentControllerType == ControllerType.Keyboard || CurrentControllerType == ControllerType.Mouse;
		}
	}

	public ActionMapDictionary ActionMaps
	{
		get
		{
			return actionMapsAsset.ActionMaps;
		}
	}

	/// <summary>
	/// Returns null for any type other than the four handled here, so callers that enumerate the
	/// result rely on the current type being one of them.
	/// </summary>
	public List<InputIcons> TargetIcons
	{
		get
		{
			switch (CurrentControllerType)
			{
			case ControllerType.Keyboard:
			case ControllerType.Mouse:
				return keyboardAndMouseIcons;
			case ControllerType.Joystick:
				// Plain case-sensitive substring test on the controller name; every other joystick
				// name gets xIcons.
				if (CurrentController.name.Contains("Sony"))
				{
					return psIcons;
				}
				return xIcons;
			case ControllerType.Custom:
				return xIcons;
			default:
				return null;
			}
		}
	}

	public string XOneJoystickGUID
	{
		get
		{
			return xOneJoystickGUID;
		}
	}

	public string DualShockJoystickGUID
	{
		get
		{
			return dualShockJoystickGUID;
		}
	}

	public LayoutManager Layout { get; private set; }

	public DefaultMapsManager DefaultMaps { get; private set; }

	public IconsManager Icons { get; private set; }

	public bool PhoneScrollable { get; set; }

	public GameObject DefaultElementToSelect { get; set; }

	public bool Initialized { get; private set; }

	private InputManagerUpdater ManagerUpdater { get; set; }

	/// <summary>
	/// Order matters here. The managers and all configuration references are set before
	/// DefaultMaps.InitManager runs, because map loading reads these lists and GUIDs back through
	/// Game.Input. Layout runs last so that it enables or disables maps that already exist.
	/// </summary>
	public void Initialize(Action initialized)
	{
		Layout = new LayoutManager();
		DefaultMaps = new DefaultMapsManager();
		Icons = new IconsManager();
		// The flag is read and then immediately cleared, so only a run where the key is missing or
		// 1 counts as first launch. Every later start takes the restore path, even if setup below
		// did not complete.
		bool firstLaunch = PlayerPrefs.GetInt("RewiredInputInitialized_v20", 1) == 1;
		PlayerPrefs.SetInt("RewiredInputInitialized_v20", 0);
		actionMapsAsset = Game.Configurations.Common.InputManager.ActionMapsAsset;
		keyboardAndMouseIcons = Game.Configurations.Common.InputManager.KeyboardAndMouseIcons;
		xIcons = Game.Configurations.Common.InputManager.XIcons;
		psIcons = Game.Configurations.Common.InputManager.PsIcons;
		defaultMouseMaps = Game.Configurations.Common.InputManager.DefaultMouseMaps;
		defaultKeyboardMaps = Game.Configurations.Common.InputManager.DefaultKeyboardMaps;
		defaultJoystickMaps = Game.Configurations.Common.InputManager.DefaultJoystickMaps;
		xoneJoystickMaps = Game.Configurations.Common.InputManager.XoneJoystickMaps;
		dualshockJoystickMaps = Game.Configurations.Common.InputManager.DualshockJoystickMaps;
		xOneJoystickGUID = Game.Configurations.Common.InputManager.XOneJoystickGUID;
		dualShockJoystickGUID = Game.Configurations.Common.InputManager.DualShockJoystickGUID;
		DefaultMaps.InitManager(firstLaunch);
		Layout.InitManager(firstLaunch);
		// This class is not a component, so a separate GameObject kept across scene loads hosts
		// the updater, which is handed Update as its callback.
		GameObject gameObject = new GameObject("InputManagerUpdater");
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		ManagerUpdater = gameObject.AddComponent<InputManagerUpdater>();
		ManagerUpdater.Initialize(Update);
		// Set before the callback runs, so the callback can already rely on Initialized.
		Initialized = true;
		if (initialized != null)
		{
			initialized();
		}
	}

	/// <summary>
	/// Destroys the updater object immediately, which stops Update calls; handlers attached to the
	/// two events stay subscribed.
	/// </summary>
	public void Deinitialize()
	{
		if (ManagerUpdater != null)
		{
			UnityEngine.Object.DestroyImmediate(ManagerUpdater.gameObject);
		}
	}

	/// <summary>
	/// Example: keyboard to mouse changes lastControllerType but both sit in the keyboard group, so
	/// the XOR is false and no event fires. Mouse to joystick gives true XOR false, which fires the
	/// event with Joystick.
	/// </summary>
	private void Update()
	{
		if (InputManager.OnGetInput != null)
		{
			InputManager.OnGetInput();
		}
		if (lastControllerType != CurrentControllerType)
		{
			ControllerType currentControllerType = CurrentControllerType;
			bool wasKeyboardAndMouse = lastControllerType == ControllerType.Keyboard || lastControllerType == ControllerType.Mouse;
			bool isKeyboardAndMouse = currentControllerType == ControllerType.Keyboard || currentControllerType == ControllerType.Mouse;
			bool groupChanged = wasKeyboardAndMouse ^ isKeyboardAndMouse;
			if (groupChanged && this.OnControllerChanged != null)
			{
				this.OnControllerChanged(CurrentControllerType);
			}
			// Recorded even when no event fires, so the next frame compares against the latest
			// type.
			lastControllerType = CurrentControllerType;
		}
	}

	/// <summary>
	/// Applies one setting to every horizontal navigation, look and context axis; movement and
	/// scroll are untouched.
	/// </summary>
	public void SetXAxisInvert(bool inverted)
	{
		UIHorizontal.SetAxisReversal(inverted);
		CameraHorizontal.SetAxisReversal(inverted);
		StrategyHorizontal.SetAxisReversal(inverted);
		StrategyRotateHorizontal.SetAxisReversal(inverted);
		StrategyAltRotateHorizontal.SetAxisReversal(inverted);
	}

	public void SetYAxisInvert(bool inverted)
	{
		UIVertical.SetAxisReversal(inverted);
		CameraVertical.SetAxisReversal(inverted);
		StrategyVertical.SetAxisReversal(inverted);
		StrategyRotateVertical.SetAxisReversal(inverted);
	}

	/// <summary>
	/// Maps the action to its category name through ActionMaps, then returns the first map in that
	/// category for controller id 0 of the given type whose layout matches the saved layout id. It
	/// returns null when no map matches and throws when the action has no entry.
	/// </summary>
	public ControllerMap GetMapForAction(ControllerType controllerType, string action)
	{
		string categoryName = string.Empty;
		if (!ActionMaps.TryGetValue(action, out categoryName))
		{
			throw new Exception("Map name not found for action: " + action);
		}
		return PlayerInput.controllers.maps.GetMapsInCategory(controllerType, 0, categoryName).ToList().FirstOrDefault((ControllerMap x) => x.layoutId == Layout.GetCurrentLayoutID(controllerType));
	}

	/// <summary>
	/// Keyboard/mouse input is resolved first. Otherwise the last controller's hardware type GUID
	/// is compared with the two configured GUIDs, and any unmatched pad or custom controller yields
	/// Custom.
	/// </summary>
	public InputLibrary GetInputLibrary()
	{
		if (!Game.Input.JoystickControl)
		{
			return InputLibrary.KeyboardAndMouse;
		}
		Guid hardwareTypeGuid = ((CurrentController != null) ? CurrentController.hardwareTypeGuid : default(Guid));
		if (hardwareTypeGuid == new Guid(xOneJoystickGUID))
		{
			return InputLibrary.XOneController;
		}
		if (hardwareTypeGuid == new Guid(dualShockJoystickGUID))
		{
			return InputLibrary.DualShockController;
		}
		return InputLibrary.Custom;
	}

	private void OnGUI()
	{
		if (debugger.showDebug)
		{
			debugger.DrawDebugInfo();
		}
	}

	/// <summary>
	/// Editor context-menu action that writes every map of player 0 to its own XML file through
	/// InputDataSave.
	/// </summary>
	[ContextMenu("Save maps")]
	public void SaveMap()
	{
		foreach (ControllerMap map in PlayerInput.controllers.maps.GetAllMaps())
		{
			InputDataSave.SaveControllerToXml(map);
		}
	}

	/// <summary>
	/// Values are assigned, not multiplied, so repeated calls do not compound. Example: userValue 2
	/// sets both mouse sensitivities to 0.4 and both joystick and custom axis sensitivities to 2.0.
	/// The same values go to every input behaviour.
	/// </summary>
	public void UpdateInputSensitivity(float userValue)
	{
		foreach (InputBehavior inputBehavior in PlayerInput.controllers.maps.InputBehaviors)
		{
			inputBehavior.mouseXYAxisSensitivity = (inputBehavior.mouseOtherAxisSensitivity = AxisBasicSensitivity * userValue);
			inputBehavior.joystickAxisSensitivity = (inputBehavior.customControllerAxisSensitivity = 1f * userValue);
		}
	}

	/// <summary>
	/// Keeps one layout id per controller type in PlayerPrefs and leaves only the maps of that
	/// layout enabled.
	/// </summary>
	public class LayoutManager
	{
		internal void InitManager(bool firstLaunch)
		{
			if (firstLaunch)
			{
				// Only the keyboard is handled here. First launch requires a keyboard layout named
				// exactly "QWERTY", because its id is read from the FirstOrDefault result.
				EnableAndSaveLayout(ControllerType.Keyboard, ReInput.mapping.KeyboardLayouts.FirstOrDefault((InputLayout x) => x.name == "QWERTY").id);
			}
			else
			{
				ReloadMapsWithCurrentLayout(ControllerType.Keyboard);
			}
		}

		internal void EnableAndSaveLayout(ControllerType controllerType, int layoutID)
		{
			foreach (ControllerMap map in Game.Input.PlayerInput.controllers.maps.GetAllMaps(controllerType))
			{
				// Every map of the type is toggled, so only the chosen layout's maps stay enabled
				// and all others are switched off.
				map.enabled = map.layoutId == layoutID;
			}
			PlayerPrefs.SetInt(LayoutPrefsID(controllerType), layoutID);
		}

		internal void EnableAndSaveLayout(ControllerType controllerType, string layoutName)
		{
			int id = ReInput.mapping.GetLayout(controllerType, layoutName).id;
			EnableAndSaveLayout(controllerType, id);
		}

		internal int GetCurrentLayoutID(ControllerType controllerType)
		{
			// Defaults to 0 when nothing has been saved, so layout 0 counts as current until a
			// layout is stored.
			return PlayerPrefs.GetInt(LayoutPrefsID(controllerType), 0);
		}

		internal string GetCurrentLayoutName(ControllerType controllerType)
		{
			int currentLayoutID = GetCurrentLayoutID(controllerType);
			return ReInput.mapping.GetLayout(controllerType, currentLayoutID).name;
		}

		internal string LayoutPrefsID(ControllerType controllerType)
		{
			// Example: ControllerType.Keyboard gives the key "Keyboardlayout".
			return controllerType.ToString() + "layout";
		}

		/// <summary>
		/// Re-applies the saved id without writing PlayerPrefs; on later launches it runs after
		/// DefaultMaps has loaded the stored user data.
		/// </summary>
		internal void ReloadMapsWithCurrentLayout(ControllerType controllerType)
		{
			foreach (ControllerMap map in Game.Input.PlayerInput.controllers.maps.GetAllMaps(controllerType))
			{
				map.enabled = map.layoutId == GetCurrentLayoutID(controllerType);
			}
		}
	}

	/// <summary>
	/// Installs default XML maps on first launch, restores stored user maps on later launches, and
	/// waits for the first joystick to install joystick defaults.
	/// </summary>
	public class DefaultMapsManager
	{
		internal const string XONE_CONTROLLER_NAME = "XInput Gamepad 1";

		internal const string DUALSHOCK_CONTROLLER_NAME = "Sony DualShock 4";

		/// <summary>
		/// Mirrors the "JoystickInitialized_v20" PlayerPrefs key; once true,
		/// CheckForFirstJoystickConnection ignores further events.
		/// </summary>
		internal bool joystickInitialized;

		private List<ControllerMap> UIMaps = new List<ControllerMap>();

		internal void InitManager(bool firstLaunch)
		{
			// The category-1 UI maps are captured before anything else, because
			// InitDefaultInputMaps clears every map and SetupDefaultUIMaps needs this snapshot to
			// add them back.
			UIMaps = GetDefaultUIMap();
			if (firstLaunch)
			{
				InitDefaultInputMaps();
				return;
			}
			// On later launches, joystick defaults are installed only if they never were; until
			// then, controller changes are watched.
			joystickInitialized = PlayerPrefs.GetInt("JoystickInitialized_v20", 0) == 1;
			if (!joystickInitialized)
			{
				Game.Input.OnControllerChanged += CheckForFirstJoystickConnection;
			}
			// Stored user maps are loaded first, then category-0 maps are dropped and the UI maps
			// re-added, which is the same tail as the first-launch path.
			ReInput.userDataStore.Load();
			RemoveOldDefaultMaps();
			SetupDefaultUIMaps();
		}

		/// <summary>
		/// Full rebuild: clear every map, load the XML defaults, drop category 0, restore the UI
		/// snapshot, and save so the next launch loads this result.
		/// </summary>
		internal void InitDefaultInputMaps()
		{
			RemoveAllInputMaps();
			LoadDefaultMapsFromXml();
			RemoveOldDefaultMaps();
			SetupDefaultUIMaps();
			ReInput.userDataStore.Save();
		}

		/// <summary>
		/// Adds the joystick defaults and saves, then marks pad setup as done so later launches
		/// skip it.
		/// </summary>
		internal void ReInitJoystickDefaultMaps()
		{
			ResetDefaultMaps(ControllerType.Joystick);
			joystickInitialized = true;
			PlayerPrefs.SetInt("JoystickInitialized_v20", 1);
		}

		/// <summary>
		/// Handler for OnControllerChanged; it removes itself after handling the first joystick
		/// event, so the setup runs once.
		/// </summary>
		internal void CheckForFirstJoystickConnection(ControllerType controllerType)
		{
			if (!joystickInitialized && controllerType == ControllerType.Joystick)
			{
				ReInitJoystickDefaultMaps();
				Game.Input.OnControllerChanged -= CheckForFirstJoystickConnection;
			}
		}

		/// <summary>
		/// Adds the default XML maps for one type on top of the existing maps, re-adds the UI
		/// snapshot and saves. For types other than Keyboard, Mouse and Joystick, only the last two
		/// steps happen.
		/// </summary>
		internal void ResetDefaultMaps(ControllerType controllerType)
		{
			// Chooses the joystick XML set by the last active joystick's hardware GUID: the
			// dualshock set only on an exact match, and the xone set for its own match, for
			// unknown pads and when no joystick exists.
			Func<List<TextAsset>> getJoystickMaps = delegate
			{
				Rewired.Joystick joystick = Game.Input.PlayerInput.controllers.GetLastActiveController<Rewired.Joystick>();
				Guid guid = ((joystick != null) ? joystick.hardwareTypeGuid : default(Guid));
				if (guid == new Guid(Game.Input.XOneJoystickGUID))
				{
					return Game.Input.xoneJoystickMaps;
				}
				if (guid == new Guid(Game.Input.DualShockJoystickGUID))
				{
					return Game.Input.dualshockJoystickMaps;
				}
				return Game.Input.xoneJoystickMaps;
			};
			switch (controllerType)
			{
			case ControllerType.Keyboard:
				foreach (TextAsset defaultKeyboardMap in Game.Input.defaultKeyboardMaps)
				{
					// Each asset goes to controller id 0 and its result is logged on its own; one
					// failure does not stop the rest.
					bool added = Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Keyboard, 0, defaultKeyboardMap.text);
					Debug.LogFormat("Reset of keyboard maps ended with {0}", added ? "success" : "failure");
				}
				// Every layout's maps were loaded; only the chosen layout's stay on.
				Game.Input.Layout.ReloadMapsWithCurrentLayout(ControllerType.Keyboard);
				break;
			case ControllerType.Mouse:
				foreach (TextAsset defaultMouseMap in Game.Input.defaultMouseMaps)
				{
					bool added = Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Mouse, 0, defaultMouseMap.text);
					Debug.LogFormat("Reset of mouse maps ended with {0}", added ? "success" : "failure");
				}
				break;
			case ControllerType.Joystick:
				foreach (TextAsset joystickMap in getJoystickMaps())
				{
					bool added = Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Joystick, 0, joystickMap.text);
					Debug.LogFormat("Reset of joystick maps ended with {0}", added ? "success" : "failure");
				}
				break;
			}
			SetupDefaultUIMaps();
			ReInput.userDataStore.Save();
		}

		/// <summary>
		/// Logs the ids of every map before clearing all maps of player 0.
		/// </summary>
		internal void RemoveAllInputMaps()
		{
			Debug.Log("Removing maps:");
			foreach (ControllerMap map in Game.Input.PlayerInput.controllers.maps.GetAllMaps())
			{
				Debug.Log(map.sourceMapId + " " + map.controllerType + " " + map.layoutId + " " + map.categoryId);
			}
			Game.Input.PlayerInput.controllers.maps.ClearAllMaps(true);
		}

		internal void LoadDefaultMapsFromXml()
		{
			// controllerId stays 0, so every default map is added for controller id 0 of its type.
			int controllerId = 0;
			// Marked loaded only when there are pad maps and every one of them loads.
			bool joystickMapsLoaded = Game.Input.defaultJoystickMaps.Count > 0;
			foreach (TextAsset defaultJoystickMap in Game.Input.defaultJoystickMaps)
			{
				joystickMapsLoaded &= Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Joystick, controllerId, defaultJoystickMap.text);
				Debug.LogFormat("Loading joystick map: {0}", joystickMapsLoaded ? "success" : "failure");
				if (!joystickMapsLoaded)
				{
					Debug.Log("Failed to load joystick map. Joystick not connected. Will try to load maps when connecting joystick.");
				}
			}
			// When the joystick maps are marked loaded, the pad is recorded as done; otherwise
			// CheckForFirstJoystickConnection waits for the first switch to a pad.
			if (joystickMapsLoaded)
			{
				joystickInitialized = true;
				PlayerPrefs.SetInt("JoystickInitialized_v20", 1);
			}
			else
			{
				Game.Input.OnControllerChanged += CheckForFirstJoystickConnection;
			}
			// Keyboard and mouse defaults load whatever the joystick outcome was.
			foreach (TextAsset defaultKeyboardMap in Game.Input.defaultKeyboardMaps)
			{
				Debug.LogFormat("Loading keyboard map: {0}", Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Keyboard, controllerId, defaultKeyboardMap.text) ? "success" : "failure");
			}
			foreach (TextAsset defaultMouseMap in Game.Input.defaultMouseMaps)
			{
				Debug.LogFormat("Loading mouse map: {0}", Game.Input.PlayerInput.controllers.maps.AddMapFromXml(ControllerType.Mouse, controllerId, defaultMouseMap.text) ? "success" : "failure");
			}
		}

		private void RemoveOldDefaultMaps()
		{
			// ToList copies the matches before any removal, so the map collection is not changed
			// while it is being enumerated.
			foreach (ControllerMap map in Game.Input.PlayerInput.controllers.maps.GetAllMaps().Where((ControllerMap x) => x.categoryId == 0).ToList())
			{
				Game.Input.PlayerInput.controllers.maps.RemoveMap(map.controllerType, map.categoryId, map.layoutId);
			}
		}

		internal List<ControllerMap> GetDefaultUIMap()
		{
			// Collects category-id 1 maps for controller 0 of joystick, keyboard and mouse; Union
			// drops duplicates.
			return Game.Input.PlayerInput.controllers.maps.GetMapsInCategory(ControllerType.Joystick, 0, 1).Union(Game.Input.PlayerInput.controllers.maps.GetMapsInCategory(ControllerType.Keyboard, 0, 1)).Union(Game.Input.PlayerInput.controllers.maps.GetMapsInCategory(ControllerType.Mouse, 0, 1))
				.ToList();
		}

		private void SetupDefaultUIMaps()
		{
			// Adds each snapshot map back to its own controller; an empty snapshot adds nothing.
			foreach (ControllerMap uiMap in UIMaps)
			{
				Game.Input.PlayerInput.controllers.maps.AddMap(uiMap.controller, uiMap);
			}
		}
	}

	/// <summary>
	/// Turns an action into the controller elements bound to it, and those elements into sprites
	/// from TargetIcons.
	/// </summary>
	public class IconsManager
	{
		public void ShowUIForAction(string actionName, string labelLocID, bool pressed, AxisRange targetRange = AxisRange.Full, GUIInputTutorial customPrefab = null, GameObject customParent = null)
		{
			List<ActionElementMap> elementMaps = new List<ActionElementMap>();
			List<Sprite> icons = null;
			string targetName = "";
			ControllerType currentControllerType = Game.Input.CurrentControllerType;
			// Keyboard and mouse bindings are pooled, as are joystick and custom ones; for any
			// other type the list stays empty and no icons are found.
			if (currentControllerType == ControllerType.Keyboard || currentControllerType == ControllerType.Mouse)
			{
				elementMaps = GetActionMapsForControllerTypes(actionName, targetRange, ControllerType.Keyboard, ControllerType.Mouse);
			}
			else if (Game.Input.JoystickControl)
			{
				elementMaps = GetActionMapsForControllerTypes(actionName, targetRange, ControllerType.Joystick, ControllerType.Custom);
			}
			// The same name list feeds both the sprite lookup and the tutorial call, so sprites
			// and names come from one set of bindings.
			icons = GetIconForAction(ActionNames(elementMaps), pressed, targetRange, out targetName);
			GUIKitchen.Me.tutorial.ShowActionTutorial(ActionNames(elementMaps), labelLocID, icons, pressed, targetRange, customPrefab, customParent);
		}

		/// <summary>
		/// Only enabled maps on connected controllers of the listed types count. Example: a
		/// movement axis bound as D (positive) and A (negative) returns only D for Positive, only A
		/// for Negative, and both for Full.
		/// </summary>
		private List<ActionElementMap> GetActionMapsForControllerTypes(string actionName, AxisRange targetRange, params ControllerType[] types)
		{
			List<ActionElementMap> elementMaps = new List<ActionElementMap>();
			ControllerType[] array = types;
			for (int i = 0; i < array.Length; i++)
			{
				ControllerType controllerType = array[i];
				foreach (Rewired.Controller controller in Game.Input.PlayerInput.controllers.Controllers.Where((Rewired.Controller x) => x.type == controllerType))
				{
					foreach (ControllerMap map in (from x in Game.Input.PlayerInput.controllers.maps.GetMaps(controller)
						where x.enabled
						select x).ToList())
					{
						foreach (ActionElementMap elementMap in map.ElementMapsWithAction(actionName))
						{
							if (targetRange == AxisRange.Full)
							{
								elementMaps.Add(elementMap);
							}
							else if (targetRange == AxisRange.Positive && elementMap.axisContribution == Pole.Positive)
							{
								elementMaps.Add(elementMap);
							}
							else if (targetRange == AxisRange.Negative && elementMap.axisContribution == Pole.Negative)
							{
								elementMaps.Add(elementMap);
							}
						}
					}
				}
			}
			return elementMaps;
		}

		/// <summary>
		/// The outer loop runs over icon sets and the inner loop over names, and every match is
		/// added. A name present in two icon sets therefore gives two sprites, and targetName ends
		/// at the last match. Empty input returns an empty list and "".
		/// </summary>
		private List<Sprite> GetIconForAction(IEnumerable<string> allActions, bool pressed, AxisRange targetRange, out string targetName)
		{
			List<Sprite> icons = new List<Sprite>();
			targetName = ((allActions.Count() > 0) ? allActions.First() : "");
			foreach (InputIcons targetIcon in Game.Input.TargetIcons)
			{
				foreach (string action in allActions)
				{
					if (targetIcon.inputIcons.ContainsKey(action))
					{
						icons.Add(pressed ? targetIcon.inputIcons[action].Pressed : targetIcon.inputIcons[action].Normal);
						targetName = action;
					}
				}
			}
			return icons;
		}

		/// <summary>
		/// Filters by axis pole instead of range and returns one Normal sprite, or null when
		/// nothing matches.
		/// </summary>
		public Sprite GetIconForAction(string actionName, Pole axisContribution, out string targetName, params ControllerType[] types)
		{
			List<ActionElementMap> elementMaps = new List<ActionElementMap>();
			foreach (ControllerType controllerType in types)
			{
				foreach (Rewired.Controller controller in Game.Input.PlayerInput.controllers.Controllers.Where((Rewired.Controller x) => x.type == controllerType))
				{
					foreach (ControllerMap map in Game.Input.PlayerInput.controllers.maps.GetMaps(controller).Where((ControllerMap x) => x.enabled))
					{
						foreach (ActionElementMap elementMap in map.ElementMapsWithAction(actionName))
						{
							elementMaps.Add(elementMap);
						}
					}
				}
			}
			// Deferred query, re-evaluated for every icon set in the loop below.
			IEnumerable<string> elementNames = from x in elementMaps
				where x.axisContribution == axisContribution
				select x.elementIdentifierName;
			Sprite result = null;
			targetName = elementNames.FirstOrDefault();
			foreach (InputIcons targetIcon in Game.Input.TargetIcons)
			{
				foreach (string elementName in elementNames)
				{
					if (targetIcon.inputIcons.ContainsKey(elementName))
					{
						result = targetIcon.inputIcons[elementName].Normal;
						targetName = elementName;
						// Leaves only the inner loop, so a match in a later icon set overwrites
						// the result and targetName.
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// A full-range axis binding is looked up by the action's descriptive name, any other
		/// element by its element identifier name. A stick bound as a whole axis therefore needs an
		/// icon keyed by the action name, while a key needs one keyed by the key's name.
		/// </summary>
		private List<string> ActionNames(List<ActionElementMap> actions)
		{
			List<string> names = new List<string>(actions.Count);
			foreach (ActionElementMap action in actions)
			{
				if (action.elementType == ControllerElementType.Axis && action.axisRange == AxisRange.Full)
				{
					names.Add(action.actionDescriptiveName);
				}
				else
				{
					names.Add(action.elementIdentifierName);
				}
			}
			return names;
		}
	}

	/// <summary>
	/// Immediate-mode overlay with a label column and a value column; rows pair up only by
	/// position, so adding an entry means editing both columns in the same order.
	/// </summary>
	private class InputDebugger
	{
		internal bool showDebug;

		internal void ToggleDebugging()
		{
			showDebug = !showDebug;
		}

		internal void DrawDebugInfo()
		{
			// Axes and buttons sit side by side in one 400-pixel-wide box.
			GUILayout.BeginHorizontal("box", mainDebugBoxInfoLayoutOptions);
			DrawAxes();
			DrawButtons();
			GUILayout.EndHorizontal();
		}

		internal void DrawButtons()
		{
			GUILayout.BeginHorizontal("box", mainDebugBoxInfoLayoutOptions);
			GUILayout.BeginVertical(debugInfoLayoutOptions);
			GUILayout.Label("UISubmit");
			GUILayout.Label("UICancel");
			GUILayout.Label("Left Click");
			GUILayout.Label("Right Click");
			GUILayout.Label("Accept");
			GUILayout.Label("Special Action");
			GUILayout.Label("Cancel");
			GUILayout.Label("Menu");
			GUILayout.Label("Object Manipulation");
			GUILayout.Label("Throw");
			GUILayout.Label("Photomode");
			GUILayout.Label("Timer Minutes Up");
			GUILayout.Label("Timer Minutes Down");
			GUILayout.Label("Timer Seconds Up");
			GUILayout.Label("Timer Seconds Down");
			GUILayout.Label("Change Pick Mode (type)");
			GUILayout.Label("Run");
			GUILayout.Label("No Gravity");
			GUILayout.Label("Tutorial Window");
			GUILayout.Label("Crouch");
			GUILayout.Label("Screenshot");
			GUILayout.Label("Quicksave");
			GUILayout.Label("Left Stick Button");
			GUILayout.Label("Right Stick Button");
			GUILayout.Label("Left Shoulder Button");
			GUILayout.Label("Right Shoulder Button");
			GUILayout.Label("D-Pad Up");
			GUILayout.Label("D-Pad Down");
			GUILayout.Label("Winter Tutorial Window");
			GUILayout.EndVertical();
			GUILayout.BeginVertical(debugInfoLayoutOptions);
			GUILayout.Label(Game.Input.UIAccept.GetButton().ToString());
			GUILayout.Label(Game.Input.UICancel.GetButton().ToString());
			GUILayout.Label(Game.Input.LeftClick.GetButton().ToString());
			GUILayout.Label(Game.Input.RightClick.GetButton().ToString());
			GUILayout.Label(Game.Input.Accept.GetButton().ToString());
			GUILayout.Label(Game.Input.SpecialAction.GetButton().ToString());
			GUILayout.Label(Game.Input.Cancel.GetButton().ToString());
			GUILayout.Label(Game.Input.Menu.GetButton().ToString());
			GUILayout.Label(Game.Input.AdvancedControls.GetButton().ToString());
			GUILayout.Label(Game.Input.Throw.GetButton().ToString());
			GUILayout.Label(Game.Input.Photomode.GetButton().ToString());
			GUILayout.Label(Game.Input.TimerMinutesUp.GetButton().ToString());
			GUILayout.Label(Game.Input.TimerMinutesDown.GetButton().ToString());
			GUILayout.Label(Game.Input.TimerSecondsUp.GetButton().ToString());
			GUILayout.Label(Game.Input.TimerSecondsDown.GetButton().ToString());
			GUILayout.Label(Game.Input.ChangePickMode.GetButton().ToString());
			GUILayout.Label(Game.Input.WalkRun.GetButton().ToString());
			GUILayout.Label(Game.Input.NoGravity.GetButton().ToString());
			GUILayout.Label(Game.Input.TutorialWindow.GetButton().ToString());
			GUILayout.Label(Game.Input.Crouch.GetButton().ToString());
			GUILayout.Label(Game.Input.Screenshot.GetButton().ToString());
			GUILayout.Label(Game.Input.Quicksave.GetButton().ToString());
			GUILayout.Label(Game.Input.LeftStickButton.GetButton().ToString());
			GUILayout.Label(Game.Input.RightStickButton.GetButton().ToString());
			GUILayout.Label(Game.Input.LeftShoulderButton.GetButton().ToString());
			GUILayout.Label(Game.Input.RightShoulderButton.GetButton().ToString());
			GUILayout.Label(Game.Input.DPadUp.GetButton().ToString());
			GUILayout.Label(Game.Input.DPadDown.GetButton().ToString());
			GUILayout.Label(Game.Input.WinterTutorialWindow.GetButton().ToString());
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
		}

		internal void DrawAxes()
		{
			GUILayout.BeginHorizontal("box", mainDebugBoxInfoLayoutOptions);
			GUILayout.BeginVertical(debugInfoLayoutOptions);
			GUILayout.Label("UIHorizontal (RAW)");
			GUILayout.Label("UIVertical (RAW)");
			GUILayout.Label("UITabs");
			GUILayout.Label("Horizontal Movement");
			GUILayout.Label("Vertical Movement");
			GUILayout.Label("Look (horizontal)(RAW)");
			GUILayout.Label("Look (vertical)(RAW)");
			GUILayout.Label("Context Horizontal");
			GUILayout.Label("Context Vertical");
			GUILayout.Label("Context Rotate Horizontal");
			GUILayout.Label("Context Alt Rotate Horizontal");
			GUILayout.Label("Context Rotate Vertical");
			GUILayout.Label("Scroll");
			GUILayout.EndVertical();
			GUILayout.BeginVertical(debugInfoLayoutOptions);
			// "F2" prints two decimals; the RAW rows show the processed value first, then the raw
			// value.
			GUILayout.Label(Game.Input.UIHorizontal.GetAxis().ToString("F2") + " (" + Game.Input.UIHorizontal.GetAxisRaw().ToString("F2"));
			GUILayout.Label(Game.Input.UIVertical.GetAxis().ToString("F2") + " (" + Game.Input.UIVertical.GetAxisRaw().ToString("F2"));
			GUILayout.Label(Game.Input.UITabs.GetAxis().ToString("F2"));
			GUILayout.Label(Game.Input.MoveHorizontal.GetAxis().ToString("F2"));
			GUILayout.Label(Game.Input.MoveVertical.GetAxis().ToString("F2"));
			GUILayout.Label(Game.Input.CameraHorizontal.GetAxis().ToString("F2") + "(" + Game.Input.CameraHorizontal.GetAxisRaw().ToString("F2") + ")");
			GUILayout.Label(Game.Input.CameraVertical.GetAxis().ToString("F2") + "(" + Game.Input.CameraVertical.GetAxisRaw().ToString("F2") + ")");
			GUILayout.Label(Game.Input.StrategyHorizontal.GetAxis().ToString("F2"));
			GUILayout.Label(Game.Input.StrategyVertical.GetAxis().ToString("F2"));
			GUILayout.Label(Game.Input.StrategyRotateHorizontal.GetAxis().ToString("F2"));
			GUILayout.Label(Game.Input.StrategyAltRotateHorizontal.GetAxis().ToString("F2"));
			GUILayout.Label(Game.Input.StrategyRotateVertical.GetAxis().ToString("F2"));
			GUILayout.Label(Game.Input.Scroll.GetAxis().ToString("F2"));
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
		}

		internal readonly GUILayoutOption[] debugInfoLayoutOptions = new GUILayoutOption[2]
		{
			GUILayout.ExpandWidth(true),
			GUILayout.ExpandHeight(true)
		};

		internal readonly GUILayoutOption[] mainDebugBoxInfoLayoutOptions = new GUILayoutOption[2]
		{
			GUILayout.Width(400f),
			GUILayout.ExpandHeight(true)
		};
	}

	/// <summary>
	/// Writes each map as indented XML under Documents\Maps, one file per controller type, layout
	/// and category.
	/// </summary>
	private static class InputDataSave
	{
		public static void SaveControllerToXml(ControllerMap controllerMap)
		{
			// A null map is logged and skipped, so a full save still continues with the remaining
			// maps.
			if (controllerMap == null)
			{
				Debug.LogError("Null map");
				return;
			}
			Debug.Log("Saved map: " + controllerMap.sourceMapId + " " + controllerMap.controllerType + " " + controllerMap.layoutId + " " + controllerMap.categoryId);
			try
			{
				XDocument xDocument = XDocument.Parse(controllerMap.ToXmlString());
				string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\Maps\\";
				if (!Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}
				// Example: a Keyboard map with layout 0 and category 1 goes to "Keyboard 0 1.xml";
				// maps sharing these three values overwrite one another.
				File.WriteAllText(folder + controllerMap.controllerType + " " + controllerMap.layoutId + " " + controllerMap.categoryId + ".xml", xDocument.ToString());
			}
			catch (Exception exception)
			{
				// IO or parse errors are logged and not rethrown, so one failing map does not
				// abort SaveMap.
				Debug.LogException(exception);
			}
		}
	}
}
