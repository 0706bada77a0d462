// Stand-in of the game's web API (not rebuilt): an HTTP server on 127.0.0.1 that the program
// reaches through the proxy settings, answering the API host's HTTPS through CONNECT with a
// certificate made for the run, which the program trusts through SSL_CERT_FILE; the API answers
// over HTTPS only. It answers the routes of src/ApiEntity.cs in the reply
// layout the callers read, {"_meta":{"status":...},"records":...}, from the data it keeps: players,
// the version record, events from events.json, friends, mail, ranks, the daily gift and the
// referral code. The card payment (billing) answers unpaid. Any other host gets 200.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class WebApiServer
{
    const string ApiHost = "gameapi.example";
    const string ApiPath = "/api/v1/";
    TcpListener listener;
    readonly object gate = new object();
    int nextCode = 1000, nextMail = 1;

    public string Url { get; private set; }
    public JsonObject Version = new JsonObject
    {
        ["version"] = 2, ["versiondescription"] = "http://gameapi.example/download", ["inapp"] = true, ["sms"] = true, ["card"] = true,
        ["serverdefine"] = "localhost", ["zone"] = "QuaviNix", ["notifyurl"] = "http://studio.example/notify", ["notifycontent"] = "Chào mừng bạn đến với QuaviNix",
    };
    public readonly Dictionary<string, JsonObject> Players = new Dictionary<string, JsonObject>();
    public readonly Dictionary<string, List<string>> Friends = new Dictionary<string, List<string>>();
    public readonly List<JsonObject> Mails = new List<JsonObject>();
    public readonly List<JsonObject> Events;
    /// <summary>The day the daily gift is checked on; its gift is given once per player.</summary>
    public DateTime Today = DateTime.Today;
    public readonly HashSet<string> GiftTaken = new HashSet<string>();
    public readonly List<string> Requests = new List<string>();
    /// <summary>Routes ("GET quavinix/version") that answer FAIL, as when the server is down.</summary>
    public readonly HashSet<string> Failing = new HashSet<string>();

    readonly string dataFile;
    readonly X509Certificate2 certificate = Certificate();

    static X509Certificate2 Certificate()
    {
        var request = new CertificateRequest("CN=" + ApiHost, RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddDnsName(ApiHost);
        request.CertificateExtensions.Add(names.Build());
        return request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(30));
    }

    /// <summary>Players, friends and mail are kept in the data file when one is given.</summary>
    public WebApiServer(string dataFile = null)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "events.json");
        Events = JsonNode.Parse(File.ReadAllText(file)).AsArray().Select(e => e.AsObject()).ToList();
        this.dataFile = dataFile;
        if (dataFile == null || !File.Exists(dataFile)) return;
        JsonObject data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
        foreach (var p in data["players"].AsObject()) Players[p.Key] = p.Value.DeepClone().AsObject();
        foreach (var f in data["friends"].AsObject()) Friends[f.Key] = f.Value.AsArray().Select(i => (string)i).ToList();
        Mails.AddRange(data["mails"].AsArray().Select(m => m.DeepClone().AsObject()));
        nextCode += Players.Count;
        nextMail += Mails.Count;
    }

    void Save()
    {
        var data = new JsonObject
        {
            ["players"] = new JsonObject(Players.Select(p => KeyValuePair.Create(p.Key, p.Value.DeepClone()))),
            ["friends"] = new JsonObject(Friends.Select(f => KeyValuePair.Create(f.Key, (JsonNode)new JsonArray(f.Value.Select(i => (JsonNode)i).ToArray())))),
            ["mails"] = new JsonArray(Mails.Select(m => m.DeepClone()).ToArray()),
        };
        File.WriteAllText(dataFile, data.ToJsonString());
    }

    /// <summary>Serves on the port (0 picks a free one), writing the certificate to the file given.</summary>
    public void Start(int port, string certificateFile)
    {
        File.WriteAllText(certificateFile, certificate.ExportCertificatePem());
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() =>
                {
                    try { Serve(client); }
                    catch (Exception e) { Console.Error.WriteLine(e); }
                });
            }
        });
    }

    void Serve(TcpClient client)
    {
        using (client)
        {
            Stream stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] line = (reader.ReadLine() ?? "").Split(' ');
            if (line[0] == "CONNECT")
            {
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
                var tls = new SslStream(stream);
                tls.AuthenticateAsServer(certificate);
                stream = tls;
                reader = new StreamReader(stream, Encoding.ASCII);
                line = (reader.ReadLine() ?? "").Split(' ');
            }
            if (line.Length < 2) return;
            int length = 0;
            string header;
            while (!string.IsNullOrEmpty(header = reader.ReadLine()))
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(header.Substring(15).Trim());
            var body = new char[length];
            for (int read = 0; read < length;) read += reader.Read(body, read, length - read);
            var uri = new Uri(line[1].StartsWith("/") ? "https://" + ApiHost + line[1] : line[1]);
            string reply;
            lock (gate)
            {
                reply = Answer(line[0], uri, Form(new string(body)));
                if (dataFile != null && line[0] != "GET") Save();
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    static Dictionary<string, string> Form(string body)
    {
        return body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
            .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
    }

    string Answer(string method, Uri uri, Dictionary<string, string> form)
    {
        if (uri.Scheme != "https" || uri.Host != ApiHost || !uri.AbsolutePath.StartsWith(ApiPath)) return "OK";
        // The money rank URL is built with "&" in place of "?".
        string path = uri.AbsolutePath.Substring(ApiPath.Length).Trim('/').Split('&')[0];
        Dictionary<string, string> query = Form(uri.Query.TrimStart('?'));
        string route = method + " " + path;
        Requests.Add(route);
        if (Failing.Contains(route)) return Fail("Lỗi máy chủ");
        string[] part = path.Split('/');
        string last = Uri.UnescapeDataString(part[part.Length - 1]);
        for (int k = part.Length; k > 0; k--)
        {
            string reply = Route(method + " " + string.Join("/", part.Take(k)), last, query, form);
            if (reply != null) return reply;
        }
        return Fail("Không có " + route);
    }

    string Route(string route, string last, Dictionary<string, string> query, Dictionary<string, string> form)
    {
        switch (route)
        {
            case "GET quavinix/version": return Ok(Version.DeepClone());
            case "POST quavinix/user": return NewPlayer(form);
            case "PUT quavinix/user": return Players.ContainsKey(Get(form, "externalid")) ? Ok(new JsonObject()) : Fail("Không tìm thấy người chơi");
            case "POST quavinix/user/online": return UpdatePlayer(form);
            case "POST quavinix/user/introduced": return Introduce(form);
            case "GET quavinix/user": return Players.ContainsKey(last) ? Ok(PlayerRecord(last)) : Fail("Không tìm thấy người chơi");
            case "GET quavinix/event":
                return Ok(new JsonArray(Events.Where(e => !query.ContainsKey("ishome") || (int)e["ishome"] == 1).Select(e => e.DeepClone()).ToArray()));
            case "GET quavinix/friend": return Ok(new JsonArray(FriendsOf(last).Where(Players.ContainsKey).Select(FriendRecord).ToArray()));
            case "POST quavinix/friend": return AddFriend(Get(form, "myid"), last);
            case "POST quavinix/friend/unfriend":
                FriendsOf(Get(form, "myid")).Remove(last);
                FriendsOf(last).Remove(Get(form, "myid"));
                return Ok(new JsonObject());
            case "GET quavinix/rank/level": return Ok(Rank(Get(query, "game")));
            case "GET quavinix/rank/money": return Ok(Rank(null));
            case "GET quavinix/mail": return Ok(new JsonArray(Mails.Where(m => (string)m["externalid"] == last).Select(m => m.DeepClone()).ToArray()));
            case "POST quavinix/mail":
                return Mails.RemoveAll(m => m["id"].ToString() == last && (string)m["externalid"] == Get(form, "externalid")) > 0 ? Ok(new JsonObject()) : Fail("Không tìm thấy thư");
            case "POST quavinix/mail/read":
                JsonObject mail = Mails.FirstOrDefault(m => m["id"].ToString() == last && (string)m["externalid"] == Get(form, "externalid"));
                if (mail == null) return Fail("Không tìm thấy thư");
                mail["isread"] = 1;
                return Ok(new JsonObject());
            case "POST quavinix/money/checkgift": return CheckGift(last);
            case "POST quavinix/payment/card": return Fail("Thẻ không hợp lệ");
            default: return null;
        }
    }

    static string Get(Dictionary<string, string> form, string key) { return form.TryGetValue(key, out string v) ? v : ""; }

    static string Ok(JsonNode records) { return new JsonObject { ["_meta"] = new JsonObject { ["status"] = "SUCCESS" }, ["records"] = records }.ToJsonString(); }

    static string Fail(string message) { return new JsonObject { ["_meta"] = new JsonObject { ["status"] = "FAIL", ["message"] = message }, ["records"] = new JsonObject() }.ToJsonString(); }

    string NewPlayer(Dictionary<string, string> form)
    {
        string id = Get(form, "externalid"), name = Get(form, "name");
        if (id == "" || Players.ContainsKey(id) || Players.Values.Any(p => (string)p["name"] == name)) return Fail("Tên đã có người sử dụng");
        Players[id] = new JsonObject
        {
            ["externalid"] = id, ["name"] = name, ["code"] = (nextCode++).ToString(), ["avatar"] = int.Parse(Get(form, "avatar")),
            ["money"] = 500000L, ["ctv"] = "", ["isonline"] = 1, ["game"] = new JsonObject(),
        };
        Mails.Add(new JsonObject { ["id"] = nextMail++, ["externalid"] = id, ["title"] = "Chào mừng", ["content"] = "Chào mừng " + name, ["isread"] = 0, ["datecreated"] = Today.ToString("yyyy-MM-dd") });
        return Ok(PlayerRecord(id));
    }

    string UpdatePlayer(Dictionary<string, string> form)
    {
        if (!Players.TryGetValue(Get(form, "externalid"), out JsonObject p)) return Fail("Không tìm thấy người chơi");
        p["avatar"] = int.Parse(Get(form, "avatar"));
        p["isonline"] = int.Parse(Get(form, "isonline"));
        return Ok(PlayerRecord((string)p["externalid"]));
    }

    JsonObject PlayerRecord(string id)
    {
        var record = (JsonObject)Players[id].DeepClone();
        record.Remove("game");
        record["countemail"] = Mails.Count(m => (string)m["externalid"] == id && (int)m["isread"] == 0);
        record["game"] = new JsonArray(Enumerable.Range(1, 4).Select(g => (JsonNode)new JsonObject { [g.ToString()] = GameStats(Players[id], g.ToString()).DeepClone() }).ToArray());
        return record;
    }

    static JsonObject GameStats(JsonObject player, string game)
    {
        var games = (JsonObject)player["game"];
        if (games[game] == null)
            games[game] = new JsonObject { ["score"] = 0L, ["numberofwin"] = 0, ["numberoflose"] = 0, ["numberofdraw"] = 0, ["numberofgiveup"] = 0 };
        return (JsonObject)games[game];
    }

    /// <summary>The players by the score of a game, or by money when no game is given.</summary>
    JsonArray Rank(string game)
    {
        return new JsonArray(Players.Values.OrderByDescending(p => game == null ? (long)p["money"] : (long)GameStats(p, game)["score"]).Take(100).Select(p =>
        {
            var r = game == null ? new JsonObject() : (JsonObject)GameStats(p, game).DeepClone();
            foreach (string key in new[] { "externalid", "name", "code", "avatar", "money" }) r[key] = p[key].DeepClone();
            return (JsonNode)r;
        }).ToArray());
    }

    List<string> FriendsOf(string id)
    {
        if (!Friends.TryGetValue(id, out List<string> list)) Friends[id] = list = new List<string>();
        return list;
    }

    JsonNode FriendRecord(string id)
    {
        JsonObject p = Players[id];
        return new JsonObject { ["userid"] = id, ["username"] = p["name"].DeepClone(), ["money"] = p["money"].DeepClone(), ["employee"] = p["avatar"].DeepClone(), ["isonline"] = p["isonline"].DeepClone() };
    }

    string AddFriend(string me, string friend)
    {
        if (!Players.ContainsKey(me) || !Players.ContainsKey(friend) || me == friend) return Fail("Không tìm thấy người chơi");
        if (!FriendsOf(me).Contains(friend)) FriendsOf(me).Add(friend);
        if (!FriendsOf(friend).Contains(me)) FriendsOf(friend).Add(me);
        return Ok(new JsonObject());
    }

    /// <summary>The gift of the day (0 Sunday .. 6 Saturday), once per player and day.</summary>
    string CheckGift(string id)
    {
        if (!Players.TryGetValue(id, out JsonObject p) || !GiftTaken.Add(id + " " + Today.ToString("yyyy-MM-dd"))) return Fail("Bạn đã nhận quà hôm nay");
        int day = (int)Today.DayOfWeek;
        long money = day >= 1 && day <= 5 ? 10000L * day : 0;
        p["money"] = (long)p["money"] + money;
        return Ok(new JsonObject { ["dayofweek"] = day, ["money"] = money });
    }

    /// <summary>A player enters the name of the player who invited them, once.</summary>
    string Introduce(Dictionary<string, string> form)
    {
        string code = Get(form, "username"), id = Get(form, "user_id");
        JsonObject referrer = Players.Values.FirstOrDefault(p => (string)p["name"] == code);
        string problem = !Players.TryGetValue(id, out JsonObject me) ? "Không tìm thấy người chơi"
            : referrer == null ? "Mã giới thiệu không tồn tại"
            : referrer == me ? "Bạn không thể nhập mã của chính mình"
            : (string)me["ctv"] != "" ? "Bạn đã nhập mã giới thiệu" : null;
        if (problem != null) return Ok(new JsonObject { ["success"] = false, ["messages"] = problem });
        me["ctv"] = referrer["externalid"].DeepClone();
        return Ok(new JsonObject { ["success"] = true, ["email"] = new JsonObject { ["externalid"] = referrer["externalid"].DeepClone() } });
    }
}
