/*
 * Keeps one magic wand in the scene while the perk is unlocked. After each scene load it copies
 * the unlock flag from the perk registered in SkillSystem and listens only for the opposite
 * change, swapping listeners each time. Unlocking creates or reuses a wand, and locking destroys
 * every wand. CreateMagicWand keeps the first wand found and removes extras, spawning one from the
 * asset reference only when none exists.
 */
using System.Linq;
using UnityEngine;

public class FairyTouch : BasicPerk
{
  public AssetBundleAssetReference MagicWand;
  public MagicWand spawnedWand;

  private void Start() => GameManager.Me.OnLoadSceneComplete += new System.Action(this.SceneLoaded);

  // The game manager outlives the kitchen, so a destroyed perk stops listening to its scene loads.
  private void OnDestroy()
  {
    if (GameManager.Me != null)
      GameManager.Me.OnLoadSceneComplete -= new System.Action(this.SceneLoaded);
  }

  private void SceneLoaded()
  {
    // Writes the field, not IsUnlock, so no unlock or lock event is raised here.
    this.isUnlock = SkillSystem.GetPerk<FairyTouch>().IsUnlock;
    if (!this.isUnlock)
    {
      SkillSystem.GetPerk<FairyTouch>().OnPerkUnlock += new System.Action(this.SkillUnlock);
    }
    else
    {
      SkillSystem.GetPerk<FairyTouch>().OnPerkLocked += new System.Action(this.SkillLocked);
      this.CreateMagicWand();
    }
  }

  private void SkillUnlock()
  {
    this.isUnlock = true;
    this.CreateMagicWand();
    SkillSystem.GetPerk<FairyTouch>().OnPerkUnlock -= new System.Action(this.SkillUnlock);
    SkillSystem.GetPerk<FairyTouch>().OnPerkLocked += new System.Action(this.SkillLocked);
  }

  private void SkillLocked()
  {
    this.isUnlock = false;
    this.DestroyMultipleWand(Object.FindObjectsOfType<global::MagicWand>().ToList<global::MagicWand>());
    SkillSystem.GetPerk<FairyTouch>().OnPerkLocked -= new System.Action(this.SkillLocked);
    SkillSystem.GetPerk<FairyTouch>().OnPerkUnlock += new System.Action(this.SkillUnlock);
  }

  public void CreateMagicWand()
  {
    // Unity's Object equality also treats a destroyed wand as missing.
    if (this.spawnedWand != null || !this.isUnlock)
      return;
    System.Collections.Generic.List<global::MagicWand> wands = Object.FindObjectsOfType<global::MagicWand>().ToList<global::MagicWand>();
    this.spawnedWand = wands.FirstOrDefault<global::MagicWand>();
    if (this.spawnedWand != null)
    {
      // If the player is not holding a wand, the found wand is moved into place.
      if ((Player.Me.ActiveMovable as global::MagicWand) == null)
      {
        this.spawnedWand.SetProperPosition();
      }

      wands.Remove(this.spawnedWand);
      this.DestroyMultipleWand(wands);
    }
    else
    {
      GameObject wandObject = Object.Instantiate<GameObject>(this.MagicWand.LoadAsset<GameObject>());
      this.spawnedWand = wandObject.GetComponent<global::MagicWand>();
      this.spawnedWand.SetProperPosition();
    }
  }

  private void DestroyMultipleWand(System.Collections.Generic.List<global::MagicWand> wands)
  {
    if (wands.Count == 0)
      return;
    for (int index = 0; index < wands.Count; ++index)
      Object.Destroy(wands[index].gameObject);
  }
}
