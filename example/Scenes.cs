/*
 * Builds in code every scene and prefab the game loads by name or path. Register runs once from
 * Host.Start, before Menu loads. It maps each scene name and prefab path to a builder delegate:
 * Menu, GameLoader, one scene per entry of Levels.GetList, and the UI, projectile, player and
 * monster prefabs. Builders compose a few helpers and wire component fields straight to the
 * children they create: Node makes sized UI objects, Label, Picture and IconButton build on it,
 * and Box and Thing make world objects. Some builders load other registered prefabs by path and
 * look up their children by name, so those paths and child names must stay in step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene and prefab files would hold, built in code: the Menu, GameLoader and level
/// scenes, and every prefab the scripts load by path.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Host.Start loads "Menu" right after Register, so this name must match.
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("GameLoader", GameLoader);
        // Each level gets a scene under its own sceneName; one builder serves them all and
        // branches on the LevelInfo it is handed.
        foreach (Levels.LevelInfo level in Levels.GetList())
        {
            // A copy per iteration, so each lambda builds with the LevelInfo of its own entry.
            Levels.LevelInfo l = level;
            Engine.RegisterScene(l.sceneName, () => Level(l));
        }

        // These are the paths the builders below pass to Resources.Load, such as UI/LevelPoint and
        // UI/TopPanel in Menu and UI/FightUI in TutorialLevel.
        Engine.RegisterPrefab("UI/Popup", PopupPrefab);
        Engine.RegisterPrefab("UI/ShopDialog", ShopDialogPrefab);
        Engine.RegisterPrefab("UI/ShopItem", ShopItemPrefab);
        Engine.RegisterPrefab("UI/LevelConfirmDialog", LevelConfirmDialogPrefab);
        Engine.RegisterPrefab("UI/LevelPoint", LevelPointPrefab);
        Engine.RegisterPrefab("UI/PauseDialog", PauseDialogPrefab);
        Engine.RegisterPrefab("UI/FindingOpponentPopup", FindingOpponentPopupPrefab);
        Engine.RegisterPrefab("UI/TopPanel", TopPanelPrefab);
        Engine.RegisterPrefab("UI/FightUI", FightUIPrefab);
        // The three projectiles share one builder and differ only in their name and controller
        // type.
        Engine.RegisterPrefab("Bullet", () => Projectile<BulletController>("Bullet"));
        Engine.RegisterPrefab("Rocket", () => Projectile<RocketController>("Rocket"));
        Engine.RegisterPrefab("Impulse", () => Projectile<ImpulseController>("Impulse"));
        Engine.RegisterPrefab("PlayerCamera", PlayerCameraPrefab);
        Engine.RegisterPrefab("Player", PlayerPrefab);
        // Monsters differ here only in speed and damage; health is set later in
        // BotController.Start, for example 5 × (3 + 2) = 25 on level id 2.
        Engine.RegisterPrefab("Enemies/monster_01", () => Monster(2f, 5f));
        Engine.RegisterPrefab("Enemies/monster_02", () => Monster(3f, 3f));
        Engine.RegisterPrefab("Enemies/monster_03", () => Monster(1.5f, 10f));
    }

    // ---- building blocks ----

    static GameObject Node(string name, Transform parent, float w = 100, float h = 40, float x = 0, float y = 0)
    {
        // Makes a UI object of size w by h (100 by 40 unless given) at anchored position (x, y); a
        // null parent leaves it at the root, and SetParent with false keeps local rather than
        // world placement.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        RectTransform rt = (RectTransform)go.transform;
        rt.sizeDelta = new Vector2(w, h);
        rt.anchoredPosition = new Vector2(x, y);
        return go;
    }

    static Text Label(string name, Transform parent, string key = null)
    {
        // Labels are 300 by 40; with a key, a LocalizeText is added and handed the key, otherwise
        // whoever holds the Text sets its text.
        Text text = Node(name, parent, 300, 40).AddComponent<Text>();
        if (key != null) text.gameObject.AddComponent<LocalizeText>().text = key;
        return text;
    }

    static Image Picture(string name, Transform parent, string sprite = null, float size = 40)
    {
        Image image = Node(name, parent, size, size).AddComponent<Image>();
        // Without a sprite path the Image has no sprite; size gives a square, 40 by 40 by default.
        if (sprite != null) image.sprite = Resources.Load<Sprite>(sprite);
        return image;
    }

    static ButtonWithIcon IconButton(string name, Transform parent)
    {
        // A 300 by 80 button whose ButtonWithIcon points at three children: the Label and Value
        // texts and the Icon image.
        GameObject go = Node(name, parent, 300, 80);
        go.AddComponent<Button>();
        ButtonWithIcon button = go.AddComponent<ButtonWithIcon>();
        button.label = Label("Label", go.transform);
        button.icon = Picture("Icon", go.transform);
        button.value = Label("Value", go.transform);
        return button;
    }

    static GameObject Box(string name, Vector3 position, Vector3 scale, int layer = 0, string tag = "Untagged")
    {
        // A cube primitive placed and scaled in world space, with the layer and tag the caller
        // gives; walls and crates both use layer 11.
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        go.name = name;
        go.layer = layer;
        go.tag = tag;
        go.transform.position = position;
        go.transform.localScale = scale;
        return go;
    }

    static T Thing<T>(string name, Vector3 position, int layer = 0) where T : Component
    {
        // An empty world object with a BoxCollider and one component T, returned so the caller can
        // set its fields; pick-ups, the tutorial trigger and the tutorial enemy are built this
        // way.
        GameObject go = new GameObject(name);
        go.layer = layer;
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        return go.AddComponent<T>();
    }

    // ---- scenes ----

    static void Menu()
    {
        // ADS sits on its own object, outside the canvas.
        new GameObject("ADS").AddComponent<ADS>();
        // A 1280 by 720 canvas parents the menu, its label and every screen.
        Transform canvas = Node("Canvas", null, 1280, 720).AddComponent<Canvas>().transform;
        MenuController menu = Node("Menu", canvas).AddComponent<MenuController>();
        // The tutorial label is a sibling of the screens, not a child of Menu.
        menu.label = Label("TutorialLabel", canvas);

        StartScreenController start = Node("StartScreen", canvas).AddComponent<StartScreenController>();
        Label("StartLabel", start.transform, "PLAY");

        WorldScreen world = Node("WorldScreen", canvas).AddComponent<WorldScreen>();
        world.mapInside = new Transform[2];
        // Two map regions side by side, each 600 by 400: region 0 at x 0 and region 1 at x 640.
        for (int i = 0; i < 2; i++) world.mapInside[i] = Node("Region" + i, world.transform, 600, 400, 640 * i).transform;
        // Loaded through the path registered above, so Register must run before Menu is built.
        world.pointTemplate = Resources.Load<GameObject>("UI/LevelPoint");
        world.startMatchButton = Node("StartMatchButton", world.transform);

        LabScreenController lab = Node("LabScreen", canvas).AddComponent<LabScreenController>();
        // One slot per Weapons.Type value; the cast (Weapons.Type)i below names slot i, which
        // matches the enum only while its values run from 0 to the count minus one.
        int guns = Enum.GetValues(typeof(Weapons.Type)).Length;
        lab.weaponButtons = new GameObject[guns];
        lab.weaponsDone = new GameObject[guns];
        lab.weaponsProgress = new Transform[guns];
        for (int i = 0; i < guns; i++)
        {
            string gun = ((Weapons.Type)i).ToString();
            lab.weaponButtons[i] = Node(gun + "Upgrade", lab.transform);
            Picture("Currency", lab.weaponButtons[i].transform);
            Label("Price", lab.weaponButtons[i].transform);
            lab.weaponsDone[i] = Label(gun + "Done", lab.transform).gameObject;
            // Each weapon gets a hidden "MAX" label beside its upgrade button.
            lab.weaponsDone[i].GetComponent<Text>().text = "MAX";
            lab.weaponsDone[i].SetActive(false);
            // The chainsaw has no upgrades, so it has no button either.
            lab.weaponButtons[i].SetActive(i > 0);
            lab.weaponsProgress[i] = Node(gun + "Progress", lab.transform).transform;
            // Four pips per weapon under its progress node.
            for (int j = 0; j < 4; j++) Picture("Pip" + j, lab.weaponsProgress[i]);
        }

        HeroScreenController hero = Node("HeroScreen", canvas).AddComponent<HeroScreenController>();
        hero.progressBarExp = Picture("ExpBar", hero.transform);
        hero.levelInfo = Label("HeroLevel", hero.transform);
        hero.speed = Label("Speed", hero.transform);
        hero.health = Label("Health", hero.transform);
        hero.armor = Label("Armor", hero.transform);

        LobbyScreen lobby = Node("LobbyScreen", canvas).AddComponent<LobbyScreen>();
        menu.screens = new IScreenController[] { start, world, lab, hero, lobby };
        foreach (IScreenController screen in menu.screens) screen.gameObject.SetActive(false);

        // Renamed to drop the "(Clone)" suffix that Instantiate adds; Host.Find accepts either
        // name.
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/TopPanel")).name = "TopPanel";
    }

    static void GameLoader()
    {
        // The loading bar Image is made without a parent.
        new GameObject("Loader").AddComponent<SceneLoading>().loadingBar = Picture("LoadingBar", null);
    }

    /// <summary>
    /// A walled arena with crates, pick-ups and the local player's spawn at the centre; the
    /// tutorial adds its trigger, one gun, one coin and a standing enemy instead of waves.
    /// </summary>
    static void Level(Levels.LevelInfo level)
    {
        // Every level, the tutorial included, gets an offline game controller at the arena centre,
        // 0.5 above the ground.
        new GameObject("GameController").AddComponent<OfflineGameController>().transform.position = new Vector3(0, 0.5f, 0);
        for (int i = 0; i < 4; i++)
        {
            // Walls 0 and 1 run along z at x -20 and 20; walls 2 and 3 run along x at z -20 and
            // 20. Each is 41 long, so the four overlap at the corners of the 40 by 40 square.
            bool side = i < 2;
            float at = i % 2 == 0 ? -20 : 20;
            Box("Wall" + i, side ? new Vector3(at, 1, 0) : new Vector3(0, 1, at), side ? new Vector3(1, 2, 41) : new Vector3(41, 2, 1), 11, "Solid");
        }

        // Level id 0 is the tutorial: it keeps the walls but gets no spawner, crates, pick-up row
        // or pack row.
        if (level.id == 0)
        {
            TutorialLevel();
            return;
        }

        EnemySpawner spawner = new GameObject("EnemySpawner").AddComponent<EnemySpawner>();
        spawner.transform.position = new Vector3(0, 0, 15);
        // The wave data path is built from the scene name, so each level needs a SpawnData entry
        // under its sceneName.
        spawner.spawnerFile = "SpawnData/" + level.sceneName;

        for (int i = 0; i < 2; i++)
        {
            // Two crates at x -4 and 4, z -6; DestructableItem breaks them through their
            // BoxSplitter.
            GameObject crate = Box("Crate" + i, new Vector3(i == 0 ? -4 : 4, 1, -6), new Vector3(2, 2, 2), 11, "Destructable");
            crate.AddComponent<DestructableItem>();
            crate.AddComponent<BoxSplitter>();
        }

        // Three pick-ups on the x -8 line at z 0, 3 and -3, each with one reward field set: 10
        // coins, 1 crystal, 50 experience.
        Coin("Coin", new Vector3(-8, 0.5f, 0)).coins = 10;
        Coin("Crystal", new Vector3(-8, 0.5f, 3)).crystals = 1;
        Coin("Experience", new Vector3(-8, 0.5f, -3)).expa = 50;
        // The shield pack sits on the opposite side, at x 8.
        Thing<PhotonView>("ShieldPack", new Vector3(8, 0.5f, 0)).gameObject.AddComponent<ShieldPackController>();
        Weapons.Type[] guns = { Weapons.Type.MachineGun, Weapons.Type.Shotgun, Weapons.Type.RocketGun, Weapons.Type.ImpulseGun };
        // One pack per gun in the array at x -6, -2, 2 and 6 along z 6; the chainsaw is not among
        // them.
        for (int i = 0; i < guns.Length; i++)
            WeaponPack(guns[i] + "Pack", new Vector3(-6 + 4 * i, 0.5f, 6), guns[i]);
    }

    static void TutorialLevel()
    {
        // The tutorial uses the HUD directly; its children are found below by the names
        // FightUIPrefab gives them, so renaming one there breaks these lookups.
        GameObject fight = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/FightUI"));
        fight.name = "FightUI";
        Tutorial tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
        tutorial.label = Label("TutorialLabel", fight.transform);
        tutorial.jLook = fight.transform.Find("LookJoystick").gameObject;
        tutorial.lPanel = fight.transform.Find("LeftPanel").gameObject;
        tutorial.cPanel = fight.transform.Find("CenterPanel").gameObject;
        tutorial.rPanel = fight.transform.Find("RightPanel").gameObject;
        tutorial.lInfo = fight.transform.Find("LevelPanel").gameObject;

        // Laid out along z from the centre: trigger at 4 (6 wide), gun at 7, coin at 10 and enemy
        // at 16.
        TutorialCollider trigger = Thing<TutorialCollider>("TutorialTrigger", new Vector3(0, 0.5f, 4));
        trigger.transform.localScale = new Vector3(6, 1, 1);
        trigger.t = tutorial;
        WeaponPack("MachineGunPack", new Vector3(0, 0.5f, 7), Weapons.Type.MachineGun);
        Coin("Coin", new Vector3(0, 0.5f, 10)).coins = 10;

        // The enemy uses layer 13 like the monsters, stands still at speed 0 and starts inactive;
        // Tutorial keeps it in its enemy field.
        StaticBotController enemy = Thing<StaticBotController>("Enemy", new Vector3(0, 0.5f, 16), 13);
        enemy.speed = 0;
        tutorial.enemy = enemy.gameObject;
        enemy.gameObject.SetActive(false);
    }

    static CoinController Coin(string name, Vector3 position)
    {
        // The reward fields are left to the caller; each caller here sets exactly one.
        return Thing<CoinController>(name, position);
    }

    static void WeaponPack(string name, Vector3 position, Weapons.Type gun)
    {
        // Packs carry a PhotonView as their Thing component and a WeaponPackController set to the
        // gun they give.
        Thing<PhotonView>(name, position).gameObject.AddComponent<WeaponPackController>().weapon = gun;
    }

    // ---- prefabs ----

    static GameObject PopupPrefab()
    {
        // A 600 by 400 root with a Panel of the same size holding the title, text and buttons.
        GameObject go = Node("Popup", null, 600, 400);
        Dordevel.Popup popup = go.AddComponent<Dordevel.Popup>();
        popup.panel = Node("Panel", go.transform, 600, 400);
        popup.title = Label("Title", popup.panel.transform);
        popup.text = Label("Text", popup.panel.transform);
        popup.button1 = IconButton("Button1", popup.panel.transform);
        // Only Button1 is moved, to (-20, -120); Button2 stays at the panel's origin.
        popup.button1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20, -120);
        popup.button2 = IconButton("Button2", popup.panel.transform);
        popup.closeButton = Node("CloseButton", popup.panel.transform);
        return go;
    }

    static GameObject ShopDialogPrefab()
    {
        GameObject go = Node("ShopDialog", null, 1000, 500);
        ShopDialog shop = go.AddComponent<ShopDialog>();
        // Index i means the same group in every array: 0 crystals, 1 energy, 2 coins; small icons
        // load from Icons/ plus the group name.
        string[] groups = { "crystals", "energy", "coins" };
        shop.tabs = new ShopTabController[3];
        shop.tabs_buttons = new Image[3];
        shop.smallIcons = new Sprite[3];
        shop.tab_active = Resources.Load<Sprite>("Shop/tab_active");
        shop.tab_inactive = Resources.Load<Sprite>("Shop/tab_inactive");
        for (int i = 0; i < 3; i++)
        {
            shop.tabs_buttons[i] = Picture("Tab" + i, go.transform, null, 100);
            shop.smallIcons[i] = Resources.Load<Sprite>("Icons/" + groups[i]);
            shop.tabs[i] = Node(groups[i] + "Tab", go.transform, 1000, 400).AddComponent<ShopTabController>();
            // Each tab holds a 1000 by 400 ScrollRect whose content is a 1000 by 360 node.
            ScrollRect scroll = Node("Scroll", shop.tabs[i].transform, 1000, 400).AddComponent<ScrollRect>();
            scroll.content = (RectTransform)Node("Content", scroll.transform, 1000, 360).transform;
        }
        return go;
    }

    static GameObject ShopItemPrefab()
    {
        GameObject go = Node("ShopItem", null, 250, 360);
        ShopItemController item = go.AddComponent<ShopItemController>();
        item.icon = Picture("Icon", go.transform, null, 120);
        item.smallIcon = Picture("SmallIcon", go.transform);
        item.title = Label("Title", go.transform);
        item.count = Label("Count", go.transform);
        item.buttonBuy = Node("BuyButton", go.transform);
        // The price label is a child of the buy button, not of the item.
        item.price = Label("Price", item.buttonBuy.transform);
        item.buttonVideo = Node("VideoButton", go.transform);
        // The video button's label is fixed text, with no LocalizeText key.
        Label("VideoLabel", item.buttonVideo.transform).text = "Video";
        return go;
    }

    static GameObject LevelConfirmDialogPrefab()
    {
        GameObject go = Node("LevelConfirmDialog", null, 600, 400);
        LevelConfirmDialog dialog = go.AddComponent<LevelConfirmDialog>();
        dialog.title = Label("Title", go.transform);
        dialog.logo = Picture("Logo", go.transform, null, 200);
        dialog.playButton = IconButton("PlayButton", go.transform);
        return go;
    }

    static GameObject LevelPointPrefab()
    {
        GameObject go = Node("LevelPoint", null, 50, 50);
        // The root Image is separate from the Self child; Chosen and Arrow load their sprites now,
        // while the three state sprites are only stored on the point.
        go.AddComponent<Image>();
        LevelPointAtMap point = go.AddComponent<LevelPointAtMap>();
        point.spriteSelf = Picture("Self", go.transform);
        point.childSprite = Picture("Chosen", go.transform, "Map/point_chosen");
        point.arrow = Picture("Arrow", go.transform, "Map/arrow");
        point.spriteOpened = Resources.Load<Sprite>("Map/point_opened");
        point.spriteLocked = Resources.Load<Sprite>("Map/point_locked");
        point.spriteCompleted = Resources.Load<Sprite>("Map/point_completed");
        return go;
    }

    static GameObject PauseDialogPrefab()
    {
        GameObject go = Node("PauseDialog", null, 600, 400);
        PauseDialog pause = go.AddComponent<PauseDialog>();
        pause.sound = Node("SoundSlider", go.transform).AddComponent<Slider>();
        // Each slider's handler is given as a target and a method name string, so renaming
        // OnSoundChange or OnMusicChange in PauseDialog means changing these strings too.
        pause.sound.onValueChangedTarget = pause;
        pause.sound.onValueChangedMethod = "OnSoundChange";
        pause.music = Node("MusicSlider", go.transform).AddComponent<Slider>();
        pause.music.onValueChangedTarget = pause;
        pause.music.onValueChangedMethod = "OnMusicChange";
        pause.retryButton = IconButton("RetryButton", go.transform);
        return go;
    }

    static GameObject FindingOpponentPopupPrefab()
    {
        GameObject go = Node("FindingOpponentPopup", null, 600, 300);
        FindingOpponentPopup popup = go.AddComponent<FindingOpponentPopup>();
        popup.titleLabel = Label("Title", go.transform);
        popup.counterLabel = Label("Counter", go.transform);
        return go;
    }

    static GameObject TopPanelPrefab()
    {
        GameObject go = Node("TopPanel", null, 1280, 80);
        // Three texts, one each for crystals, coins and energy; Menu instantiates this panel at
        // the root.
        TopPanel panel = go.AddComponent<TopPanel>();
        panel.crystals = Label("Crystals", go.transform);
        panel.coins = Label("Coins", go.transform);
        panel.energy = Label("Energy", go.transform);
        return go;
    }

    /// <summary>The match HUD; the look stick comes before the move stick, as UIController expects.</summary>
    static GameObject FightUIPrefab()
    {
        GameObject go = Node("FightUI", null, 1280, 720);
        UIController ui = go.AddComponent<UIController>();
        // Look stick at x 1080 and move stick at x 200, both at y 150.
        Joystick("LookJoystick", go.transform, 1080);
        Joystick("MoveJoystick", go.transform, 200);
        Transform left = Node("LeftPanel", go.transform).transform;
        // Coin and crystal labels get a Counter, which steps toward a new value over ten frames;
        // health, shield and experience are Images.
        ui.currentCoinsValue = Label("Coins", left).gameObject.AddComponent<Counter>();
        ui.currentCrystalsValue = Label("Crystals", left).gameObject.AddComponent<Counter>();
        Transform center = Node("CenterPanel", go.transform).transform;
        ui.currentHealthValue = Picture("HealthBar", center);
        ui.currentShieldValue = Picture("ShieldBar", center);
        Transform right = Node("RightPanel", go.transform).transform;
        ui.currentWeaponIcon = Picture("WeaponIcon", right);
        ui.currentAmmoValue = Label("Ammo", right);
        Transform levelPanel = Node("LevelPanel", go.transform).transform;
        ui.levelInfo = Label("PlayerLevel", levelPanel);
        ui.currentExperienceValue = Picture("ExperienceBar", levelPanel);
        // A full-screen 1280 square damage overlay that starts inactive.
        ui.damage = Picture("Damage", go.transform, null, 1280).gameObject.AddComponent<DamageUIController>();
        ui.damage.gameObject.SetActive(false);
        return go;
    }

    static void Joystick(string name, Transform parent, float x)
    {
        // A 200 by 200 Image base with an 80 by 80 Knob child; Host.Drag offsets its pointer from
        // this object's position.
        GameObject go = Node(name, parent, 200, 200, x, 150);
        go.AddComponent<Image>();
        Picture("Knob", go.transform, null, 80);
        go.AddComponent<VirtualJoystick>();
    }

    static GameObject Projectile<T>(string name) where T : IBulletController
    {
        GameObject go = new GameObject(name);
        go.AddComponent<T>();
        go.AddComponent<BulletCollision>();
        go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        new GameObject("Trail").AddComponent<TrailRenderer>().transform.SetParent(go.transform, false);
        return go;
    }

    static GameObject PlayerCameraPrefab()
    {
        GameObject go = new GameObject("PlayerCamera");
        go.AddComponent<Camera>();
        go.AddComponent<FollowCamera>();
        return go;
    }

    static GameObject PlayerPrefab()
    {
        GameObject go = new GameObject("Player");
        // The player uses layer 8; monsters and the tutorial enemy use 13.
        go.layer = 8;
        go.AddComponent<BoxCollider>();
        go.AddComponent<PhotonView>();
        PlayerBase player = go.AddComponent<PlayerBase>();
        // Builds the hierarchy Player/Model/Weapon, with the weapon object inactive.
        player.playerModel = new GameObject("Model").AddComponent<PlayerModel>();
        player.playerModel.transform.SetParent(go.transform, false);
        player.playerModel.weapon = new GameObject("Weapon");
        player.playerModel.weapon.transform.SetParent(player.playerModel.transform, false);
        player.playerModel.weapon.SetActive(false);
        // Bars holds two Slider3d bars, for health and shield, and each bar has a Fill child.
        PlayerUI bars = new GameObject("Bars").AddComponent<PlayerUI>();
        bars.transform.SetParent(go.transform, false);
        bars.healthBar = Bar("HealthBar", bars.transform);
        bars.shieldBar = Bar("ShieldBar", bars.transform);
        return go;
    }

    static Slider3d Bar(string name, Transform parent)
    {
        Slider3d bar = new GameObject(name).AddComponent<Slider3d>();
        bar.transform.SetParent(parent, false);
        new GameObject("Fill").transform.SetParent(bar.transform, false);
        return bar;
    }

    static GameObject Monster(float speed, float damage)
    {
        // Every monster prefab is named Monster and uses layer 13; its health is set in
        // BotController.Start, not here.
        GameObject go = new GameObject("Monster");
        go.layer = 13;
        go.AddComponent<BoxCollider>();
        BotController bot = go.AddComponent<BotController>();
        bot.speed = speed;
        bot.damage = damage;
        return go;
    }
}
