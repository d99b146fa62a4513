using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh Unity world and its own persistent-data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new GUID per test instance gives each test its own folder, so one test's saved data is not
    /// seen by another.
    /// </summary>
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "baseball-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        PlayerLoop.Reset();
        // This is set before any boot, because the player reads the persistent data folder from
        // this variable.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        // The game's static state, as a new process has it.
        GlobeData.nextScene = GlobeData.nextMenu = 0;
        GlobeData.isFirst = true;
        if (BackKeyManager.Instance != null) BackKeyManager.Instance.PopAllFromStack();
    }

    /// <summary>Starts the game as the player does: the boot scene with AppManager, a few frames.</summary>
    protected static AppManager Boot()
    {
        // Runs three frames instead of the player's default of 90.
        Program.Main(new[] { "3" });
        return AppManager.instance;
    }

    /// <summary>Quits and starts again, as a new player process would.</summary>
    protected static AppManager Restart()
    {
        PlayerLoop.Reset();
        return Boot();
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        // These static flags outlive the test instance, so they are cleared here; otherwise the
        // next test would find purchases paid or a video ready.
        Platform.paid = false;
        Platform.unityAdsReady = false;
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
