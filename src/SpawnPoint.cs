/*
 * Defines a placement slot that holds at most one movable item, decides whether an item may be
 * placed there, and declares the enum of destination tags those decisions compare. RegisterMovable
 * and UnregisterMovable are a matched pair. They set or clear the item's owner fields, call the
 * owning WorkStand's register or unregister methods, notify physics, toggle a collider and play
 * sounds. They also raise the MovableRegistered or MovableUnregistered event, and the kinematic
 * value saved on register is restored on unregister. A left click on an empty slot goes through
 * CheckDestination, which applies a fixed order of rules before ActionsManager drops the player's
 * held item here. MoveOffset computes a lift so that an item dropped into a container rests on
 * whatever already lies inside, using a box cast and renderer bounds.
 */
using CS.GUI;
using CS.PlayerLogic;
using static Game;
using DarkTonic.MasterAudio;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using WIUtils;
using Shelter;

/// <summary>
/// Owner, id, IsBusy, ClickAllowed, spawnPoints and the hover members used below are inherited,
/// since none of them is declared in this class.
/// </summary>
public class SpawnPoint : Tool
{
    /// <summary>
    /// Whitelist of item UniqueId values; it is read only when movableDestinations contains
    /// MovableDestination.UniqueID, and then it alone decides acceptance.
    /// </summary>
    public List<int> uniqueId;
    /// <summary>
    /// Blocklist of item UniqueId values; CheckDestination tests it before any destination rule, so
    /// a listed item is refused even when its destinations match.
    /// </summary>
    public List<int> uniqueIdToBlock;
    /// <summary>
    /// When set, Awake creates a child transform and MoveOffset adds a random horizontal jitter
    /// taken from _randomOffset.
    /// </summary>
    public bool randomPosition = false;
    
    [Header("SpawnPoint")]
    public float containerYRot = 0;
    /// <summary>
    /// Created in Awake only when randomPosition is set; otherwise it stays null.
    /// </summary>
    private Transform randomPositionTarget;

    [SerializeField] private bool blockContext;
    public bool BlockContext { get { return blockContext; } }
    /// <summary>
    /// Set on temporary slots created under an owner slot; unregistering from this slot is
    /// forwarded to the parent, and the parent then does the WorkStand bookkeeping instead of this
    /// slot.
    /// </summary>
    [SerializeField] protected SpawnPoint parentSpawnPoint;
    public List<MovableDestination> movableDestinations = new List<MovableDestination>();
    /// <summary>
    /// First listed destination, or Any when the list is empty; an empty list also passes the
    /// destination rule in CheckDestination.
    /// </summary>
    public MovableDestination MainDestination
    {
        get
        {
            if (movableDestinations.Count > 0)
                return movableDestinations[0];
            return MovableDestination.Any;
        }
    }
    /// <summary>
    /// Falls back to the slot's own transform when whereToMove is not assigned.
    /// </summary>
    public Transform WhereTo
    {
        get
        {
            if (whereToMove != null)
                return whereToMove;
            return transform;
        }
    }
    public bool OwnerDisabled
    {
        get
        {
            // False whenever the owner is not a WorkStand, so only WorkStand owners can disable
            // the slot.
            return Owner is WorkStand stand && stand.Disabled;
        }
    }

    /// <summary>
    /// When true, OnLeftClick returns before doing anything.
    /// </summary>
    public bool IsLocked { get; set; }

    public bool useSpawnRotation;
    
    /// <summary>
    /// The item currently held. It stays null after a copy registration, and it is cleared again
    /// right after registration when the owner is a Container.
    /// </summary>
    public IMovable spawn;
    public Collider colliderToDisable;
    [SerializeField] protected Transform whereToMove;
    public bool changeMovableKinematicOnRegister;
    public bool changeMovableKinematicValue;
    /// <summary>
    /// The item's isKinematic value saved at register time and written back on unregister; it is
    /// one field, so it only holds the value from the latest registration.
    /// </summary>
    private bool changeMovableKinematicBackup;
    public string onRegisterMovableSound;
    public string onUnregisterMovableSound;
    
