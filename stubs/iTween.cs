// Stand-in for the iTween tweening script (a third-party Unity script that no package registry serves),
// written from the calls that the game's scripts make; not iTween's source. Each call adds an iTween component
// to the moved object that animates it frame by frame, then sends "oncomplete" to "oncompletetarget".
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInSine, easeOutSine, easeInOutSine, easeOutExpo, linear }
    public enum LoopType { none, loop, pingPong }
    enum Kind { Move, Rotate, Scale, Shake }

    Kind kind;
    Hashtable args;
    float time, delay, elapsed;
    bool begun, done, local, forward = true;
    Vector3 from, to;
    EaseType ease;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);
    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
    public static void MoveFrom(GameObject target, Vector3 position, float time)
    {
        Launch(target, Kind.Move, Hash("position", target.transform.position, "time", time));
        target.transform.position = position;
    }
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, Kind.Rotate, args);
    public static void RotateTo(GameObject target, Vector3 rotation, float time) => RotateTo(target, Hash("rotation", rotation, "time", time));
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);
    public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, Kind.Shake, args);

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.components.OfType<iTween>().ToList())
        {
            tween.done = true;
            Destroy(tween);
        }
    }

    static float Number(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    /// <summary>
    /// Only the keys time, delay, easetype, looptype, islocal, position, x, rotation, scale,
    /// amount, oncomplete, oncompletetarget and oncompleteparams are read. Keys such as speed,
    /// onstart or onupdate, which iTween honours, have no effect here.
    /// </summary>
    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Number(args, "time", 1);
        tween.delay = Number(args, "delay", 0);
        tween.ease = args["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
        tween.loop = args["looptype"] is LoopType l ? l : LoopType.none;
        tween.local = args["islocal"] is bool b && b;
    }

    Vector3 Current
    {
        get
        {
            if (kind == Kind.Rotate) return local ? transform.localEulerAngles : transform.eulerAngles;
            if (kind == Kind.Scale) return transform.localScale;
            return local ? transform.localPosition : transform.position;
        }
        set
        {
            if (kind == Kind.Rotate) { if (local) transform.localEulerAngles = value; else transform.eulerAngles = value; }
            else if (kind == Kind.Scale) transform.localScale = value;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Begin()
    {
        begun = true;
        foreach (iTween other in gameObject.components.OfType<iTween>().Where(t => t != this && t.kind == kind && t.begun && !t.done).ToList())
        {
            other.done = true;
            Destroy(other);
        }
        from = Current;
        to = from;
        if (kind == Kind.Move)
        {
            object p = args["position"];
            if (p is Transform t) to = local ? t.localPosition : t.position;
            else if (p is Vector3 v) to = v;
            // Only "x" overrides one axis of the move target in this stub. iTween also takes "y"
            // and "z"; here they are ignored.
            if (args.ContainsKey("x")) to.x = Number(args, "x", 0);
        }
        else if (kind == Kind.Rotate)
        {
            // The rotation value is cast to Vector3, as is the scale value below, so passing a
            // Transform throws here. iTween accepts a Transform for both.
            Vector3 r = (Vector3)args["rotation"];
            to = new Vector3(from.x + Turn(from.x, r.x), from.y + Turn(from.y, r.y), from.z + Turn(from.z, r.z));
        }
        else if (kind == Kind.Scale) to = (Vector3)args["scale"];
        else to = (Vector3)args["amount"];
    }

    static float Turn(float a, float b) => ((b - a) % 360 + 540) % 360 - 180;

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return 1 - (1 - t) * (1 - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
            case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - 4 * (1 - t) * (1 - t) * (1 - t);
            case EaseType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
            case EaseType.easeInOutSine: return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
            default: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
        }
    }

    void Update()
    {
        if (done) return;
        elapsed += Time.deltaTime;
        if (!begun)
        {
            if (elapsed < delay) return;
            Begin();
        }
        float p = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
        if (kind == Kind.Shake)
            Current = p < 1 ? from + Vector3.Scale(to, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1 - p) : from;
        else
            Current = Vector3.LerpUnclamped(forward ? from : to, forward ? to : from, Ease(ease, p));
        if (p < 1) return;
        GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
        if (args["oncomplete"] is string message) target.SendMessage(message, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        if (loop == LoopType.none)
        {
            done = true;
            Destroy(this);
        }
        else
        {
            elapsed = delay;
            if (loop == LoopType.pingPong) forward = !forward;
        }
    }
}
