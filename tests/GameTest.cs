using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as a new player would, with its own saved-data folder.</summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-prefs-" + Guid.NewGuid());

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", prefs);
        Restart();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
    }

    /// <summary>Ends the run and forgets everything but the saved data, as closing the app would.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        UM_InAppPurchaseManager.Reset();
        UM_AdManager.Reset();
        Advertisement.Reset();
    }

    /// <summary>Starts at a scene and types the commands.</summary>
    protected static void Play(string scene, string commands = "")
    {
        Host.Start(scene);
        Type(commands);
    }

    protected static void Type(string commands)
    {
        foreach (string line in commands.Split('\n')) Assert.Equal("", Host.Do(line.Trim()));
    }

    protected static GameObject Find(string path) { return Host.Find(path); }

    protected static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }

    protected static bool Shown(string path) { return Host.Find(path).activeInHierarchy; }

    /// <summary>The audio source that last took that clip, if any.</summary>
    protected static AudioSource Sound(string clip)
    {
        return UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(s => s.clip != null && s.clip.name == clip);
    }

    protected static SaveData Save { get { return PersistenceData.Instance.SaveData; } }

    /// <summary>The menu, reached from the start screen.</summary>
    protected const string ToMenu = "click InitialController/Start OnStartClicked\nframes 2";
}
