/*
 * Makes a drawer a clickable switch that slides its rigidbody along one local axis by _distance
 * over _duration. It plays sound and rumble and shows a player-blocking collider while it is out.
 * Clicks go through DoAction, which ignores input while a slide is running, and Open and Close
 * move relative to the current position. Item collectors report what lies inside: valid items ride
 * along parented and kinematic while closed and are released once opening finishes, while any
 * invalid item stops Close. Linked doors can gate toggling, and the state is saved through
 * DrawerSave.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DG.DOTweenPro.Core;
using DG.Tweening;
using static Game;
using UnityEngine;
using LanleTix;

[RequireComponent(typeof(Rigidbody))]
public class Drawer : Switch
{
    enum direction
    {
        x, y, z
    };

    [SerializeField, Header("Drawer")]
    List<Door> _doors;

    [SerializeField]
    bool _checkDoors;

    [SerializeField]
    direction _direction;

    [SerializeField]
    float _distance;

    [SerializeField]
    float _duration;

    [SerializeField, Header("Drawer Movable Container")]
    bool canHoldMovableItems;

    DG.Tweening.Tweener _currentTweener;

    List<MovablePhysics> itemsInDrawer = new List<MovablePhysics>();
    List<MovablePhysics> invalidItems = new List<MovablePhysics>();
    public Rigidbody Rigidbody { get; private set; }

    [SerializeField]
    string _openSound = "FridgeDrawer";

    [SerializeField]
    string _closeSound = "FridgeDrawer";

    public override Transform TransformRotateSaveFor => null;

    public bool IsDrawerOpen { get; set; }

    [SerializeField]
    GameObject _playerBlockCollider;

    public override ISavePack SaveYourself()
    {
        DrawerSave drawerSave = new DrawerSave();
        return drawerSave.Set(this);
    }

    public override void Awake()
    {
        base.Awake();

        Rigidbody = GetComponent<Rigidbody>();

        if (Rigidbody == null)
            Debug.LogErrorFormat("{0} should have attached Rigidbody component!", gameObject.name);
        if (_playerBlockCollider == null)
            Debug.LogErrorFormat("{0} should have attached player block collider!", gameObject.name);
    }

    public override void OnLeftClick()
    {
        if (BlockClickDueToRifle()) return;
        base.OnLeftClick();

        // Toggling is allowed when no linked door is closed or every linked door is broken. With
        // an empty or all-null door list IsAnyDoorClose is false, so the drawer opens freely.
        if ((_checkDoors && (!IsAnyDoorClose() || AllDoorDestroy())) || !_checkDoors)
            DoAction(!IsDrawerOpen);
    }

    bool IsAnyDoorClose()
    {
        if (_doors.All(x => x == null))
            return false;

        return _doors.Where(x => x != null).Any(x => x.IsDoorOpened == false);
    }

    bool AllDoorDestroy()
    {
        // Destroyed entries are skipped; with no live doors All returns true.
        return _doors.Where(x => x != null).All(x => x.GetComponent<DoorDestruction>().Broken == true);
    }

    void DoAction(bool isOpen)
    {
        // A slide in progress swallows the click, so a moving drawer cannot reverse mid-move.
        if (_currentTweener != null)
            return;

        if (isOpen)
        {
            Open(false);
        }
        else
        {
            Close();
        }
    }

    public void Open(bool whenLoaded)
    {
        if (!whenLoaded)
        {
            PlaySound(_openSound);
        }

        // Set before the slide, while Close clears it only once its slide finishes, so the flag
        // reads true throughout both movements.
        IsDrawerOpen = true;
        MovePlayerWhenIsTooCloseIgnoringYAxis(PointToMovePlayer, DistanceToMove);

        _playerBlockCollider?.SetActive(true);

        // The target is relative to where the drawer is now: the chosen local axis is rotated into
        // world space and scaled. For example, axis z, _distance 0.4 and a drawer yawed 90° give
        // position + (0.4, 0, 0), and Close subtracts the same vector.
        var targetPosition = default(Vector3);
        switch (_direction)
        {
            case direction.x:
                targetPosition = Rigidbody.transform.position + Rigidbody.transform.rotation * new Vector3(1, 0, 0) * _distance;
                break;
            case direction.y:
                targetPosition = Rigidbody.transform.position + Rigidbody.transform.rotation * new Vector3(0, 1, 0) * _distance;
                break;
            case direction.z:
                targetPosition = Rigidbody.transform.position + Rigidbody.transform.rotation * new Vector3(0, 0, 1) * _distance;
                break;
        }
        // Items are released only in OnDrawerOpened, after the slide, so they travel with the
        // drawer while it moves.
        _currentTweener = Rigidbody.DOMove(targetPosition, _duration).OnComplete(() =>
        {
            _currentTweener = null;
            OnDrawerOpened();
        });
        // On load the drawer still slides out, but without sound or rumble.
        if (!whenLoaded)
            KitchenServices.KitchenInput.ForceFeedbackImpulse();
    }

    public void Close()
    {
        // Any item flagged as not fitting blocks closing entirely; nothing moves and no sound
        // plays.
        if (!ValidateItems()) return;

        PlaySound(_closeSound);

        _playerBlockCollider?.SetActive(false);

        // Items are re-parented and frozen before the slide starts so they are carried back in.
        OnDrawerStartedClosing();

        var targetPosition = default(Vector3);
        switch (_direction)
        {
            case direction.x:
                targetPosition = Rigidbody.transform.position - Rigidbody.transform.rotation * new Vector3(1, 0, 0) * _distance;
                break;
            case direction.y:
                targetPosition = Rigidbody.transform.position - Rigidbody.transform.rotation * new Vector3(0, 1, 0) * _distance;
                break;
            case direction.z:
                targetPosition = Rigidbody.transform.position - Rigidbody.transform.rotation * new Vector3(0, 0, 1) * _distance;
                break;
        }
        _currentTweener = Rigidbody.DOMove(targetPosition, _duration).OnComplete(() =>
        {
            IsDrawerOpen = false;
            _currentTweener = null;
        });
        KitchenServices.KitchenInput.ForceFeedbackImpulse();
    }

    void PlaySound(string soundName)
    {
        if (!string.IsNullOrEmpty(soundName))
        {
            MasterAudio.PlaySound3DAtTransformAndForget(soundName, transform);
        }
    }

    private void Update()
    {
        if (IsHovered)
            if ((_checkDoors && (!IsAnyDoorClose() || AllDoorDestroy())) || !_checkDoors)
                Game.Input.LeftClick.GetButtonDown(true, "tut_openclose");
    }

    public void AddItemToDrawer(MovablePhysics item)
    {
        if (itemsInDrawer.Contains(item))
            return;
        // In a closed drawer the item is attached and frozen at once; in an open one it stays free
        // until closing begins.
        if (!IsDrawerOpen)
        {
            item.gameObject.transform.SetParent(transform);
            item.MoveRigidbody.isKinematic = true;
        }
        itemsInDrawer.Add(item);
    }

    public void RemoveItemFromDrawer(MovablePhysics item)
    {
        itemsInDrawer.Remove(item);
    }

    public void AddInvalidItemToDrawer(MovablePhysics item)
    {
        if (invalidItems.Contains(item))
            return;

        invalidItems.Add(item);
    }

    public void RemoveInvalidItemFromDrawer(MovablePhysics item)
    {
        invalidItems.Remove(item);
    }

    public bool ValidateItems()
    {
        if (!canHoldMovableItems)
        {
            return true;
        }

        // Walks backwards so RemoveAt does not skip entries. Destroyed items (Unity null) are
        // pruned and each remaining one is logged, and Close goes ahead only when none is left.
        for (var i = invalidItems.Count - 1; i >= 0; --i)
        {
            var item = invalidItems[i];
            if (item == null)
            {
                invalidItems.RemoveAt(i);
            }
            else
            {
                Debug.Log($"Item {item.name} doesn't fit the drawer!");
            }
        }

        return invalidItems.Count == 0;
    }

    void OnDrawerOpened()
    {
        if (!canHoldMovableItems)
        {
            return;
        }

        // Detaches each item and hands it back to physics; destroyed ones are dropped from the
        // list.
        for (var i = itemsInDrawer.Count - 1; i >= 0; --i)
        {
            var item = itemsInDrawer[i];
            if (item == null)
            {
                itemsInDrawer.RemoveAt(i);
            }
            else
            {
                item.gameObject.transform.SetParent(null);
                item.MoveRigidbody.isKinematic = false;
            }
        }
    }
    void OnDrawerStartedClosing()
    {
        if (!canHoldMovableItems)
        {
            return;
        }

        for (var i = itemsInDrawer.Count - 1; i >= 0; --i)
        {
            var item = itemsInDrawer[i];
            if (item == null)
            {
                itemsInDrawer.RemoveAt(i);
            }
            else
            {
                item.gameObject.transform.SetParent(transform);
                item.MoveRigidbody.isKinematic = true;
            }
        }
    }
}
