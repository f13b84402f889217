/*
 * Checks the weapon upgrade screen against its saved data. Each test stores a selected gun and
 * cash in PlayerPrefs and builds the scene with Scene. It then calls the part and upgrade button
 * handlers and asserts on the price text, the saved cash and levels, the stat bar scales, the
 * highlight objects and the sound plays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponUpgradeTests : EngineTest
{
    NewWeaponSelectionScript screen;
    WeaponUpgradeScript up;
    WeaponInfoVisualScript info;
    GameObject dialog;

    // The weapon selection screen with its upgrade panel, stat bars, click sounds and cash dialog.
    void Scene(int gun, int cash)
    {
        // The prefs are written before any component is made or a frame runs, so they are already
        // in place when the scripts first update.
        PlayerPrefs.SetInt("SelectedGun", gun);
        PlayerPrefs.SetInt("totalcash", cash);
        screen = Make<NewWeaponSelectionScript>("Screen");
        screen.upgradeNotCashdialog = new Sprite(null);
        Make<AudioSource>("btnClickSound");
        Make<AudioSource>("UpgradeBtnClickSound");
        dialog = new GameObject("NotEnoughCashDialog");
        // The not-enough-cash test reads this child Image through GetChild(0) to see which sprite
        // was shown.
        Make<Image>("Image", dialog.transform);
        up = Make<WeaponUpgradeScript>("Upgrade");
        (up.BulletSelected, up.clipSelected, up.scopeSelected, up.gripSelected) = (new("b"), new("c"), new("s"), new("g"));
        up.upgradeText = Make<Text>("Price");
        info = Make<WeaponInfoVisualScript>("Info");
        (info.damage, info.distance, info.handling, info.zoom, info.bullets, info.reload) = (new("d"), new("di"), new("h"), new("z"), new("bu"), new("r"));
        // One frame runs here, so the bars and text have been updated before a test reads them.
        Host.Frame();
    }

    // Bar lengths: damage, distance, handling, zoom, bullets, reload.
    float[] Bars()
    {
        Host.Frame();
        // Scales are rounded to three decimals so they compare exactly with literals such as .1f.
        return new[] { info.damage, info.distance, info.handling, info.zoom, info.bullets, info.reload }
            .Select(b => (float)System.Math.Round(b.transform.localScale.x, 3)).ToArray();
    }

    /// <summary>
    /// The played list on the found AudioSource counts how many times that sound went off.
    /// </summary>
    static AudioSource Sound(string name) => GameObject.Find(name).GetComponent<AudioSource>();

    [Fact]
    public void J10_BuyBulletUpgradesToMaxedOut()
    {
        // The three bullet upgrades cost 50, 150 and 250, so 500 falls to 450 and then to 50. The
        // level goes from 1 to 4, and Gun1Upgrades counts the three purchases.
        Scene(1, 500);
        Assert.Equal(new[] { .1f, .1f, .1f, .1f, .1f, .1f }, Bars());
        up.bulletbuttonclicked();
        Assert.Equal("50", up.upgradeText.text);
        up.UpgradedButtonClicked();
        Assert.Equal(("150", 450, 2), (up.upgradeText.text, PlayerPrefs.GetInt("totalcash"), PlayerPrefs.GetInt("Gun1Bullet")));
        Assert.Equal(new[] { .2f, .1f, .1f, .1f, .2f, .1f }, Bars());
        Assert.True(up.BulletSelected.activeSelf && !up.clipSelected.activeSelf);
        up.UpgradedButtonClicked();
        up.UpgradedButtonClicked();
        Assert.Equal(("Maxed Out", 50, 4, 3f), (up.upgradeText.text, PlayerPrefs.GetInt("totalcash"), PlayerPrefs.GetInt("Gun1Bullet"), PlayerPrefs.GetFloat("Gun1Upgrades")));
        // A click when maxed out leaves the cash and level as they are, but it still plays the
        // upgrade sound, which makes four plays.
        up.UpgradedButtonClicked();
        Assert.Equal((50, 4, 4), (PlayerPrefs.GetInt("totalcash"), PlayerPrefs.GetInt("Gun1Bullet"), Sound("UpgradeBtnClickSound").played.Count));
        up.clipbuttonclicked();
        up.bulletbuttonclicked();
        // Right after the part buttons the text reads "0". It reads "Maxed Out" only after the
        // frame that Bars runs.
        Assert.Equal("0", up.upgradeText.text);
        Assert.Equal(new[] { .4f, .1f, .1f, .1f, .4f, .1f }, Bars());
        Assert.Equal("Maxed Out", up.upgradeText.text);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J10_PartsOfGunTwoMoveTheirBars()
    {
        // The four upgrades spend exactly 1550, which leaves 0, and grip bought twice moves
        // handling by .2.
        Scene(2, 1550);
        Assert.Equal(new[] { .4f, .4f, .4f, .4f, .4f, .4f }, Bars());
        up.clipbuttonclicked();
        up.UpgradedButtonClicked();
        up.scopebuttonclicked();
        up.UpgradedButtonClicked();
        Assert.Equal("500", up.upgradeText.text);
        up.gripbuttonclicked();
        up.UpgradedButtonClicked();
        up.UpgradedButtonClicked();
        Assert.Equal(("1000", 0, 4f), (up.upgradeText.text, PlayerPrefs.GetInt("totalcash"), PlayerPrefs.GetFloat("Gun2Upgrades")));
        Assert.Equal(new[] { .4f, .5f, .6f, .5f, .4f, .5f }, Bars());
        Assert.True(up.gripSelected.activeSelf && !up.scopeSelected.activeSelf);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J10_ShortCashShowsTheDialog()
    {
        // 1000 is below the 1250 scope price, so the cash and the scope level stay as they were,
        // and the dialog gets the sprite and an iTween.
        Scene(3, 1000);
        Assert.Equal(new[] { .7f, .7f, .7f, .7f, .7f, .7f }, Bars());
        up.scopebuttonclicked();
        Assert.Equal("1250", up.upgradeText.text);
        up.UpgradedButtonClicked();
        Assert.Equal((1000, 1), (PlayerPrefs.GetInt("totalcash"), PlayerPrefs.GetInt("Gun3Scope", 1)));
        Assert.Same(screen.upgradeNotCashdialog, dialog.transform.GetChild(0).GetComponent<Image>().sprite);
        Assert.NotNull(dialog.GetComponent<iTween>());
        Assert.Equal((2, 0), (Sound("btnClickSound").played.Count, Sound("UpgradeBtnClickSound").played.Count));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J11_BackLeavesForLevelSelection()
    {
        // The back button sets the action to 1 and loads newmainmenu once a frame has run.
        Make<NewWeaponSelectionScript>("Screen");
        Make<WeaponSelectionEndScript>("End").BackButtonClicked();
        Host.Frame();
        Assert.Equal((1, "newmainmenu"), (GameConstants.Action, Host.level));
        Assert.Empty(Host.errors);
    }
}
