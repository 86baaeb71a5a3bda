/*
 * Placeable fan whose blades spin up and down along a speed curve; the player toggles it while
 * hovering it. Update ramps an input value toward the curve's last key time while the fan is on
 * and back to zero while it is off, then turns the blades by the curve's value per second. TurnOn
 * and TurnOff flip the state and start or stop the attached sounds. The save stores the on state
 * and replays the matching call after load.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class MovableFan
    : DummyMovable
{
    [SerializeField]
    Transform bladesParent;
    [SerializeField]
    Vector3 rotationAxis;
    [SerializeField]
    AnimationCurve bladesRotationCurve;
    [SerializeField]
    string turnOnSound;
    [SerializeField]
    string clickButtonSound;
    [SerializeField]
    string turnOffSound;
    [SerializeField]
    string workingSound;
    [SerializeField]
    float workingSoundStartDelay;

    /// <summary>
    /// Time position on bladesRotationCurve, kept between 0 and the curve's last key time.
    /// </summary>
    float CurrentBladesRotationInput { get; set; }
    float BladesRotationInputMultiplier { get; set; }
    float BladesRotationCurveMaximumInput { get; set; }

    public bool BladesAreSetOn { get; private set; }

    // Public-methods
    public override void Start ()
    {
        base.Start();

        // The curve needs at least one key; the last key's time becomes the full-speed point.
        Keyframe[] keyframes = bladesRotationCurve.keys;
        BladesRotationCurveMaximumInput = keyframes[keyframes.Length - 1].time;
    }

    public override void Update()
    {

        // Example: with the last key at 2 s, a fan just switched on reaches input 2 after 2 s of
        // frames and stays there; switched off, the input falls back to 0 over the same 2 s, so
        // the blades slow down along the curve.
        float bladesRotationInputScale = this.BladesAreSetOn ? 1.0f : -1.0f;
        this.CurrentBladesRotationInput += Time.deltaTime * bladesRotationInputScale;
        this.CurrentBladesRotationInput = Mathf.Clamp(this.CurrentBladesRotationInput, 0.0f, this.BladesRotationCurveMaximumInput);
        // The curve value is treated as degrees per second, scaled by deltaTime, around
        // rotationAxis in local space.
        this.bladesParent.Rotate (this.rotationAxis, this.bladesRotationCurve.Evaluate (this.CurrentBladesRotationInput) * Time.deltaTime, Space.Self);

        // check if we press switch on fan

        if (!BladesAreSetOn && IsHovered)
        {
            if (Game.Input.SpecialAction.GetButtonDown ( true, "DLC_PIZZA_MOVABLE_FAN_ON"))
            {
                TurnOn();
            }
        }
        else if (BladesAreSetOn && IsHovered)
        {
            if (Game.Input.SpecialAction.GetButtonDown(true, "DLC_PIZZA_MOVABLE_FAN_OFF"))
            {
                TurnOff();
            }
        }
    }

    public void TurnOn ()
    {
        BladesAreSetOn = true;

        if (!string.IsNullOrEmpty(clickButtonSound))
        {
            MasterAudio.PlaySound3DFollowTransform(clickButtonSound, transform);
        }

        MasterAudio.PlaySound3DFollowTransform(turnOnSound, transform);
        // The working loop follows the transform and starts workingSoundStartDelay seconds after
        // the turn-on sound.
        MasterAudio.PlaySound3DFollowTransform(workingSound, transform, 1f, null, workingSoundStartDelay);

    }
    public void TurnOff ()
    {
        BladesAreSetOn = false;

        if (!string.IsNullOrEmpty(clickButtonSound))
        {
            MasterAudio.PlaySound3DFollowTransform(clickButtonSound, transform);
        }
        
        MasterAudio.PlaySound3DFollowTransform(turnOffSound, transform);
        // Stops the turn-on and working groups playing on this transform; the turn-off sound just
        // started keeps playing.
        MasterAudio.StopSoundGroupOfTransform(transform, turnOnSound);
        MasterAudio.StopSoundGroupOfTransform(transform, workingSound);

    }

    public override MovableSave SaveMovable()
    {
        if (!SaveIsBlocked) {
            return new MovableFanSave().Set(this);
        } else return null;
    }

    [System.Serializable]
    public class MovableFanSave : DummySave
    {
        [Newtonsoft.Json.JsonProperty]
        private bool bladesAreSetOn;

        public override MovableSave Set(IMovable movable)
        {
            MovableSave result = base.Set(movable);
            MovableFan source = (MovableFan)movable;

            this.bladesAreSetOn = source.BladesAreSetOn;

            return result;
        }

        public override IMovable AfterLoadMovable()
        {
            MovableFan fan = (MovableFan)base.AfterLoadMovable();

            if (fan != null)
            {
                // Restores the state through TurnOn or TurnOff, so loading also plays their click
                // and switch sounds; a fan stored off is switched off only if it is on.
                if (this.bladesAreSetOn)
                {
                    fan.TurnOn();
                }
                else if (fan.BladesAreSetOn)
                {
                    fan.TurnOff();
                }
            }

            return fan;
        }
    }
}
