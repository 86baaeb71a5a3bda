/*
 * Base behaviour for tools the player can carry between spawn points. It supplies the movable,
 * ownership, click and save contracts that spawn points and the hand call into. Picking, dropping
 * and throwing run through OnPick, OnDrop, OnThrow and OnThrowCollision, which raise matching
 * events, while OnMoveStart and OnMoveEnd reparent and reorient the tool as it arrives. Physics
 * and animation helpers are created on first access, the save id is handed out lazily, and
 * SaveYourself delegates to SaveMovable, which subclasses override to add their own state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CS.GUI;
using CS.PhysicsController;
using DG.Tweening;

// for any movable thing, that have purpose to interract with other objects;
// tools have some rules and restricitions (OnLeftClick for example)
public class MovableTool : Tool, IMovable, IOwnerable, IClickable, ISaveable {
	[Header("MovableTool")]
	[SerializeField]
	List<MovableDestination> movableDestinations;
	[SerializeField]
	Vector3 moveToContainerPivot;

    private MovablePhysics physicsController;
    [SerializeField]
    private List<Transform> nullParentWhenInHand;

    private MovableAnimationController animationController;

	[SerializeField]
	private Vector3 pivotOffset;
	[SerializeField]
	private Vector3 pivotInHand;
	[SerializeField]
	private Vector3 rotateInHand;
	[SerializeField]
	private Vector3 rotateOffset;

	/// <summary>
	/// int.MinValue marks that no save id has been assigned yet.
	/// </summary>
	private int globalId = int.MinValue;
	[SerializeField]
	private int uniqueId;
	public bool canDump;
	public Sprite icon;

	public SpawnPoint OwnerSpawnPoint {
		get;
		set;
	}

	public Vector3 MoveToContainerPivot {
		get {
			return moveToContainerPivot;
		}
	}

	public IMovable AttachedMovable {
		get;
		set;
	}

	public bool BlockHandRotation {
		get;
		set;
	}

	public SpawnPoint PreviousSpawnPoint {
		get;
		set;
	}

	/// <summary>
	/// A tool always counts as one item; assigned values are ignored.
	/// </summary>
	public int Quantity {
		get {
			return 1;
		}
		set { }
	}

	public bool BlockPuttingDown {
		get;
		set;
	}

	public List<MovableDestination> PossibleDestinations {
		get {
			return movableDestinations;
		}
	}

	/// <summary>
	/// The first listed destination wins; an empty list falls back to MovableDestination.Tools.
	/// </summary>
	public MovableDestination MainDestination {
		get {
			if (movableDestinations.Count > 0) {
				return movableDestinations[0];
			}
			
			return MovableDestination.Tools;
		}
	}

    public bool IsMoving { get; set; }

    /// <summary>
    /// Looked up once and cached; when the object has no MovablePhysics one is added, so the getter
    /// never returns null.
    /// </summary>
    public MovablePhysics PhysicsController {
		get {
			if (this.physicsController == null) {
				this.physicsController = this.GetComponent<MovablePhysics>();

                if (this.physicsController == null)
                {
                    this.physicsController = this.gameObject.AddComponent<MovablePhysics>();
                }
            }

			return this.physicsController;
		}
	}

	public Bounds Bounds { get; set; }

    public List<Transform> NullParentWhenInHand
    {
        get { return this.nullParentWhenInHand; }
    }

    public bool PhysicsEnabled {
		get { return true; }
	}

    /// <summary>
    /// Same lazy lookup as PhysicsController: reuses an existing component or adds one.
    /// </summary>
    public MovableAnimationController AnimationController
    {
        get
        {
            if (this.animationController == null)
            {
                this.animationController = this.GetComponent<MovableAnimationController>();

                if (this.animationController == null)
                {
                    this.animationController = this.gameObject.AddComponent<MovableAnimationController>();
                }
            }

            return this.animationController;
        }
    }

	public bool IsAutoThrown { get; private set; }

	public Vector3 PivotOffset {
		get {
			return pivotOffset;
		}
	}

	public Vector3 PivotInHand {
		get {
			return pivotInHand;
		}
		set {
			pivotInHand = value;
		}
	}

	public Vector3 RotateInHand {
		get {
			return rotateInHand;
		}
		set {
			rotateInHand = value;
		}
	}

	public Vector3 RotateOffset {
		get {
			return rotateOffset;
		}
	}

	public int UniqueId {
		get {
			return uniqueId;
		}
	}

	public bool IsThrow { get; set; }

	public virtual bool CanThrow {
		get {
			return true;
		}
	}

	public virtual bool CanDump {
		get {
			return this.canDump;
		}
	}

	public virtual bool CanPutOnFloor {
		get {
			return true;
		}
	}

	// Check if player is able to pick this tool from any spawn point it's at the moment
	public virtual void Update () {
        if ( this.IsHovered ) {
			if ( null == Player.Me.ActiveMovable && Player.Me.HasAbilityForSchool(PlayerActionAbility.PickUpTools) ) {
				Game.Input.LeftClick.GetButtonDown( true, "tut_pickup" );
			}
		}
	}

#region saveable
	public int GlobalId {
		get {
			// The first read asks SaveLoadManager for a fresh id; later reads reuse it until the
			// setter overwrites it.
			if(globalId == int.MinValue) {
				globalId = Game.SaveLoadManager.GetGlobalId();
			}
			
			return globalId;
		}
		set {
			globalId = value;
		}
	} 

	public bool LoadStart { get; set; }

	public int AssetId {
		get { return id; }
	}

	public event System.Action<UnityEngine.Collision> OnThrowCollisionEvent;
	public event System.Action OnPicked;
	public event System.Action OnThrew;

#endregion

#region ISaveable implementation
	//-------------------------------------------------------------
	//
	//                        ISaveable implementation
	//
	//-------------------------------------------------------------

	public HashSet<UnityEngine.ContactPoint> Collisions { get; private set; }

	public bool SaveInDefaultSave {
		get { return true; }
	}

	public int SavePriority {
		get { return 505; }
	}
#endregion

	[Header("Sounds")]
	[SerializeField]
	string customPutdownSound;
	[SerializeField]
	float customPutdownSoundDelay;

	public string CustomPutDownSound {
		get { return this.customPutdownSound; }
	}

	public float CustomPutDownSoundDelay {
		get { return this.customPutdownSoundDelay; }
	}

#region base

	// for implement movable actions like put down, pick ...
	public override void Awake()
    {
		base.Awake ();
		// Every tool starts with IsAutoThrown set; nothing in this class clears it.
		this.IsAutoThrown = true;

		// Bounds are taken from the renderer once here, so later moves or scaling don't update
		// them.
		if (this.PhysicsController.CurrentRenderer != null) {
			this.Bounds = this.PhysicsController.CurrentRenderer.bounds;
		}
	}

	protected virtual void OnDestroy() {
		Game.SaveLoadManager.UnregisterFromSave(this);
	}

    void SetHandRotation()
    {
        // Tweens toward the hand rotation over 0.1 s instead of snapping.
        this.transform.DORotateQuaternion(Player.Me.HandSpawnPoint.transform.rotation, 0.1f);
    }

    public override void OnLeftClick() {
        base.OnLeftClick();

		// The clicked tool is the target; the held movable, if any, is the source passed to the
		// context strategy, with null when hands are empty.
		ContextObjectData dataTool = this.gameObject.GetComponent<ContextObjectData>();

		if ( Player.Me.HasAbilityForSchool( PlayerActionAbility.PickUpTools ) ) {
			if (Player.Me.ActiveMovable == null) {
				WIUtils.Singleton<ContextStrategyController>.Me.Execute(null, dataTool);
			}
			else {
				ContextObjectData dataObject = Player.Me.ActiveMovable.gameObject.GetComponent<ContextObjectData>();

				WIUtils.Singleton<ContextStrategyController>.Me.Execute(dataObject, dataTool);
			}
		}
	}

	public virtual void RegisterToSpawnPoint(SpawnPoint spawnPoint)
    {
	}

	public void UnRegisterFromSpawnPoint()
	{
	}

    public override void OnCreate(SpawnPoint where)
    {
        // Backs up the new object before placing it; with a null spawn point the tool is only
        // backed up and left where it is.
        MovableBackup.AddBackup(this.gameObject, false);

        if (null != where) {
            // A zero offset puts the tool at the spawn point's origin when it goes through the
            // child-rigidbody branch of OnMoveEnd.
            this.OnMoveEnd(where, Vector3.zero);
        }
	}

	public virtual bool OnMoveToSpawnPointStart(SpawnPoint spawnPoint)
    {
		return false;
	}

	public virtual bool OnMoveToContainerStart(Container container)
    {
		return false;
	}

	public virtual void OnMoveToSpawnPointEnd(SpawnPoint end)
    {
	}

	public virtual void OnMoveToContainerEnd(Container container)
    {
	}

	public virtual IEnumerator OnMoveToSpawnPointStartCoroutine(SpawnPoint where)
    {
        yield break;
    }

    public virtual IEnumerator OnMoveToContainerStartCoroutine(Container container)
    {
        yield break;
    }

    public virtual IEnumerator OnMoveToSpawnPointEndCoroutine(SpawnPoint end)
    {
        yield break;
    }

    public virtual IEnumerator OnMoveToContainerEndCoroutine(Container container)
    {
        yield break;
    }

    // Call when this tools moves from one spawn point to other
    public virtual void OnMoveStart(SpawnPoint to)
    { 
		// Only moves into the hand change the hand's pivot target, to PivotInHand; other
		// destinations leave it alone.
		if (to is PlayerHandSpawnPoint) {
			MoveHandSpawnPointToOffset(to as PlayerHandSpawnPoint, PivotInHand);
		}
	}

	public void MoveHandSpawnPointToOffset(PlayerHandSpawnPoint playerHandSpawPoint, Vector3 offset)
    {
		playerHandSpawPoint.itemPivotTarget = offset;
	}

	// Call when this tools moves from one spawn point to other
	// Saved game will call this function when object refreshed from saved state
	public virtual void OnMoveEnd(SpawnPoint to, Vector3 offset)
    {
		bool moveToHand = to.InHand;
		Transform moveToTransform = to.transform;

		// When the rigidbody sits on a different object than the tool, parents are cleared first,
		// the tool is posed at offset with no local rotation under the destination, and then
		// collapsed; a tool that carries its own rigidbody is only reparented.
		if ( this.PhysicsController.MoveRigidbody.gameObject != this.gameObject ) {
			MovableBackup.NullMovableParents(this);

			this.transform.parent = moveToTransform;

			this.transform.localPosition = offset;
			this.transform.localRotation = Quaternion.identity;
	
			MovableBackup.CollapseMovable(this);
		} else {
			this.transform.parent = moveToTransform;
        }

		// Kinematic state comes from the physics controller's in-hand or on-table flag, chosen by
		// the destination's InHand.
		WIUtils.Extensions.IsKinematicExtended(this.PhysicsController.MoveRigidbody, moveToHand ? this.PhysicsController.kinematicInHand : this.PhysicsController.kinematicOnTable);

		MovableBackup.NullMovableParents(this);

		//update rotation | fix bugs with position
		if(to == Player.Me.HandSpawnPoint)
        {
			this.transform.rotation = Player.Me.HandSpawnPoint.transform.rotation;
		}
	}

	public override void OnHover(bool over, bool beforeClick, bool LookForRange=true) {
		// While something is held, the hover highlight shows only if the context strategy reports
		// an available action; otherwise hover is forced off.
		if (Player.Me.ActiveMovable != null)
        {
            if ( WIUtils.Singleton<ContextStrategyController>.Me.IsAvailableContext(null, null, null) )
            {
                this.ShowOnHover(over, beforeClick);
            }
            else
            {
                this.ShowOnHover(false, false);
            }
        }
        else
        {
            this.ShowOnHover(over, beforeClick);
        }
	}

	protected void ShowOnHover(bool over, bool beforeClick)
    {
        base.OnHover(over, beforeClick);

        if (over)
        {
            this.shouldDisplayOnHover = true;
            // Starts DisplayOnHover with zero delay each time the pointer enters; leaving only
            // clears the flag.
            this.StartCoroutine(this.DisplayOnHover(0.0f));
        }
        else
        {
            this.shouldDisplayOnHover = false;
        }
    }

    public virtual void OnThrow ()
    {
        // Copies the event to a local before the null check, so a handler removed in between can't
        // cause a null call.
        Action onThrew = this.OnThrew;

        if (onThrew != null)
        {
            onThrew();
        }
    }

	public virtual Vector3 MoveOffset(SpawnPoint forThis)
    {
		return Vector3.zero;
	}

	public virtual Quaternion GetMoveEndRotation(SpawnPoint spawnPoint)
    {
		// On a hook with no hookPoint the tool ends unrotated. Otherwise the spawn rotation is
		// combined with a turn that points the hook point's local offset along the back axis, so a
		// hook point straight above the pivot ends up on the spawn point's back side.
		if (spawnPoint is HookSpawnPoint)
        {
			if (this.PhysicsController.hookPoint == null)
            {
				return Quaternion.identity;
			}
            else
            {
				return spawnPoint.transform.rotation * Quaternion.FromToRotation(this.PhysicsController.hookPoint.localPosition, Vector3.back);
			}
		}
        else if (spawnPoint is TableSpawnPoint)
        {
			// Table placements face the way the player is looking.
			return Player.Me.LookRotation;
		}
        else
        {
			return spawnPoint.transform.rotation;
		}
	}
#endregion

#region UI

	protected override void sendInfoToHoverWindow()
    {
		base.sendInfoToHoverWindow();
		GUIKitchen.Me.hoverWindow.Show(this);
	}

#endregion
	//=========================================================

#region repairable
	//----------------------------------ISpawnPointVisitor INTERFACE ---------------------------------------------
	public virtual SpawnPoint OnPick(SpawnPoint where)
    {
		Action onPicked = this.OnPicked;
        if (onPicked != null) {
            onPicked();
        }
		// Raises OnPicked and keeps the tool at the given spawn point; OnDrop likewise returns its
		// argument unchanged.
		return where;
	}

	public virtual SpawnPoint OnDrop(SpawnPoint where)
    {
		return where;
	}

	public void OnMoveMiddle()
    {
    }

	//------------------------- ICollisionVisitor INTERFACE -------------------------
	public void OnThrowCollision(Collision collision) {
		Action<UnityEngine.Collision> onThrowCollisionEvent = this.OnThrowCollisionEvent;
		if (onThrowCollisionEvent != null) {
			onThrowCollisionEvent(collision);
		}
	}

	UnityEngine.GameObject IMovable.gameObject {
		get {
			return this.gameObject;
		}
	}
#endregion

#region Saving Loading
	public virtual MovableSave SaveMovable()
    {
		// The default save pack is a ToolSave filled from this tool; MovableFan overrides this to
		// add its own fields.
		return new ToolSave().Set(this);
	}

	public ISavePack SaveYourself()
    {
		return this.SaveMovable();
	}
#endregion
}
