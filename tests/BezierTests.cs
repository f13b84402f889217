/*
 * Checks QuadBez and CubicBez against hand-worked points and velocities for one set of control
 * points. It then checks the line segments that their GizmoDraw calls leave in Gizmos.lines: for
 * each curve, the handles, a 20-segment curve and a velocity line.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BezierTests : EngineTest
{
    static Vector3 V(float x, float y) => new Vector3(x, y, 0);

    /// <summary>
    /// Uses Vector3 ==, so points within 1e-5 of each other count as equal and float rounding in
    /// the curve sums passes.
    /// </summary>
    static void Same(Vector3 want, Vector3 got) => Assert.True(want == got, $"{want} != {got}");

    [Fact]
    public void J5_QuadAndCubic()
    {
        Vector3 s = V(0, 0), e = V(3, 0), c = V(1, 2), c1 = V(1, 3), c2 = V(2, 3);
        Same(s, QuadBez.Interp(s, e, c, 0));
        // The quadratic at t = 0.5 weights s, c and e by 0.25, 0.5 and 0.25, giving 0.5·(1,2) +
        // 0.25·(3,0) = (1.25, 1). Its velocity is 2(c−s) = (2,4) at t = 0 and 2(e−c) = (4,−4) at t
        // = 1.
        Same(V(1.25f, 1), QuadBez.Interp(s, e, c, 0.5f));
        Same(e, QuadBez.Interp(s, e, c, 1));
        Same(V(2, 4), QuadBez.Velocity(s, e, c, 0));
        Same(V(3, 0), QuadBez.Velocity(s, e, c, 0.5f));
        Same(V(4, -4), QuadBez.Velocity(s, e, c, 1));

        Same(s, CubicBez.Interp(s, e, c1, c2, 0));
        // The cubic at t = 0.5 weights s, c1, c2 and e by 1/8, 3/8, 3/8 and 1/8, giving (1.5,
        // 2.25). Its end velocities are 3(c1−s) = (3,9) and 3(e−c2) = (3,−9).
        Same(V(1.5f, 2.25f), CubicBez.Interp(s, e, c1, c2, 0.5f));
        Same(e, CubicBez.Interp(s, e, c1, c2, 1));
        Same(V(3, 9), CubicBez.Velocity(s, e, c1, c2, 0));
        Same(V(3, 0), CubicBez.Velocity(s, e, c1, c2, 0.5f));
        Same(V(3, -9), CubicBez.Velocity(s, e, c1, c2, 1));
    }

    [Fact]
    public void J5_GizmoDraw()
    {
        Vector3 s = V(0, 0), e = V(3, 0), c1 = V(1, 3), c2 = V(2, 3);
        QuadBez.GizmoDraw(s, e, c1, 0.5f);
        CubicBez.GizmoDraw(s, e, c1, c2, 0.5f);
        var l = Gizmos.lines;
        // Each draw adds 23 lines: two red handle lines, 20 white segments from s to e that each
        // end at the previous one's start, and one blue line from the t = 0.5 point along the
        // velocity (3,0), which both curves share here.
        Assert.Equal(46, l.Count);
        foreach (int o in new[] { 0, 23 })
        {
            Assert.Equal(new[] { Color.red, Color.red }, l.Skip(o).Take(2).Select(x => x.color));
            Assert.All(l.Skip(o + 2).Take(20), x => Assert.Equal(Color.white, x.color));
            Same(s, l[o + 2].end);
            Same(e, l[o + 21].start);
            for (int i = o + 3; i < o + 22; i++) Same(l[i - 1].start, l[i].end);
            Assert.Equal(Color.blue, l[o + 22].color);
            Same(l[o + 22].start + V(3, 0), l[o + 22].end);
        }
        Same(c1, l[0].end); Same(c1, l[1].start);
        Same(c1, l[23].end); Same(c2, l[24].start);
        Same(V(1.5f, 2.25f), l[45].start);
    }
}
