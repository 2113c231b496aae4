// Base of the tests: a fresh engine stand-in, game and data folder for each test, the repository's Resources/,
// and the game's server stand-in on this machine.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "rh-test-" + Guid.NewGuid().ToString("N"));
    protected GameServer.Server server;

    protected GameTest()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("RH_PERSISTENT_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("RH_RESOURCES_PATH", Path.Combine(RepositoryRoot(), "Resources"));
        Environment.SetEnvironmentVariable("RH_SERVER_ADDRESS", null);
        Restart();
    }

    static string RepositoryRoot([CallerFilePath] string path = "")
    {
        return Path.GetDirectoryName(Path.GetDirectoryName(path));
    }

    // The game closed and opened again on the same device: every object and static singleton gone, the
    // PlayerPrefs file kept.
    protected static void Restart()
    {
        EngineHost.Reset();
        typeof(RHSMainManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected void StartServer()
    {
        server = new GameServer.Server();
        server.Start();
        Environment.SetEnvironmentVariable("RH_SERVER_ADDRESS", server.Address);
    }

    protected static T Add<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    protected static bool StepUntil(Func<bool> condition, float seconds = 30f)
    {
        return EngineHost.StepUntil(condition, (int)(seconds * 60));
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        if (server != null)
        {
            server.Dispose();
        }
        Environment.SetEnvironmentVariable("RH_SERVER_ADDRESS", null);
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
