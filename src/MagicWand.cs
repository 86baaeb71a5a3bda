/*
 * Lets the held wand tidy the kitchen. While it is the player's active movable and the game isn't
 * paused, the special action resets all paint and destroys every fractured object. In the pizza
 * states it also removes emptied infinite dispensers, all firewood and product parts from broken
 * packages. SetProperPosition puts the wand at the tagged spawn object, or at a fixed fallback
 * when there is none.
 */
using UnityEngine;
using System.Linq;

public class MagicWand : MovableTool {
	private const string MAGIC_WAND_SPAWN_POSITION_TAG = "MagicWandSpawnPosition";

	// Unity methods.
	public override void Update () {
		base.Update();

		// Compares GameObjects so the wand reacts only while it is the one in hand.
		if (Player.Me.ActiveMovable != null && Player.Me.ActiveMovable.gameObject == gameObject) {
			if (!GameManager.Paused && Game.Input.SpecialAction.GetButtonDown(true, "tut_fairytouch")) {
				ClearKitchen();
			}
		}
	}

	public void SetProperPosition () {
		GameObject spawnPosition = GameObject.FindWithTag(MAGIC_WAND_SPAWN_POSITION_TAG);

		if (spawnPosition == null) {
			this.transform.position = new Vector3(-0.8f, 1.8f, 4.3f);

			Debug.LogError("Couldn't find GameObject with MagicWandSpawnPosition tag. Default position is set: " + this.transform.position);
		} else {
			this.transform.position = spawnPosition.transform.position;
		}
	}

	// Local methods.
	private void ClearKitchen () {
		WIUtils.Singleton<PaintManager>.Me.ResetAllMaterials();
		Game.KitchenServices.FracturedObjects.DestroyAllFracturedObject();

		if (WIUtils.Singleton<GameManager>.Me.GameState == GameState.Pizza || WIUtils.Singleton<GameManager>.Me.GameState == GameState.PizzaSandbox) {
			ClearPizzaKitchen();
		}
	}
	private void ClearPizzaKitchen () {
		// All three lists are gathered before any Destroy call; Unity destroys at frame end, so
		// the arrays stay usable.
		InfiniteProduct[] allInfinityDispensers = FindObjectsOfType<InfiniteProduct>();
		Firewood[] allFirewoods = FindObjectsOfType<Firewood>();
		ProductPart[] allDropedPicesesOfPackage = FindObjectsOfType<ProductPart>().Where(x => x.FromBrokenPackage).ToArray();

		for (int i = allInfinityDispensers.Length - 1; i >= 0; i--) {
			if (allInfinityDispensers[i].Quantity == 0) {
				Destroy(allInfinityDispensers[i].gameObject);
			}
		}

		for (int i = 0; i < allFirewoods.Length; i++) {
			Destroy(allFirewoods[i].gameObject);
		}

		for (int i = 0; i < allDropedPicesesOfPackage.Length; i++) {
			Destroy(allDropedPicesesOfPackage[i].gameObject);
		}
	}
}