    /// <summary>
    /// Delay passed to MasterAudio when the register sound plays.
    /// </summary>
    public float onRegisterMovableSoundDelay;
    public float onUnregisterMovableSoundDelay;
    
    public virtual bool ClearOnDetachFromContainer => true;
    
    /// <summary>
    /// When set and an item is present, left clicks on the slot are dropped instead of being passed
    /// to the item. FindAllWithOne lists every slot that has this flag.
    /// </summary>
    public bool OnlyOneObjectOnSpawnPoint = false;
    public bool LockTransferContext = false;
    /// <summary>
    /// When set, the hover outline is suppressed unless the player's held item shares a destination
    /// with this slot; see BoolShowOutlineOnMovableCheck.
    /// </summary>
    [SerializeField] protected bool ShowOtulineOnlyOnProperMovable = false;
    public event Action<IMovable> MovableRegistered;
    public event Action<IMovable> MovableUnregistered;
    
    /// <summary>
    /// x is the minimum and y the maximum of the random range, applied separately to the X and Z
    /// offsets. For example, (-0.05, 0.05) gives each axis a value in that range.
    /// </summary>
    [SerializeField] private Vector2 _randomOffset;

    public virtual void Update()
    {
        
    }

    public void SetParentSpawnpoint(SpawnPoint sp)
    {
        parentSpawnPoint = sp;
    }

    /// <summary>
    /// True only for PlayerHandSpawnPoint instances, subclasses included.
    /// </summary>
    public bool InHand { get { return this is PlayerHandSpawnPoint; } }

    public override void Awake()
    {
        base.Awake();
        if (randomPosition)
        {
            // The child gets an identity local transform, so it starts exactly at the slot's
            // pivot.
            randomPositionTarget = (new GameObject()).transform;
            randomPositionTarget.parent = transform;

            randomPositionTarget.localPosition = Vector3.zero;
            randomPositionTarget.localRotation = Quaternion.identity;
            randomPositionTarget.localScale = Vector3.one;
        }
    }

    public virtual void Start()
    {
    }

    public override string ToString()
    {
        return name + (spawn != null ? " " + spawn.ToString() : "");
    }

    /// <summary>
    /// With copy set, the item still gets this slot as owner and receives the kinematic change, the
    /// collider toggle, the event and IsBusy. The spawn reference, WorkStand registration, physics
    /// hook and sound are skipped. pay reaches only the WorkStand's product and part registration.
    /// A null item logs an error and changes nothing.
    /// </summary>
    public virtual void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
    {
        if (toRegister == null)
        {
            Debug.LogError("Cannot register null MOVABLE!");
            return;
        }

        if (!copy)
            spawn = toRegister;

        // The owner fields are set before RegisterToSpawnPoint, so the item already refers to this
        // slot when that call runs.
        toRegister.Owner = this.Owner;
        toRegister.OwnerSpawnPoint = this;

        toRegister.RegisterToSpawnPoint(this);

        if (copy == false)
        {
            // The type checks are independent, so an item that matches several of them is
            // registered in each way. Registering a container also disables clicks on the slot
            // until the container is unregistered.
            if (Owner is WorkStand)
            {
                (Owner as WorkStand).ActiveMovable = toRegister;

                if (toRegister is Container)
                {
                    (Owner as WorkStand).RegisterContainer(toRegister as Container);
                    ClickAllowed = false;
                }

                if (toRegister is Product)
                    (Owner as WorkStand).RegisterProduct(toRegister as Product, pay);

                if (toRegister is ProductPart)
                    (Owner as WorkStand).RegisterPart(toRegister as ProductPart, pay);

                if (toRegister is Tool)
                    (Owner as WorkStand).RegisterTool(toRegister as Tool);
            }

            if (Owner is Container)
                spawn = null;

            if (toRegister.PhysicsEnabled)
                toRegister.PhysicsController.OnRegisterToSpawnPoint(this);
            
            if (playSound && !string.IsNullOrEmpty(onRegisterMovableSound))
            {
                MasterAudio.PlaySound3DAtTransformAndForget(onRegisterMovableSound, transform, 1f, null, onRegisterMovableSoundDelay);
            }
        }

        // The previous kinematic state is saved first so that UnregisterMovable can restore it.
        if (changeMovableKinematicOnRegister)
        {
            changeMovableKinematicBackup = toRegister.PhysicsController.MoveRigidbody.isKinematic;
            toRegister.PhysicsController.MoveRigidbody.IsKinematicExtended(changeMovableKinematicValue);
        }
        
        // The collider stays off while the slot is occupied; UnregisterMovable turns it back on.
        if (colliderToDisable != null)
        {
            colliderToDisable.enabled = false;
        }

        InvokeOnMovableRegistered(toRegister);
        IsBusy = true;
    }

