/*
 * Wall slot for the mop. It accepts only a held MopGrabberHand, pins the mop at MopPosHandle with
 * kinematic bodies and a look-at target, and records the mop's id so the pairing survives a save.
 * On load, the save pack finds this slot and the mop by their ids, repeats the same pinning and
 * registers the hand silently. Clicking drops a held grabber hand or forwards the click to the
 * hung mop.
 */
using CS.Level;
using Newtonsoft.Json;
using System.Linq;
using UnityEngine;

public class MopSpawnPoint : SpawnPoint, ISaveable {
	[SerializeField]
	Transform MopPosHandle;
	[SerializeField]
	int mopSpawnPointId;
	/// <summary>
	/// Holds the mopId of the hung mop, or -1 after unregistering.
	/// </summary>
	[SerializeField]
	int registeredMopId;

	public GameObject LookAtTarget;

	[System.Serializable]
	private class MopSpawnPointSave : ISavePack {
		[JsonProperty]
		int mopSpawnPointId;
		[JsonProperty]
		int mopId;

		public MopSpawnPointSave() {
			
		}

		public MopSpawnPointSave(MopSpawnPoint mopSpawn) {
			mopId = mopSpawn.registeredMopId;
			mopSpawnPointId = mopSpawn.mopSpawnPointId;
		}

		public virtual void AfterLoad() {
			var spawnPoints = GameObject.FindObjectsOfType<MopSpawnPoint>();
			// Matches by the serialized id, so each slot's mopSpawnPointId has to be unique in the
			// scene; with no match nothing is restored.
			var spawnPoint = spawnPoints.FirstOrDefault(x => x.mopSpawnPointId == mopSpawnPointId);

			if (spawnPoint != null) {
				var mops = GameObject.FindObjectsOfType<Mop>();
				var registeredMop = mops.FirstOrDefault(x => x.mopId == mopId);

				if(registeredMop != null) {
					var hand = registeredMop.grabberHand;
					hand.mop.transform.position = spawnPoint.MopPosHandle.position;
					hand.rb.isKinematic = true;
					hand.mop.rb.isKinematic = true;
					hand.mopStick.lookAtTarget = spawnPoint.LookAtTarget;

					// Registers with copy, pay, sound and fromSave all false, so loading plays no
					// drop sound.
					spawnPoint.RegisterMovable(hand, false, false, false, false);
				}
			}
		}

		public virtual void BeforeSave() {
		}

		/// <summary>
		/// Reports no binary data: returns false with the id set to int.MinValue.
		/// </summary>
		public virtual bool BinaryData(out int id, out byte[] data) {
			id = int.MinValue;
			data = null;
			return false;
		}

		public virtual void DeserializeBinary(System.Collections.Generic.Dictionary<int, byte[]> data) {
		}
	}

	public override void Awake() {
		base.Awake();

		// In cooking school the slot is hidden and never registered for saving.
		if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.CookingSchool)) {
			gameObject.SetActive(false);
		} else {
			Game.SaveLoadManager.RegisterToSave(this);
		}
	}

	public override void OnHover(bool over, bool beforeClick, bool lookForRange = true) {
		bool canOnHover = Player.Me.ActiveMovable as MopGrabberHand != null && SpawnPoint.CheckDestination(Player.Me.ActiveMovable, this, false);

		if (canOnHover) {
			base.OnHover(over, beforeClick, lookForRange);
		}
	}

	public override void OnLeftClick () {
		bool canDrop = Player.Me.ActiveMovable as MopGrabberHand != null;

		bool canPick = spawn != null && Player.Me.ActiveMovable == null;

		if (canDrop || canPick) {
			// Both click paths are ignored while context mode or repair mode is active.
			if (WIUtils.Singleton<ContextStrategyController>.Me.IsCurrentContextMode) {
				return;
			}

			if (WIUtils.Singleton<RepairMode>.Me.IsActive) {
				return;
			}

			if(spawn != null) {
				if (this.OnlyOneObjectOnSpawnPoint) return;

				// With a mop hung, the click is passed to the mop itself, unless the slot is
				// restricted to one object.
				spawn.OnLeftClick();

			} else {
				if (!OwnerDisabled && Player.Me.ActiveMovable != null && SpawnPoint.CheckDestination(Player.Me.ActiveMovable, this, false)) {
					MopGrabberHand MopGrabber = Player.Me.ActiveMovable as MopGrabberHand;

					// drop at fixed position
					WIUtils.Singleton<ActionsManager>.Me.Drop(this, delegate {
						MopGrabber.mop.transform.position = MopPosHandle.position;
						MopGrabber.rb.isKinematic = true;
						MopGrabber.mop.rb.isKinematic = true;
						Mop.IsActive = false;
						MopGrabber.mopStick.lookAtTarget = LookAtTarget;
					});
				}
			}
		}
	}
	public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false) {
		base.RegisterMovable(toRegister, copy, pay, playSound, fromSave);

		// Base registration runs first; afterwards the moved rigidbody is frozen so the mop stays
		// hung.
		if (toRegister.PhysicsController.MoveRigidbody != null) toRegister.PhysicsController.MoveRigidbody.isKinematic = true;

		registeredMopId = (toRegister as MopGrabberHand).mop.mopId;
	}

	public override IMovable UnregisterMovable(IMovable what, bool stayInHand = false)
	{
		if (what.PhysicsController.MoveRigidbody != null) what.PhysicsController.MoveRigidbody.isKinematic = false;

		registeredMopId = -1;

		return base.UnregisterMovable(what, stayInHand);
	}

	public bool SaveInDefaultSave {
		get { return true; }
	}

	public int SavePriority {
		get { return 0; }
	}

	public ISavePack SaveYourself() {
		return new MopSpawnPointSave(this);
	}
}
