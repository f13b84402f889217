// Stand-in for the Spline path helper (Spline.MoveOnPath, EasingType): a small working replacement
// written from the game's caller (CustomPath), holding only what it uses.
using System;
using UnityEngine;

public enum EasingType { Linear }

public static class Spline
{
    /// <summary>
    /// Next position of an object following the path through its points. t is the progress along the
    /// path, 0 at the first point and 1 at the last; the caller keeps it between frames and it grows by
    /// speed units of path length a second of game time. The object closes on the point at t by
    /// smooth times its distance a second (at most all of it in a frame). loop starts over at the end;
    /// reverse walks the path from its last point. An empty path leaves the position as it is.
    /// </summary>
    public static Vector3 MoveOnPath(Vector3[] path, Vector3 position, ref float t, float speed, float smooth,
        EasingType easing, bool loop, bool reverse)
    {
        if (path == null || path.Length == 0) return position;
        float length = 0;
        for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
        t = length > 0 ? t + speed * Time.deltaTime / length : 1f;
        t = loop ? t - (float)Math.Floor(t) : Math.Min(1f, Math.Max(0f, t));
        float p = reverse ? 1 - t : t; // EasingType.Linear: progress as it is
        Vector3 target = PointAt(path, p);
        return position + (target - position) * Math.Min(1f, smooth * Time.deltaTime);
    }

    /// <summary>The point a fraction p (0 to 1) of the way along the lines through the points.</summary>
    internal static Vector3 PointAt(Vector3[] pts, float p)
    {
        float length = 0;
        for (int i = 1; i < pts.Length; i++) length += Vector3.Distance(pts[i - 1], pts[i]);
        float d = p * length;
        for (int i = 1; i < pts.Length; i++)
        {
            float seg = Vector3.Distance(pts[i - 1], pts[i]);
            if (seg > 0 && d <= seg) return pts[i - 1] + (pts[i] - pts[i - 1]) * (d / seg);
            d -= seg;
        }
        return pts[pts.Length - 1];
    }
}
