// Stands in for iTween, the tweening library. A small working replacement written from the game's
// calls: MoveTo and ScaleTo add one iTween component to the object, which moves or scales it over
// the following frames with the named ease type and, when done, sends "oncomplete" and removes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInCubic, easeOutSine, easeInBack, easeOutBack, easeInOutBack }

    // Every tween made so far that is not yet destroyed: Count reads it (Unity's GetComponents).
    static readonly List<iTween> live = new List<iTween>();

    bool isScale;
    bool isLocal = true;
    bool ignoreTimeScale;
    float duration = 1f;
    float delay;
    EaseType ease = EaseType.linear;
    Vector3 from, to;
    float elapsed;
    bool begun, finished;
    string onComplete;
    GameObject onCompleteTarget;
    object onCompleteParams;

    iTween() { live.Add(this); }

    /// <summary>Pairs of key and value into a Hashtable (keys in lower case).</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: odd number of arguments, the last one is ignored.");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            object key = args[i] is string s ? s.ToLowerInvariant() : args[i];
            table[key] = args[i + 1];
        }
        return table;
    }

    /// <summary>Nothing to prepare here: the component type is always ready.</summary>
    public static void Init(GameObject target) { }

    /// <summary>The tweens on the object that have not ended yet (waiting out their delay included).</summary>
    public static int Count(GameObject target)
    {
        live.RemoveAll(t => t == null);
        int n = 0;
        foreach (iTween t in live)
            if (!t.finished && t.gameObject == target) n++;
        return n;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        if (target == null) { Debug.LogError("iTween: no object to tween."); return; }
        // A newer tween of the same kind on the object takes over from the running one.
        live.RemoveAll(t => t == null);
        foreach (iTween old in live.ToArray())
            if (!old.finished && old.isScale == scale && old.gameObject == target) { old.finished = true; Destroy(old); }

        iTween tween = target.AddComponent<iTween>();
        tween.isScale = scale;
        string key = scale ? "scale" : "position";
        if (args.ContainsKey(key)) tween.to = (Vector3)args[key];
        else tween.to = scale ? target.transform.localScale : target.transform.localPosition;
        if (args.ContainsKey("islocal")) tween.isLocal = (bool)args["islocal"];
        if (args.ContainsKey("time")) tween.duration = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("easetype")) tween.ease = (EaseType)args["easetype"];
        if (args.ContainsKey("ignoretimescale")) tween.ignoreTimeScale = (bool)args["ignoretimescale"];
        if (args.ContainsKey("oncomplete")) tween.onComplete = (string)args["oncomplete"];
        if (args.ContainsKey("oncompletetarget")) tween.onCompleteTarget = (GameObject)args["oncompletetarget"];
        if (args.ContainsKey("oncompleteparams")) tween.onCompleteParams = args["oncompleteparams"];
    }

    void Update()
    {
        if (finished) return;
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            // The start value is taken when the tween begins, after its delay.
            begun = true;
            from = Current();
        }
        float t = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
        Apply(t >= 1f ? to : from + (to - from) * Ease(ease, t));
        if (t < 1f) return;

        // Gone before oncomplete is sent, so the receiver sees no running tween on the object.
        finished = true;
        GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
        DestroyImmediate(this);
        if (!string.IsNullOrEmpty(onComplete)) receiver.SendMessage(onComplete, onCompleteParams);
    }

    Vector3 Current()
    {
        if (isScale) return transform.localScale;
        return isLocal ? transform.localPosition : transform.position;
    }

    void Apply(Vector3 value)
    {
        if (isScale) transform.localScale = value;
        else if (isLocal) transform.localPosition = value;
        else transform.position = value;
    }

    static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeOutSine:
                return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInBack:
                return t * t * ((s + 1) * t - s);
            case EaseType.easeOutBack:
                t -= 1;
                return t * t * ((s + 1) * t + s) + 1;
            case EaseType.easeInOutBack:
                const float s2 = s * 1.525f;
                t *= 2;
                if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
                t -= 2;
                return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
            default:
                return t;
        }
    }
}
