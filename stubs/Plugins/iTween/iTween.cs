// A small working replacement for the iTween tweening library, not the real thing: written here
// from the game's calls, it does the work itself. A tween is a component on the moved object that
// moves its transform in Update by Time.deltaTime and removes itself when done (unless it loops).
// Its public fields show what it was asked, so a run can show the tweens in flight.
// Keys (case ignored): MoveTo: "path" (Vector3[]) or "position" (Vector3 or Transform),
// "orienttopath", "lookahead", "looktime", "axis", "movetopath"; MoveBy: "amount" or "x"/"y"/"z",
// "space"; both: "time", "delay", "easetype", "looptype", "oncomplete", "oncompletetarget",
// "oncompleteparams".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>How progress maps to distance. With none given a tween eases out (fast, then slow).</summary>
    public enum EaseType { linear, easeOutExpo }
    public enum LoopType { none, loop, pingPong }

    public string kind;
    public float time = 1f, delay;
    public EaseType easeType = EaseType.easeOutExpo;
    public LoopType loopType = LoopType.none;
    public Vector3[] path;
    public Vector3 position, amount;
    public Space space = Space.Self;
    public bool orientToPath, moveToPath = true;
    public float lookAhead = 0.05f, lookTime;
    public string axis;
    public string onComplete;
    public GameObject onCompleteTarget;
    public object onCompleteParams;
    public float elapsed;

    bool configured, began, forward = true;
    Vector3 from;
    float applied;
    readonly List<Vector3> points = new List<Vector3>();
    readonly List<float> lengths = new List<float>();

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: keys and values must come in pairs");
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        if (args.ContainsKey("path") && !(args["path"] is Vector3[] && ((Vector3[])args["path"]).Length > 0))
        {
            Debug.LogError("iTween.MoveTo: the path is missing or empty");
            return;
        }
        if (!args.ContainsKey("path") && !args.ContainsKey("position"))
        {
            Debug.LogError("iTween.MoveTo: needs a path or a position");
            return;
        }
        Launch(target, "moveto", args);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, "moveby", new Hashtable(args, StringComparer.OrdinalIgnoreCase));
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        if (target == null) { Debug.LogError("iTween." + kind + ": no target"); return; }
        target.AddComponent<iTween>().Configure(kind, args);
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) && args[key] != null ? Convert.ToSingle(args[key], System.Globalization.CultureInfo.InvariantCulture) : fallback;
    }

    static T Choice<T>(Hashtable args, string key, T fallback) where T : struct
    {
        object v = args[key];
        if (v is T) return (T)v;
        T parsed;
        if (v != null && Enum.TryParse(v.ToString(), true, out parsed)) return parsed;
        if (v != null) Debug.LogWarning("iTween: unknown " + key + " '" + v + "'");
        return fallback;
    }

    /// <summary>
    /// Only the keys read below have any effect. Other iTween keys, such as speed or islocal, are
    /// ignored here, so the duration always comes from time and MoveTo always works in world space.
    /// </summary>
    void Configure(string kind, Hashtable args)
    {
        this.kind = kind;
        time = Number(args, "time", 1f);
        delay = Number(args, "delay", 0f);
        // Only linear and easeOutExpo exist here. iTween's other ease names, such as
        // easeInOutQuad, spring or bounce, fail to parse, so they fall back to easeOutExpo with a
        // warning.
        easeType = Choice(args, "easetype", EaseType.easeOutExpo);
        loopType = Choice(args, "looptype", LoopType.none);
        onComplete = args["oncomplete"] as string;
        onCompleteTarget = args["oncompletetarget"] as GameObject;
        onCompleteParams = args["oncompleteparams"];
        if (kind == "moveto")
        {
            path = args["path"] as Vector3[];
            object p = args["position"];
            if (p is Vector3) position = (Vector3)p;
            else if (p is Transform) position = ((Transform)p).position;
            orientToPath = args["orienttopath"] is bool && (bool)args["orienttopath"];
            moveToPath = !(args["movetopath"] is bool) || (bool)args["movetopath"];
            lookAhead = Number(args, "lookahead", 0.05f);
            lookTime = Number(args, "looktime", 0f);
            axis = args["axis"] as string;
        }
        else
        {
            if (args["amount"] is Vector3) amount = (Vector3)args["amount"];
            amount = new Vector3(Number(args, "x", amount.x), Number(args, "y", amount.y), Number(args, "z", amount.z));
            space = Choice(args, "space", Space.Self);
        }
        configured = true;
    }

    void Begin()
    {
        began = true;
        from = transform.position;
        if (path == null) return;
        var nodes = new List<Vector3>(path);
        if (moveToPath && (nodes[0] - from).sqrMagnitude > 1e-8f) nodes.Insert(0, from);
        BuildCurve(nodes);
    }

    /// <summary>A smooth curve through the nodes (Catmull-Rom), kept as a fine polyline measured by length.</summary>
    void BuildCurve(List<Vector3> nodes)
    {
        points.Clear(); lengths.Clear();
        points.Add(nodes[0]); lengths.Add(0f);
        const int steps = 16;
        for (int i = 0; i + 1 < nodes.Count; i++)
        {
            Vector3 p1 = nodes[i], p2 = nodes[i + 1];
            Vector3 p0 = i > 0 ? nodes[i - 1] : p1 + (p1 - p2);
            Vector3 p3 = i + 2 < nodes.Count ? nodes[i + 2] : p2 + (p2 - p1);
            for (int s = 1; s <= steps; s++)
            {
                float t = s / (float)steps, t2 = t * t, t3 = t2 * t;
                Vector3 q = 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
                lengths.Add(lengths[lengths.Count - 1] + Vector3.Distance(points[points.Count - 1], q));
                points.Add(q);
            }
        }
    }

    /// <summary>The point at fraction f (0..1) of the curve's length.</summary>
    Vector3 PathPoint(float f)
    {
        float total = lengths[lengths.Count - 1];
        if (points.Count == 1 || total <= 0) return points[0];
        float d = Mathf.Clamp01(f) * total;
        int i = 1;
        while (i < lengths.Count - 1 && lengths[i] < d) i++;
        float span = lengths[i] - lengths[i - 1];
        return Vector3.Lerp(points[i - 1], points[i], span <= 0 ? 0 : (d - lengths[i - 1]) / span);
    }

    float Ease(float t)
    {
        if (easeType == EaseType.easeOutExpo) return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
        return t;
    }

    void Apply(float t)
    {
        float e = Ease(forward ? t : 1f - t);
        if (kind == "moveby")
        {
            transform.Translate(amount * (e - applied), space);
            applied = e;
        }
        else if (path != null)
        {
            transform.position = PathPoint(e);
            if (orientToPath) Orient(PathPoint(forward ? e + lookAhead : e - lookAhead) - transform.position);
        }
        else transform.position = from + (position - from) * e;
    }

    void Orient(Vector3 direction)
    {
        // Only an axis of "y" is honoured here. iTween also accepts "x" and "z", which here leave
        // the rotation unrestricted.
        if (axis == "y") direction.y = 0;
        if (direction.sqrMagnitude < 1e-10f) return;
        Quaternion look = Quaternion.LookRotation(direction);
        if (axis == "y")
        {
            Vector3 now = transform.eulerAngles;
            look = Quaternion.Euler(now.x, look.eulerAngles.y, now.z);
        }
        transform.rotation = lookTime > 0 ? Quaternion.Slerp(transform.rotation, look, Time.deltaTime / lookTime) : look;
    }

    void Update()
    {
        if (!configured) return;
        if (delay > 0) { delay -= Time.deltaTime; if (delay > 0) return; }
        if (!began) Begin();
        elapsed += Time.deltaTime;
        Apply(time <= 0 ? 1f : Mathf.Clamp01(elapsed / time));
        if (elapsed < time) return;
        switch (loopType)
        {
            case LoopType.loop:
                elapsed = 0;
                if (kind == "moveby") { transform.Translate(-amount * applied, space); applied = 0; }
                break;
            case LoopType.pingPong:
                elapsed = 0;
                forward = !forward;
                break;
            default:
                configured = false;
                if (!string.IsNullOrEmpty(onComplete))
                {
                    GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
                    receiver.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
                }
                Destroy(this);
                break;
        }
    }
}
