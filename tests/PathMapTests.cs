/*
 * Tests the path graph and its editor. PositionNode links are two-way: AddNode and RemoveNode
 * update both ends and return false when the link already exists or is already gone. PathMap keeps
 * nodes in insertion order, finds them by position, saves to name plus ".txt", and loads from that
 * file or from text, appending after any nodes it already holds. Sig turns positions and sorted
 * neighbour indices into a string so graphs can be compared. The editor tests switch modes with
 * number keys and click through an orthographic camera.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DradeTra;
using UnityEngine;
using Xunit;

public class PathMapTests : EngineTest
{
    static PositionNode N(float x, float y) => new PositionNode(x, y);

    // Positions and sorted neighbour indices of the first n nodes.
    static string Sig(PositionNode[] m, int n) => string.Join(";", m.Take(n).Select(p =>
        p.position + ":" + string.Join(",", Enumerable.Range(0, p.count).Select(j => Array.IndexOf(m, p.GetNode(j))).Order())));

    /// <summary>
    /// Each call gets a fresh temp directory, which the test deletes afterwards.
    /// </summary>
    static string TempName() => Path.Combine(Directory.CreateTempSubdirectory().FullName, "map");

    [Fact]
    public void J1_ArrayKeepsOrderAcrossGrowth()
    {
        var a = new ZalsaVio.Array<string>();
        for (int i = 0; i < 8; i++) a.Add("s" + i);
        Assert.Equal(8, a.count);
        Assert.Equal("s0 s1 s2 s3 s4 s5 s6 s7", string.Join(" ", Enumerable.Range(0, 8).Select(a.Get)));
        // Reading past count returns null rather than throwing.
        Assert.Null(a.Get(8));
    }

    [Fact]
    public void J2_Graph()
    {
        PositionNode a = N(0, 0), b = N(1, 0), c = N(5, 0), d = N(0, 3);
        Assert.True(a.AddNode(b));
        Assert.False(b.AddNode(a));
        a.AddNode(c); a.AddNode(d);
        Assert.Equal(3, a.count);
        Assert.Same(a, b.GetNode(0));
        Assert.Same(d, a.GetNode(2));
        var map = new PathMap();
        foreach (var n in new[] { a, b, c, d }) map.AddNode(n);
        // Returns the map node nearest to (4,1): c at distance √2, against b at √10.
        Assert.Same(c, map.FindMyNodeInAllNodes(4, 1));
        // Searches only the given node's neighbours. (0,2.5) picks d from among a's neighbours.
        // b's only neighbour, a, is picked for any point. With no neighbours the result is null.
        Assert.Same(d, map.FindClosestNode(0, 2.5f, a));
        Assert.Same(a, map.FindClosestNode(9, 9, b));

        Assert.True(b.RemoveNode(a));
        Assert.False(a.RemoveNode(b));
        Assert.Equal(0, b.count);
        Assert.Null(map.FindClosestNode(1, 1, b));
        // With b unlinked, a keeps c and d at map indices 2 and 3.
        Assert.Equal("(0.0, 0.0):2,3", Sig(map.GetAllNodes(), 1));
        a.SelfRemoveFromAll();
        Assert.Equal(new[] { 0, 0, 0 }, new[] { a.count, c.count, d.count });

        // Index 3 is out of range once the map has dropped to 3 nodes.
        Assert.True(map.RemoveNode(0));
        Assert.False(map.RemoveNode(3));
        Assert.Equal(3, map.count);
        // With a removed, b at (1,0) is the node nearest the origin.
        Assert.Same(b, map.FindMyNodeInAllNodes(0, 0));
    }

    [Fact]
    public void J3_SaveAndLoad()
    {
        var map = new PathMap();
        PositionNode a = N(1.5f, -2), b = N(0, 3), c = N(4, 0.5f);
        a.AddNode(b); b.AddNode(c); c.AddNode(a);
        map.AddNode(a); map.AddNode(b); map.AddNode(c);
        string name = TempName(), sig = Sig(map.GetAllNodes(), 3);
        Assert.Equal("(1.5, -2.0):1,2;(0.0, 3.0):0,2;(4.0, 0.5):0,1", sig);
        Assert.True(map.SaveMap(name));

        var loaded = new PathMap();
        Assert.True(loaded.LoadMap(name));
        Assert.Equal(3, loaded.count);
        Assert.Equal(sig, Sig(loaded.GetAllNodes(), 3));
        var fromText = new PathMap();
        Assert.True(fromText.LoadMapFromText(File.ReadAllText(name + ".txt")));
        Assert.Equal(sig, Sig(fromText.GetAllNodes(), 3));

        Assert.False(map.SaveMap(null) || map.SaveMap("") || map.LoadMap(null) || map.LoadMap("") ||
            map.LoadMapFromText(null) || map.LoadMapFromText(""));
        Directory.Delete(Path.GetDirectoryName(name), true);
    }

    [Fact]
    public void J3_FilesKeepExactPositionsDropGoneLinksAndLoadAfterExistingNodes()
    {
        var map = new PathMap();
        PositionNode a = N(1.25f, -0.1f), b = N(2.375f, 3), gone = N(7, 7);
        a.AddNode(gone); a.AddNode(b); b.AddNode(gone);
        map.AddNode(a); map.AddNode(b); map.AddNode(gone);
        // Removing the node from the map also drops the links to it, so the file holds only the
        // a–b link.
        Assert.True(map.RemoveNode(2));
        string name = TempName();
        PathMap loaded = new PathMap(), fromText = new PathMap();
        loaded.AddNode(N(9, 9)); fromText.AddNode(N(9, 9));
        var culture = CultureInfo.CurrentCulture;
        // Under de-DE the decimal separator is a comma, yet 1.25 and -0.1 must still read back
        // exactly.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.True(map.SaveMap(name));
            Assert.True(loaded.LoadMap(name));
            Assert.True(fromText.LoadMapFromText(File.ReadAllText(name + ".txt")));
        }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.DoesNotContain("\",", File.ReadAllText(name + ".txt"));
        foreach (var m in new[] { loaded, fromText })
        {
            var n = m.GetAllNodes();
            Assert.Equal(3, m.count);
            Assert.Equal((1.25f, -0.1f, 2.375f, 3f), (n[1].position.x, n[1].position.y, n[2].position.x, n[2].position.y));
            // The existing (9,9) node stays at index 0, and the loaded nodes follow at 1 and 2.
            // Sig prints one decimal, so exact values are checked on the line above.
            Assert.Equal("(9.0, 9.0):;(1.2, -0.1):2;(2.4, 3.0):1", Sig(n, 3));
        }
        Directory.Delete(Path.GetDirectoryName(name), true);
    }

    static PathMapGenerator Editor()
    {
        var cam = Make<Camera>("cam");
        cam.tag = "MainCamera";
        cam.orthographic = true;
        cam.transform.position = new Vector3(0, 0, -10);
        return Make<PathMapGenerator>("gen");
    }

    /// <summary>
    /// Skips destroyed objects and reads each remaining object's PositionNode.
    /// </summary>
    static PositionNode[] Nodes(PathMapGenerator g) =>
        g._mapGO.Where(o => o).Select(o => o.GetComponent<PositionNode_script>().positionNode).ToArray();

    /// <summary>
    /// Press, one frame, release. No frame is run after the release.
    /// </summary>
    static void Key(string k) { Host.PressKey(k); Host.Frame(); Host.ReleaseKey(k); }

    [Fact]
    public void J4_EditorBuildsSavesAndLoads()
    {
        var g = Editor();
        // Screen 960x640, 5 units up: (480,320) is (0,0), 96 px is 1.5 units.
        float[][] at = { new float[] { 480, 320 }, new float[] { 576, 320 }, new float[] { 480, 416 } };
        void Click(int i) => Host.Click(at[i][0], at[i][1]);
        // In the default mode each click creates a node.
        for (int i = 0; i < 3; i++) Click(i);
        Assert.Equal("(0.0, 0.0):;(1.5, 0.0):;(0.0, 1.5):", Sig(Nodes(g), 3));

        Key("3");
        Click(0); Click(1); Click(2);
        Host.Click(10, 10);
        Click(1); Click(2);
        Key("4");
        Click(0); Click(1);
        // The expected result is links 0–2 and 1–2. The 0–1 link made in connect mode (key 3) was
        // removed in disconnect mode (key 4).
        Assert.Equal("(0.0, 0.0):2;(1.5, 0.0):2;(0.0, 1.5):0,1", Sig(Nodes(g), 3));

        Key("2");
        // Key 2 deletes clicked nodes and their objects, so the remaining nodes are renumbered.
        Click(0);
        Assert.Equal("(1.5, 0.0):1;(0.0, 1.5):0", Sig(Nodes(g), 2));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<PositionNode_script>().Length);

        g.fileName = TempName();
        g.SaveMap();
        Key("1");
        Click(0);
        // A node created after saving is gone after LoadMap, so loading replaces the editor's
        // nodes instead of appending.
        g.LoadMap();
        Host.Frame();
        Assert.Equal("(1.5, 0.0):1;(0.0, 1.5):0", Sig(Nodes(g), 2));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<PositionNode_script>().Length);
        // Only the save and load messages may be logged.
        Assert.Equal(new[] { "Salvou", "Carregou" }, Debug.logs);
        Assert.Empty(Host.errors);
        Directory.Delete(Path.GetDirectoryName(g.fileName), true);
    }

    [Fact]
    public void J4_OptionCycles()
    {
        var g = Editor();
        string Next(Action a) { a(); return g.GetOptionOfEdition_asString(); }
        // ChangeOption moves between Creating and Removing, and ChangeOption2 moves between
        // Connecting and Disconnecting. ChangeOption from Connecting goes back to Creating.
        Assert.Equal("Removing Creating Connecting Disconnecting Connecting Creating",
            string.Join(" ", new Action[] { g.ChangeOption, g.ChangeOption, g.ChangeOption2, g.ChangeOption2, g.ChangeOption2, g.ChangeOption }.Select(Next)));
    }
}
