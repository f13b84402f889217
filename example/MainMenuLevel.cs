/*
 * Builds the main-menu scene in code by creating named GameObjects at local coordinates under
 * their parents. It sets up a HUD camera, two text meshes and a set of buttons, each with a sprite
 * renderer, a collider and a DialogButton that carries an integer Tagging. The four screen roots
 * are children of the SceneSwitcher object, and its fields point at them. Each screen root then
 * gets its script and its buttons as children. The WeaponSelectionScript and MoreScene fields are
 * filled with the objects created for them, so those arrays line up index by index with the
 * buttons.
 */
using UnityEngine;

/// <summary>The engine's part for the level "newmainmenu": its objects under the names the scripts look up.
/// A HUD camera (100 pixels a unit on a 960x640 screen) looks along z at buttons with box colliders.</summary>
public static class MainMenuLevel
{
    public static void Build()
    {
        // A z of -10 puts the camera in front of everything else, which is built at z 0, and it
        // looks along +z with its default rotation.
        GameObject cam = Obj("HUDCamera", null, 0, 0, -10);
        cam.tag = "HUDCamera";
        Camera c = cam.AddComponent<Camera>();
        c.orthographic = true;
        // Half the view height in units: 640 pixels / 100 pixels a unit / 2 = 3.2, so y spans -3.2
        // to 3.2 and, at 960 wide, x spans -4.8 to 4.8.
        c.orthographicSize = 3.2f;
        Obj("text_total_cash", null, -3, 2.8f).AddComponent<TextMesh>();
        Obj("text_total_rank", null, 3, 2.8f).AddComponent<TextMesh>();
        GameObject loading = Obj("LoadingBackground");
        Obj("AdMob");
        Button("OkButton", Obj("LockedMissionDialog").transform, 0, -1);

        // SceneSwitcher comes first, so its Start shows one screen before the screens' scripts start.
        SceneSwitcher s = Obj("SceneSwitcher").AddComponent<SceneSwitcher>();
        s.LoadingBackground = loading;
        s.MainMenuScene = Obj("MainMenuGUI", s.transform);
        s.LevelSelectionScene = Obj("LevelSelectionGUI", s.transform);
        s.WeaponSelectionScene = Obj("WeaponSelectionGUI", s.transform);
        s.MoreScene = Obj("MoreGUI", s.transform);

        Transform menu = s.MainMenuScene.transform;
        menu.gameObject.AddComponent<MainMenuScript>();
        Button("PlayButton", menu, 0, 0);
        Button("MoreButton", menu, -3, -2);
        Button("RateUsButton", menu, -1.5f, -2);
        Button("FBlike", menu, 1.5f, -2);
        Button("StoreButton", menu, 3, -2);
        Transform rating = Obj("RatingDialog", menu).transform;
        rating.gameObject.AddComponent<Rateus>();
        Button("button_likeit", rating, -2, 1.8f);
        Button("button_notnow", rating, 0, 1.8f);
        Button("button_bug", rating, 2, 1.8f);

        // Mission 1 is always unlocked; mission 2 is locked until "l1m2" is saved as 1.
        Transform levels = s.LevelSelectionScene.transform;
        // x = 3i - 4.5 places mission 1 at -1.5 and mission 2 at 1.5, and i also becomes the
        // button's Tagging, so each button carries its mission number.
        for (int i = 1; i <= 2; i++) Button("Mission" + i, levels, 3 * i - 4.5f, 0.5f, i).tag = "Button";
        Button("StartButton", levels, 0, -2.7f);

        Transform shop = s.WeaponSelectionScene.transform;
        WeaponSelectionScript w = shop.gameObject.AddComponent<WeaponSelectionScript>();
        w.weaponsLabelButtons = new GameObject[3];
        w.weaponsArray = new GameObject[3];
        w.powerBarsArray = new GameObject[3];
        string[] guns = { "L42", "M21", "AS50" };
        for (int i = 0; i < 3; i++)
        {
            // The rows sit at y 1, 0 and -1, and Tagging is the row index 0 to 2, the same index
            // used for weaponsArray, powerBarsArray and guns.
            w.weaponsLabelButtons[i] = Button("Weapon" + i, shop, -3.5f, 1 - i, i).gameObject;
            Obj("Highlight", w.weaponsLabelButtons[i].transform);
            w.weaponsArray[i] = Obj(guns[i], shop);
            w.powerBarsArray[i] = Obj("PowerBar" + i, shop);
        }
        w.buttonHover = Obj("Hover", shop);
        Obj("text_Buy", shop);
        Obj("text_Cost", shop).AddComponent<TextMesh>();
        Obj("UnlockAll", shop);
        Obj("Locked", shop);
        Button("BackButton", shop, -4, -2.7f);
        // This shares its name with the main menu's MoreButton, but each one sits under its own
        // screen root.
        Button("MoreButton", shop, 4, -2.7f);
        Button("BuyButton", shop, 2, -1.5f);
        Button("GunPassButton", shop, 0, -2.7f);
        Button("GunpassBuyButton", shop, 2, -2.7f);
        Button("RestoreButton", shop, -2, -2.7f);

        Transform more = s.MoreScene.transform;
        MoreScene m = more.gameObject.AddComponent<MoreScene>();
        m.offerButtons = Obj("Offers", more);
        // The five offers sit at x -3, -1.5, 0, 1.5 and 3, with Tagging 0 to 4.
        for (int i = 0; i < 5; i++) Button("Offer" + i, m.offerButtons.transform, 1.5f * i - 3, 0, i);
        Button("Back Btn", more, -4, -2.7f);
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        // The parent is set before localPosition; the coordinates given are therefore relative to
        // the parent, and the parent assignment cannot move them.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Buttons that need no number keep Tagging 0.
    /// </summary>
    static DialogButton Button(string name, Transform parent, float x, float y, int tag = 0)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Collider>();
        DialogButton b = go.AddComponent<DialogButton>();
        b.Tagging = tag;
        return b;
    }
}