    /// <summary>
    /// Releases the held item. With nothing held, it only clears IsBusy and returns null. Otherwise
    /// the parent slot is released first, and this slot's item then goes through the full overload.
    /// </summary>
    public IMovable UnregisterMovable()
    {
        if (spawn != null)
        {
            if (parentSpawnPoint != null)
                parentSpawnPoint.UnregisterMovable();

            return UnregisterMovable(spawn);
        }

        IsBusy = false;
        return null;
    }

    protected void InvokeOnMovableRegistered(IMovable what)
    {
        if (MovableRegistered != null)
            MovableRegistered(what);
    }
    
    protected void InvokeOnMovableUnregistered(IMovable what)
    {
        if (MovableUnregistered != null)
            MovableUnregistered(what);
    }

    /// <summary>
    /// If a different item is held, that argument is only detached from its own slot and null is
    /// returned, leaving this slot's item in place. Otherwise spawn is cleared. The owner-side
    /// cleanup runs only when the item really belongs to this slot, while the collider re-enable
    /// and the event always run. The method returns the argument.
    /// </summary>
    public virtual IMovable UnregisterMovable(IMovable what, bool stayInHand = false)
    {
        if (what == null)
            return null;

        if (spawn != null)
            if (what != spawn)
            {
                what.UnRegisterFromSpawnPoint();
                return null;
            }

        spawn = null;
        
        if (what.OwnerSpawnPoint == this)
        {
            what.UnRegisterFromSpawnPoint();

            what.Owner = null;

            // PreviousSpawnPoint must be recorded before OwnerSpawnPoint is cleared; swapping
            // these two lines would store null.
            what.PreviousSpawnPoint = what.OwnerSpawnPoint;
            what.OwnerSpawnPoint = null;

            // With a parent slot, the same item is passed up and the parent's own spawn and
            // ownership checks decide what it does; the WorkStand calls below run only for slots
            // without a parent.
            if (parentSpawnPoint != null)
                parentSpawnPoint.UnregisterMovable(what, stayInHand);
            else
                if (Owner is WorkStand)
                {
                    (Owner as WorkStand).ActiveMovable = null;

                    if (what is Product)
                        (Owner as WorkStand).UnregisterProduct(what as Product);
                    
                    if (what is ProductPart)
                        (Owner as WorkStand).UnregisterPart(what as ProductPart);

                    if (what is Tool)
                        (Owner as WorkStand).UnregisterTool(what as Tool);

                    if (what is Container)
                    {
                        (Owner as WorkStand).UnregisterContainer(what as Container);
                        ClickAllowed = true;
                    }
                }    

            if (what.PhysicsEnabled)
                what.PhysicsController.OnUnregisterFromSpawnPoint(this);

            // Restores the value saved in RegisterMovable.
            if (changeMovableKinematicOnRegister)
            {
                what.PhysicsController.MoveRigidbody.IsKinematicExtended(changeMovableKinematicBackup);
            }

            if (!string.IsNullOrEmpty(onUnregisterMovableSound))
            {
                MasterAudio.PlaySound3DAtTransformAndForget(onUnregisterMovableSound, transform, 1f, null, onUnregisterMovableSoundDelay);
            }
        }

        if (colliderToDisable != null)
        {
            colliderToDisable.enabled = true;
        }
        
        MovableUnregistered?.Invoke(what);

        return what;
    }

