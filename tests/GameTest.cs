// Each test starts the engine afresh with its own PlayerPrefs file; the engine is one static world,
// so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
        Engine.Reset();
    }

    // As a restart of the game: the objects are gone and PlayerPrefs are read again from the file.
    protected void Restart()
    {
        Engine.Reset();
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(prefsPath);
    }
}
