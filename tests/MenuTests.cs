/*
 * Drives the menu flow end to end. Start seeds PlayerPrefs, makes the host build the main menu
 * whenever newmainmenu loads, runs StartGame for 0.1 s, and then caches the SceneSwitcher that
 * owns the four menu panels. Click projects an object's world position through the HUD camera and
 * clicks at that screen point. Tests then check which panels are visible, TextMesh texts, prefs,
 * the prefs file and opened URLs. After any reload of the level, s must be looked up again.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Starts the game as the example does: StartGame, then the main menu level built by MainMenuLevel.</summary>
public abstract class MenuTest : EngineTest
{
    /// <summary>
    /// Found once by Start. It becomes stale as soon as the level is reloaded.
    /// </summary>
    protected SceneSwitcher s;

    protected void Start(params (string key, int value)[] saved)
    {
        // Prefs are written before StartGame so that its startup code reads them.
        foreach (var (k, v) in saved) PlayerPrefs.SetInt(k, v);
        // Only newmainmenu has a builder. Other loads only change Host.level, as the later level
        // checks show.
        Host.BuildLevel = level => { if (level == "newmainmenu") MainMenuLevel.Build(); };
        Make<StartGame>("StartGame");
        Host.Run(0.1f);
        s = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
    }

    protected static void Click(string name)
    {
        Camera hud = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
        // Using the HUD camera means the click lands where that camera draws the object.
        Vector3 p = hud.WorldToScreenPoint(GameObject.Find(name).transform.position);
        Host.Click(p.x, p.y);
        Host.Run(0.1f);
    }

    /// <summary>
    /// Uses two frames, one with the key held and one after release, so the key is seen down
    /// exactly once.
    /// </summary>
    protected static void Escape()
    {
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Host.ReleaseKey(KeyCode.Escape);
        Host.Frame();
    }

    protected static bool On(string name) => GameObject.Find(name) != null;
    protected static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    /// <summary>
    /// Reads the DialogButton's own active flag rather than the GameObject's active state.
    /// </summary>
    protected static bool Enabled(string button) => GameObject.Find(button).GetComponent<DialogButton>().GetActive();
}

public class MenuTests : MenuTest
{
    [Fact]
    public void J6_StartShowsMainMenuWithSavedCashAndLevels()
    {
        Start(("totalcash", 12345), ("unlockedlevels", 4));
        Assert.Equal("newmainmenu", Host.level);
        Assert.False(On("StartGame"));
        Assert.True(s.MainMenuScene.activeSelf);
        Assert.False(s.LevelSelectionScene.activeSelf || s.WeaponSelectionScene.activeSelf || s.MoreScene.activeSelf || On("LoadingBackground"));
        // Cash is shown with thousands separators (12345 becomes "12,345"), and rank shows the
        // unlocked level count.
        Assert.Equal("12,345", Text("text_total_cash"));
        Assert.Equal("4", Text("text_total_rank"));
        Assert.Equal(12345, GameConstants.totalCash);
        Assert.Empty(Host.errors);

        // Setting Action to 1 before reloading opens level selection directly, and Action is
        // expected to be reset to 0.
        GameConstants.Action = 1;
        Application.LoadLevel("newmainmenu");
        Host.Run(0.1f);
        s = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
        Assert.True(s.LevelSelectionScene.activeSelf);
        Assert.False(s.MainMenuScene.activeSelf);
        Assert.Equal(0, GameConstants.Action);
    }

    [Fact]
    public void J7_FirstRunDefaultsPlayStoreAndFacebook()
    {
        // A rateus of 2 does not open the dialog (1 does) and is expected to be reset to 0.
        Start(("rateus", 2));
        Assert.Equal("Rifle", GameConstants.SelectedWeaponName);
        // The bitwise & is 1 only if all three mission flags are 1.
        Assert.Equal(1, Pref("l1m1") & Pref("l2m1") & Pref("l3m1"));
        Assert.Equal("Level1", PlayerPrefs.GetString("selectedLevel"));
        Assert.False(On("RatingDialog"));
        Assert.Equal(0, Pref("rateus"));
        // prefsFile holds the saved prefs as tab-separated key and value lines.
        Assert.Contains("Selected Gun\tRifle", File.ReadAllText(prefsFile));

        Click("FBlike");
        Assert.Single(Application.openedURLs, u => u.StartsWith("https://www.facebook.com/"));
        Click("PlayButton");
        Assert.True(s.LevelSelectionScene.activeSelf);
        Assert.False(s.MainMenuScene.activeSelf);
        // Returns straight to the main menu so StoreButton can be clicked. prevSceneName then
        // records which panel opened the store.
        s.LoadMainMenuScene(s.LevelSelectionScene);
        Host.Frame();
        Click("StoreButton");
        Assert.True(s.WeaponSelectionScene.activeSelf);
        Assert.False(s.MainMenuScene.activeSelf);
        Assert.Equal("MainMenuGUI", s.prevSceneName);
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData("button_likeit", 3)]
    [InlineData("button_notnow", 0)]
    [InlineData("button_bug", 0)]
    public void J7_RatingDialogAnswerClosesIt(string button, int answer)
    {
        Start(("rateus", 1));
        Assert.True(On("RatingDialog"));
        // While the rating dialog is open, Play and Store are disabled.
        Assert.False(Enabled("PlayButton") || Enabled("StoreButton"));
        Click(button);
        Assert.False(On("RatingDialog"));
        Assert.True(Enabled("PlayButton") && Enabled("MoreButton") && Enabled("StoreButton"));
        // "Like it" saves 3, and both other answers save 0.
        Assert.Contains("rateus\t" + answer, File.ReadAllText(prefsFile));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J7_AndroidBackClosesRatingDialog()
    {
        Start(("rateus", 1));
        // On the default platform Escape leaves the dialog open. On Android it closes the dialog
        // the way "not now" does.
        Escape();
        Assert.True(On("RatingDialog"));
        Host.SetPlatform(RuntimePlatform.Android);
        Escape();
        Assert.False(On("RatingDialog"));
        Assert.True(Enabled("PlayButton"));
        Assert.Equal(0, Pref("rateus"));
        Assert.True(s.MainMenuScene.activeSelf);
    }

    [Fact]
    public void J7_LevelSelectionLockedDialogHighlightAndStart()
    {
        Start();
        Click("PlayButton");
        DialogButton[] m = { GameObject.Find("Mission1").GetComponent<DialogButton>(), GameObject.Find("Mission2").GetComponent<DialogButton>() };
        // Gives both missions two distinct sprites so that highlight swaps can be checked by
        // reference.
        foreach (DialogButton b in m) (b.hasTexture, b.texture1, b.texture2) = (true, new Sprite(null), new Sprite(null));
        Sprite Shown(DialogButton b) => b.GetComponent<SpriteRenderer>().sprite;
        // The 5 is expected to be overwritten by Mission1's level number, 1.
        GameConstants.levelNo = 5;
        Click("Mission1");
        Assert.Equal(1, GameConstants.levelNo);
        Assert.Same(m[0].texture2, Shown(m[0]));

        // Mission2 stays locked until l1m2 is set. Clicking it opens a dialog that disables both
        // mission buttons until OK is clicked.
        Click("Mission2");
        Assert.True(On("LockedMissionDialog"));
        Assert.False(Enabled("Mission1") || Enabled("Mission2"));
        Click("OkButton");
        Assert.False(On("LockedMissionDialog"));
        Assert.True(Enabled("Mission1") && Enabled("Mission2"));

        PlayerPrefs.SetInt("l1m2", 1);
        Click("Mission2");
        // Selecting Mission2 restores texture1 on Mission1 and highlights Mission2.
        Assert.Equal((m[0].texture1, m[1].texture2), (Shown(m[0]), Shown(m[1])));
        Click("StartButton");
        Assert.Equal(("Level1_Talvonor", "WeaponSelectionScene"), (PlayerPrefs.GetString("selectedLevel"), Host.level));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J9_OffersScreenTextsAndBack()
    {
        Start();
        Click("StoreButton");
        // The prefs change after startup, so the More screen must read them again when it is
        // shown.
        PlayerPrefs.SetInt("totalcash", 14500);
        PlayerPrefs.SetInt("unlockedlevels", 3);
        Click("MoreButton");
        Assert.True(s.MoreScene.activeSelf);
        Assert.Equal("14,500", Text("text_total_cash"));
        Assert.Equal("3", Text("text_total_rank"));
        Click("Back Btn");
        Assert.True(s.WeaponSelectionScene.activeSelf);
        Assert.False(s.MoreScene.activeSelf);

        // On Android, Escape from More returns to the panel that opened it, and prevSceneName
        // becomes MoreGUI.
        Host.SetPlatform(RuntimePlatform.Android);
        s.LoadMoreScene(s.WeaponSelectionScene);
        Host.Frame();
        Escape();
        Assert.True(s.WeaponSelectionScene.activeSelf);
        Assert.Equal("MoreGUI", s.prevSceneName);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J12_RateusAnswersAndRateUsDialogEvents()
    {
        Start(("rateus", 1));
        Rateus r = UnityEngine.Object.FindObjectOfType<Rateus>();
        // The dialog reports to the main menu panel, whose EnableButtons message switches its
        // buttons on and off.
        Assert.Same(s.MainMenuScene, r.senderObj);
        foreach (var (answer, saved) in new (Action<GameObject>, int)[] { (r.likeItButton_OnClickListener, 3), (r.notNowButton_OnClickListener, 0) })
        {
            // Each pass reactivates the dialog and disables the buttons first, so each listener's
            // effect is observed from the same starting state.
            r.gameObject.SetActive(true);
            s.MainMenuScene.SendMessage("EnableButtons", false);
            answer(null);
            Assert.Equal(saved, Pref("rateus"));
            Assert.False(r.gameObject.activeSelf);
            Assert.True(Enabled("PlayButton"));
        }

        // The dialog is created with new and its OnGUI is called by hand. Clicks fire only after
        // Show.
        var d = new RateUsDialog();
        string clicked = null;
        d.RateUs_Button_Sure_OnClick += () => clicked = "sure";
        d.RateUs_Button_Later_OnClick += () => clicked = "later";
        void ClickAt(float x)
        {
            GUI.drawn.Clear();
            // A screen y of 300 is 340 from the top in GUI space. That falls inside the 600x400
            // dialog at (180,120), where x 300 hits "sure" and x 540 hits "later".
            Host.mousePosition = new Vector3(x, 640 - 340, 0);
            Host.ReleaseMouse();
            d.OnGUI();
            Host.Frame();
        }
        ClickAt(300);
        Assert.Null(clicked);
        // Before Show, nothing is drawn and no event fires.
        Assert.Empty(GUI.drawn);
        d.Show();
        ClickAt(300);
        Assert.Equal("sure", clicked);
        Assert.Equal(new[] { "bg_transparent", "Dialog_Rateus" }, GUI.drawn.ConvertAll(g => g.texture.name));
        Assert.Equal(new Rect(180, 120, 600, 400), GUI.drawn[1].rect);
        ClickAt(540);
        Assert.Equal("later", clicked);
        d.Hide();
        Assert.False(d.isShown);
    }
}