    /// <summary>
    /// Clicks are ignored in context mode, repair mode and mop mode, and while the slot is locked.
    /// With an item present, the click goes to that item; an empty slot on an enabled owner tries
    /// to drop the player's held item here.
    /// </summary>
    public override void OnLeftClick()
    {
        if (ContextStrategyController.Me.IsCurrentContextMode)
            return;
        
        if (RepairMode.Me.IsActive || Mop.IsActive)
            return;
        
        if (IsLocked)
            return;

        if (spawn != null)
        {
            if (OnlyOneObjectOnSpawnPoint)
                return;

            spawn.OnLeftClick();
        }
        else if (!OwnerDisabled && Player.Me.ActiveMovable != null)
        {
            DetermineWhatToDoWithMovable(Player.Me.ActiveMovable, null);
        }
    }

    /// <summary>
    /// Drops only when CheckDestination passes, handing the callback to the drop unchanged; a
    /// refused item produces no action.
    /// </summary>
    protected virtual void DetermineWhatToDoWithMovable(IMovable movable, OnMoveEndCallback callback)
    {
        if (CheckDestination(movable, this))
            ActionsManager.Me.Drop(this, callback);
    }

    /// <summary>
    /// Slots owned by a container hand the hold to the container; an empty slot returns false.
    /// </summary>
    public override bool OnLeftHold()
    {
        if (Owner is Container)
        {
            return Owner.OnLeftHold();
        }

        return spawn != null && spawn.OnLeftHold();
    }

    /// <summary>
    /// Container-owned slots defer to the container; otherwise the held item handles the scroll,
    /// and an empty slot falls back to the base behaviour.
    /// </summary>
    public override bool OnScroll(bool next)
    {
         if (Owner is Container)
         {
             return Owner.OnScroll(next);
         }

         if (spawn is IMovable movable)
             return movable.OnScroll(next);

         return base.OnScroll(next);
    }

    /// <summary>
    /// Returns false only when the flag is set, the slot lists at least one destination other than
    /// Any, and the player holds nothing or an item with no destination in that list. For example,
    /// with destinations {Any, Oven}, a held item tagged {Oven} gives true and one tagged {Bowl}
    /// gives false.
    /// </summary>
    protected bool BoolShowOutlineOnMovableCheck()
    {
        if (ShowOtulineOnlyOnProperMovable && movableDestinations.Count > 0)
        {
            if (movableDestinations.Any(dest => dest != MovableDestination.Any))
            {
                if (Player.Me.ActiveMovable == null || !Player.Me.ActiveMovable.PossibleDestinations.Any(destination => movableDestinations.Contains(destination)))
                {
                    return false;
                }
            }
        }

        return true;
    }

    public override void OnHover(bool over, bool beforeClick, bool lookForRange = true)
    {
        // Hover on a container's slot is treated as hover on the container itself.
        if (Owner is Container)
        {
            Owner.OnHover(over, beforeClick, true);
            return;
        }

        if (!BoolShowOutlineOnMovableCheck())
        {
            base.OnHover(false, beforeClick, true);
            return;
        }

        base.OnHover(over, beforeClick);

        if (over)
        {
            shouldDisplayOnHover = true;

            StartCoroutine(DisplayOnHover(0));
        }
        else
        {
            shouldDisplayOnHover = false;
        }
    }

