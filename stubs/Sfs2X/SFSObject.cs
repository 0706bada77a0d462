// Replacement of the SmartFox client API: SFSObject / ISFSObject, typed values kept in a dictionary.
using System.Collections.Generic;

namespace Sfs2X.Entities.Data
{
    public interface ISFSObject
    {
        bool GetBool(string key);
        bool[] GetBoolArray(string key);
        int GetInt(string key);
        int[] GetIntArray(string key);
        long GetLong(string key);
        long[] GetLongArray(string key);
        string GetUtfString(string key);
        string[] GetUtfStringArray(string key);
        bool ContainsKey(string key);
        string[] GetKeys();
    }

    public class SFSObject : ISFSObject
    {
        readonly Dictionary<string, object> data = new Dictionary<string, object>();

        public static SFSObject NewInstance() { return new SFSObject(); }

        T Get<T>(string key) { return data.TryGetValue(key, out object v) ? (T)v : default(T); }

        public bool ContainsKey(string key) { return data.ContainsKey(key); }
        public string[] GetKeys() { return new List<string>(data.Keys).ToArray(); }
        public bool GetBool(string key) { return Get<bool>(key); }
        public bool[] GetBoolArray(string key) { return Get<bool[]>(key); }
        public int GetInt(string key) { return Get<int>(key); }
        public int[] GetIntArray(string key) { return Get<int[]>(key); }
        public long GetLong(string key) { return Get<long>(key); }
        public long[] GetLongArray(string key) { return Get<long[]>(key); }
        public string GetUtfString(string key) { return Get<string>(key); }
        public string[] GetUtfStringArray(string key) { return Get<string[]>(key); }

        public void PutBool(string key, bool value) { data[key] = value; }
        public void PutBoolArray(string key, bool[] value) { data[key] = value; }
        public void PutInt(string key, int value) { data[key] = value; }
        public void PutIntArray(string key, int[] value) { data[key] = value; }
        public void PutLong(string key, long value) { data[key] = value; }
        public void PutLongArray(string key, long[] value) { data[key] = value; }
        public void PutUtfString(string key, string value) { data[key] = value; }
        public void PutUtfStringArray(string key, string[] value) { data[key] = value; }
    }
}
