using UnityEngine;

// The "QuadBez" class contains static methods for calculating points on a quadratic Bezier curve, 
// and points on its tangent.

// For a cubic Bezier curve, instead use the "CubicBez" class.
public static class QuadBez
{
    // For some parameter t (between 0 and 1), return a point on the curve.
    public static Vector3 Interp(Vector3 st, Vector3 en, Vector3 ctrl, float t)
    {
        // Taken from: http://en.wikipedia.org/wiki/B%C3%A9zier_curve#Quadratic_curves
        float oneMinusT = 1f - t;
        return
            // point = ((1-t)^2 * startpoint) +
            (oneMinusT * oneMinusT * st) +

            // (2 * (1-t) * t * controlPoint) +
            (2f * oneMinusT * t * ctrl) +

            // (t^2 * endPoint). 
            // (t should be clamped to [0, 1], and the resulting curve will also obey this rule).
            (t * t * en);
    }

    
    // Calculate the velocity of the curve (the slope of the tangent to the curve) at parameter t.
    public static Vector3 Velocity(Vector3 st, Vector3 en, Vector3 ctrl, float t)
    {
        // The derivative is a straight line between the tangents at the start and at the end.
        Vector3 tangentStart = 2f * ctrl - 2f * st;
        Vector3 tangentEnd = 2f * en - 2f * ctrl;
        return (tangentEnd - tangentStart) * t + tangentStart;
    }


    // Draw gizmos (debug helpers available in the editor that are only drawn in the scene view)
    // to visualise the Bezier curve, control points and tangent.
    public static void GizmoDraw(Vector3 st, Vector3 en, Vector3 ctrl, float t)
    {
        // Draw control lines
        Gizmos.color = Color.red;
        Gizmos.DrawLine(st, ctrl);
        Gizmos.DrawLine(ctrl, en);

        // Draw a curve of 20 segments using the "Interp" function above.
        Gizmos.color = Color.white;
        Vector3 oldPoint = st;
        for (int i = 1; i <= 20; ++i)
        {
            float l = i/20f;
            Vector3 thisPoint = Interp(st, en, ctrl, l);
            Gizmos.DrawLine(thisPoint, oldPoint);
            oldPoint = thisPoint;
        }

        // Plot velocity at t
        Gizmos.color = Color.blue;
        Vector3 pos = Interp(st, en, ctrl, t);
        Gizmos.DrawLine(pos, pos + Velocity(st, en, ctrl, t));
    }
}


// The "CubicBez" class contains static methods for calculating points on a cubic Bezier curve, 
// and points on its tangent.

// For a quadratic Bezier curve, instead use the "QuadBez" class.
public static class CubicBez
{
    // For some parameter t (between 0 and 1), return a point on the curve.
    public static Vector3 Interp(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t)
    {
        // Taken from: http://en.wikipedia.org/wiki/B%C3%A9zier_curve#Cubic_curves
        float oneMinusT = 1f - t;
        return
            // point = ((1-t)^3 * startpoint) +
            (oneMinusT * oneMinusT * oneMinusT * st) +

            // (3 * (1-t)^2 * t * controlPoint) +
            (3f * oneMinusT * oneMinusT * t * ctrl1) +

            // (3 * (1-t) * t^2 * controlPoint) +
            (3f * oneMinusT * t * t * ctrl2) +

            // (t^3 * endPoint). 
            // (t should be clamped to [0, 1], and the resulting curve will also obey this rule).
            (t * t * t * en);
    }


    // Calculate the velocity of the curve (the slope of the tangent to the curve) at parameter t.
    public static Vector3 Velocity(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t)
    {
        // The derivative is a quadratic Bezier curve built from the scaled differences of the control points.
        Vector3 tangentStart = 3f * ctrl1 - 3f * st;
        Vector3 tangentMid = 3f * ctrl2 - 3f * ctrl1;
        Vector3 tangentEnd = 3f * en - 3f * ctrl2;

        return QuadBez.Interp(tangentStart, tangentEnd, tangentMid, t);
    }


    // Draw gizmos (debug helpers available in the editor that are only drawn in the scene view)
    // to visualise the Bezier curve, control points and tangent.
    public static void GizmoDraw(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t)
    {
        // Draw control lines
        Gizmos.color = Color.red;
        Gizmos.DrawLine(st, ctrl1);
        Gizmos.DrawLine(ctrl2, en);

        // Draw a curve of 20 segments using the "Interp" function above.
        Gizmos.color = Color.white;
        Vector3 oldPoint = st;
        for (int i = 1; i <= 20; ++i)
        {
            float l = i / 20f;
            Vector3 thisPoint = Interp(st, en, ctrl1, ctrl2, l);
            Gizmos.DrawLine(thisPoint, oldPoint);
            oldPoint = thisPoint;
        }
        
        // Plot velocity at t
        Gizmos.color = Color.blue;
        Vector3 pos = Interp(st, en, ctrl1, ctrl2, t);
        Gizmos.DrawLine(pos, pos + Velocity(st, en, ctrl1, ctrl2, t));
    }
}
