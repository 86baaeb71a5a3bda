/*
 * Mixer base slot that takes only MixContainers whose AssetId is in the allowed list. It ties the
 * seated container to the stand's switch events, so the container mixes while the stand runs.
 * Registering hooks StartMix and EndMix; unregistering stops a running blend and unhooks them.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MixerSpawnPoint
	: SpawnPoint
{
	[SerializeField]
	MixerStand mixerStand;
	[SerializeField]
	List<int> allowedMixContainerIds;

	// Public-methods
	public override void Awake()
	{
		base.Awake();

		if (this.mixerStand == null)
		{
			this.mixerStand = base.GetComponentInParent<MixerStand>();
		}
	}

	// Local-methods
	protected override bool CheckMove(IMovable movable)
	{
		return movable is MixContainer && this.allowedMixContainerIds.Contains(movable.AssetId) && base.CheckMove(movable);
	}

	public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
	{
		// Read before base registration fills spawn, so the events are hooked only when the slot
		// was empty and a repeat register won't subscribe twice.
		bool wasPopulated = this.spawn != null;

		if (this.mixerStand == null) { return; }

		base.RegisterMovable(toRegister, copy, pay, playSound, fromSave);

		if (!wasPopulated && toRegister is MixContainer)
		{
			MixContainer container = (MixContainer)toRegister;
			this.mixerStand.OnSwitchOn += new Action(container.StartMix);
			this.mixerStand.OnSwitchOff += new Action(container.EndMix);

			if (playSound)
			{
				MasterAudio.PlaySound3DAtTransform("Mixer", this.transform, 1f, null, 0f, "SFX_Mixer_BaseLock");
			}
		}
	}

	public override IMovable UnregisterMovable(IMovable what, bool stayInHand = false)
	{
		if (this.mixerStand == null) { return null; }

		if (what is MixContainer)
		{
			MixContainer container = (MixContainer)what;
			MixerStand mixer = (MixerStand)this.Owner;

			if (mixer.IsRunning)
			{
				mixer.StopBlend();
			}

			// Removing a new Action works because delegates built from the same target and method
			// compare equal.
			this.mixerStand.OnSwitchOn -= new Action(container.StartMix);
			this.mixerStand.OnSwitchOff -= new Action(container.EndMix);
		}

		return base.UnregisterMovable(what, false);
	}
}