    /// <summary>
    /// Shows only Product, MovableTool or Container items, and the first type that matches wins; an
    /// empty slot or any other item type shows nothing.
    /// </summary>
    protected override void sendInfoToHoverWindow()
    {
        if (spawn != null)
        {
            if (spawn is Product)
            {
                GUIKitchen.Me.hoverWindow.Show(spawn as Product);
                return;
            }

            if (spawn is MovableTool)
            {
                GUIKitchen.Me.hoverWindow.Show(spawn as MovableTool);
                return;
            }
            
            if (spawn is Container)
            {
                GUIKitchen.Me.hoverWindow.Show(spawn as Container);
                return;
            }
        }
    }

    /// <summary>
    /// Returns zero when the item has no current renderer or the slot's owner is not a Container.
    /// Otherwise it sums three parts. The first is random X/Z jitter when randomPosition is set.
    /// The second, unless the item is the target container itself, is a lift of the item's tilted
    /// half-size plus the height of what already sits in the container. The third is the item's
    /// MoveToContainerPivot.
    /// </summary>
    public virtual Vector3 MoveOffset(IMovable movable)
    {
        var renderer = movable.PhysicsController.CurrentRenderer;
        if (renderer == null)
            return Vector3.zero;

        var originalBounds = renderer.bounds;
        var offset = Vector3.zero;
        if (!(Owner is Container))
        {
            return offset;
        }

        // The player's active container takes precedence over the owner; Unity's object truth test
        // treats a destroyed container as absent.
        var container = Player.Me.ActiveContainer ? Player.Me.ActiveContainer : Owner as Container;
        var droppedMovableContainer = movable as Container;

        if (randomPosition)
        {
            offset += new Vector3(UnityEngine.Random.Range(_randomOffset.x, _randomOffset.y), 0,
                UnityEngine.Random.Range(_randomOffset.x, _randomOffset.y));
        }

        if (container != null)
        {
            if (droppedMovableContainer == null || (droppedMovableContainer != null && droppedMovableContainer != container))
            {
                offset += GetTakenMovableOffsetBasedOnAngle(originalBounds);

                if (container.movables.Count > 0)
                {
                    CalculateOffsetBasedOnMovablesInContainer(container, ref offset);
                }
            }
        }

        if (container != null || KitchenInput.CurrentHovered is Container)
        {
            if (movable.MoveToContainerPivot != Vector3.zero)
            {
                offset += movable.MoveToContainerPivot;
            }
        }
  
        return offset;
    }

    /// <summary>
    /// Blends from the item's Y half-extent when the hand is upright to its Z half-extent when the
    /// X and Z euler angles of the hand add up to 90 or more. For example, x=45 and z=0 give a
    /// weight of 0.5, so extents.y=0.1 and extents.z=0.3 give 0.2.
    /// </summary>
    private Vector3 GetTakenMovableOffsetBasedOnAngle(Bounds takenMovable)
    {
        var localRotation = Player.Me.HandSpawnPoint.transform.localRotation.eulerAngles;
        float angle = Mathf.Abs(localRotation.x) + Math.Abs(localRotation.z);
        var addition =
            Mathf.Lerp(takenMovable.extents.y,
                takenMovable.extents.z,
                RightAngleFill(angle));

        return new Vector3(0, addition, 0);
    }

    private float RightAngleFill(float angle)
    {
        // Maps 0..90 degrees to 0..1 and clamps anything beyond; for example, 30 gives 0.333.
        return Mathf.Clamp01(angle / 90);
    }

