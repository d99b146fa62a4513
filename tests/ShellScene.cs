using System.Linq;
using UnityEngine;

/// <summary>
/// The menu scene ("menu"): the shell with its pages and dialog prefabs, and the tutorial hints.
/// </summary>
public static class ShellScene
{
    /// <summary>Opens the menu scene and lets its first page come in.</summary>
    public static ShellManager Open()
    {
        // Added before the shell, so the hints are already hidden when the shell's first page
        // comes in.
        Scene.Add<TutorialsManager>(t =>
        {
            // The hints are hidden until a tutorial shows them.
            foreach (GameObject hint in new[] { t.bg, t.handMenu, t.handDraft, t.handStats, t.handDaily, t.handField, t.handCup, t.handChallenge, t.draftItem, t.seasonItem, t.heatWarpItem }.Concat(t.firstMain).Concat(t.firstSeason))
                hint.SetActive(false);
        });
        // The shell switches between the pages listed in allMenu.
        ShellManager shell = Scene.Add<ShellManager>(s => s.allMenu = new[]
        {
            s.levelUpMenu, s.rewardMenu, s.newSeasonMenu, s.resultMenu, s.topMenu, s.sideMenu, s.kickMenu, s.mainMenu,
            s.readyMenu, s.cupMenu, s.seasonMenu, s.teamBatterMenu, s.teamPitcherMenu, s.teamUpgradeMenu, s.teamUniformMenu,
            s.storeFreeAgentsMenu, s.storeDraftMenu, s.storeBoostsMenu, s.storeUpgradeMenu, s.storeUniformMenu,
            s.statsAchievement, s.statsTeams, s.statsBatters, s.statsPitchers
        });
        Wait();
        return shell;
    }

    /// <summary>Lets a second go by: the shell takes one click a second.</summary>
    public static void Wait(float seconds = 1.1f)
    {
        // Frames are counted at 30 a second. The default 1.1 s gives (int)33.0 + 1 = 34 frames,
        // and the extra frame makes up for what the cast truncates.
        PlayerLoop.Run((int)(seconds * 30f) + 1);
    }

    /// <summary>The open dialog of type T, or null.</summary>
    public static T Dialog<T>() where T : Component
    {
        // Only dialogs under popupsRoot are found, and the first match is returned when several
        // are open.
        return ShellManager.instance.popupsRoot.GetComponentInChildren<T>();
    }
}
