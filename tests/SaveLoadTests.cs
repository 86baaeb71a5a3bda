/*
 * Saves a kitchen run from the pause menu under a typed name. It then changes the clock, a perk's
 * usage count, a perk's unlock and the extinguisher's holder. Finally it loads the save from the
 * load list and checks that each of those changes is back to its saved state. Press finds a named
 * child of a window and invokes its Button's onClick directly, so no pointer events are involved.
 */
using System.Linq;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveLoadTests
{
    private static void Press(Transform window, string button) => window.Find(button).GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void ASaveFromThePauseMenuKeepsTheClockAndPerksAndTheLoadListOffersEachSaveToLoadOrGoesBack()
    {
        KitchenRun.Start();
        Transform menu = GUIKitchen.Me.pauseMenu.transform;
        Transform saveLoad = GUISaveLoad.Me.transform;
        var daily = SkillSystem.GetPerk<MultiplePerDayPerk>();
        daily.ForceSetUnlock(true);
        daily.Use();
        // The save is taken at hour 9 with the daily perk used once, and the final assertions
        // expect exactly these values back.
        KitchenRun.RunUntil(() => KitchenRun.Clock.Hour == 9);

        KitchenRun.Press(KeyCode.Escape);
        Press(menu, "SaveGame");
        var namePopup = GUIKitchen.Me.GetComponentInChildren<CS.GUI.Popups.GUINewSaveNamePopup>();
        namePopup.transform.Find("Input").GetComponent<InputField>().text = "day one";
        Press(namePopup.transform, "Accept");
        Press(menu, "Resume");
        var extinguisher = Object.FindObjectsOfType<Extinguisher>().Single();
        KitchenObjectsTests.Click(extinguisher);
        KitchenRun.RunUntil(() => KitchenRun.Clock.Hour == 10);
        daily.Use();
        SkillSystem.GetPerk<ThermalVision>().Unlock();
        // This save is made after the changes, yet the load list below still holds only "day one".
        Game.SaveLoadManager.Save("EnableCustomMenu", string.Empty);

        KitchenRun.Press(KeyCode.Escape);
        Press(menu, "LoadGame");
        Assert.Equal(new[] { "day one" }, saveLoad.Find("Saves").GetComponentsInChildren<Text>().Select(t => t.text));
        Press(saveLoad, "Back");
        Assert.True(GUIKitchen.Me.pauseMenu.gameObject.activeSelf);
        Press(menu, "LoadGame");
        // One step lets the reopened list rebuild before its single button is counted and clicked.
        Engine.Step(0.1f);
        Assert.Single(saveLoad.Find("Saves").GetComponentsInChildren<Button>());
        saveLoad.Find("Saves").GetComponentInChildren<Button>().onClick.Invoke();

        Assert.False(GUIKitchen.Me.pauseMenu.IsActive);
        Assert.Equal((9, 0), (KitchenRun.Clock.Hour, KitchenRun.Clock.Minute));
        Assert.Equal(1, daily.UsageCounter);
        Assert.False(SkillSystem.GetPerk<ThermalVision>().IsUnlock);
        Assert.Same(Object.FindObjectsOfType<ExtinguisherSpawnPoint>().Single(), extinguisher.OwnerSpawnPoint);
        Assert.Null(Player.Me.ActiveMovable);
    }
}
