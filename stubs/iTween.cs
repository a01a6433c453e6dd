// Stand-in for the iTween tweening library: a small working replacement written from the game's calls.
// A tween is a component on its target that moves, turns or scales it each Update from its start
// value to its end value over its time. Without an "easetype" a tween is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only four of iTween's ease types exist here, and iTween's own default is easeOutExpo rather
    /// than linear.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeInOutQuad,
        easeInOutCubic,
        easeOutElastic
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    // "move", "rotate" or "scale"; a new tween of a kind replaces the older one on the same object.
    public string kind;
    public bool worldSpace;
    public Vector3 from;
    public Vector3 to;
    public float time = 1f;
    public float elapsed;
    public EaseType easeType = EaseType.linear;
    public LoopType loopType = LoopType.none;
    public string onComplete;
    public GameObject onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd last argument is silently dropped here, whereas iTween's Hash logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.localPosition;
        Vector3 end = start + new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
        Launch(target, "move", false, start, end, args);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.position;
        // Only a Vector3 is accepted here, whereas iTween also accepts a Transform as the
        // position.
        Vector3 end = args.ContainsKey("position") ? (Vector3)args["position"] : start;
        Launch(target, "move", true, start, end, args);
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.eulerAngles;
        Vector3 turns = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
        Launch(target, "rotate", false, start, start + turns * 360f, args);
    }

    public static void RotateAdd(GameObject target, Vector3 amount, float time)
    {
        Vector3 start = target.transform.eulerAngles;
        Launch(target, "rotate", false, start, start + amount, Hash("time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.localScale;
        Vector3 end = new Vector3(Number(args, "x", start.x), Number(args, "y", start.y), Number(args, "z", start.z));
        Launch(target, "scale", false, start, end, args);
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    static void Launch(GameObject target, string kind, bool worldSpace, Vector3 from, Vector3 to, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.kind == kind)
            {
                // Disabled at once so it cannot step again before the end-of-frame destroy.
                old.enabled = false;
                Destroy(old);
            }
        }

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.worldSpace = worldSpace;
        tween.from = from;
        tween.to = to;
        tween.time = Number(args, "time", 1f);
        if (args.ContainsKey("easetype"))
        {
            // Only an EaseType value is accepted here, whereas iTween also takes the ease name as
            // a string, which would fail this cast.
            tween.easeType = (EaseType)args["easetype"];
        }
        if (args.ContainsKey("looptype"))
        {
            tween.loopType = (LoopType)args["looptype"];
        }
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float cycles = time > 0f ? elapsed / time : float.PositiveInfinity;

        if (loopType == LoopType.none && cycles >= 1f)
        {
            Apply(to);
            enabled = false;
            Destroy(this);
            if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
            {
                onCompleteTarget.SendMessage(onComplete);
            }
            return;
        }

        float p;
        if (loopType == LoopType.none || float.IsInfinity(cycles))
        {
            p = Math.Min(cycles, 1f);
        }
        else
        {
            float whole = MathF.Floor(cycles);
            p = cycles - whole;
            // pingPong runs odd legs backwards, from the end value to the start value.
            if (loopType == LoopType.pingPong && ((long)whole) % 2 == 1)
            {
                p = 1f - p;
            }
        }

        Apply(from + (to - from) * Ease(easeType, p));
    }

    void Apply(Vector3 value)
    {
        if (kind == "move")
        {
            if (worldSpace)
            {
                transform.position = value;
            }
            else
            {
                transform.localPosition = value;
            }
        }
        else if (kind == "rotate")
        {
            transform.eulerAngles = value;
        }
        else
        {
            transform.localScale = value;
        }
    }

    public static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
            case EaseType.easeOutElastic:
                // A decaying wave around 1 that overshoots to 1.25 at t = 0.2 and is exactly 1 at the end.
                return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t) * MathF.Cos(5f * MathF.PI * t);
            default:
                return t;
        }
    }
}
