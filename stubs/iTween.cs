// Stand-in for the iTween plug-in, written from the game's calls: Hash, MoveTo, MoveFrom, RotateTo,
// ScaleTo, ScaleFrom and Stop. Each tween is a component on the tweened object, so it runs on the
// engine's frames and scaled time: a paused game freezes it and a destroyed object ends it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack }

    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Rotate, Scale }

    Kind kind;
    bool isLocal, begun;
    float time = 1f, delay, elapsed;
    /// <summary>
    /// Real iTween eases with easeOutExpo when no easetype is given; this stub defaults to linear.
    /// </summary>
    EaseType easeType = EaseType.linear;
    LoopType loopType = LoopType.none;
    float?[] axes = new float?[3];
    Vector3 start, end;
    string onComplete;
    GameObject onCompleteTarget;
    object onCompleteParams;

    /// <summary>Pairs of key and value; keys are read in any letter case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // Real iTween logs an error and returns null for an odd number of arguments; here a
        // trailing key with no value is dropped.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }

    /// <summary>Ends every tween on the object.</summary>
    public static void Stop(GameObject target)
    {
        iTween tween;
        while (tween = target.GetComponent<iTween>()) Destroy(tween);
    }

    static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        if (args["scale"] is Vector3 scale) tween.axes = new float?[] { scale.x, scale.y, scale.z };
        string[] names = { "x", "y", "z" };
        for (int i = 0; i < 3; i++)
        {
            if (args.ContainsKey(names[i])) tween.axes[i] = Convert.ToSingle(args[names[i]]);
        }
        if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
        if (args["easetype"] is EaseType ease) tween.easeType = ease;
        if (args["looptype"] is LoopType loop) tween.loopType = loop;
        if (args["islocal"] is bool local) tween.isLocal = local;
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject;
        tween.onCompleteParams = args["oncompleteparams"];
        if (from)
        {
            // From-tweens jump to the given values at once and tween back to where the object was.
            tween.end = tween.Read();
            tween.start = tween.Given(tween.end);
            tween.Write(tween.start);
            tween.begun = true;
        }
    }

    Vector3 Given(Vector3 current)
    {
        return new Vector3(axes[0] ?? current.x, axes[1] ?? current.y, axes[2] ?? current.z);
    }

    Vector3 Read()
    {
        switch (kind)
        {
            case Kind.Move: return isLocal ? transform.localPosition : transform.position;
            // Rotations blend the two Euler values straight, while iTween's RotateTo turns the
            // shorter way round.
            case Kind.Rotate: return isLocal ? transform.localEulerAngles : transform.eulerAngles;
            default: return transform.localScale;
        }
    }

    void Write(Vector3 value)
    {
        if (kind == Kind.Move && isLocal) transform.localPosition = value;
        else if (kind == Kind.Move) transform.position = value;
        else if (kind == Kind.Rotate && isLocal) transform.localEulerAngles = value;
        else if (kind == Kind.Rotate) transform.eulerAngles = value;
        else transform.localScale = value;
    }

    void Update()
    {
        float step = Time.deltaTime;
        if (delay > 0)
        {
            delay -= step;
            if (delay > 0) return;
            step = -delay;
        }
        if (!begun)
        {
            start = Read();
            end = Given(start);
            begun = true;
        }
        elapsed += step;
        float t = time <= 0 ? 1 : elapsed / time;
        if (loopType == LoopType.loop) t %= 1;
        else if (loopType == LoopType.pingPong) t = 1 - Math.Abs(t % 2 - 1);
        else t = Math.Min(t, 1);
        float e = Ease(t);
        Write(new Vector3(start.x + (end.x - start.x) * e, start.y + (end.y - start.y) * e, start.z + (end.z - start.z) * e));
        if (loopType == LoopType.none && t >= 1)
        {
            Destroy(this);
            if (onComplete != null) (onCompleteTarget ?? gameObject).SendMessage(onComplete, onCompleteParams);
        }
    }

    float Ease(float t)
    {
        if (easeType == EaseType.linear) return t;
        float s = 1.70158f, u = t - 1;
        return u * u * ((s + 1) * u + s) + 1;
    }
}
