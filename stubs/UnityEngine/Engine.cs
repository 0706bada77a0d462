// Stand-in for the Unity engine: the one class that runs it. It steps frames (fixed game time),
// runs game seconds, loads scenes by the builders the start registers, and holds the settings that
// a device would give (PlayerPrefs file, device id, keys and mouse).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static string pendingScene;

        public static bool QuitRequested { get; internal set; }
        public static string CurrentScene { get; private set; }
        public static string PlayerPrefsPath { get; set; } = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
        public static string DeviceId { get; set; } = Environment.GetEnvironmentVariable("DEVICE_ID") ?? "device-" + Environment.MachineName.ToLowerInvariant();
        public static Vector3 MousePosition { get; set; }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Ends every scene object (also those kept across loads) and clears the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) go.DestroyNow();
            roots.Clear();
            pendingScene = null;
            QuitRequested = false;
            Time.time = 0;
            keys.Clear();
            PlayerPrefs.Reload();
        }

        public static void LoadScene(string name)
        {
            pendingScene = name;
            LoadPending();
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        static void LoadPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in roots.ToArray()) if (!go.keepOnLoad) go.DestroyNow();
            CurrentScene = name;
            Debug.Log("Load scene " + name);
            build();
        }

        public static void Step()
        {
            LoadPending();
            Time.time += FrameTime;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live) if (b.Live && !b.started) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in live) if (b.Live && b.started) b.Call("Update");
            foreach (MonoBehaviour b in live) { b.StepCoroutines(); b.StepInvokes(); }
            foreach (MonoBehaviour b in live) if (b.Live && b.started) b.Call("LateUpdate");
            keys.Clear();
            LoadPending();
        }

        /// <summary>Runs frames for the given game seconds, or until Application.Quit.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !QuitRequested; t += FrameTime) Step();
        }

        /// <summary>Runs frames until the condition holds; false when it did not within the game seconds.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds = 30)
        {
            for (float t = 0; t < seconds; t += FrameTime)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        public static void PressKey(KeyCode key) { keys.Add(key); }
        internal static bool KeyDown(KeyCode key) { return keys.Contains(key); }

        /// <summary>Calls the named method (a mouse message such as OnMouseDown, or a tween's oncomplete) on the object's behaviours.</summary>
        public static void Send(GameObject target, string message)
        {
            foreach (Component c in target.components.ToArray()) if (c is MonoBehaviour b) b.Call(message);
        }

        /// <summary>Takes an object out of the scene, as a prefab asset: it runs nothing, and its clones do.</summary>
        public static T MakeAsset<T>(T obj) where T : Object
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            roots.Remove(go);
            go.inScene = false;
            return obj;
        }

        public static IEnumerable<GameObject> Objects()
        {
            return roots.ToArray().SelectMany(r => r.Hierarchy());
        }

        /// <summary>The live components of that type in the scene, as Object.FindObjectsOfType gives them.</summary>
        public static IEnumerable<T> FindAll<T>()
        {
            return Objects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
        }

        public static T Find<T>() { return FindAll<T>().FirstOrDefault(); }

        static List<MonoBehaviour> Behaviours()
        {
            return Objects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static readonly Stack<Type> filling = new Stack<Type>();

        // What a scene or prefab would hold: a null public field of an engine object type gets a blank object.
        internal static void FillFields(Component owner)
        {
            filling.Push(owner.GetType());
            try
            {
                foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (f.GetValue(owner) != null) continue;
                    Type t = f.FieldType;
                    if (t == typeof(GameObject)) f.SetValue(owner, Child(owner, f.Name));
                    else if (t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Texture2D))
                    {
                        var asset = (Object)Activator.CreateInstance(t, true);
                        asset.name = f.Name;
                        f.SetValue(owner, asset);
                    }
                    else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !filling.Contains(t))
                    {
                        bool engineType = t.Namespace?.StartsWith("UnityEngine") == true;
                        GameObject holder = engineType ? Child(owner, f.Name) : MakeAsset(new GameObject(f.Name));
                        f.SetValue(owner, t == typeof(Transform) || t == typeof(RectTransform) ? holder.transform : holder.AddComponent(t));
                    }
                }
            }
            finally { filling.Pop(); }
        }

        static GameObject Child(Component owner, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float time { get; internal set; }
    }
}