    /// <summary>
    /// Finds items resting above the container, removes BurnPart items and items without a
    /// renderer, and sorts the rest by top edge from highest to lowest. It then adds the vertical
    /// distance from the top item's centre to the container's main spawn point, plus that item's
    /// full height.
    /// </summary>
    private void CalculateOffsetBasedOnMovablesInContainer(Container container, ref Vector3 offset)
    {
        if (container == null)
            return;

        var movablesAboveContainer = GetMovablesAboveContainer(container);
        if (movablesAboveContainer == null || movablesAboveContainer.Equals(null) || !movablesAboveContainer.Any())
        {
            return;
        }

        movablesAboveContainer.RemoveAll(x => x is BurnPart);
        
        movablesAboveContainer = movablesAboveContainer.Where(x => x.PhysicsController.CurrentRenderer != null).OrderByDescending(x => x.PhysicsController.CurrentRenderer.bounds.max.y).ToList();

        // Whenever an item's top lies more than 0.05 below the bottom of the item above it,
        // everything above that gap is removed, so the list ends up starting at the top of the
        // lowest unbroken stack. For example, with tops at 0.9 and 0.5 and the first item's bottom
        // at 0.7, 0.5 < 0.65, so the 0.9 item is dropped.
        for (var i = 1; i < movablesAboveContainer.Count; ++i)
        {
            if (movablesAboveContainer[i].PhysicsController.Renderers[0].bounds.max.y < movablesAboveContainer[i - 1].PhysicsController.Renderers[0].bounds.min.y - 0.05f)
            {
                movablesAboveContainer.RemoveRange(0, i);
                i = 0;
            }
        }

        if (movablesAboveContainer == null || movablesAboveContainer.Count == 0)
            return;

        var firstMovable = movablesAboveContainer.First();
        var bounds = firstMovable.PhysicsController.Renderers[0].bounds;

        // For example, a top item whose centre is 0.3 above the spawn point and whose height is
        // 0.2 adds a lift of 0.5.
        var distanceBetweenMovableBottom =
            Mathf.Abs(bounds.center.y -
                container.MainSpawnPoint.transform.position.y);

        offset += new Vector3(0, distanceBetweenMovableBottom + bounds.size.y, 0);
    }

    /// <summary>
    /// Sweeps a box the size of the container's renderer bounds along this slot's up direction for
    /// 1 unit against the Ingredient layer. Hits are mapped to IMovable and duplicates are removed.
    /// Nulls, items still moving, and the container itself are then discarded.
    /// </summary>
    private List<IMovable> GetMovablesAboveContainer(Container container)
    {
        var bounds = container.PhysicsController.CurrentRenderer.bounds;
        var center = bounds.center;
        var extents = bounds.extents;
        var up = transform.up;
        var rotation = transform.rotation;
        var mask = LayerMask.GetMask("Ingredient");

        var hits = Physics.BoxCastAll(center, extents, up, rotation, 1f, mask)?.Select(x => MovableBackup.TryGetComponent<IMovable>(x.transform.gameObject)).Distinct().ToList();
        
        hits.RemoveAll(x => x == null || x != null && (IsStillMoving(x) || IsMovableEqualContainer(x, container)));
        return hits;
    }

    private bool IsStillMoving(IMovable movable)
    {
        // The threshold 0.01 on the squared speed corresponds to a speed of 0.1; faster items
        // count as moving and are excluded from the stack.
        return movable.PhysicsController.MoveRigidbody.velocity.sqrMagnitude > 0.01f;
    }

    private bool IsMovableEqualContainer(IMovable movable, Container container)
    {
        var movableContainer = movable as Container;
        return movableContainer != null && movableContainer == container;
    }

    /// <summary>
    /// Last rule in CheckDestination; when it returns false the result is SpawnPoint_Function.
    /// </summary>
    protected virtual bool CheckMove(IMovable movable)
    {
        return true;
    }

    /// <summary>
    /// Same check as the overload below, with the move code discarded.
    /// </summary>
    public static bool CheckDestination(IMovable movable, SpawnPoint spawnPoint, bool ignoreAny = false)
    {
        return CheckDestination(movable, spawnPoint, out var _, ignoreAny);
    }
       
