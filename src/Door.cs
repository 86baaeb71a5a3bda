/*
 * Turns a hinged door into a clickable switch that swings open or shut with sound, rumble and
 * events. Clicks and Auto both go through Do, which records IsDoorOpened before starting Open or
 * Close. With a door rigidbody the swing is either a DOTween rotation toward tweenTo or tweenFrom
 * relative to the parent, or a physics push; otherwise it is a short local rotation. Listed
 * drawers can veto toggling, live doors sit in the static allDoors list, and AfterLoad restores
 * saved state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DG.DOTweenPro.Core;
using DG.Tweening;
using static Game;
using UnityEngine;
using LanleTix;

public class Door : Switch
{
    [field: SerializeField] public bool IsDoorOpened { get; private set; }
    [SerializeField] private bool saveIsOpenState = true;
    [Header("Door")]
    [SerializeField] private List<Drawer> _drawers;
    [SerializeField] private bool _checkDrawers;
    [SerializeField] private bool rotateUseQuaternion;

    public static List<Door> allDoors = new List<Door>();
    public Vector3 tweenFrom, tweenTo;
    public Transform DoorHandler;
    public Transform PlaceAfterOpen;
    public string openSound;
    public string closeSound;
    public float openSoundDelayTime = 0;
    public float closeSoundDelayTime;

    public bool doorOpenedCorutine = false;

    public Rigidbody doorRigidbody;

    private Quaternion startingRotation;

    public bool kinematicAfterOpen = false;
    public bool kinematicOpen = false;
    public bool kinematicAfterClose = true;
    public float CloseTime = 0.5f;

    public Vector3 localOpenForce;
    public Vector3 localOpenForcePosition;

    /// <summary>
    /// With a door rigidbody the saved rotation comes from the rigidbody's transform, the part that
    /// actually swings.
    /// </summary>
    public override Transform TransformRotateSaveFor
    {
        get { return doorRigidbody != null ? doorRigidbody.transform : base.TransformRotateSaveFor; }
    }

    private Tweener currentTween;

    public event Action OnDoorOpen;
    public event Action OnDoorClose;
    public event Action OnDoorCloseRotateEnd;

    public override ISavePack SaveYourself()
    {
        DoorSave doorSave = new DoorSave();
        return doorSave.Set(this);
    }

    private Vector3 closedPosition;

    public override void Awake()
    {
        base.Awake();

        // Captured at start so the close callback in Do can snap the door back here after physics
        // may have shifted it.
        closedPosition = transform.position;

        startingRotation = transform.rotation;

        allDoors.Add(this);

        // Kinematic until opened, so the door cannot swing on its own.
        if (doorRigidbody != null)
            doorRigidbody.isKinematic = true;
    }

    private void Update()
    {
        // Polls the click input under "tut_openclose" only when the same drawer gate as
        // OnLeftClick would allow toggling.
        if (IsHovered)
            if ((_checkDrawers && !IsAnyDrawerOpen()) || !_checkDrawers)
                Game.Input.LeftClick.GetButtonDown(true, "tut_openclose");
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (allDoors.Contains(this))
            allDoors.Remove(this);
    }

    public void Auto(bool open)
    {
        // Acts only for a non-kinematic door rigidbody and only when the requested state differs,
        // so Mode advances once per real change.
        if (doorRigidbody == null || (doorRigidbody != null && doorRigidbody.isKinematic))
            return;
        if ((open && !IsDoorOpened) || (!open && IsDoorOpened))
        {
            Do(open);
            Mode++;
        }
    }

    public override void OnLeftClick()
    {
        if (BlockClickDueToRifle())
            return;

        if (LanleTix.Singleton<RepairMode>.Me.IsActive)
        {
            return;
        }

        base.OnLeftClick();
        ShowOutline(false, false);
        // With _checkDrawers set, the door stays as it is while any listed drawer is out.
        if ((_checkDrawers && !IsAnyDrawerOpen()) || !_checkDrawers)
            Do(!IsDoorOpened);
    }

    bool IsAnyDrawerOpen()
    {
        return _drawers.Any(x => x.IsDrawerOpen == true);
    }

    protected void Do(bool open)
    {
        if (currentTween != null)
        {
            TweenExtensions.Kill(currentTween, false);
            currentTween = null;
        }

        // Set before the motion, so IsDoorOpened already reads the target state during the swing.
        IsDoorOpened = open;

        if (open)
        {
            Open();
        }
        else
        {
            // The snap and OnDoorCloseRotateEnd run only when Close finishes a rigidbody tween.
            Close(() =>
            {
                transform.position = closedPosition;
                OnDoorCloseRotateEnd?.Invoke();
            }
            );
        }
    }

    IEnumerator DoorOpeningCorutine()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        doorOpenedCorutine = true;
    }

    protected virtual void Open(Action onComplete = null)
    {
        StartCoroutine(Opening(-0.15f, onComplete));
    }

    IEnumerator Opening(float delay, Action callback = null)
    {
        // Waits delay + 0.15 real seconds; Open passes -0.15, so the wait is zero and
        // doorOpenedCorutine becomes true 0.1 s later.
        yield return new WaitForSecondsRealtime(delay + 0.15f);
        StartCoroutine(DoorOpeningCorutine());

        if (!string.IsNullOrEmpty(openSound))
            MasterAudio.PlaySound3DAtTransformAndForget(openSound, transform, delay: openSoundDelayTime);

        MovePlayerWhenIsTooClose(PointToMovePlayer, DistanceToMove);

        if (doorRigidbody != null)
        {
            if (kinematicOpen)
            {
                // The open callback is invoked only here, after the 0.5 s tween, once
                // kinematicAfterOpen is applied and leftover velocity is cleared.
                Action callbackToInvoke = () =>
                {
                    doorRigidbody.isKinematic = kinematicAfterOpen;
                    doorRigidbody.velocity = Vector3.zero;
                    callback?.Invoke();
                };
                doorRigidbody.isKinematic = true;
                // The target is tweenTo taken relative to the parent's rotation, so the door
                // rigidbody needs a parent.
                if (!rotateUseQuaternion)
                    currentTween = doorRigidbody.DORotate((doorRigidbody.transform.parent.rotation * Quaternion.Euler(tweenTo)).eulerAngles, 0.5f, RotateMode.Fast).OnComplete(() =>
                    {
                        callbackToInvoke?.Invoke();
                    });
                else
                    currentTween = doorRigidbody.transform.DORotateQuaternion(doorRigidbody.transform.parent.rotation * Quaternion.Euler(tweenTo), 0.5f).OnComplete(() =>
                    {
                        callbackToInvoke?.Invoke();
                    });
            }
            else
            {
                doorRigidbody.isKinematic = false;

                // Without kinematicOpen, physics opens the door: localOpenForce and its
                // application point are rotated by the door's rotation. For example, a force of
                // (0,0,5) on a door yawed 90° becomes (5,0,0).
                doorRigidbody.AddForceAtPosition(transform.rotation * localOpenForce, transform.position + transform.rotation * localOpenForcePosition);
            }
        }
        else
        {
            currentTween = transform.DOLocalRotate(tweenTo, 0.2f);
        }
        // Fires as the motion starts, not when it ends.
        if (OnDoorOpen != null)
        {
            OnDoorOpen();
        }

        KitchenServices.KitchenInput.ForceFeedbackImpulse();
    }

    public virtual void Close(Action onRotateEnd = null)
    {
        doorOpenedCorutine = false;

        if (!string.IsNullOrEmpty(closeSound))
            if (transform != null)
                MasterAudio.PlaySound3DAtTransformAndForget(closeSound, transform, delay: closeSoundDelayTime);

        if (doorRigidbody != null)
        {
            Action callbackToInvoke = () =>
            {
                // After CloseTime the rigidbody takes kinematicAfterClose, true by default, and is
                // stilled before onRotateEnd runs.
                doorRigidbody.isKinematic = kinematicAfterClose;
                doorRigidbody.velocity = Vector3.zero;
                onRotateEnd?.Invoke();
            };

            doorRigidbody.isKinematic = true;

            if (!rotateUseQuaternion)
                currentTween = doorRigidbody.DORotate((doorRigidbody.transform.parent.rotation * Quaternion.Euler(tweenFrom)).eulerAngles, CloseTime, RotateMode.Fast).OnComplete(() =>
                {
                    callbackToInvoke?.Invoke();
                });
            else
                currentTween = doorRigidbody.transform.DORotateQuaternion(doorRigidbody.transform.parent.rotation * Quaternion.Euler(tweenFrom), CloseTime).OnComplete(() =>
                {
                    callbackToInvoke?.Invoke();
                });
        }
        else
        {
            // This 0.2 s rotation has no completion callback, so onRotateEnd is never called on
            // this path.
            currentTween = transform.DOLocalRotate(tweenFrom, 0.2f);
        }

        if (OnDoorClose != null)
        {
            OnDoorClose();
        }

        KitchenServices.KitchenInput.ForceFeedbackImpulse();
    }

    public void AfterLoad(bool kinematicDoor, bool isOpened)
    {
        if (doorRigidbody != null)
            doorRigidbody.isKinematic = kinematicDoor;

        // The kinematic flag is always restored; the open state only when saveIsOpenState is set.
        if (!saveIsOpenState)
            return;

        IsDoorOpened = isOpened;
        // An opened door is snapped straight to tweenTo without a tween; a closed one keeps its
        // current rotation.
        if (isOpened)
        {
            (doorRigidbody != null ? doorRigidbody.transform : transform).localRotation = Quaternion.Euler(tweenTo);
        }
    }
}
