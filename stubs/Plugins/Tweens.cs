// Replacement of the third-party Unity tween plugins (iTween, TweenPosition/UITweener): each tween
// sets its end value at once and calls its oncomplete.
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { target.transform.position = position; }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 to = args["position"] is Vector3 p ? p : args["position"] is Vector2 p2 ? p2 : (Local(args) ? target.transform.localPosition : target.transform.position);
        if (args["x"] != null) to.x = Number(args["x"]);
        if (args["y"] != null) to.y = Number(args["y"]);
        if (args["z"] != null) to.z = Number(args["z"]);
        Send(args, "onstart");
        if (Local(args)) target.transform.localPosition = to; else target.transform.position = to;
        Send(args, "oncomplete");
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) { target.transform.localScale = scale; }

    public static void RotateTo(GameObject target, Vector3 rotation, float time) { target.transform.localEulerAngles = rotation; }

    /// <summary>
    /// Reads only x, y and z, ignoring "rotation" and "islocal", and always sets local angles;
    /// iTween rotates in world space unless islocal is true.
    /// </summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Vector3 to = target.transform.localEulerAngles;
        if (args["x"] != null) to.x = Number(args["x"]);
        if (args["y"] != null) to.y = Number(args["y"]);
        if (args["z"] != null) to.z = Number(args["z"]);
        Send(args, "onstart");
        target.transform.localEulerAngles = to;
        Send(args, "oncomplete");
    }

    static bool Local(Hashtable args) { return args["islocal"] is bool b && b; }
    static float Number(object o) { return System.Convert.ToSingle(o); }

    /// <summary>
    /// Needs an explicit target GameObject; iTween instead defaults the callback target to the
    /// tweened object.
    /// </summary>
    static void Send(Hashtable args, string key)
    {
        if (args[key] is string method && args[key + "target"] is GameObject target) Engine.Send(target, method);
    }
}

public class UITweener : MonoBehaviour { }

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public void PlayForward() { transform.localPosition = to; }
    public void PlayReverse() { transform.localPosition = from; }
}

public static class UM_ShareUtility
{
    public static void SendMail(string subject, string body, string recipients)
    {
        Debug.Log("SendMail to " + recipients + ": " + subject);
    }
}
