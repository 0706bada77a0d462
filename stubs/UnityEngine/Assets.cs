// Stand-in for the Unity engine: assets (Sprite, Texture2D, AudioClip), Camera, Resources and the
// editor attributes. Missing art is a blank placeholder named by its path.
using System;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public static class Resources
    {
        /// <summary>
        /// This stub never fails: it returns a blank asset of the asked type named by the path,
        /// while Unity's Resources.Load gives null when no asset exists at that path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        /// <summary>
        /// This stub takes the first active Camera whatever its tag and makes one when none exists,
        /// while Unity gives the camera tagged MainCamera, or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects())
                    foreach (Component c in go.components) if (c is Camera cam && go.activeInHierarchy) return cam;
                return new GameObject("Main Camera").AddComponent<Camera>();
            }
        }

        /// <summary>
        /// These return the position unchanged, while Unity converts it through the camera's
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
