/*
 * The kitchen's timer: set in minutes and seconds, it counts down while running.
 */
using UnityEngine;

public class KitchenTimer : MonoBehaviour
{
    [SerializeField] private float seconds;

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

    /// <summary>The player picks up the timer: its window opens to set it.</summary>
    public void Open()
    {
        CS.GUI.GUIKitchen.Me.timerWindow.ShowForTimer(this);
    }

    private void Update()
    {
        if (Running)
        {
            seconds = Mathf.Max(seconds - Time.deltaTime, 0f);
            Running = seconds > 0f;
        }
    }
}
