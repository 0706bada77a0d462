// Stand-in for the Unity engine: Object, GameObject and the component base classes, with cloning
// (Instantiate), destruction and the "what a scene or prefab would hold" rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// This stub has no equality operator, so a destroyed object never compares equal to null as it
    /// does in Unity.
    /// </summary>
    public class Object
    {
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }
        internal bool destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original);
        }

        /// <summary>
        /// The rotation argument is ignored here, while Unity applies it to the clone.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Clone(original);
            if (clone is GameObject go) go.transform.position = position;
            else if (clone is Component c) c.transform.position = position;
            return clone;
        }

        /// <summary>
        /// This stub destroys at once, while Unity delays the destruction until the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyed) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c && !(c is Transform)) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        /// <summary>
        /// This stub marks the root of any object's hierarchy, while Unity applies
        /// DontDestroyOnLoad only to root objects and warns on a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>
        /// Unity's ToString also appends the type name in parentheses, while this stub gives the
        /// name alone.
        /// </summary>
        public override string ToString() { return name; }

        static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            GameObject clone = source.CloneInto(map, null);
            foreach (object value in map.Values)
                if (value is Component comp && !(comp is Transform)) FixReferences(comp, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = source.transform.position;
            clone.inScene = true;
            Engine.roots.Add(clone);
            clone.WakeUp();
            return original is GameObject ? clone : (Object)map[original];
        }

        // Fields that point inside the original point at the clone's counterparts; lists and arrays are copied.
        static void FixReferences(Component comp, Dictionary<object, object> map)
        {
            for (Type t = comp.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(comp);
                    if (value == null) continue;
                    if (map.TryGetValue(value, out object mapped)) f.SetValue(comp, mapped);
                    else if (value is Array array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is object e && map.TryGetValue(e, out object m)) copy.SetValue(m, i);
                        f.SetValue(comp, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object e in list) copy.Add(e != null && map.TryGetValue(e, out object m) ? m : e);
                        f.SetValue(comp, copy);
                    }
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;
        internal bool keepOnLoad;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while a new Unity GameObject has a plain
            // Transform.
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
            inScene = true;
            Engine.roots.Add(this);
        }

        GameObject(string name, bool inScene)
        {
            this.name = name;
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) WakeUp();
            else if (was && !activeInHierarchy) Sleep();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            // For a concrete component type that is absent, this stub adds one and returns it,
            // while Unity's GetComponent gives null.
            if (typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract) return (T)(object)AddComponent(typeof(T));
            return default(T);
        }

        internal T FindInChildren<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.FindInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Create(type);
            c.gameObject = this;
            components.Add(c);
            Engine.FillFields(c);
            if (activeInHierarchy) c.Wake();
            return c;
        }

        // A component class with only constructors that take arguments is made as the engine makes
        // it: without them, running the constructor of its nearest base that takes none.
        static object Create(Type type)
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            if (type.GetConstructor(any, null, Type.EmptyTypes, null) != null) return Activator.CreateInstance(type, true);
            object created = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            Type t = type.BaseType;
            while (t.GetConstructor(any, null, Type.EmptyTypes, null) == null) t = t.BaseType;
            t.GetConstructor(any, null, Type.EmptyTypes, null).Invoke(created, null);
            return created;
        }

        /// <summary>
        /// When no active object has the name, this stub creates a new object by that name, while
        /// Unity gives null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine.roots.ToArray())
            {
                GameObject found = FindActive(root, name);
                if (found != null) return found;
            }
            return new GameObject(name);
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.children)
            {
                GameObject found = FindActive(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Hierarchy()) yield return go;
        }

        internal void WakeUp()
        {
            foreach (GameObject go in Hierarchy())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) c.Wake();
        }

        void Sleep()
        {
            foreach (GameObject go in Hierarchy())
                foreach (Component c in go.components.ToArray()) c.Sleep();
        }

        internal void RemoveComponent(Component c)
        {
            c.Sleep();
            c.Destroyed();
            components.Remove(c);
        }

        internal void DestroyNow()
        {
            Sleep();
            foreach (GameObject go in Hierarchy().ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components.ToArray()) c.Destroyed();
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
            Engine.roots.Remove(this);
        }

        internal GameObject CloneInto(Dictionary<object, object> map, Transform parent)
        {
            var clone = new GameObject(name, false) { active = active };
            map[this] = clone;
            foreach (Component c in components)
            {
                Component copy = c.CloneFor(clone);
                clone.components.Add(copy);
                map[c] = copy;
            }
            clone.transform.parentTransform = parent;
            if (parent != null) parent.children.Add(clone.transform);
            foreach (Transform child in transform.children) child.gameObject.CloneInto(map, clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        internal bool awoken, enabledNow;

        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// This stub searches inactive children too and falls back to GetComponent, which adds the
        /// component, while Unity skips inactive children by default and gives null when nothing is
        /// found.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = gameObject.FindInChildren<T>();
            return found != null ? found : gameObject.GetComponent<T>();
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.enabledNow = false;
            return copy;
        }

        internal void Destroyed()
        {
            if (destroyed) return;
            destroyed = true;
            if (awoken && this is MonoBehaviour b) b.Call("OnDestroy");
        }

        internal virtual void Wake() { }
        internal virtual void Sleep() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here calls neither OnEnable nor OnDisable, while Unity calls them
        /// whenever the value changes on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }
}
