// Replacement of the third-party Unity JSON plugin, on System.Text.Json. Numbers parse to long or
// double; a missing key gives "", 0, false, an empty JSON or an empty array.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSON
{
    Dictionary<string, object> fields = new Dictionary<string, object>();

    public object this[string key]
    {
        get { return fields.TryGetValue(key, out object v) ? v : null; }
        set { fields[key] = value; }
    }

    public string serialized
    {
        get { return ToNode(this).ToJsonString(); }
        set { fields = ((JSON)FromElement(JsonDocument.Parse(value).RootElement)).fields; }
    }

    public string ToString(string key)
    {
        object v = this[key];
        return v == null ? "" : v is bool b ? (b ? "true" : "false") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    public int ToInt(string key)
    {
        object v = this[key];
        return v == null || v is string s && s == "" ? 0 : Convert.ToInt32(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    public bool ToBoolean(string key)
    {
        object v = this[key];
        return v != null && Convert.ToBoolean(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    public JSON ToJSON(string key)
    {
        if (!fields.TryGetValue(key, out object v)) fields[key] = v = new JSON();
        return (JSON)v;
    }

    public T[] ToArray<T>(string key)
    {
        return this[key] is object[] items ? items.Cast<T>().ToArray() : new T[0];
    }

    static object FromElement(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var json = new JSON();
                foreach (JsonProperty p in e.EnumerateObject()) json.fields[p.Name] = FromElement(p.Value);
                return json;
            case JsonValueKind.Array: return e.EnumerateArray().Select(FromElement).ToArray();
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }

    static JsonNode ToNode(object v)
    {
        if (v is JSON j)
        {
            var o = new JsonObject();
            foreach (var kv in j.fields) o[kv.Key] = ToNode(kv.Value);
            return o;
        }
        if (v is object[] a) return new JsonArray(a.Select(ToNode).ToArray());
        return v == null ? null : JsonValue.Create(v);
    }
}
