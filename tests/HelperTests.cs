/*
 * Exercises small gameplay helpers inside the engine test host. Each test builds components with
 * Make, advances simulated time with Host.Frame or Host.Run, then checks positions, texts, sprites
 * or drawn GUI rects. Shared state such as GameConstants, PlayerPrefs, the camera tag or the
 * screen size is set before the component's first frame, because the expected values depend on it.
 * The Near overloads give tolerant comparisons for vectors, floats and rects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : EngineTest
{
    /// <summary>
    /// Builds a T, adds an AudioSource and a Text, and writes that Text into T's public MyText
    /// field by reflection. This lets one helper serve several typing components that share the
    /// field name. If T has no public MyText field, GetField returns null and the SetValue call
    /// fails.
    /// </summary>
    static T Typer<T>() where T : Component
    {
        var t = Make<T>("typer");
        t.gameObject.AddComponent<AudioSource>();
        typeof(T).GetField("MyText").SetValue(t, t.gameObject.AddComponent<Text>());
        return t;
    }

    /// <summary>
    /// The tolerance is 0.001 world units, and the failure message prints both vectors.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) => Assert.True(Vector3.Distance(want, got) < 1e-3f, $"{want} != {got}");
    /// <summary>
    /// xUnit rounds both values to two decimals, so 4.5 and 4.504 compare equal.
    /// </summary>
    static void Near(float want, float got) => Assert.Equal(want, got, 2);
    /// <summary>
    /// Compares the corner and the size as two separate vector checks with z set to 0.
    /// </summary>
    static void Near(Rect want, Rect got)
    {
        Near(new Vector3(want.x, want.y, 0), new Vector3(got.x, got.y, 0));
        Near(new Vector3(want.width, want.height, 0), new Vector3(got.width, got.height, 0));
    }
    /// <summary>
    /// A one-pixel sprite used only as a distinct reference for Assert.Same.
    /// </summary>
    static Sprite Sprite() => new Sprite(new Texture2D(1, 1));

    [Fact]
    public void J15_Typing()
    {
        // The objective text is set before the typer is created, so it types "Go".
        GameConstants.currentObjectiveText = "Go";
        var obj = Typer<TextAnimation>();
        Host.Frame();
        // One frame shows one character. After 0.2 s both characters are shown, with one sound
        // played per character at volume 0.1.
        Assert.Equal("G", obj.MyText.text);
        Host.Run(0.2f);
        Assert.Equal("Go", obj.MyText.text);
        Assert.Equal(2, obj.audio.played.Count);
        Assert.Equal(0.1f, obj.audio.volume);

        var story = Typer<TextAnimation1>();
        Host.Run(0.2f);
        string typed = story.MyText.text;
        Assert.StartsWith("Hel", typed);
        // After MainMenu the typed text must not grow any further, and the host must switch to
        // newmainmenu.
        Make<StorySceneScript>("story").MainMenu();
        Host.Frame(0.1f);
        Assert.Equal(typed, story.MyText.text);
        Assert.Equal("newmainmenu", Host.level);

        // With Tips at 9 the expected tip string is shown, and the pref is expected to have moved
        // on to 10.
        PlayerPrefs.SetInt("Tips", 9);
        var tips = Typer<TextAnimation2>();
        Host.Run(4f);
        Assert.Equal("Tip : Get maximum experience points to stay on top all around the world.", tips.MyText.text);
        Assert.Equal(10, PlayerPrefs.GetInt("Tips"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J22_Movers()
    {
        // The target sits at (3,0,4) with a yaw of 90, so its forward vector is +x.
        var target = new GameObject("target").transform;
        target.position = new Vector3(3, 0, 4);
        target.rotation = Quaternion.Euler(0, 90, 0);
        var cam = Make<SmoothFollow>("cam");
        cam.transform.position = new Vector3(0, 10, 0);
        cam.target = target;
        var follow = Make<FollowTransform>("follow");
        follow.targetTransform = target;
        follow.faceForward = true;
        var spin = Make<RotationScript>("spin");
        var gun = Make<WeaponRotation>("gun");

        var path = new GameObject("path").transform;
        foreach (var p in new[] { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10) })
            new GameObject("p") { transform = { parent = path, position = p } };
        var walker = Make<CustomPath>("walker");
        walker.pathObject = path.gameObject;

        var car = Make<CollisionScript>("car");
        car.gameObject.AddComponent<Collider>();
        car.gameObject.AddComponent<Rigidbody>();
        var wall = Make<Collider>("wall");
        wall.transform.position = new Vector3(0, 0, 3);

        Host.Run(0.25f);
        // After 0.25 s the camera is 10 units straight above the target and looks down. Because
        // faceForward is set, FollowTransform copies both the position and the forward vector.
        Near(new Vector3(3, 10, 4), cam.transform.position);
        Near(-Vector3.up, cam.transform.forward);
        Near(target.position, follow.transform.position);
        Near(target.forward, follow.transform.forward);
        // Yaws of 4.5 and 6 degrees after 0.25 s mean 18 and 24 degrees per second of simulated
        // time.
        Near(4.5f, spin.transform.eulerAngles.y);
        Near(6f, gun.transform.eulerAngles.y);
        // The walker reaches the second path point (10,0,0) within 0.25 s, and reaches the third
        // after one more second.
        Near(new Vector3(10, 0, 0), walker.transform.position);
        // With the wall at z 3 the car is expected at exactly z 2. Moving the wall to z 30 lets a
        // single frame put the car at z 3.
        Assert.Equal(2f, car.transform.position.z);

        wall.transform.position = new Vector3(0, 0, 30);
        Host.Frame();
        Assert.Equal(3f, car.transform.position.z);
        Host.Run(1f);
        Near(new Vector3(10, 0, 10), walker.transform.position);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J22_TouchTurn()
    {
        var turn = Make<RotatingArround>("turn");
        turn.target = new GameObject("pivot");
        turn.transform.position = Vector3.right;
        // A 10-pixel x delta is expected to give a touchXDistance of 20, twice the delta. In that
        // same frame the object orbits the pivot at the origin by 20/6 degrees.
        Host.SetTouches(new Touch { phase = TouchPhase.Began, deltaPosition = new Vector2(10, 0) });
        Host.Frame();
        Near(20f, turn.touchXDistance);
        Near(Quaternion.Euler(0, 20 / 6f, 0) * Vector3.right, turn.transform.position);

        // Without touches the speed is expected to fall between 9 and 10 after one frame, then
        // settle at exactly 2 within 0.5 s. The orbit continues at radius 1.
        Host.SetTouches();
        Host.Frame();
        Assert.True(turn.RotationSpeed > 9 && turn.RotationSpeed < 10);
        Host.Run(0.5f);
        Assert.Equal(2f, turn.RotationSpeed);
        Vector3 at = turn.transform.position;
        Host.Frame();
        Assert.NotEqual(at, turn.transform.position);
        Near(1f, turn.transform.position.magnitude);
    }

    /// <summary>
    /// Tagged MainCamera and placed 10 units back on z, so lookups of the main camera find it.
    /// </summary>
    static Camera MainCamera()
    {
        var cam = Make<Camera>("main");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>
    /// Moves the mouse and runs one frame. The button state is whatever PressMouse or ReleaseMouse
    /// last set.
    /// </summary>
    static void Drag(float x, float y)
    {
        Host.mousePosition = new Vector3(x, y, 0);
        Host.Frame();
    }

    [Fact]
    public void J22_Scroller()
    {
        var list = Make<Scroller>("list");
        list.cam = MainCamera();
        list.gameObject.AddComponent<Collider>();
        Host.Frame();
        Host.mousePosition = new Vector3(480, 320, 0);
        Host.PressMouse();
        Host.Frame();
        // Dragging 480 px left moves the list to about -8.66. A further 480 px only reaches -11.3.
        // A drag far right returns it exactly to the origin.
        Drag(0, 320);
        Near(-8.66f, list.transform.position.x);
        Drag(-480, 320);
        Near(-11.3f, list.transform.position.x);
        Drag(960, 0);
        Assert.Equal(Vector3.zero, list.transform.position);
    }

    [Fact]
    public void J22_Zoom()
    {
        var cam = MainCamera();
        var zoom = Make<ZoomAdjuster>("zoom");
        zoom.zoomAdjuster = new Texture2D(40, 40);
        Host.Frame();
        Host.mousePosition = new Vector3(740, 490, 0);
        Host.PressMouse();
        Host.Frame();
        Drag(740, 300);
        // While isZoom is false, a drag leaves the field of view at 60 and draws nothing.
        Assert.Equal(60f, cam.fieldOfView);
        Assert.Empty(GUI.drawn);

        zoom.isZoom = true;
        Drag(740, 300);
        Near(18.6f, cam.fieldOfView);
        // The knob is centred on the mouse in GUI space, where y is flipped. For x: 740 - 20 =
        // 720. For y: 640 - 300 - 20 = 320.
        Near(new Rect(720, 320, 40, 40), GUI.drawn[^1].rect);
        Drag(740, 600);
        Near(30f, cam.fieldOfView);
        Host.ReleaseMouse();
        // A press that starts at x 100, away from the knob, leaves the field of view at 30 when
        // dragged.
        Drag(100, 490);
        Host.PressMouse();
        Host.Frame();
        Drag(740, 300);
        Near(30f, cam.fieldOfView);
    }

    [Fact]
    public void J23_Scaling()
    {
        // Against 960x640, getX scales by 4/3 (480 becomes 640) and getY by 9/8 (320 becomes 360).
        // getMultiResX multiplies by (4/3)/(9/8) = 32/27, so 100 becomes 118.52.
        Host.SetScreen(1280, 720);
        Near(640f, Utils.getX(480));
        Near(360f, Utils.getY(320));
        Near(118.52f, Utils.getMultiResX(100));

        var demo = Make<Demo>("demo");
        demo.background = new Texture2D(960, 640);
        demo.button = new Texture2D(96, 64);
        Host.Frame();
        Near(new Rect(0, 0, 1280, 720), GUI.drawn[0].rect);
        // The button is drawn at x 80·4/3, with its 96x64 size scaled to 128x72.
        Near(new Rect(80 * 4 / 3f, 0, 128, 72), GUI.drawn[1].rect);

        var button = Make<DialogButton>("button");
        button.gameObject.AddComponent<SpriteRenderer>();
        button.cam = MainCamera();
        button.transform.localPosition = new Vector3(3, 2, 0);
        Host.Frame();
        // x is scaled by 32/27: a scale of 1 becomes 1.1852 and a position of 3 becomes 3.5556. y
        // is left unchanged.
        Near(new Vector3(1.1852f, 1, 1), button.transform.localScale);
        Near(new Vector3(3.5556f, 2, 0), button.transform.localPosition);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J24_Hud()
    {
        // Gun number 2 is expected to show Gun2, and level 3 is expected to show gangster[2].
        GameConstants.recomendedGunNumber = 2;
        GameConstants.levelNo = 3;
        var rec = Make<RecomendedGunScript>("rec");
        rec.Gun = rec.gameObject.AddComponent<Image>();
        (rec.Gun1, rec.Gun2, rec.Gun3) = (Sprite(), Sprite(), Sprite());
        var gang = Make<SetGangsterImage>("gang");
        gang.gameObject.AddComponent<SpriteRenderer>();
        gang.gangster = new[] { Sprite(), Sprite(), Sprite() };
        Host.Frame();
        Assert.Same(rec.Gun2, rec.Gun.sprite);
        Assert.Same(gang.gangster[2], gang.GetComponent<SpriteRenderer>().sprite);

        var car = Make<Vehicle>("car");
        var hits = new bool[7];
        // Out of seven DoDamage calls, only the fifth is expected to return true.
        for (int i = 0; i < hits.Length; i++) hits[i] = car.DoDamage();
        Assert.Equal(new[] { false, false, false, false, true, false, false }, hits);
        Assert.Empty(Host.errors);
    }
}
