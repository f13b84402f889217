/*
 * Drives the game's enemy scripts through the simulated clock (Host.Run, Host.Frame) and checks
 * the results level by level. The scenarios are deer herds that walk, panic, flee, attack or
 * explode; animation-event hooks; per-level death reactions; gangsters on iTween paths; area
 * enemies that pause and clear; and a homing missile. The helpers build a deer as an Enemy with a
 * child "model" that holds an Animator and an Animation, which Anim and Clip read back through
 * child 0. Timed events are bracketed between two Run calls a fraction of a second apart, and most
 * tests finish by requiring Host.errors to be empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest
{
    static GameObject Deer(string name, float x = 0)
    {
        var d = Make<Enemy>(name).gameObject;
        d.transform.position = new Vector3(x, 0, 0);
        // The model must be the deer's first child, because Anim and Clip read GetChild(0).
        Make<Animator>("model", d.transform).gameObject.AddComponent<Animation>();
        return d;
    }
    static Animator Anim(GameObject g) => g.transform.GetChild(0).GetComponent<Animator>();
    static Animation Clip(GameObject g) => g.transform.GetChild(0).animation;
    static Transform Point(float x, float z) { var t = new GameObject("p").transform; t.position = new Vector3(x, 0, z); return t; }
    /// <summary>
    /// The "FPS" tag is what lets the attack test fetch the player with FindGameObjectWithTag.
    /// </summary>
    static FPS Player() { var p = Make<FPS>("FPS"); p.tag = "FPS"; return p; }
    /// <summary>
    /// Starts inactive so that a test can check whether a script switched it on.
    /// </summary>
    static GameObject Hidden(string name) { var g = new GameObject(name); g.SetActive(false); return g; }
    /// <summary>
    /// Looser than Vector3 ==, allowing 0.1 of distance for positions reached by moving over
    /// frames.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) => Assert.True(Vector3.Distance(want, got) < 0.1f, $"{want} != {got}");

    DeerMovementScript Herd(params GameObject[] deers)
    {
        Player();
        // Created under this exact name because the walk-and-panic test finds it with
        // GameObject.Find.
        Make<AudioSource>("PanicSound");
        var m = Make<DeerMovementScript>("herd");
        m.deers = deers;
        // Each deer flees straight along z: its flee point keeps the deer's x and sits at z = −60.
        m.fleePoint = deers.Select(d => Point(d.transform.position.x, -60)).ToArray();
        return m;
    }

    /// <summary>
    /// Level 3: deer a walks to (0,0,20) under canMove while b stays. Then startDeerRunning makes
    /// both run to their flee points, and the level ends only once b arrives.
    /// </summary>
    [Fact]
    public void J16_HerdWalksThenPanicsAndFlees()
    {
        GameConstants.levelNo = 3;
        GameObject a = Deer("a"), b = Deer("b", 2);
        Anim(a).SetBool("Idle", true);
        Anim(b).SetBool("Walk", true);
        var m = Herd(a, b);
        m.canMove = true;
        m.moveDeers = new[] { a };
        m.movePos = new[] { Point(0, 20) };
        Host.Run(4.9f);
        Assert.Null(Clip(a).clip);
        // Arrival falls between 4.9 and 5.1 s. Before it, a has no clip; just after it, a stands
        // at (0,0,20) playing "idle".
        Host.Run(0.2f);
        Near(new Vector3(0, 0, 20), a.transform.position);
        Assert.Equal("idle", Clip(a).clip);

        m.SendMessage("startDeerRunning");
        // 0.6 s after the message, the herd is alerted and the one-shot alert flag is cleared.
        // PanicSound has played exactly once, and both deer are tagged Running with Run set and
        // Surprised cleared.
        Host.Run(0.6f);
        Assert.True(m.deersAlerted && !m.doAlert);
        Assert.Single(GameObject.Find("PanicSound").audio.played);
        Assert.All(new[] { a, b }, d => Assert.True(d.tag == "Running" && Anim(d).GetBool("Run") && !Anim(d).GetBool("Surprised")));
        Assert.Equal(Enemy.CurrentAnimation.RunLoop, a.GetComponent<Enemy>().currentAnimation_);
        // 15 s later a is between z = −25 and −15, roughly 40 of the 80 units from z = 20 to −60.
        Host.Run(15f);
        Assert.InRange(a.transform.position.z, -25f, -15f);
        // Game over must not come before b stands at (2,0,−60); the 0.2 s step after 14.8 s
        // brackets that moment.
        Host.Run(14.8f);
        Assert.False(GameConstants.isGameOver);
        Host.Run(0.2f);
        Near(new Vector3(2, 0, -60), b.transform.position);
        Assert.True(GameConstants.isGameOver);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Level 1 with canAttack: the deer plays Attack after about 30.6 s. The blood splatter appears
    /// within the next 0.6 s, setting isAttacked and putting the player at Vector3.zero, and the
    /// level fails 2 s later.
    /// </summary>
    [Fact]
    public void AttackingDeerShowsBloodThenFails()
    {
        GameConstants.levelNo = 1;
        var a = Deer("a");
        var m = Herd(a);
        var fps = GameObject.FindGameObjectWithTag("FPS");
        // The player starts at (1,1,1) so that the move to Vector3.zero during the attack is
        // visible.
        fps.transform.position = Vector3.one;
        new GameObject("cam").tag = "MainCamera";
        m.canAttack = true;
        m.bloodSplatter = Hidden("blood");
        m.SendMessage("startDeerRunning");
        Host.Run(30.6f);
        Assert.Equal("Attack", Clip(a).clip);
        Assert.False(m.bloodSplatter.activeSelf);
        Host.Run(0.6f);
        Assert.True(m.bloodSplatter.activeSelf && GameConstants.isAttacked);
        Assert.Equal(Vector3.zero, fps.transform.position);
        Assert.False(GameConstants.isGameOver);
        Host.Run(2f);
        Assert.True(GameConstants.isGameOver);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Level 5: Deer2, which carries MyExplosionScript, walks to (0,0,8). Within 2.1 s exactly one
    /// "boom(Clone)" appears there, Deer2 gets Death set and Run cleared, and game over follows
    /// about 2 s later.
    /// </summary>
    [Fact]
    public void Level5WalkBlowsUpDeer2()
    {
        GameConstants.levelNo = 5;
        var d2 = Deer("Deer2");
        d2.AddComponent<MyExplosionScript>().explosion = new GameObject("boom");
        var d1 = Deer("Deer1", 2);
        var m = Herd(d2, d1);
        m.canMove = true;
        m.moveDeers = new[] { d2, d1 };
        m.movePos = new[] { Point(0, 8), Point(2, 8) };
        Host.Run(2.1f);
        Near(new Vector3(0, 0, 8), GameObject.Find("boom(Clone)").transform.position);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "boom(Clone)");
        Assert.True(Anim(d2).GetBool("Death") && !Anim(d2).GetBool("Run"));
        Assert.False(GameConstants.isGameOver);
        Host.Run(2f);
        Assert.True(GameConstants.isGameOver);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Fires each hook once and checks its effect. DeerAnimationEvent 2 sets the parent Enemy's
    /// currentAnimation_ to 2, and the same event on WeaponAnimationScript logs nothing.
    /// kinameticScript keeps its bodies kinematic until startDeathAnimation, PathComplete needs
    /// both StopMoving calls, and particlePeriodically toggles emission.
    /// </summary>
    [Fact]
    public void J17_AnimationHooks()
    {
        var deer = Make<Enemy>("deer");
        var model = Make<DeerAnimationScript>("model", deer.transform);
        var body = model.gameObject.AddComponent<Rigidbody>();
        model.gameObject.AddComponent<DeerAnimator>();
        var rig = Make<kinameticScript>("rig");
        var bone = Make<Rigidbody>("bone", rig.transform);
        var fx = Make<particlePeriodically>("fx").gameObject.AddComponent<ParticleSystem>();
        var gun = Make<WeaponAnimationScript>("gun");
        Make<Animator>("deer_anim1");
        Make<Animator>("deer_anim2");
        var path = Make<PathComplete>("path");
        // One frame lets the scripts' start-up run; after it, both rigidbodies are already
        // kinematic.
        Host.Frame();
        model.SendMessage("DeerAnimationEvent", 2);
        Assert.Equal(2, (int)deer.currentAnimation_);
        gun.SendMessage("DeerAnimationEvent", 1);
        Assert.Empty(Debug.logs);
        Assert.True(body.isKinematic && bone.isKinematic);
        rig.startDeathAnimation();
        Assert.False(bone.isKinematic);
        // StopMoving2 alone leaves AllBandayonposition false. Only after StopMoving1 as well is it
        // true, with deer_anim1 switched from Walk to Idle.
        path.StopMoving2();
        Assert.False(path.AllBandayonposition);
        path.StopMoving1();
        var walker = GameObject.Find("deer_anim1").GetComponent<Animator>();
        Assert.True(path.AllBandayonposition && walker.GetBool("Idle") && !walker.GetBool("Walk"));
        // Emission is off at 2.1 s and back on at 4.1 s, so it flips about every two seconds.
        Host.Run(2.1f);
        Assert.False(fx.enableEmission);
        Host.Run(2f);
        Assert.True(fx.enableEmission);
        // With isGameOver set, emission still goes off at 6.1 s and on at 8.1 s. It is then still
        // on at 10.6 s, where the earlier two-second rhythm would have turned it off.
        GameConstants.isGameOver = true;
        Host.Run(2f);
        Assert.False(fx.enableEmission);
        Host.Run(2f);
        Assert.True(fx.enableEmission);
        Host.Run(2.5f);
        Assert.True(fx.enableEmission);
    }

    /// <summary>
    /// Plays "a" twice and "b" once, then starts over because isLoop is set, so four clips fall
    /// within 3.5 s. Once the parent is tagged Hitted, no further clip starts in the next 2 s.
    /// </summary>
    [Fact]
    public void DinoCyclesClipsUntilHit()
    {
        var d = Make<DinoAnimationScript>("model", new GameObject("dino").transform);
        d.animations = new[] { "a", "b" };
        d.numToPlay = new[] { 2, 1 };
        d.isLoop = true;
        var an = d.gameObject.AddComponent<Animation>();
        Host.Run(3.5f);
        Assert.Equal(new[] { "a", "a", "b", "a" }, an.played);
        d.transform.parent.tag = "Hitted";
        Host.Run(2f);
        Assert.Equal(4, an.played.Count);
    }

    /// <summary>
    /// The effect of death follows GameConstants.levelNo. Level 10 sets Death, clears Idle and
    /// hides the intact glass pane. Level 11 leaves Idle on, and level 4 stops the smoke under the
    /// third child. Level 12 stops GangLaptop's tween, sets its Death and shows the player's blood.
    /// </summary>
    [Fact]
    public void J17_DeathPerLevel()
    {
        Animator Dying(int level)
        {
            GameConstants.levelNo = level;
            var h = Make<animatorScriptHandler>("enemy");
            // Each of the three children gets its own smoke ParticleSystem child, so
            // GetChild(2).GetChild(0) below reaches the last one.
            for (int i = 0; i < 3; i++) Make<ParticleSystem>("smoke", Make<Transform>("c", h.transform));
            h.gameObject.AddComponent<Animator>().SetBool("Idle", true);
            h.death();
            return h.GetComponent<Animator>();
        }
        // The pane, the player and GangLaptop are created before any Dying call, because the level
        // 10 and 12 checks read them afterwards.
        var pane = new GameObject("pane");
        Make<BreakGlass>("glass").intactGlass = pane;
        var fps = Player();
        fps.bloodSplatter = Hidden("blood");
        var lap = Deer("GangLaptop");
        // A 10 s tween over 10 units keeps GangLaptop moving when Dying(12) runs, so an unchanged
        // z one second later shows the tween was stopped.
        iTween.MoveTo(lap, iTween.Hash("position", new Vector3(0, 0, 10), "time", 10f));
        Host.Run(1f);

        var an = Dying(10);
        Assert.True(an.GetBool("Death") && !an.GetBool("Idle") && !pane.activeSelf);
        Assert.True(Dying(11).GetBool("Idle"));
        var smoke = Dying(4).transform.GetChild(2).GetChild(0).GetComponent<ParticleSystem>();
        Assert.False(smoke.enableEmission);
        Dying(12);
        float z = lap.transform.position.z;
        Host.Run(1f);
        Assert.Equal(z, lap.transform.position.z);
        Assert.True(Anim(lap).GetBool("Death") && fps.bloodSplatter.activeSelf);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J18_GangstersRunStopAndFail()
    {
        Player();
        // Two named paths: "walk" ends at (−10,0,0) and "run" ends at (0,0,10).
        foreach (var (n, to) in new[] { ("walk", new Vector3(-10, 0, 0)), ("run", new Vector3(0, 0, 10)) })
        {
            var p = Make<iTweenPath>(n);
            p.pathName = n;
            p.nodes.Add(to);
        }
        var l = Make<Level11GangsterRunning>("gang");
        var g = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            g[i] = Deer("g" + i);
            Anim(g[i]).applyRootMotion = false;
            // g0 and g1 get one iTweenEvent, on run. g2 to g4 get two, and only the first, on
            // walk, is enabled and plays automatically.
            for (int k = 0; k < (i < 2 ? 1 : 2); k++)
            {
                var e = g[i].AddComponent<iTweenEvent>();
                e.time = 10;
                e.pathName = i > 1 && k == 0 ? "walk" : "run";
                e.playAutomatically = e.enabled = e.pathName == "walk";
            }
        }
        (l.gangster1, l.gangster2, l.gangster3, l.gangster4, l.gangster5) = (g[0], g[1], g[2], g[3], g[4]);
        // After 1 s of the 10 s walk, g2 is a tenth of the way to (−10,0,0).
        Host.Run(1f);
        Near(new Vector3(-1, 0, 0), g[2].transform.position);
        // runGangster sends all five along run. One second later every z is near 1 and g2's x has
        // stayed near −1. g0 and g2 also face the headings checked below, and g4 has root motion
        // on.
        l.runGangster();
        Host.Run(1f);
        Assert.All(g, x => Assert.InRange(x.transform.position.z, 0.8f, 1.1f));
        Assert.InRange(g[2].transform.position.x, -1f, -0.8f);
        Assert.Equal(300f, g[0].transform.eulerAngles.y, 1);
        Assert.Equal(282f, g[2].transform.eulerAngles.y, 1);
        Assert.True(Anim(g[4]).applyRootMotion);

        // Slow-motion bullet time freezes the gangsters: positions hold for 1 s, Animator speed
        // drops to 0.2 and root motion turns off.
        GameConstants.isSlowMotionBullet = true;
        Host.Frame();
        var at = g.Select(x => x.transform.position).ToArray();
        Host.Run(1f);
        for (int i = 0; i < 5; i++) Near(at[i], g[i].transform.position);
        Assert.True(Anim(g[0]).speed == 0.2f && !Anim(g[4]).applyRootMotion);
        l.KillAllGangster();
        Assert.All(g, x => Assert.True(Anim(x).GetBool("Death") && !Anim(x).GetBool("Run")));
        // Game over after KillAllGangster falls between 5.7 and 6 s.
        Host.Run(5.7f);
        Assert.False(GameConstants.isGameOver);
        Host.Run(0.3f);
        Assert.True(GameConstants.isGameOver);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Builds a RunScript area whose child iTweenPath "route" runs to (4,0,0) and then (4,0,4),
    /// with an EnemyObject child and enemy e as the area's enemy prefab.
    /// </summary>
    RunScript Area(out Enemy e)
    {
        var r = Make<RunScript>("area");
        r.gameObject.AddComponent<Area>();
        var p = Make<iTweenPath>("path", r.transform);
        p.pathName = "route";
        p.nodes.AddRange(new[] { new Vector3(4, 0, 0), new Vector3(4, 0, 4) });
        new GameObject("EnemyObject").transform.parent = r.transform;
        e = Make<Enemy>("enemy");
        r.enemy_prefab = e.gameObject;
        return r;
    }

    [Fact]
    public void J19_AreaEnemyWalksPausesAndClears()
    {
        var r = Area(out var e);
        // 0.5 s in, e is at (2,0,0), halfway along the first 4-unit leg, which is about 4 units
        // per second.
        Host.Run(0.5f);
        Near(new Vector3(2, 0, 0), e.transform.position);
        r.Pause();
        Host.Run(1f);
        Near(new Vector3(2, 0, 0), e.transform.position);
        // After Resume, one more second adds 4 units: 2 to the corner at (4,0,0) and 2 up the
        // second leg to (4,0,2). So the second spent paused neither moved e nor lost its progress.
        r.Resume();
        Host.Run(1f);
        Near(new Vector3(4, 0, 2), e.transform.position);
        // ClearArea marks e hit and tags it Hitted at once. e then stays where it is and is
        // destroyed between 3.9 and 4.1 s later, after which it tests false.
        r.ClearArea();
        Assert.True(e.isHit && e.tag == "Hitted");
        Host.Run(3.9f);
        Near(new Vector3(4, 0, 2), e.transform.position);
        Host.Run(0.2f);
        Assert.False(e);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// A head hit through HitMe destroys the enemy between 5.9 and 6.1 s later. Pause and ClearArea
    /// then run with the enemy gone and must leave Host.errors empty.
    /// </summary>
    [Fact]
    public void HitEnemyLeavesAreaList()
    {
        var r = Area(out var e);
        Host.Frame();
        e.isHitInHead = true;
        e.HitMe();
        Host.Run(5.9f);
        Assert.True(e);
        Host.Run(0.2f);
        Assert.False(e);
        r.Pause();
        r.ClearArea();
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// A missile aims at the head of a target 20 units down z, with a PlayerCollider box at z = 10
    /// on the way. It must not move while the game is paused. Within ten frames it must be
    /// destroyed after hitting the target, leaving a detonator copy with power and radius zeroed
    /// near its last position. It also moves the player's local position off zero for under 0.25 s.
    /// </summary>
    [Fact]
    public void J20_MissileHitsPlayerColliderAndTarget()
    {
        var fps = Player();
        var m = Make<Missile>("missile");
        m.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        m.gameObject.AddComponent<Collider>();
        Make<MeshRenderer>("body", m.transform);
        Make<Camera>("cam", m.transform);
        // The prefab sits at x = 100 with power 10 and radius 5, so the copy's placement and
        // zeroed values are both checked against these.
        var det = Make<DetonatorForce>("det");
        (det.power, det.radius, det.transform.position) = (10, 5, new Vector3(100, 0, 0));
        m.prefab_detonator = det.gameObject;
        var target = Make<Enemy>("target");
        target.transform.position = new Vector3(0, 0, 20);
        var head = new GameObject("head");
        head.transform.parent = target.transform;
        var box = Make<Collider>("box");
        (box.tag, box.transform.position) = ("PlayerCollider", new Vector3(0, 0, 10));
        Host.Frame();
        m.setPlayer(fps);
        m.setTargetObject(head);
        GameConstants.isGamePaused = true;
        Host.Run(0.5f);
        Assert.Equal(0f, m.transform.position.z);
        GameConstants.isGamePaused = false;
        // 0.3 s of flight puts the missile between z = 6.5 and 7.6, roughly 22 to 25 units per
        // second, still short of the target.
        Host.Run(0.3f);
        Assert.InRange(m.transform.position.z, 6.5f, 7.6f);
        Assert.False(target.isHit);
        float z = 0;
        // Steps single frames until the missile is destroyed, keeping the z from the frame before;
        // the detonator copy must lie within 0.5 beyond that z.
        for (int i = 0; i < 10 && m; i++) { z = m.transform.position.z; Host.Frame(); }
        Assert.False(m);
        Assert.True(target.isHit);
        Assert.NotEqual(Vector3.zero, fps.transform.localPosition);
        var copy = GameObject.Find("det(Clone)").GetComponent<DetonatorForce>();
        Assert.True(copy.power == 0 && copy.radius == 0);
        Assert.InRange(copy.transform.position.z, z, z + 0.5f);
        // 0.25 s later the player's local position is back at zero.
        Host.Run(0.25f);
        Assert.Equal(Vector3.zero, fps.transform.localPosition);
        Assert.Empty(Host.errors);
    }
}