    /// <summary>
    /// Rules run in this order. A null item or slot fails. A product-part spawner accepts anything.
    /// A blocklisted UniqueId fails. While the player holds a Rifle, only a WeaponHolder passes. A
    /// UniqueID destination decides by the whitelist alone and skips CheckMove. Otherwise a
    /// non-empty list without Any needs one shared destination, and CheckMove decides last. For
    /// example, a slot {Bowl, Oven} refuses an item {Cutting} with SpawnPoint_Destination.
    /// </summary>
    public static bool CheckDestination(IMovable movable, SpawnPoint spawnPoint, out MoveCode moveCode, bool ignoreAny = false)
    {
        if (spawnPoint == null || movable == null)
        {
            moveCode = MoveCode.SpawnPoint_Destination_Null;
            return false;
        }
        
        if (spawnPoint is SpawnPointThatSpawnsProductPart)
        {
            moveCode = MoveCode.SpawnPoint_FreeSpace;
            return true;
        }
        
        if (spawnPoint.uniqueIdToBlock != null && spawnPoint.uniqueIdToBlock.Contains(movable.UniqueId))
        {
            moveCode = MoveCode.SpawnPoint_UniqueId_BLOCKED;
            return false;
        }

        if (Player.Me.ActiveMovable is Rifle && !(spawnPoint is WeaponHolder))
        {
            moveCode = MoveCode.SpawnPoint_UniqueId_BLOCKED;
            return false;
        }

        if (spawnPoint.movableDestinations.Contains(MovableDestination.UniqueID))
        {
            bool result = spawnPoint.uniqueId.Contains(movable.UniqueId);
            moveCode = result ? MoveCode.Ok: MoveCode.SpawnPoint_UniqueId_NOT_ALLOWED;
            return result;
        }
        
        if (spawnPoint.movableDestinations.Count > 0)
        {
            if (!spawnPoint.movableDestinations.Contains(MovableDestination.Any))
            {
                var isProper = false;
                foreach (var destination in movable.PossibleDestinations)
                {
                    if (spawnPoint.movableDestinations.Contains(destination))
                    {
                        isProper = true;
                    }
                }

                if (!isProper)
                {
                    moveCode = MoveCode.SpawnPoint_Destination;
                    return false;
                }
            }
        }

        if (!spawnPoint.CheckMove(movable))
        {
            moveCode = MoveCode.SpawnPoint_Function;
            return false;
        }

        moveCode = MoveCode.Ok;
        return true;
    }
    
    public bool HasCommonDestinationsWith(List<MovableDestination> source)
    {
        return HaveCommonDestinations(movableDestinations, source);
    }

    /// <summary>
    /// True when any value appears in both lists; for example, {Oven, Bowl} and {Bowl} gives true.
    /// </summary>
    public static bool HaveCommonDestinations(List<MovableDestination> one, List<MovableDestination> two)
    {
        return one.Intersect(two).ToList().Count > 0;
    }

    public bool HasCommonDestinationsWith(List<MovableDestination> source, MovableDestination[] destinations)
    {
        return HaveCommonDestinations(movableDestinations, source, destinations);
    }

    /// <summary>
    /// Null-safe: a missing list reports false.
    /// </summary>
    public bool HasDestination(MovableDestination m)
    {
        return movableDestinations != null && movableDestinations.Contains(m);
    }

    /// <summary>
    /// True only if some value from destinations appears in both lists, and any null argument gives
    /// false. For example, destinations {Oven} with {Oven, Bowl} and {Bowl} gives false, because
    /// Oven is not in the second list.
    /// </summary>
    public static bool HaveCommonDestinations(List<MovableDestination> one, List<MovableDestination> two,
        MovableDestination[] destinations)
    {
        if (one == null || two == null || destinations == null)
            return false;

        return
            destinations
                .ToList()
                .Intersect(one)
                .Intersect(two)
                .ToList()
                .Count > 0;
    }

    /// <summary>
    /// Builds an unparented GameObject at the given position with a slot that accepts Any item; no
    /// id, rotation or parent slot is set.
    /// </summary>
    public static SpawnPoint CreateTemporarySpawnPointDestroyedOnUnregisterMovable(Vector3 position)
    {
        GameObject spawnpointGameObject = new GameObject
        {
            transform =
            {
                position = position
            }
        };
        var spawnpoint = spawnpointGameObject.AddComponent<Assets.Scripts.Spawnpoints.TemporarySpawnpointDestroyedOnUnregisterMovable>();

        spawnpoint.movableDestinations = new List<MovableDestination>();
        spawnpoint.movableDestinations.Add(MovableDestination.Any);

        return spawnpoint;
    }

