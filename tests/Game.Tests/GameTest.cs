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
/// tests (reached through the proxy setting, trusted through test.runsettings' SSL_CERT_FILE), a fresh
/// engine, game server and PlayerPrefs file per test.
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
        api.Start(0, Path.GetFullPath(Environment.GetEnvironmentVariable("SSL_CERT_FILE")));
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

    /// <summary>Whether any of these objects or components shows on screen.</summary>
    protected static bool Shown(params UnityEngine.Object[] parts)
    {
        return parts.Any(p => (p as GameObject ?? ((Component)p).gameObject).activeInHierarchy);
    }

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

    /// <summary>An SFSObject of key and value pairs.</summary>
    protected static SFSObject Sfs(params object[] pairs)
    {
        var o = new SFSObject();
        for (int i = 0; i < pairs.Length; i += 2)
        {
            string key = (string)pairs[i];
            switch (pairs[i + 1])
            {
                case int v: o.PutInt(key, v); break;
                case long v: o.PutLong(key, v); break;
                case bool v: o.PutBool(key, v); break;
                case string v: o.PutUtfString(key, v); break;
                case int[] v: o.PutIntArray(key, v); break;
                case long[] v: o.PutLongArray(key, v); break;
                case bool[] v: o.PutBoolArray(key, v); break;
                case string[] v: o.PutUtfStringArray(key, v); break;
            }
        }
        return o;
    }

    /// <summary>A server message, delivered at the next frame.</summary>
    protected static void Push(string command, params object[] pairs)
    {
        GameServer.Push(command, Sfs(pairs));
        Engine.Step();
    }

    /// <summary>
    /// A new player taken from home through the room step to the table of that kind; the game
    /// server answers the room request with the room given, or one where the player sits alone as host.
    /// </summary>
    protected T Table<T>(int kind, string id, SFSObject room = null) where T : Component
    {
        Home(id);
        GameServer.JoinReply = room;
        Find<HomeSceneController>().OnClickSelectGame(kind);
        Until(() => Find<T>() != null);
        Engine.Run(1);
        return Find<T>();
    }

    protected static string[] Notices()
    {
        return Engine.FindAll<TextNotify>().Select(n => n.text.text).ToArray();
    }
}

/// <summary>A table test: me, and another player who joins or hosts.</summary>
public abstract class TableTest : GameTest
{
    protected readonly string myName = UniqueName("m"), otherName = UniqueName("o");
    protected readonly string me, other;

    protected TableTest()
    {
        me = NewPlayer(myName);
        other = NewPlayer(otherName);
    }

    /// <summary>My room of that kind, the other player joined at seat 1.</summary>
    protected T WithOther<T>(int kind) where T : Component
    {
        T game = Table<T>(kind, me);
        Push("PlayerJoinRoom", "OrderPlayerJoin", 1, "IdPlayerJoin", other);
        Engine.Run(1);
        return game;
    }

    /// <summary>The other player's room of that kind, between rounds, joined at seat 1.</summary>
    protected T Joined<T>(int kind) where T : Component
    {
        return Table<T>(kind, me, Sfs("IsCreate", false, "OrderPlayer", 1, "Host", 0, "IdUser", new[] { other, me }, "Order", new[] { 0, 1 },
            "PlayerState", new[] { false, false }, "IndexLock", new int[0], "Money", 1000L, "Time", 15, "isStartGame", false, "Started", false));
    }

    /// <summary>Money another player sends shows its popup.</summary>
    protected void MoneyReceived()
    {
        Push("SendMoneyToUser", "OrderPlayer", "me", "UserName", otherName, "Money", 25000L);
        Assert.Contains(Engine.FindAll<SFSResponseOutGamePlay>(), p => p.txtMessage.text == otherName + " đã tặng bạn 25.000");
    }

    /// <summary>The players online fill the invite list.</summary>
    protected static void Invites(InviteJoinRoomControl invite)
    {
        Push("QuaviNixUserOnline", "UserName", new[] { "a", "b" });
        Assert.Equal(new[] { "a", "b" }, invite.listUserOnline);
    }
}
