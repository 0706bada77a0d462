using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program as the start joins it, against the two stand-ins: one web API stand-in for all
/// tests (reached through the proxy setting), a fresh engine, game server and PlayerPrefs file per test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected static readonly WebApiServer Api = StartApi();
    static readonly System.Text.Json.Nodes.JsonObject[] events = Api.Events.ToArray();
    protected readonly List<string> Log = new List<string>();
    protected readonly string DeviceId = "dev-" + Guid.NewGuid().ToString("N").Substring(0, 8);
    readonly string prefs = Path.GetTempFileName();

    static WebApiServer StartApi()
    {
        var api = new WebApiServer();
        api.Start(0);
        HttpClient.DefaultProxy = new WebProxy(api.Url);
        return api;
    }

    protected GameTest()
    {
        File.Delete(prefs);
        Engine.PlayerPrefsPath = prefs;
        Engine.DeviceId = DeviceId;
        Engine.Reset();
        GameServer.Reset();
        Api.Failing.Clear();
        Api.Requests.Clear();
        Api.Version["version"] = 2;
        Api.Events.Clear();
        Api.Events.AddRange(events);
        Api.Today = DateTime.Today;
        GameStart.SceneBuilder.Register();
        Debug.Logged += Log.Add;
    }

    public void Dispose()
    {
        Debug.Logged -= Log.Add;
        File.Delete(prefs);
    }

    protected static T Find<T>() { return Engine.Find<T>(); }

    protected static void Until(Func<bool> condition, float seconds = 30)
    {
        Assert.True(Engine.RunUntil(condition, seconds), "timed out");
    }

    /// <summary>A player made through the web API call the register box uses; returns its id.</summary>
    protected string NewPlayer(string name, string id = null)
    {
        id = id ?? "id-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        QuaviNixControlLibs.getInstance().PostNewPlayer(id, name, (ok, json) => Assert.True(ok, "player " + name));
        return id;
    }

    protected static string UniqueName(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 6); }

    /// <summary>Starts the program with a remembered player and runs it to the home scene.</summary>
    protected HomeSceneController Home(string id)
    {
        PlayerPrefs.SetInt("LoginFB", 1);
        PlayerPrefs.SetString("ExternalID", id);
        Engine.LoadScene("OptionLogin");
        Until(() => Engine.CurrentScene == "HomeOptionScene" && Find<HomeSceneController>() != null);
        Engine.Run(1);
        return Find<HomeSceneController>();
    }

    protected static ISFSObject Sent(string command) { return GameServer.Last(command); }
}
