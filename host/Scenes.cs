// The scenes that Unity would load from scene files, built here in code and registered by the
// names Application.LoadLevel uses; prefabs are kept out of the scene. The art is missing: a
// sprite's name stands in for its picture.
using UnityEngine;

public static partial class Scenes
{
    // The Sea scene's Bomb prefab, which the host's "bomb" command drops.
    public static GameObject bomb;

    public static void Register()
    {
        Engine.Register("SniperWelcome", Welcome);
        Engine.Register("SniperMenu", Menu);
        Engine.Register("Sea", Sea);
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(this GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

    static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static GameObject Inactive(this GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // An NGUI button: [BoxCollider, UIButtonSound] and a child Background [UISprite].
    static GameObject Button(string name, GameObject parent, string sprite = null)
    {
        var button = Obj(name, parent);
        button.Add<BoxCollider>();
        button.Add<UIButtonSound>();
        Sprite("Background", button, sprite ?? name);
        return button;
    }

    static UISprite Sprite(string name, GameObject parent, string sprite = null, bool enabled = true)
    {
        var s = Obj(name, parent).Add<UISprite>();
        s.spriteName = sprite ?? name;
        s.enabled = enabled;
        return s;
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).Add<UILabel>();
        label.text = text;
        return label;
    }

    static void Welcome()
    {
        Obj("Welcome").Add<Welcome>();
        var music = Obj("Music", null, "Music");
        music.Add<AudioSource>();
        music.Add<SceneMusic>();
        Obj("Ad", null, "Ad").Add<MyAdManger>();
        Obj("Cb", null, "Cb").Add<MyCBManager>();
        var panel = Obj("Panel", Obj("Camera"));
        Button("BPlay", panel).Add<BPlay>();
        Button("BSetting", panel).Add<BSetting>();
        Button("BMore", panel).Add<BMore>();
        var exitPanel = Engine.Prefab(Obj("ExitPanel"));
        Button("BCancel", exitPanel).Add<ButttonCancel>();
        Button("BQuit", exitPanel).Add<ExitGame>();
        Button("BExit", panel).Add<BExit>().exitPanel = exitPanel;
    }

    static void Menu()
    {
        var menu = Obj("Menu").Add<Menu>();
        Obj("Ad", null, "Ad").Add<MyAdManger>();
        Obj("Cb", null, "Cb").Add<MyCBManager>();
        Obj("LeaderBoard", null, "LeaderBoard").Add<Leaderboards>();
        var panel = Obj("Panel", Obj("Camera"));
        var panels = Obj("BackGround", panel).Add<DealButtons>();
        var loading = Sprite("Loading", panel).gameObject.Inactive();
        Button("BBack", panel).Add<MenuSceneButtons>();
        Button("BNewGame", panel, "DefenseUI_125").Add<MenuSceneButtons>();
        Button("BMap", panel, "DefenseUI_121").Add<MenuSceneButtons>();
        Button("BPlay", panel).Add<MenuSceneButtons>().loading = loading;
        Button("BSetting", panel).Add<MenuSceneButtons>();
        Button("BShop", panel, "DefenseUI_123").Add<MenuSceneButtons>();
        Button("BMore", panel).Add<BMore>();
        Button("BRank", panel);
        var settingPanel = SettingPanel();
        Button("BOption", panel).Add<Setting>().settingPanel = settingPanel;
        panels.panels = new[] { MapPanel(), settingPanel, ShopPanel(), MorePanel() };

        var rate = Engine.Prefab(Obj("RatePanel"));
        Button("BRate", rate).Add<Rate>();
        Button("BLater", rate).Add<Later>();
        Button("BDontShow", rate).Add<DontShow>();
        menu.ratePanel = rate;
    }

    static GameObject MapPanel()
    {
        var map = Engine.Prefab(Obj("MapPanel"));
        Sprite("map1", map);
        Sprite("map2", map);
        var pages = new GameObject[3];
        for (int page = 0; page < 3; page++)
        {
            pages[page] = Engine.Prefab(Obj("Levels" + (page + 1)));
            for (int level = page * 15 + 1; level <= page * 15 + 15; level++)
            {
                var button = Button(level.ToString(), pages[page]);
                button.Add<Level1>();
                foreach (var part in new[] { "Lock", "Unlock", "Select" }) Sprite(part, button);
                Sprite("CheckSprite", button, null, false);
            }
        }
        // BMap1 starts last, so map 1 is the one chosen when the panel opens.
        Button("BMap2", map).Add<MapPanelButtons>().blocksList = pages;
        Button("BMap1", map).Add<MapPanelButtons>().blocksList = pages;
        Button("BNext", map).Add<ButtonDownUp>();
        Button("BPrev", map).Add<ButtonDownUp>();
        var rank1 = Button("BRank1", map);
        rank1.Add<rank1>();
        Label("Score1", rank1).gameObject.Add<ScoreMap1>();
        var rank2 = Button("BRank2", map);
        rank2.Add<rank2>();
        Label("Score2", rank2).gameObject.Add<ScoreMap2>();
        Label("Score3", map).gameObject.Add<ScoreMap3>();
        Label("Score4", map).gameObject.Add<ScoreMap4>();
        return map;
    }

    static GameObject SettingPanel()
    {
        var setting = Engine.Prefab(Obj("SettingPanel"));
        var reset = Button("BReset", setting).Add<Reset>();
        reset.volumeSlider = Slider("VolumeSlider", setting, "VolumeValue", out reset.volumeValue);
        reset.volumeValue.gameObject.Add<LVolumeValue>();
        reset.lSlider = Slider("LSlider", setting, "LValue", out reset.lValue);
        reset.lValue.gameObject.Add<LSensitivityValue>();
        reset.rSlider = Slider("RSlide", setting, "RValue", out reset.rValue);
        reset.rValue.gameObject.Add<RSensitivityValue>();
        return setting;
    }

    // A settings slider [UISlider, Slider] whose changes go to its value label.
    static UISlider Slider(string name, GameObject parent, string labelName, out UILabel label)
    {
        label = Label(labelName, parent);
        var slider = Obj(name, parent).Add<UISlider>();
        slider.eventReceiver = label.gameObject;
        slider.gameObject.Add<Slider>();
        return slider;
    }

    static GameObject ShopPanel()
    {
        var shop = Engine.Prefab(Obj("ShopPanel"));
        Label("LabelCoin", shop).gameObject.Add<Money>();
        var notice = Label("Notice", shop);
        notice.enabled = false;
        notice.gameObject.Add<Notice>();
        var noticeScript = notice.GetComponent<Notice>();
        Label("Medicine", shop).gameObject.Add<MedicineNum>();
        var items = new GameObject[8];
        items[0] = Obj("ItemBomb", shop);
        var buyBomb = Button("BBuyBomb", items[0]).Add<BuyGuns>();
        buyBomb.notice = noticeScript;
        buyBomb.bombLabel = Label("BombLeft", items[0]);
        buyBomb.bombLabel.gameObject.Add<GunBulletLeft>();
        string[] guns = { "MP7A1", "AW50", "AS50", "Bazooka", "M134", "AWP", "M4A1" };
        for (int i = 0; i < guns.Length; i++)
        {
            string gun = guns[i];
            var item = items[i + 1] = Obj("Item" + gun, shop);
            var buyBullet = Button("BBuy" + gun + "Bullet", item).Add<BuyGuns>();
            buyBullet.notice = noticeScript;
            var bulletLeft = Obj("BulletLeft", item);
            buyBullet.bulletLeft = Label(gun + "Left", bulletLeft);
            buyBullet.bulletLeft.gameObject.Add<GunBulletLeft>();
            var equip = Obj(gun + "equip", item);
            equip.Add<BoxCollider>();
            equip.Add<UIButtonSound>();
            equip.Add<WeaponEquipped>();
            Label("Label", equip);
            Sprite("green", equip);
            Sprite("gray", equip);
            if (gun == "AWP" || gun == "M4A1") continue;
            // A gun to buy: its ammo button and count show once it is owned.
            buyBullet.gameObject.Inactive();
            bulletLeft.Inactive();
            var buyGun = Button("BBuy" + gun, item).Add<BuyGuns>();
            buyGun.notice = noticeScript;
            buyGun.buyBullet = buyBullet.gameObject;
            buyGun.bulletLefts = bulletLeft;
            buyGun.equipped = equip;
        }
        foreach (var name in new[] { "BLeft", "BRight" }) Button(name, shop).Add<shopLeftRight>().objToSell = items;
        return shop;
    }

    static GameObject MorePanel()
    {
        var more = Engine.Prefab(Obj("MorePanel"));
        Button("BLinkCS", more).Add<LinkCS>();
        Button("BLinkSniper", more).Add<LinkSniper>();
        return more;
    }

    static void Sea() { }
}
