// Stand-in for the Unity engine: what the device gives (Application, Debug, Input, Screen,
// SystemInfo, PlayerPrefs kept in one file, WWW doing real HTTP through HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        /// <summary>
        /// Only logs the address; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit() { Debug.Log("Quit"); Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static event Action<string> Logged;

        public static void Log(object message)
        {
            Console.WriteLine(message);
            Logged?.Invoke(message?.ToString());
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.KeyDown(key); }
        public static Vector3 mousePosition { get { return Engine.MousePosition; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub; Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Engine.DeviceId; } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null || loadedFrom != Engine.PlayerPrefsPath) Reload();
                return values;
            }
        }

        internal static void Reload()
        {
            loadedFrom = Engine.PlayerPrefsPath;
            values = File.Exists(loadedFrom)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom))
                : new Dictionary<string, JsonElement>();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : ""; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set<T>(string key, T value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // Writes the whole file on every set; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<HttpResponseMessage> request;
        byte[] body;
        string failure;

        public WWW(string url)
        {
            this.url = url;
            try { request = client.GetAsync(url); }
            catch (Exception e) { failure = e.Message; }
        }

        public string url { get; private set; }
        public bool isDone { get { return request == null || request.IsCompleted; } }
        public string error { get { Wait(); return failure; } }
        public string text { get { Wait(); return body == null ? "" : System.Text.Encoding.UTF8.GetString(body); } }
        /// <summary>
        /// Always a 1 by 1 texture named after the URL, whatever was downloaded; Unity decodes the
        /// image data.
        /// </summary>
        public Texture2D texture { get { Wait(); return new Texture2D { name = url, width = 1, height = 1 }; } }

        internal void Wait()
        {
            if (request == null || body != null || failure != null) return;
            try
            {
                HttpResponseMessage reply = request.GetAwaiter().GetResult();
                body = reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!reply.IsSuccessStatusCode) failure = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e) { failure = e.GetBaseException().Message; }
        }
    }
}
