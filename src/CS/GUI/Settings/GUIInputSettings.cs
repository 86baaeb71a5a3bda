/*
 * Rebinds Rewired actions for the chosen controller type through an InputMapper. Each
 * GUIKeyMappingRow child shows the first element bound to its action. A click starts listening for
 * a new input, and a right click deletes that binding. Listening starts a frame after the click
 * and turns off the UI map category until the mapper stops. At that point the rows are redrawn and
 * the UI maps come back two frames later. Each mapped input is saved at once. Conflicts only
 * across keyboard layouts are added without asking; any other conflict asks whether to replace.
 * Connecting or disconnecting a controller re-selects it and redraws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CS.Settings.INI;
using DarkTonic.MasterAudio;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LanleTix;

namespace CS.GUI.Settings
{
    public class GUIInputSettings : GUISettingsContent
    {
        /// <summary>
        /// Filled from child rows in InitializeUI. Rows whose Button is null are skipped in every
        /// pass.
        /// </summary>
        private List<GUIKeyMappingRow> rows = new List<GUIKeyMappingRow>();
        [SerializeField] private GameObject noJoystickInfo;
        [SerializeField] private Dropdown layoutDropdown;
        [SerializeField] private GUIJoystickScrollViewUpdater scrollTracker;
        [SerializeField] private Button btnReset;
        [SerializeField] private GUI.Popups.GUIPopup conflictPopup;

        /// <summary>
        /// The list order defines the dropdown option indices, which OnLayoutChanged and
        /// LoadSelectedLayout use to convert between index and layout name.
        /// </summary>
        private List<string> keyboardLayouts = new List<string>() { "QWERTY", "AZERTY" };
        private InputMapper inputMapper = new InputMapper();
        private GUISettings settingsWindow;
        private ControllerType selectedControllerType;
        /// <summary>
        /// -1 when a joystick is selected but none is assigned to the player, and 0 for keyboard
        /// and mouse.
        /// </summary>
        private int selectedControllerId;
        private const string uiCategory = "UI";
        private Rewired.Player player { get { return Game.Input.PlayerInput; } }
        /// <summary>
        /// Looked up on every access. RedrawUI and OnInputFieldClicked treat null as "nothing to
        /// bind".
        /// </summary>
        private Controller controller { get { return player.controllers.GetController(selectedControllerType, selectedControllerId); } }
        /// <summary>
        /// Non-null from a click until OnStopped runs, so a second click can't start another
        /// listen.
        /// </summary>
        private Coroutine listenRoutine = null;
        private string activeTextColor = "DDAF58";

        private void Awake()
        {
            this.settingsWindow = GetComponentInParent<GUISettings>();
        }

        private void OnEnable()
        {
            // Before Rewired is ready nothing is subscribed or drawn, and the reset button stays
            // as it was.
            if (!ReInput.isReady)
                return;
            // A zero timeout means listening never times out. It ends only on a mapped input or a
            // call to Stop.
            inputMapper.options.timeout = 0;
            inputMapper.options.ignoreMouseXAxis = false;
            inputMapper.options.ignoreMouseYAxis = false;
            // A modifier key such as Shift can be bound on its own once held for 0.1 seconds.
            inputMapper.options.allowKeyboardModifierKeyAsPrimary = true;
            inputMapper.options.holdDurationToMapKeyboardModifierKeyAsPrimary = 0.1f;
            inputMapper.options.isElementAllowedCallback = OnIsElementAllowed;
            // These subscriptions are made on every enable and undone in OnDisable.
            ReInput.ControllerConnectedEvent += OnControllerChanged;
            ReInput.ControllerDisconnectedEvent += OnControllerChanged;
            inputMapper.InputMappedEvent += OnInputMapped;
            inputMapper.StoppedEvent += OnStopped;
            inputMapper.ConflictFoundEvent += OnConflictFound;
            InitializeUI();
            // After InitializeUI, which fills the layout list anew.
            LoadSelectedLayout();
            btnReset.gameObject.SetActive(true);
        }

        private void OnDisable()
        {
            // The listen in progress is stopped before the mapper's listeners are removed, so the
            // next OnEnable starts with a clean mapper.
            inputMapper.Stop();
            inputMapper.RemoveAllEventListeners();
            ReInput.ControllerConnectedEvent -= OnControllerChanged;
            ReInput.ControllerDisconnectedEvent -= OnControllerChanged;
            inputMapper.ConflictFoundEvent -= OnConflictFound;
            btnReset.gameObject.SetActive(false);
        }

        protected override void Update()
        {
            // The tracker is given only the rows that have a button.
            scrollTracker.Update(rows.Where(x => x.Button != null).Select(x => x.Button.gameObject), false);
            if (Game.Input.UICancel2.GetButtonDown())
            {
                ActionResetToDefaults();
            }
            // On a gamepad, UICancel3 on the focused row does what a right click does, which is to
            // delete that row's binding.
            if (Game.Input.JoystickControl)
            {
                if (Game.Input.UICancel3.GetButtonDown())
                {
                    foreach (GUIKeyMappingRow row in this.rows)
                    {
                        if (!(row.Button == null) && EventSystem.current.currentSelectedGameObject == row.Button.gameObject)
                        {
                            row.Button.GetComponent<RightClickHandler>().onRight.Invoke();
                        }
                    }
                }
            }
        }

        private void InitializeUI()
        {
            // OnEnable calls this each time, so rows are cleared before they are gathered again.
            // The layout and reset listeners are replaced rather than added.
            rows.Clear();
            layoutDropdown.ClearOptions();
            layoutDropdown.AddOptions(keyboardLayouts);
            layoutDropdown.onValueChanged.RemoveListener(OnLayoutChanged);
            layoutDropdown.onValueChanged.AddListener(OnLayoutChanged);
            btnReset.onClick.RemoveAllListeners();
            btnReset.onClick.AddListener(ActionResetToDefaults);

            // Get rows
            foreach (GUIKeyMappingRow row in GetComponentsInChildren<GUIKeyMappingRow>(true))
            {
                rows.Add(row);
            }
            RedrawUI();
        }

        private void RedrawUI()
        {
            // If no controller selected
            if (controller == null)
            {
                ClearUI();
                return;
            }
            noJoystickInfo.SetActive(false);

            // Draw rows
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].Button == null) continue;

                // Get action
                InputAction action = rows[i].Action;

                // Get the first action element map that matches the action, axis contribution, and controller
                string label = string.Empty;
                int actionElementMapId = -1;
                // The map holding this action for the selected controller type. Without one, the
                // row is shown blank and its listeners are left untouched.
                ControllerMap mapWithAction = Game.Input.GetMapForAction(selectedControllerType, action.name);

                if (mapWithAction == null)
                {
                    rows[i].Button.SetText(label);
                    continue;
                }

                // Takes the first element map whose range fits the row's ActionRange. If none
                // fits, the label stays empty and the id stays -1.
                foreach (ActionElementMap aem in mapWithAction.ElementMapsWithAction(action.id))
                {
                    if (aem.ShowInField(rows[i].ActionRange))
                    {
                        label = aem.elementIdentifierName;
                        actionElementMapId = aem.id;
                        break;
                    }
                }

                // Copies the loop counter so each lambda captures its own row. Capturing i
                // directly would share one variable, which ends at rows.Count.
                int index = i;

                // Set the button text
                rows[i].Button.SetText(label);

                // Setup the input field button listener
                rows[i].Button.onClick.RemoveAllListeners();
                // Clicking listens for a new input that replaces the element map with this id in
                // mapWithAction.
                rows[i].Button.onClick.AddListener(() => OnInputFieldClicked(index, actionElementMapId, mapWithAction));

                // Setup the clear button listener
                rows[i].Button.GetComponent<RightClickHandler>().onRight.RemoveAllListeners();
                // A right click deletes the element map shown in this row.
                rows[i].Button.GetComponent<RightClickHandler>().onRight.AddListener(() => DeleteActionFromMap(actionElementMapId, mapWithAction));
            }
        }

        private void ClearUI()
        {
            // The "no joystick" notice appears only when the joystick type is selected and none is
            // found.
            noJoystickInfo.SetActive(selectedControllerType == ControllerType.Joystick);
            for (int i = 0; i < rows.Count; i++)
            {
                rows[i].Button?.SetText(string.Empty);
            }
        }

        /// <summary>
        /// Stops listening and redraws only when the type or the id actually changed. Example: the
        /// selected joystick with id 3 is unplugged, so the id becomes -1, changed is true, the
        /// mapper stops and RedrawUI shows the notice through ClearUI.
        /// </summary>
        private void SetSelectedController(ControllerType controllerType)
        {
            bool changed = false;

            // Check if selected controller type has changed
            if (controllerType != selectedControllerType)
            {
                selectedControllerType = controllerType;
                changed = true;
            }

            int oldSelectedControllerId = selectedControllerId;
            if (selectedControllerType == ControllerType.Joystick)
            {
                // Selecting a joystick: take the first one assigned to the player
                if (player.controllers.joystickCount > 0)
                {
                    // Always the player's first assigned joystick.
                    selectedControllerId = player.controllers.Joysticks[0].id;
                }
                else
                {
                    selectedControllerId = -1;
                }
            }
            else
            {
                selectedControllerId = 0;
            }
            if (selectedControllerId != oldSelectedControllerId)
            {
                changed = true;
            }

            // If the selected controller changed, cancel an input in progress and redraw the UI
            if (changed)
            {
                inputMapper.Stop();
                RedrawUI();
            }
        }

        public void OnControllerSelected(int controllerType)
        {
            // The int from the UI event is cast straight to Rewired's ControllerType.
            SetSelectedController((ControllerType)controllerType);
        }

        private void OnInputFieldClicked(int index, int actionElementMapToReplaceId, ControllerMap map)
        {
            // Clicks are ignored while there is no controller or a listen is already pending.
            if (controller == null || listenRoutine != null) return;

            listenRoutine = StartCoroutine(StartListeningDelayed(index, actionElementMapToReplaceId, map));
        }

        IEnumerator StartListeningDelayed(int index, int actionElementMapToReplaceId, ControllerMap map)
        {
            if (rows[index].Button == null) yield break;

            // Show "press a button" message
            rows[index].Button.SetText(Localization.Get("input_press_key"));

            //wait for at least a frame 
            yield return null;

            // Set the context the InputMapper will use to map the new input
            inputMapper.Start(
                new InputMapper.Context()
                {
                    actionId = rows[index].Action.id,
                    controllerMap = map,
                    actionRange = rows[index].ActionRange,
                    actionElementMapToReplace = map.GetElementMap(actionElementMapToReplaceId)
                }
            );

            // The UI category is disabled while listening so the key being pressed doesn't also
            // move through the menu. OnStopped turns it back on.
            player.controllers.maps.SetMapsEnabled(false, uiCategory);
        }

        private void OnControllerChanged(ControllerStatusChangedEventArgs args)
        {
            // Passes the current type so only the joystick id is picked again.
            SetSelectedController(selectedControllerType);
        }

        private void OnInputMapped(InputMapper.InputMappedEventData data)
        {
            // Every new binding is saved to Rewired's user data store as soon as it is mapped.
            ReInput.userDataStore.Save();
        }

        private void OnStopped(InputMapper.StoppedEventData data)
        {
            listenRoutine = null;
            RedrawUI();

            // Waiting two frames keeps the press that ended listening from also being read by the
            // re-enabled UI maps.
            Game.Coroutines.StartWaitForFrames(2, () => player.controllers.maps.SetMapsEnabled(true, uiCategory));
        }

        private bool OnIsElementAllowed(ControllerPollingInfo info)
        {
            // Escape cancels the listen instead of being bound. Stop leads to OnStopped, which
            // redraws the rows.
            if (info.controllerType == ControllerType.Keyboard && info.keyboardKey == KeyCode.Escape)
            {
                inputMapper.Stop();
                return false;
            }

            string elementLabel = info.elementIdentifierName;
            // Elements with these names also cancel the listen and are never bound.
            if (elementLabel == "Center 2" || elementLabel == "Start" || elementLabel == "Options")
            {
                inputMapper.Stop();
                return false;
            }

            return true;
        }

        private void OnConflictFound(InputMapper.ConflictFoundEventData data)
        {
            // On keyboard, if every conflict lies in a map with a different layout than the target
            // map (for example QWERTY against AZERTY), the binding is added alongside without
            // asking. One conflict in the same layout is enough to show the prompt.
            if (selectedControllerType == ControllerType.Keyboard && data.conflicts.All(x => x.controllerMap.layoutId != data.assignment.controllerMap.layoutId))
            {
                // Auto-assign the conflict
                data.responseCallback(InputMapper.ConflictResponse.Add);
                return;
            }

            // Yes replaces the conflicting bindings with the new one. No cancels the new binding.
            conflictPopup.Show("", ConflictInfo(data), Localization.Get("menu_yes"), Localization.Get("menu_no"), 
                () => data.responseCallback(InputMapper.ConflictResponse.Replace), 
                () => data.responseCallback(InputMapper.ConflictResponse.Cancel));
        }

        private void OnLayoutChanged(int value)
        {
            // The dropdown index selects the name from keyboardLayouts. The choice is saved and
            // the rows are redrawn for that layout.
            Game.Input.Layout.EnableAndSaveLayout(ControllerType.Keyboard, keyboardLayouts[value]);
            ReInput.userDataStore.Save();
            RedrawUI();
        }

        public void ActionResetToDefaults()
        {
            // The message names the selected controller type through the key "input_" plus the
            // lower-cased enum name, for example "input_keyboard". Only that type is reset, and
            // only after Yes.
            settingsWindow.ResetSettingsPopup.Show("GUIPopup_ResetInput", "", string.Format(Localization.Get("input_mod_reset"), Localization.Get("input_" + selectedControllerType.ToString().ToLower())), Localization.Get("menu_yes"), Localization.Get("menu_no"), ApplyDefaultSettings);
        }

        private void ApplyDefaultSettings()
        {
            Game.Input.DefaultMaps.ResetDefaultMaps(selectedControllerType);
            RedrawUI();
        }

        public void DeleteActionFromMap(int actionElementMapToReplaceId, ControllerMap map)
        {
            // With an id of -1 or a stale id, nothing is deleted, but the rows are still redrawn.
            ActionElementMap aem = map.GetElementMap(actionElementMapToReplaceId);
            if (aem != null)
            {
                map.DeleteElementMap(aem.id);
            }
            RedrawUI();
        }

        private void LoadSelectedLayout()
        {
            var layout = Game.Input.Layout.GetCurrentLayoutName(ControllerType.Keyboard);
            // A layout name not in keyboardLayouts gives -1.
            layoutDropdown.value = keyboardLayouts.IndexOf(layout);
        }

        string ConflictInfo(InputMapper.ConflictFoundEventData data)
        {
            // Fills the localized template's [BUTTON], [FUNCTIONS] and [MODIFIED FUNCTION]
            // placeholders, each in brackets and coloured with activeTextColor.
            string conflictInfo = Localization.Get("input_conflict").FormatColor(Color.white);
            string actionInfo = data.assignment.elementIdentifier.name;
            // For an axis element, a positive or negative range uses that pole's name. A full
            // range keeps the element's plain name.
            if (data.assignment.elementType == ControllerElementType.Axis)
            {
                switch (data.assignment.axisRange)
                {
                    case AxisRange.Positive:
                        actionInfo = data.assignment.elementIdentifier.positiveName;
                        break;
                    case AxisRange.Negative:
                        actionInfo = data.assignment.elementIdentifier.negativeName;
                        break;
                }
            }
            actionInfo = "[" + actionInfo + "]";
            conflictInfo = conflictInfo.Replace("[BUTTON]", actionInfo.FormatColor(activeTextColor));

            string currentFunctions = string.Empty;
            List<string> conflictedFunctions = new List<string>();
            for (int i = 0; i < data.conflicts.Count; i++)
            {
                string name = data.conflicts[i].action.descriptiveName;
                // Axis actions are named by the pole the conflicting element contributes to.
                if (data.conflicts[i].action.type == InputActionType.Axis)
                {
                    switch (data.conflicts[i].elementMap.axisContribution)
                    {
                        case Pole.Positive:
                            name = data.conflicts[i].action.positiveDescriptiveName;
                            break;
                        case Pole.Negative:
                            name = data.conflicts[i].action.negativeDescriptiveName;
                            break;
                    }
                }
                conflictedFunctions.Add(name);
            }
            //Remove duplicates
            conflictedFunctions = conflictedFunctions.Distinct().ToList();

            //Assign modified function
            string modifiedFunctionText = data.assignment.action.descriptiveName;
            // The action being rebound is named the same way, using the assignment's own axis
            // contribution.
            if (data.assignment.action.type == InputActionType.Axis)
            {
                switch (data.assignment.axisContribution)
                {
                    case Pole.Positive:
                        modifiedFunctionText = data.assignment.action.positiveDescriptiveName;
                        break;
                    case Pole.Negative:
                        modifiedFunctionText = data.assignment.action.negativeDescriptiveName;
                        break;
                }
            }

            //Remove modified function from the conflicted
            conflictedFunctions.Remove(modifiedFunctionText);

            //Localize functions
            modifiedFunctionText = "[" + Localization.Get("inputAction_" + modifiedFunctionText) + "]";
            // Example: conflicts named Jump, Jump and Crouch while rebinding Jump become Jump and
            // Crouch after removing duplicates, then Crouch alone once the rebound action is
            // removed, giving "[localized Crouch]". If nothing is left, the result is "[]".
            for (int i = 0; i < conflictedFunctions.Count; i++)
            {
                currentFunctions += Localization.Get("inputAction_" + conflictedFunctions[i]);
                if (i < conflictedFunctions.Count - 1)
                {
                    currentFunctions += ", ";
                }
            }

            currentFunctions = "[" + currentFunctions + "]";
            conflictInfo = conflictInfo.Replace("[FUNCTIONS]", currentFunctions.FormatColor(activeTextColor));
            conflictInfo = conflictInfo.Replace("[MODIFIED FUNCTION]", modifiedFunctionText.FormatColor(activeTextColor));
            return conflictInfo;
        }

        [ContextMenu("Save maps")]
        public void SaveMaps()
        {
            // Available from the component's context menu in the Unity editor.
            Game.Input.SaveMap();
        }
    }
}
