// Base of the tests: a fresh engine stand-in, game and data folder for each test, the repository's Resources/,
// and the game's server stand-in on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    // The bundles the app does not ship (channels 3 and 4), downloaded on the first start.
    protected static readonly string[] Downloaded = { "Cherryblossom", "Manager_Galaxystar", "Manager_Shogun", "Player_Numi", "Player_lita", "Shine", "Yingyang", "zdragon" };

    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "rh-test-" + Guid.NewGuid().ToString("N"));
    protected GameServer.Server server;
    // The game's static fields as a freshly started process has them.
    static List<KeyValuePair<FieldInfo, object>> statics;

    protected GameTest()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("RH_PERSISTENT_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("RH_RESOURCES_PATH", Path.Combine(RepositoryRoot(), "Resources"));
        Environment.SetEnvironmentVariable("RH_SERVER_ADDRESS", null);
        statics = statics ?? Statics();
        Restart();
    }

    static List<KeyValuePair<FieldInfo, object>> Statics()
    {
        List<KeyValuePair<FieldInfo, object>> found = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Type type in typeof(RHSMainManager).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.ContainsGenericParameters ? new FieldInfo[0] : type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    found.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                }
            }
        }
        return found;
    }

    static string RepositoryRoot([CallerFilePath] string path = "")
    {
        return Path.GetDirectoryName(Path.GetDirectoryName(path));
    }

    // The game closed and opened again on the same device: every object gone, the game's static fields as they
    // start, the PlayerPrefs file kept.
    protected static void Restart()
    {
        EngineHost.Reset();
        foreach (KeyValuePair<FieldInfo, object> field in statics)
        {
            field.Key.SetValue(null, field.Value);
        }
    }

    protected void StartServer()
    {
        server = new GameServer.Server(Path.Combine(RepositoryRoot(), "Resources", "AssetBundleBuild", "BuildSources"));
        server.Start();
        Environment.SetEnvironmentVariable("RH_SERVER_ADDRESS", server.Address);
    }

    // A server on this machine at the given address that answers each request with the page answer gives for its
    // path, or with 503 and no text where that is null.
    protected static HttpListener Answering(string address, Func<string, string> answer)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://" + address + "/");
        listener.Start();
        Task.Run(() =>
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                string page = answer(context.Request.Url.AbsolutePath);
                byte[] body = Encoding.UTF8.GetBytes(page ?? "");
                context.Response.StatusCode = page == null ? 503 : 200;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        return listener;
    }

    protected static void AssertNoException()
    {
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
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
