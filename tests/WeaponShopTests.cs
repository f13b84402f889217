/*
 * Tests the weapon shop opened with StoreButton. Each gun shows a model and power bar, and a
 * locked gun also shows Locked, BuyButton and text_Cost. Buying succeeds only if totalcash covers
 * the cost; it then sets weaponN and selectedWeapon. The arrow listeners wrap around the three
 * guns. Back returns to the panel that opened the shop and applies the chosen gun's name and kill
 * power.
 */
using UnityEngine;
using Xunit;

public class WeaponShopTests : MenuTest
{
    /// <summary>
    /// Found through the panel's transform because text_Cost is hidden for owned guns, and
    /// GameObject.Find skips inactive objects.
    /// </summary>
    TextMesh Cost => s.WeaponSelectionScene.transform.FindChild("text_Cost").GetComponent<TextMesh>();

    WeaponSelectionScript Open(params (string, int)[] saved)
    {
        Start(saved);
        Click("StoreButton");
        return s.WeaponSelectionScene.GetComponent<WeaponSelectionScript>();
    }

    [Fact]
    public void J8_PickAndBuy()
    {
        Open(("totalcash", 5000));
        Assert.True(On("L42") && On("PowerBar0"));
        Assert.False(On("M21") || On("Locked") || On("BuyButton"));
        Click("Weapon1");
        Assert.True(On("M21") && On("PowerBar1") && On("Locked") && On("BuyButton"));
        Assert.False(On("L42") || On("PowerBar0"));
        Assert.Equal("4,500", Text("text_Cost"));
        Click("BuyButton");
        // Buying costs 4500, leaving 5000 - 4500 = 500.
        Assert.Equal(500, Pref("totalcash"));
        Assert.Equal(1, Pref("weapon1"));
        Assert.Equal(1, Pref("selectedWeapon"));
        Assert.Equal(500, GameConstants.totalCash);
        Assert.Equal("500", Text("text_total_cash"));
        Assert.False(On("Locked") || On("BuyButton") || On("text_Cost"));

        Click("Weapon2");
        Assert.Equal("12,000", Text("text_Cost"));
        // 12,000 exceeds the 500 saved, so nothing is charged and the gun stays locked.
        Click("BuyButton");
        Assert.Equal(500, Pref("totalcash"));
        Assert.Equal(0, Pref("weapon2"));
        Assert.True(On("Locked") && On("AS50"));
        Click("Weapon0");
        Assert.False(On("Locked") || On("BuyButton") || On("text_Cost"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J8_NextAndPreviousWrap()
    {
        WeaponSelectionScript w = Open();
        // Previous from gun 0 wraps to gun 2, and Next from there returns to gun 0.
        w.previousButton_OnClickListener(null);
        Assert.True(On("AS50") && On("Locked"));
        Assert.False(On("L42"));
        Assert.Equal("12,000", Cost.text);
        w.nextButton_OnClickListener(null);
        Assert.True(On("L42"));
        Assert.False(On("AS50") || On("Locked"));
        Assert.Equal("0", Cost.text);
        w.nextButton_OnClickListener(null);
        Assert.True(On("M21"));
        Assert.Equal("4,500", Cost.text);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J8_BuyAfterArrowsChargesOnlyForTheShownLockedGun()
    {
        WeaponSelectionScript w = Open(("totalcash", 20000));
        Click("Weapon1");
        w.previousButton_OnClickListener(null);
        // The arrow now shows the owned gun 0, so Buy charges nothing.
        Click("BuyButton");
        Assert.Equal(20000, Pref("totalcash"));
        w.previousButton_OnClickListener(null);
        Click("BuyButton");
        // Only the shown AS50 is paid for: 20000 - 12000 = 8000.
        Assert.Equal((8000, 0, 1, 2), (Pref("totalcash"), Pref("weapon1"), Pref("weapon2"), Pref("selectedWeapon")));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J8_BackReturnsWhereItCameFromAndMoreOpensOffers()
    {
        Open(("weapon1", 1), ("weapon2", 1));
        Click("Weapon2");
        Click("Weapon1");
        Click("Weapon0");
        Click("Weapon1");
        // The last gun clicked, M21, is applied on Back with kill power 13.
        Click("BackButton");
        Assert.True(s.MainMenuScene.activeSelf);
        Assert.False(s.WeaponSelectionScene.activeSelf);
        Assert.Equal("M21", GameConstants.SelectedWeaponName);
        Assert.Equal(13, GameConstants.SelectedWeaponKillPower);

        Click("PlayButton");
        s.LoadWeaponSelectionScene(s.LevelSelectionScene);
        Host.Frame();
        Click("Weapon2");
        Click("BackButton");
        Assert.True(s.LevelSelectionScene.activeSelf);
        Assert.Equal("AS50", GameConstants.SelectedWeaponName);
        Assert.Equal(10, GameConstants.SelectedWeaponKillPower);

        s.LoadWeaponSelectionScene(s.LevelSelectionScene);
        Host.Frame();
        Click("MoreButton");
        Assert.True(s.MoreScene.activeSelf);
        Assert.False(s.WeaponSelectionScene.activeSelf);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void J8_RecommendedWeaponAndStorePurchase()
    {
        GameConstants.recommendedWeapon = 2;
        Open();
        Assert.True(On("AS50") && On("PowerBar2") && On("Locked") && On("BuyButton"));
        Assert.Equal("12,000", Cost.text);
        // A "gunpass" purchase unlocks every gun and sets unlock_all.
        s.WeaponSelectionScene.SendMessage("StoreSuccessfullPurchaseEventListener", "gunpass");
        Assert.Equal(1, Pref("weapon0") & Pref("weapon1") & Pref("weapon2") & Pref("unlock_all"));
        Assert.False(On("Locked") || On("BuyButton") || On("GunPassButton") || On("text_Buy"));
        Assert.Empty(Host.errors);
    }
}
