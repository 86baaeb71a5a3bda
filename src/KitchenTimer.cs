/*
 * The kitchen's timer: the player clicks it to open its window, sets minutes and seconds there,
 * and once the window is closed a set timer counts down.
 */
using CS.GUI;
using CS.GUI.TV;
using UnityEngine;

public class KitchenTimer : MonoBehaviour
{
    [SerializeField] private float seconds;

    /// <summary>How far from the pointer's ray the timer still takes a click.</summary>
    [SerializeField] private float clickRadius = 0.1f;

    public bool Running;

    public int Minutes => Mathf.FloorToInt(seconds / 60f);
    public int Seconds => Mathf.FloorToInt(seconds) % 60;

    public void AddMinutes()
    {
        seconds = Mathf.Min(seconds + 60f, 99 * 60 + 59);
    }

    public void SubtractMinutes()
    {
        seconds = Mathf.Max(seconds - 60f, 0f);
    }

    public void AddSeconds()
    {
        seconds = Mathf.Min(seconds + 1f, 99 * 60 + 59);
    }

    public void SubtractSeconds()
    {
        seconds = Mathf.Max(seconds - 1f, 0f);
    }

    /// <summary>Stops the timer and sets it back to zero, as at the end of the day.</summary>
    public void ResetTimer()
    {
        Running = false;
        seconds = 0f;
    }

    /// <summary>The player picks up the timer: it stops while its window is open to set it.</summary>
    public void Open()
    {
        Running = false;
        GUITimer window = GUIKitchen.Me.timerWindow;
        window.WindowClosed -= StartCountdown;
        window.WindowClosed += StartCountdown;
        window.ShowForTimer(this);
    }

    private void StartCountdown()
    {
        GUIKitchen.Me.timerWindow.WindowClosed -= StartCountdown;
        Running = seconds > 0f;
    }

    /// <summary>Whether the player points at the timer, within reach.</summary>
    private bool Pointed
    {
        get
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Vector3 toTimer = transform.position - ray.origin;
            return toTimer.magnitude < TVUI.activityDistance && Vector3.Cross(ray.direction, toTimer).magnitude < clickRadius;
        }
    }

    private void Update()
    {
        if (Running)
        {
            seconds = Mathf.Max(seconds - Time.deltaTime, 0f);
            Running = seconds > 0f;
        }

        if (Game.Input.LeftClick.GetButtonDown() && !GUIGenericWindow.AnyWindowActive && Pointed)
        {
            Open();
        }
    }
}
