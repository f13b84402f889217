// Stand-in for the iTween tweening library (iTween, iTweenEvent, iTweenPath): a small working
// replacement written from the game's callers, holding only what they use. A tween is an iTween
// component on the object; it runs in Update over game time (Time.deltaTime).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutElastic }

    /// <summary>False halts the motion where it is.</summary>
    public bool isRunning = true;

    string kind, oncomplete;
    Vector3[] points;           // move: the way from the start position through every point
    Vector3 from, to;           // scale: start and end; punch: base and amount
    float time, elapsed;
    EaseType ease;
    GameObject target;
    internal bool done;      // finished or stopped: a new tween does not take it over

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    /// <summary>Moves to "position" over "time" seconds, then sends "oncomplete" to "oncompletetarget".</summary>
    public static void MoveTo(GameObject go, Hashtable h) =>
        Launch(go, "move", h, new[] { go.transform.position, h.ContainsKey("position") ? (Vector3)h["position"] : go.transform.position });

    /// <summary>Scales "x" and "y" (those given) over "time" seconds.</summary>
    public static void ScaleTo(GameObject go, Hashtable h)
    {
        Vector3 s = go.transform.localScale;
        var t = Launch(go, "scale", h, null);
        t.from = s; t.to = new Vector3(Num(h, "x", s.x), Num(h, "y", s.y), s.z);
    }

    /// <summary>Swells the scale by "x" and "y" in dying pulses, back to where it was over "time" seconds.</summary>
    public static void PunchScale(GameObject go, Hashtable h)
    {
        var t = Launch(go, "punch", h, null);
        t.to = new Vector3(Num(h, "x", 0), Num(h, "y", 0), 0);
    }

    internal static iTween MovePath(GameObject go, Vector3[] path, float time)
    {
        var pts = new List<Vector3> { go.transform.position };
        if (path != null) pts.AddRange(path);
        return Launch(go, "move", Hash("time", time, "easetype", EaseType.linear), pts.ToArray());
    }

    static float Num(Hashtable h, string key, float def) => h.ContainsKey(key) ? Convert.ToSingle(h[key]) : def;

    // A new tween of a kind already running on the object takes over that tween's component.
    static iTween Launch(GameObject go, string kind, Hashtable h, Vector3[] points)
    {
        iTween t = null;
        foreach (var c in go.GetComponents<iTween>()) if (c && !c.done && c.kind == kind) t = c;
        if (t == null) { t = go.AddComponent<iTween>(); t.kind = kind; t.from = go.transform.localScale; } // a punch keeps its rest size
        t.points = points; t.time = Num(h, "time", 1f); t.elapsed = 0; t.isRunning = true;
        t.ease = h.ContainsKey("easetype") ? (EaseType)h["easetype"] : EaseType.linear;
        t.oncomplete = h["oncomplete"] as string;
        t.target = h["oncompletetarget"] as GameObject;
        return t;
    }

    static float Ease(EaseType e, float p)
    {
        if (e == EaseType.linear || p <= 0 || p >= 1) return p;
        return (float)(Math.Pow(2, -10 * p) * Math.Sin((p * 10 - 0.75) * 2 * Math.PI / 3) + 1);
    }

    void Update()
    {
        if (done || !isRunning) return;
        elapsed += Time.deltaTime;
        float p = time > 0 ? Math.Min(1f, elapsed / time) : 1f, e = Ease(ease, p);
        if (kind == "move") transform.position = Spline.PointAt(points, e);
        else if (kind == "scale") transform.localScale = from + (to - from) * e;
        else transform.localScale = from + to * (float)(Math.Abs(Math.Sin(p * Math.PI * 3)) * (1 - p));
        if (p < 1) return;
        done = true;
        Destroy(this);
        if (oncomplete != null) (target ? target : gameObject).SendMessage(oncomplete);
    }
}

/// <summary>Plays, once, a move along the iTweenPath named pathName over time seconds, as soon as it is
/// enabled with playAutomatically set.</summary>
public class iTweenEvent : MonoBehaviour
{
    public bool playAutomatically;
    public string pathName;
    public float time = 1f;
    bool played;
    iTween tween;

    void Update()
    {
        if (!playAutomatically || played) return;
        played = true;
        tween = iTween.MovePath(gameObject, iTweenPath.GetPath(pathName), time);
    }

    /// <summary>Ends the move that this event started.</summary>
    public void Stop()
    {
        if (tween) { tween.done = true; Destroy(tween); }
        tween = null;
    }
}

/// <summary>A named list of world points; GetPath(name) finds it.</summary>
public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>(StringComparer.OrdinalIgnoreCase);

    void Awake() { if (!string.IsNullOrEmpty(pathName)) paths[pathName] = this; }

    /// <summary>The named path's nodes, or null when there is no such path.</summary>
    public static Vector3[] GetPath(string name)
    {
        if (name == null) return null;
        if (!paths.TryGetValue(name, out var p) || !p || !string.Equals(p.pathName, name, StringComparison.OrdinalIgnoreCase))
        {
            p = null;
            foreach (var q in FindObjectsOfType<iTweenPath>())
                if (string.Equals(q.pathName, name, StringComparison.OrdinalIgnoreCase)) { p = q; break; }
            if (p) paths[name] = p;
        }
        return p ? p.nodes.ToArray() : null;
    }
}
