/*
 * Window that shows and edits a KitchenTimer: it writes the timer's minutes and seconds as
 * two-digit text every frame and forwards its button actions to the timer. The arrow and tooltip
 * objects are visible only for non-joystick controllers, and they follow controller switches while
 * the window is open.
 */
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CS.GUI
{

public class GUITimer : GUIGenericWindow {
    [SerializeField] private TextMeshProUGUI minutesText;
    [SerializeField] private TextMeshProUGUI secondsText;
    [SerializeField] private KitchenTimer timer;
    [SerializeField] GameObject arrowsParentObject;
    [SerializeField] GameObject tooltipsParentObject;

    /// <summary>
    /// Controller visibility is applied at once, then kept in step through the input event, which
    /// Hide must unsubscribe.
    /// </summary>
    public void ShowForTimer(KitchenTimer timer) {
        OpenWindow();
        OnControllerChanged(Game.Input.CurrentControllerType);
        this.timer = timer;
        Game.Input.OnControllerChanged += OnControllerChanged;
    }


    private void OnControllerChanged(ControllerType controllerType) {
        ChangeVisibleOfAdditionalUiControls(controllerType != ControllerType.Joystick);
    }

    private void ChangeVisibleOfAdditionalUiControls(bool value) {
        arrowsParentObject.SetActive(value);
        tooltipsParentObject.SetActive(value);
    }

    public void Hide() {
        CloseWindow();
        Game.Input.OnControllerChanged -= OnControllerChanged;
    }

    void Update() {
        // Pads single digits with a zero, so 5 minutes and 7 seconds show as 05 and 07.
        minutesText.text = (timer.Minutes < 10 ? "0" : "") + timer.Minutes;
        secondsText.text = (timer.Seconds < 10 ? "0" : "") + timer.Seconds;
    }

    public virtual void AddMinutesAction() {
        timer.AddMinutes();
    }

    public virtual void SubstractMinutesAction() {
        timer.SubtractMinutes();
    }

    public virtual void AddSecondsAction() {
        timer.AddSeconds();
    }

    public virtual void SubstractSecondsAction() {
        timer.SubtractSeconds();
    }

}


}
