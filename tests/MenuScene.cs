using UnityEngine;

/// <summary>
/// The menu scene ("menu"): the shell with its pages and dialog prefabs, and the tutorial hints.
/// </summary>
public static class MenuScene
{
    /// <summary>Opens the menu scene and lets its first page come in.</summary>
    public static ShellManager Open()
    {
        Scene.Add<TutorialsManager>();
        ShellManager shell = Scene.Add<ShellManager>();
        Wait();
        return shell;
    }

    /// <summary>Lets a second go by: the shell takes one click a second.</summary>
    public static void Wait(float seconds = 1.1f)
    {
        PlayerLoop.Run((int)(seconds * 30f) + 1);
    }

    /// <summary>The open dialog of type T, or null.</summary>
    public static T Dialog<T>() where T : Component
    {
        return ShellManager.instance.popupsRoot.GetComponentInChildren<T>();
    }
}
