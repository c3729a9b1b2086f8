// The scenes that Unity would load from scene files, built here in code and registered by the
// names Application.LoadLevel uses; prefabs are kept out of the scene. The art is missing: a
// sprite's name stands in for its picture.
using UnityEngine;

public static partial class Scenes
{
    // The Sea scene's Bomb prefab, which the host's "bomb" command drops.
    public static GameObject bomb;

    /// <summary>
    /// Each name is paired with the method that builds that scene; Program calls this before
    /// loading SniperWelcome, and Level and PlayerHealth load SniperMenu by the same name.
    /// </summary>
    public static void Register()
    {
        Engine.Register("SniperWelcome", Welcome);
        Engine.Register("SniperMenu", Menu);
        Engine.Register("Sea", Sea);
    }

    /// <summary>
    /// Makes a named object, tagged and parented only when those arguments are given; without a
    /// parent it sits at the root.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Returns the new component, not the object, so Button(...).Add&lt;BPlay&gt;() yields the
    /// script, and a chain that needs the object goes through .gameObject.
    /// </summary>
    static T Add<T>(this GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

    /// <summary>
    /// Sets the world position and returns the object so the call can end a chain; on a child it is
    /// still a world position, not one relative to the parent.
    /// </summary>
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
        // The collider and UIButtonSound make Show list the object as a button and let click reach
        // it; the Background sprite takes the button's own name unless one is given, so
        // Button("BPlay", panel) shows sprite BPlay.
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
        // The exit panel with its cancel and quit buttons is made a prefab, and BExit, built after
        // it, gets it as exitPanel.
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
        // DealButtons receives the map, setting, shop and more panels in that order, so reordering
        // the array changes which index reaches which panel.
        var panels = Obj("BackGround", panel).Add<DealButtons>();
        // The loading sprite starts inactive and goes to the BPlay button's MenuSceneButtons as
        // its loading object.
        var loading = Sprite("Loading", panel).gameObject.Inactive();
        Button("BBack", panel).Add<MenuSceneButtons>();
        Button("BNewGame", panel, "DefenseUI_125").Add<MenuSceneButtons>();
        Button("BMap", panel, "DefenseUI_121").Add<MenuSceneButtons>();
        Button("BPlay", panel).Add<MenuSceneButtons>().loading = loading;
        Button("BSetting", panel).Add<MenuSceneButtons>();
        Button("BShop", panel, "DefenseUI_123").Add<MenuSceneButtons>();
        Button("BMore", panel).Add<BMore>();
        // BRank gets the button parts and no script of its own.
        Button("BRank", panel);
        // One setting panel object is shared: BOption's Setting and the DealButtons array hold the
        // same reference.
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
        // Three pages of fifteen level buttons, 45 in all, the cap Level.Win puts on unlocking:
        // page 2 runs levels 31 to 45, since 2*15+1 is 31.
        for (int page = 0; page < 3; page++)
        {
            pages[page] = Engine.Prefab(Obj("Levels" + (page + 1)));
            for (int level = page * 15 + 1; level <= page * 15 + 15; level++)
            {
                // Each level button is named by its number and holds Lock, Unlock and Select
                // sprites plus a CheckSprite that starts disabled.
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
        // The first two rank buttons carry their own scripts and score labels; Score3 and Score4
        // are plain labels on the map.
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
        // Passing Reset's field as out stores the label there directly, so the next line can give
        // it its value script; the two sensitivity sliders follow the same pairing.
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
        // The label is made first so it can be the slider's eventReceiver, which gets
        // OnSliderChange each time sliderValue changes to a new value.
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
        // One Notice script, on a label that starts disabled, is shared by every buy button.
        var noticeScript = notice.GetComponent<Notice>();
        Label("Medicine", shop).gameObject.Add<MedicineNum>();
        // Slot 0 holds the bomb item and slots 1 to 7 the guns, one past their index in the list
        // below, so AS50 at index 2 lands in items[3]; both arrow buttons share this array.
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
            // The equip object has a collider and UIButtonSound like a button but no Background
            // sprite; its label and green and gray sprites sit under it.
            var equip = Obj(gun + "equip", item);
            equip.Add<BoxCollider>();
            equip.Add<UIButtonSound>();
            equip.Add<WeaponEquipped>();
            Label("Label", equip);
            Sprite("green", equip);
            Sprite("gray", equip);
            // AWP and M4A1 stop here: their ammo button and count stay active and they get no buy
            // button, matching MyDefine.InitEquip, which always equips them.
            if (gun == "AWP" || gun == "M4A1") continue;
            // A gun to buy: its ammo button and count show once it is owned.
            buyBullet.gameObject.Inactive();
            bulletLeft.Inactive();
            // The buy button holds the ammo button, the ammo count and the equip object it works
            // on.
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

    // The beach: the player at z 30 looks toward -z, where the enemies come from the sea.
    static void Sea()
    {
        // Level receives its prefabs, labels, life bar and spawn points as the scene is built
        // below.
        var level = Obj("Level").Add<Level>();
        var mainCamera = Obj("Main Camera", null, "MainCamera").At(0, 3, 30);
        // Turning 180 degrees about y points the camera from z 30 toward -z.
        mainCamera.transform.rotation = Quaternion.Euler(0, 180, 0);
        var camera = mainCamera.Add<Camera>();

        var panel = Obj("Panel", Obj("Camera"));
        // The MyAim tag is what PlayerWeapons.TakeOut searches for to set the gun.
        var aim = Obj("MyAim", panel, "MyAim");
        aim.Add<BoxCollider>();
        Sprite("Background", aim, "aim");
        var myAim = aim.Add<MyAim>();
        myAim.nearHigh = Sprite("NearHigh", panel, null, false);
        myAim.nearLow = Sprite("NearLow", panel, null, false);
        // The range slider starts inactive and sends its OnSliderChange to the aim object.
        myAim.NearToFar = Obj("NearToFar", panel).Add<UISlider>();
        myAim.NearToFar.eventReceiver = aim;
        myAim.NearToFar.gameObject.Inactive();
        myAim.theMainCamera = camera;
        var right = Obj("RightControl", panel);
        right.Add<BoxCollider>();
        myAim.rightControl = right.Add<RightControl>();
        var fire = Obj("BFire", panel);
        fire.Add<BoxCollider>();
        fire.Add<FirstFire>();
        myAim.buttonsDisabledWhenAiming = new[] { fire };
        Sprite("HeadShot", panel, null, false).gameObject.Add<headShoot>();
        level.scoreLabel = Label("Score", panel, "0");
        // The life bar starts inactive; Level.SetEnemyLifeBar activates it and places it at a hit
        // enemy.
        level.lifeBar = Obj("LifeBar", panel).Add<UISlider>();
        level.lifeBar.gameObject.Inactive();
        var coinLabel = Engine.Prefab(Obj("CoinLabel"));
        coinLabel.Add<UILabel>();
        coinLabel.Add<CoinLabel>();
        Obj("ScoreLabel", panel).Add<ScoreLabel>().coinLabel = coinLabel.transform;
        var hands = new GameObject[6];
        // Hand and gun objects come in pairs for AWP, AW50 and AS50; indices 0 to 5 go to MyAim's
        // fields in that same order.
        string[] handNames = { "AWPHand", "AWPGun", "AW50Hand", "AW50Gun", "AS50Hand", "AS50Gun" };
        for (int i = 0; i < 6; i++)
        {
            hands[i] = Obj(handNames[i]);
            hands[i].Add<SkinnedMeshRenderer>();
        }
        myAim.wapHand = hands[0];
        myAim.wapGun = hands[1];
        myAim.aw50Hand = hands[2];
        myAim.aw50Gun = hands[3];
        myAim.as50Hand = hands[4];
        myAim.as50Gun = hands[5];

        // Made after the scope, so the scope's Awake runs before the first gun is taken out.
        var player = Obj("Player", null, "Player").At(0, 2, 30);
        player.Add<PlayerHealth>();
        player.Add<PlayerWeapons>();
        player.Add<SetEquippedWwapon>();
        // PlayerWeapons.TakeOut plays takeOut, and this event calls TakeOutEndFunction at time 1
        // of it.
        player.Add<Animator>().AddEvent("takeOut", "TakeOutEndFunction", 1);
        player.Add<TakeOutEnd>();
        player.Add<AWPFireEnd>();
        player.Add<ReloadStart>();
        // EnemyShoot finds this child by the name theTarget under the Player-tagged object and
        // damages whatever its parent is, so it must stay a direct child of Player.
        Obj("theTarget", player).At(0, 2, 30);

        // These markers are found by tag; Level.SendEnemies picks a random shipbornpos for the
        // ship and a random tankdes for the tank.
        Obj("shootdirection", null, "shootdirection").At(0, 0, 24);
        Obj("persondes", null, "persondes").At(-6, 0, -4);
        Obj("persondes", null, "persondes").At(0, 0, -8);
        Obj("persondes", null, "persondes").At(6, 0, -2);
        Obj("tankdes", null, "tankdes").At(-4, 0, -14);
        Obj("tankdes", null, "tankdes").At(5, 0, -12);
        Obj("shipdes", null, "shipdes").At(0, 0, -15);
        Obj("shipbornpos", null, "shipbornpos").At(-8, 0, -60);
        Obj("shipbornpos", null, "shipbornpos").At(8, 0, -60);
        Obj("friendFirePos", null, "friendFirePos").At(0, 1, -6);
        Obj("personParent", null, "personParent");
        level.planeBornPositions = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // Each spawn point has a child named first 10 units further along z: for i 0 the plane
            // starts at (-20, 15, -70) with first at (-20, 15, -60), so it heads toward +z.
            var born = Obj("PlaneBornPos").At(i == 0 ? -20 : 20, 15, -70);
            Obj("first", born).At(i == 0 ? -20 : 20, 15, -60);
            level.planeBornPositions[i] = born.transform;
        }
        // The replacement points sit where FriendL and FriendR start; Level.DieLeftFriend and
        // DieRightFriend spawn the Friend prefab at them.
        level.leftFriendPosition = Obj("FriendPosL").At(12, 2, 26).transform;
        level.rightFriendPosition = Obj("FriendPosR").At(-10, 2, 26).transform;
        Friend("FriendL").At(12, 2, 26);
        Friend("FriendR").At(-10, 2, 26);
        level.friend = Engine.Prefab(Friend("Friend"));
        Obj("Hole").Add<WallHole>();
        Obj("Wreck").Add<TankOver>();

        var explosion = Engine.Prefab(Obj("Explosion"));
        explosion.Add<Explosion>();
        var medikit = Engine.Prefab(Obj("Medikit"));
        medikit.Add<Medikit>();
        // The bomb prefab is kept in the static field for the host's bomb command and shares the
        // explosion prefab with the plane.
        bomb = Engine.Prefab(Obj("Bomb"));
        bomb.Add<Bomb>().explosion = explosion;
        bomb.Add<MeshRenderer>();
        bomb.Add<BoxCollider>();
        bomb.Add<AudioSource>();
        bomb.Add<Rigidbody>().useGravity = true;

        // Person soldiers go to the ship's enemyPerson list and FlyPerson to the plane's flyEnemy
        // list, each with its own fire point and gun flash.
        var person = Engine.Prefab(Soldier("Person"));
        var personScript = person.Add<EenmyPerson>();
        personScript.shootEffect = Gun(person, out personScript.theFirePositionTransform);
        var flyPerson = Engine.Prefab(Soldier("FlyPerson"));
        var flyScript = flyPerson.Add<FlyEnemy>();
        flyScript.shootEffect = Gun(flyPerson, out flyScript.theFirePositionTransform);
        Obj("Enemy_fly", flyPerson);

        level.tank = Engine.Prefab(Enemy("Tank"));
        level.tank.Add<NavMeshAgent>();
        var tankScript = level.tank.Add<Tank>();
        tankScript.shootEffect = Gun(level.tank, out tankScript.theFirePositionTransform);

        var plane = level.plane = Engine.Prefab(Enemy("Plane"));
        var planeMy = plane.Add<PlaneMy>();
        plane.Add<Rigidbody>();
        planeMy.explosion = explosion;
        planeMy.explosinoPosition = Obj("ExplosionPos", plane).transform;
        planeMy.shootEffect = ShootEffect(plane);
        planeMy.shootEffect1 = ShootEffect(plane);
        planeMy.flyEnemy = new[] { flyPerson };
        planeMy.flyMedicine = medikit;
        planeMy.flyPositions = new Transform[3];
        // i - 1 spreads the three fly points to x -1, 0 and 1, one unit below the plane.
        for (int i = 0; i < 3; i++) planeMy.flyPositions[i] = Obj("FlyPos" + (i + 1), plane).At(i - 1, -1, 0).transform;

        var ship = level.ship = Engine.Prefab(Obj("Ship"));
        var shipScript = ship.Add<Ship>();
        ship.Add<NavMeshAgent>();
        shipScript.enemyPerson = new[] { person };
        shipScript.box = Obj("Box", ship).At(0, 1, 3);
        var standPos = Obj("standPos", ship);
        string[] slots = { "pos1", "pos2", "pos3", "pos5", "pos6", "pos7" };
        // i % 2 puts even slots at x -1 and odd ones at x 1, and i / 2 * 2 with integer division
        // gives z 2, 2, 0, 0, -2, -2; set while the ship sits at the origin, these world positions
        // equal local ones.
        for (int i = 0; i < slots.Length; i++) Obj(slots[i], standPos).At(i % 2 == 0 ? -1 : 1, 1, 2 - i / 2 * 2);
    }

    // An enemy: tag "AEnemy", [EnemyDamageReceiver, EnemyShoot, AudioSource] and a "LifeBarPos".
    static GameObject Enemy(string name)
    {
        // The AEnemy tag is what PlayerHealth uses to tell every enemy the player died, and what
        // Show uses to print an enemy's place.
        var enemy = Obj(name, null, "AEnemy");
        enemy.Add<EnemyDamageReceiver>();
        enemy.Add<EnemyShoot>();
        enemy.Add<AudioSource>();
        Obj("LifeBarPos", enemy).At(0, 2.2f, 0);
        return enemy;
    }

    // A soldier: an enemy that walks and whose shoot animations call ShootTrue.
    static GameObject Soldier(string name)
    {
        var soldier = Enemy(name);
        Shooter(soldier);
        return soldier;
    }

    static void Shooter(GameObject go)
    {
        // Both shoot animations call ShootTrue 0.3 into the clip; soldiers and friends share this
        // setup.
        var animator = go.Add<Animator>();
        animator.AddEvent("standShoot", "ShootTrue", 0.3f);
        animator.AddEvent("crouchShoot", "ShootTrue", 0.3f);
        go.Add<NavMeshAgent>();
    }

    // An enemy's fire point and gun flash.
    static GameObject Gun(GameObject enemy, out Transform firePosition)
    {
        // Set while the enemy sits at the origin, the fire point ends up 1.5 up and 0.5 along z
        // from it.
        firePosition = Obj("FirePos", enemy).At(0, 1.5f, 0.5f).transform;
        return ShootEffect(enemy);
    }

    static GameObject ShootEffect(GameObject parent)
    {
        var effect = Obj("ShootEffect", parent);
        effect.Add<MeshRenderer>();
        effect.Add<EnemyGunEffect>();
        return effect;
    }

    static GameObject Friend(string name)
    {
        // The friend tag lets Show print its place; the Target child's parent holds the Friend
        // script, which EnemyShoot.Attack needs when that child is its target.
        var friend = Obj(name, null, "friend");
        Shooter(friend);
        var script = friend.Add<Friend>();
        script.shootEffect = ShootEffect(friend);
        script.shootTargetTransform = Obj("Target", friend).At(0, 1, 0).transform;
        return friend;
    }
}
