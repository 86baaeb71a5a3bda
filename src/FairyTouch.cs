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
    if ((Object) GameManager.Me != (Object) null)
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
    if ((Object) this.spawnedWand != (Object) null || !this.isUnlock)
      return;
    System.Collections.Generic.List<global::MagicWand> list = Object.FindObjectsOfType<global::MagicWand>().ToList<global::MagicWand>();
    this.spawnedWand = list.FirstOrDefault<global::MagicWand>();
    if ((Object) this.spawnedWand != (Object) null)
    {
      // If the player is not holding a wand, the found wand is moved into place.
      if ((Object) (Player.Me.ActiveMovable as global::MagicWand) == (Object) null)
      {
        this.spawnedWand.SetProperPosition();
      }

      list.Remove(this.spawnedWand);
      this.DestroyMultipleWand(list);
    }
    else
    {
      GameObject original = Object.Instantiate<GameObject>(this.MagicWand.LoadAsset<GameObject>());
      this.spawnedWand = original.GetComponent<global::MagicWand>();
      this.spawnedWand.SetProperPosition();
    }
  }

  private void DestroyMultipleWand(System.Collections.Generic.List<global::MagicWand> magicWand)
  {
    if (magicWand.Count == 0)
      return;
    for (int index = 0; index < magicWand.Count; ++index)
      Object.Destroy((Object) magicWand[index].gameObject);
  }
}
