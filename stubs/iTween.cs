// A working replacement of the iTween tween library, written from its callers in src/: each tween
// is an iTween component on its target, advanced by its own Update, removed when it ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInSine, easeOutBack, easeInOutSine }

    string kind;
    Hashtable args;
    bool local;
    float time, delay, elapsed;
    EaseType ease;
    bool begun, done;
    Vector3 from, to;

    /// <summary>Pairs of key and value.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "position", false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "position", true); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotation", false); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", true); }

    /// <summary>Sends onupdate to the target with the value going from "from" to "to".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = Launch(target, args, "value", false);
        tween.from = new Vector3(Number(args, "from", 0), 0, 0);
        tween.to = new Vector3(Number(args, "to", 0), 0, 0);
        tween.begun = true;
    }

    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (var tween in target.GetComponents<iTween>()) tween.Finish();
    }

    /// <summary>A new tween replaces a running one of the same kind; a From tween puts the object on its value at once.</summary>
    static iTween Launch(GameObject target, Hashtable args, string kind, bool fromValue)
    {
        foreach (var old in target.GetComponents<iTween>()) if (old.kind == kind) old.Finish();
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.local = args["islocal"] is bool b && b;
        tween.time = Number(args, "time", 1);
        tween.delay = Number(args, "delay", 0);
        tween.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
        if (fromValue)
        {
            tween.to = tween.Read();
            tween.from = tween.Given();
            tween.Write(tween.from);
            tween.begun = true;
        }
        return tween;
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    /// <summary>The value the arguments name: the whole vector, or the current one with y replaced.</summary>
    Vector3 Given()
    {
        if (args[kind] is Vector3 v) return v;
        var current = Read();
        if (args.ContainsKey("y")) current.y = Number(args, "y", 0);
        return current;
    }

    Vector3 Read()
    {
        switch (kind)
        {
            case "position": return local ? transform.localPosition : transform.position;
            case "rotation": return local ? transform.localEulerAngles : transform.eulerAngles;
            case "scale": return transform.localScale;
            default: return from;
        }
    }

    void Write(Vector3 v)
    {
        switch (kind)
        {
            case "position": if (local) transform.localPosition = v; else transform.position = v; break;
            case "rotation": if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
            case "scale": transform.localScale = v; break;
            default: gameObject.SendMessage((string)args["onupdate"], v.x); break;
        }
    }

    void Finish()
    {
        done = true;
        Destroy(this);
    }

    void Update()
    {
        if (done) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            from = Read();
            to = Given();
            // Rotations turn the shorter way round on each axis.
            if (kind == "rotation")
                to = from + new Vector3(Shortest(from.x, to.x), Shortest(from.y, to.y), Shortest(from.z, to.z));
        }
        float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
        Write(t >= 1 ? to : from + (to - from) * Ease(t));
        if (t >= 1) Finish();
    }

    static float Shortest(float from, float to) { return Mathf.Repeat(to - from + 180, 360) - 180; }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
            case EaseType.easeInOutSine: return (1 - (float)Math.Cos(t * Math.PI)) / 2;
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                t -= 1;
                return t * t * ((s + 1) * t + s) + 1;
            default: return t;
        }
    }
}