    /// <summary>
    /// With an owner, the new slot gets the owner's id plus a random 0 to 1000 and is registered
    /// with Tools. It takes the owner's rotation and parent. It shares the owner's destination list
    /// as the same List object, so a change to one shows in the other. It also forwards
    /// unregistering to the owner and is added to the owner's spawnPoints.
    /// </summary>
    public static Spawnpoints.TemporarySpawnpoint CreateTemporarySpawnPointDestroyedOnRegisterMovable(
        Vector3 position, SpawnPoint owner = null)
    {
        GameObject spawnpointGameObject = new GameObject();
        var spawnpoint = spawnpointGameObject.AddComponent<Spawnpoints.TemporarySpawnpoint>();

        if (owner != null)
        {
            spawnpoint.id = owner.id + (int)(UnityEngine.Random.value * 1000);
            Game.KitchenServices.Tools?.RegisterNonZeroTool(spawnpoint);

            spawnpointGameObject.transform.rotation = owner.transform.rotation;
            spawnpointGameObject.transform.SetParent(owner.transform);

            spawnpoint.movableDestinations = owner.movableDestinations;

            spawnpoint.SetParentSpawnpoint(owner);

            owner.spawnPoints.Add(spawnpoint);
        }

        // Position is set in world space after parenting, so the slot sits exactly at the
        // requested point whatever the owner's transform is.
        spawnpointGameObject.transform.position = position;

        spawnpoint.InitLifetime();

        return spawnpoint;
    }

    /// <summary>
    /// Editor context-menu helper that logs, as errors, the name of every slot in the scene with
    /// OnlyOneObjectOnSpawnPoint set.
    /// </summary>
    [ContextMenu("Find all")]
    public void FindAllWithOne()
    {
        var all = FindObjectsOfType<SpawnPoint>().ToList();
        foreach (var one in all)
        {
            if (one.OnlyOneObjectOnSpawnPoint)
            {
                Debug.LogError(one.name);
            }
        }
    }
}

/// <summary>
/// Slots list the destinations they accept and items list where they may go, and CheckDestination
/// passes when the two lists share a value. Any in a slot's list accepts every item, and UniqueID
/// switches the slot to its uniqueId whitelist.
/// </summary>
public enum MovableDestination
{
    Any,
    
    Spice,
    Bowl,
    Cutting,
    MealSpawn,
    SoundSystem,
    Cutlery,
    FrontBurner,
    PlateCabinet,
    BackBurner,
    Squeeze,
    Blender,
    Oven,
    ServeFront,
    ServeClient,
    Product,
    Wash,
    Assemble,
    Container,
    Burner,
    Oil,
    WashMachine,
    AssembleAnimal,
    AssembleChicken,
    Marinate,
    Cook,
    Apron,
    IceCream,
    WorkersCrate,
    StovePlate,
    TeaTable,
    AssembleFruit,
    MedKit,
    ServeCock,
    TrashCan,
    BurgerGrill,
    DonutGrill,
    CoffeeMachine,
    Blank,
    NotVisible,     // zero pixel invisible placeholder to prevent null exceptions
    Plate,      // for knife and fork to be laid on the table near 
    Tank, // for the wash machine tank
    Decoration, // for tanks and plants etc.
    Hot_Dog_Grill,
    Cake_Stand,
    Pie_Stand,
    Map,
    Notebook, // for the nootebok with report
    Panther, // for panther,
    Water_Tank, // For the bottles that are inserted in the water tank
    UniqueID,  // special destination for unique IDs, ignores all other options.
    Rifle,  //For the weapon holder
    ShawarmaGrill,
    Wildfire,
    HookaHeater,
    Decanter,
    Tools,

    
}
