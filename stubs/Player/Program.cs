// Stand-in for the Unity player: it opens the boot scene (its root object carries AppManager and the AudioManager),
// runs the frames (Awake, Start, Update, ...) for a few seconds of game time and quits. PlayerPrefs are kept in
// Application.persistentDataPath (UNITY_PERSISTENT_DATA_PATH moves it).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 90;
        string prefs = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        Console.WriteLine("Player: data folder " + Application.persistentDataPath + (File.Exists(prefs) ? " (saved data found)" : " (no saved data)"));

        Application.LoadLevel("menu");
        GameObject root = new GameObject("AppManager");
        root.AddComponent<AudioManager>();
        root.AddComponent<AppManager>();
        PlayerLoop.Run(frames);

        Console.WriteLine("Player: ran " + frames + " frames in scene '" + Application.loadedLevelName + "'; quit");
        return 0;
    }
}
