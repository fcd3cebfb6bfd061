// Plays the Unity engine's part: what the game's scenes would hold, built in code. The persistent objects (made
// once, as a first scene would make them), then one builder a scene: Main, Map, TiledLevels and ChallengeLevels,
// NotificationTest. UI objects stand in screen pixels (720 x 1280, origin bottom-left); buttons are wired to
// their handlers as the scenes would wire them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds in code each scene's objects and components, and hands the builders to Engine by scene
/// name. The builders share only the static tables below, and each call makes a fresh set of
/// objects. Components are added while the tree is built, so a button's listener is usually bound
/// to a component that was added a line or two before it.
/// </summary>
static class Scenes
{
    /// <summary>
    /// The order matters: index i pairs each code with activeLangIcon[i] and puts its button at y =
    /// 900 - i * 100. For example, "fr" is at index 2, so it sits at y 700.
    /// </summary>
    static readonly string[] Languages = { "en", "pt-BR", "fr", "it", "es", "de" };

    // The monsters in GoofyStore's field order (field "Monster<Name>", ItemId "monster_<name>"), their prices in
    // coins, and the four that are for sale from the start (the others come with the tiers and the gifts).
    static readonly string[] Monsters = { "Baby", "Coelho", "Diabinho", "ET", "Gangster", "Gelo", "Ghost", "Mumia",
        "Ninja", "Pedra", "Pirata", "Rapper", "Reilouco", "Robo", "Unicornio", "Rosa", "Zumbi", "Tricornio" };
    /// <summary>
    /// Parallel to Monsters by index: Prices[i] is the coin price of Monsters[i], so "ET" at index
    /// 3 costs 2000. BuildStore reads Prices with the Monsters index, so both arrays must keep the
    /// same length (18 each).
    /// </summary>
    static readonly int[] Prices = { 150, 500, 750, 2000, 1000, 750, 1500, 1000, 1000, 1000, 1000, 2000, 1000, 2000,
        1500, 750, 1500, 500 };
    /// <summary>
    /// Matched by Array.IndexOf, which compares case-sensitively, so these must be spelt exactly as
    /// in Monsters. Every other monster's product is switched off.
    /// </summary>
    static readonly string[] ForSale = { "Baby", "Coelho", "Gangster", "Tricornio" };

    /// <summary>
    /// The names given here are the keys that SceneManager.LoadScene is called with, from the first
    /// argument and from the "load" command.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Main", MainScene);
        Engine.RegisterScene("Map", MapScene);
        // The two level scenes share one builder. The only difference is the flag, which ends up
        // in GameController.isChallenge.
        Engine.RegisterScene("TiledLevels", () => LevelScene(false));
        Engine.RegisterScene("ChallengeLevels", () => LevelScene(true));
        Engine.RegisterScene("NotificationTest", NotificationTestScene);
    }

    // ---- building blocks ----

    static GameObject Go(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false the child keeps its own local values. A null parent leaves
        // the object at the scene root.
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        return go;
    }

    // A UI object at screen pixel (x, y).
    static GameObject Ui(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject go = Go(name, parent);
        // Setting transform.position sets the world position. Because of that, every UI object
        // sits at the absolute pixel it is given, whatever its parent's position.
        go.AddComponent<RectTransform>();
        go.transform.position = new Vector3(x, y, 0);
        // An inactive object is skipped by Program's click and show commands, because they test
        // activeInHierarchy. The same goes for all its children.
        go.SetActive(active);
        return go;
    }

    static GameObject Img(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject go = Ui(name, parent, x, y, active);
        // Program's show command leaves out an object whose Image is disabled and that has no Text
        // or Button, so a hidden star is not listed.
        go.AddComponent<Image>();
        return go;
    }

    static Text Txt(string name, GameObject parent, float x, float y, string text = "")
    {
        // Returns the Text component, not its object. Callers that need the object use
        // .gameObject, as at 718 and 807.
        Text t = Ui(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent, float x, float y, UnityAction click)
    {
        // Each button is built on an Img, so it also carries an Image. With a null click the
        // button gets no listener here; MainScene adds one afterwards at 556.
        Button b = Img(name, parent, x, y).AddComponent<Button>();
        if (click != null)
            b.onClick.AddListener(click);
        return b;
    }

    // A modal panel: ModalController with its animated Content.
    static ModalController Modal(string name, GameObject parent, bool active, out GameObject content)
    {
        // The panel and its Content both sit at the screen centre (360, 640). The active flag
        // applies only to the panel, and Content stays active beneath it.
        GameObject panel = Img(name, parent, 360, 640, active);
        content = Ui("Content", panel, 360, 640);
        content.AddComponent<Animator>();
        ModalController m = panel.AddComponent<ModalController>();
        m.Content = content;
        m.Animate = true;
        return m;
    }

    static void MakeCamera()
    {
        GameObject go = Go("Main Camera");
        go.tag = "MainCamera";
        // Placed at z -10, in front of world objects at z 0. The MainCamera tag is what
        // Camera.main finds, and Program's show command uses that camera to turn world positions
        // of non-UI objects into screen pixels.
        go.transform.position = new Vector3(0, 0, -10);
        UnityEngine.Camera cam = go.AddComponent<UnityEngine.Camera>();
        // An orthographic size of 8 gives 16 world units of height. On the 720 x 1280 screen that
        // is 9 units of width, so x runs from -4.5 to 4.5.
        cam.orthographicSize = 8;
    }

    static GameObject MakeCanvas(string name = "Canvas")
    {
        // Canvases are centred on the screen. An object under a Canvas counts as drawn only while
        // that canvas is enabled.
        GameObject go = Ui(name, null, 360, 640);
        go.AddComponent<UnityEngine.Canvas>();
        return go;
    }

    static Sprite Sprite(string name)
    {
        // Resources.Load returns null when nothing exists at the path. A missing sprite therefore
        // leaves an Image with no sprite instead of failing.
        return Resources.Load<Sprite>("Sprites/" + name);
    }

    static AudioClip Sound(string name)
    {
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    // The scene's MusicController (found by tag), with its sound and music switches when the scene has them.
    static MusicController Music(GameObject parent, float y)
    {
        // The MusicController object is made at the scene root even when its switches go into a
        // panel. Only the buttons hang under the parent.
        GameObject go = Go("MusicController");
        go.tag = "MusicController";
        MusicController mc = go.AddComponent<MusicController>();
        if (parent != null)
        {
            // Each "No…" image is a child of its own button, at the same spot. The switches sit at
            // x 240 and 480 on the given row.
            mc.nofx = Img("NoFx", Btn("BtnSfx", parent, 240, y, mc.SwitchFxMute).gameObject, 240, y);
            mc.nomusic = Img("NoMusic", Btn("BtnMusic", parent, 480, y, mc.SwitchMusicMute).gameObject, 480, y);
        }
        return mc;
    }

    // ---- the persistent objects, in an order where each Awake and Start finds what it uses ----

    public static void Persistent()
    {
        // Collects every root object so that the loop at 461 can mark all of them. Children are
        // kept along with their roots.
        List<GameObject> roots = new List<GameObject>();
        // An object a type, named after it.
        void Each(params System.Type[] types)
        {
            foreach (System.Type type in types)
            {
                // The object is named after the type, for example "TimeController". Program's
                // click and show commands find objects by those names.
                GameObject go = Go(type.Name);
                go.AddComponent(type);
                roots.Add(go);
            }
        }

        roots.Add(Go("SceneController"));
        // roots[0] is the SceneController object only because it is the first one added. Inserting
        // a root before it would put the component on the wrong object.
        roots[0].AddComponent<SceneController>();

        GameObject permanent = MakeCanvas("CanvasPermanent");
        roots.Add(permanent);
        GameObject top = Img("PanelTop", permanent, 360, 1230);
        // GuiLifes, GuiCoins and GuiRoulette all sit on the same PanelTop object, at y 1230, near
        // the top of the 1280-pixel screen. Each "plus" button is bound to its component right
        // after that component is added.
        GuiLifes lifes = top.AddComponent<GuiLifes>();
        lifes.textPlayerLifes = Txt("Lifes", top, 60, 1230);
        lifes.textTimeToNewLife = Txt("TimeNewLife", top, 130, 1230);
        Btn("BtnPlusLifes", top, 200, 1230, lifes.OnButtonPlusClickAction);
        GuiCoins coins = top.AddComponent<GuiCoins>();
        coins.textPlayerCoins = Txt("Coins", top, 330, 1230);
        Btn("BtnPlusCoins", top, 420, 1230, coins.OnButtonPlusClickAction);
        GuiRoulette roulette = top.AddComponent<GuiRoulette>();
        roulette.textTimeToNewSpin = Txt("TimeNewSpin", top, 600, 1230);
        top.AddComponent<PanelTop>();
        permanent.AddComponent<CanvasPermanent>();

        roots.Add(Go("GameManager"));
        // The index 2 relies on SceneController (0) and CanvasPermanent (1) being added first.
        roots[2].AddComponent<GameManager>();
        GameObject effects = MakeCanvas("CanvasEffects");
        effects.AddComponent<CanvasEffects>();
        roots.Add(effects);
        Each(typeof(MusicGame), typeof(TimeController), typeof(GoofyAnalytics), typeof(SocialController),
            typeof(iosNotification));

        GameObject jukebox = Go("GoofyJukebox");
        jukebox.AddComponent<AudioSource>();
        GoofyJukebox gj = jukebox.AddComponent<GoofyJukebox>();
        // GetFields() with no flags returns the public fields. Each one of type AudioClip is
        // filled from "Sounds/" plus the field's own name, so a new clip field is picked up just
        // by adding a sound of the same name.
        foreach (System.Reflection.FieldInfo f in typeof(GoofyJukebox).GetFields())
            if (f.FieldType == typeof(AudioClip))
                f.SetValue(gj, Sound(f.Name));
        roots.Add(jukebox);
        Each(typeof(JukeboxPlayer), typeof(AnalyticsController), typeof(EventsController), typeof(AdsController),
            typeof(SmartLocalization.LanguageManager));

        GameObject rate = MakeCanvas("RateController");
        RateController rc = rate.AddComponent<RateController>();
        rc.panelRate = Img("PanelRate", rate, 360, 640);
        // The lambda captures rc and only hides the panel; no RateController method is called.
        Btn("BtnRateLater", rc.panelRate, 360, 500, () => rc.panelRate.SetActive(false));
        roots.Add(rate);

        roots.Add(BuildLevelManager());

        GameObject save = Go("SaveGame");
        // The life cap of 5 is set here, on the persistent SaveGame, before the scenes load.
        save.AddComponent<SaveGame>().maxLifes = 5;
        roots.Add(save);

        roots.Add(BuildStore());

        foreach (GameObject go in roots)
            Object.DontDestroyOnLoad(go);
    }

    // 5 worlds of 20 levels (global index, map file "level<global>") and a challenge of 4 levels each.
    static GameObject BuildLevelManager()
    {
        GameObject go = Go("LevelManager");
        LevelManager lm = go.AddComponent<LevelManager>();
        // The fixed counts (5 worlds, 20 levels, 4 challenge levels) must agree with MapScene,
        // which lays out 5 x 20 level buttons and 5 challenge buttons.
        lm.worlds = new World[5];
        for (int w = 0; w < 5; w++)
        {
            World world = Go("World" + (w + 1), go).AddComponent<World>();
            world.id = "WRL0" + (w + 1);
            world.levels = new Level[20];
            for (int l = 0; l < 20; l++)
            {
                // The global index runs on across worlds. For example, the third world (w = 2) at
                // its sixth level (l = 5) gives g = 45, which is name and map file "level45".
                int g = w * 20 + l;
                world.levels[l] = new Level { name = "level" + g, tmxFilename = "level" + g };
            }
            // Only world 0's challenge maps ship: every world plays them.
            world.challenge = Go("Challenge", world.gameObject).AddComponent<Challenge>();
            // Ids run "CHA01" to "CHA05", like the world ids "WRL01" to "WRL05" above.
            world.challenge.id = "CHA0" + (w + 1);
            world.challenge.levels = new Level[4];
            for (int l = 0; l < 4; l++)
                world.challenge.levels[l] = new Level { name = "challenge0-" + l, tmxFilename = "challenge0-" + l };
            lm.worlds[w] = world;
        }
        return go;
    }

    static GameObject BuildStore()
    {
        GameObject go = Go("GoofyStore");
        // The Canvas sits on the store's root, so Program treats everything under it as drawn
        // while that canvas is enabled.
        go.AddComponent<UnityEngine.Canvas>();
        GoofyStore store = go.AddComponent<GoofyStore>();
        store.panelStore = Img("PanelStore", go, 360, 640);
        Btn("BtnStoreBack", store.panelStore, 80, 1150, store.BackButton);

        // Coins, Lifes and Hints hang under the store root, not under PanelStore, so they stay in
        // the tree when the panel is hidden. Their amounts are 200, 0 and 3.
        store.Coins = Product(go, "Coins", "PlayerCoins", GoofyProduct.PurchaseTypes.Coin, 0, 200, 0);
        store.Lifes = Product(go, "Lifes", "lifes", GoofyProduct.PurchaseTypes.Coin, 0, 0, 0);
        store.Hints = Product(go, "Hints", "hints", GoofyProduct.PurchaseTypes.Coin, 0, 3, 0);
        // The goo product costs 100 coins for an amount of 3 and sits at the top of the panel, at
        // y 1100.
        store.Goo = Product(store.panelStore, "Goo", "goo", GoofyProduct.PurchaseTypes.Coin, 100, 3, 1100);
        BuyButton(store.Goo, "BtnBuyGoo", store.Goo.BuyGoo);

        for (int i = 0; i < Monsters.Length; i++)
        {
            string name = Monsters[i];
            // The monster rows step down 50 pixels from y 1040. The last one, Tricornio at i = 17,
            // lands at y 190.
            GoofyProduct p = Product(store.panelStore, name, "monster_" + name.ToLower(),
                GoofyProduct.PurchaseTypes.Coin, Prices[i], 0, 1040 - i * 50);
            // Overrides the enabled = true set in Product, so only the ForSale monsters start
            // enabled.
            p.enabled = System.Array.IndexOf(ForSale, name) >= 0;
            BuyButton(p, "BtnBuy" + name, p.Buyme);
            // Reflection assigns the GoofyStore field named "Monster" plus the monster's name. If
            // no such public field exists, GetField returns null and SetValue throws.
            typeof(GoofyStore).GetField("Monster" + name).SetValue(store, p);
        }

        // The three money packs sit below the monsters, at y 120, 80 and 40. Their prices are
        // doubles in money, not coins.
        store.smallCoinsPack = Product(store.panelStore, "SmallCoinsPack", "coins_small", GoofyProduct.PurchaseTypes.Money, 0.99, 0, 120);
        store.mediumCoinsPack = Product(store.panelStore, "MediumCoinsPack", "coins_medium", GoofyProduct.PurchaseTypes.Money, 2.99, 0, 80);
        store.bigCoinsPack = Product(store.panelStore, "BigCoinsPack", "coins_big", GoofyProduct.PurchaseTypes.Money, 4.99, 0, 40);
        return go;
    }

    static GoofyProduct Product(GameObject parent, string name, string itemId, GoofyProduct.PurchaseTypes type,
        double price, int amount, float y)
    {
        // The product object stands at x 300. Its VisualBuyButton sits at x 560, the same x that
        // BuyButton gives the real button.
        GameObject go = Ui("Product" + name, parent, 300, y);
        Img("VisualBuyButton", go, 560, y).AddComponent<Animator>();
        GoofyProduct p = go.AddComponent<GoofyProduct>();
        p.ItemId = itemId;
        p.purchaseType = type;
        p.paymentAmount = price;
        p.amount = amount;
        // Set explicitly, so that BuildStore's later override at 511 is the only place where a
        // product is switched off.
        p.enabled = true;
        return p;
    }

    static void BuyButton(GoofyProduct p, string name, UnityAction click)
    {
        // The product's world y is read back here so that the button, its price label and its coin
        // icon line up with their row.
        float y = p.transform.position.y;
        p.buyBtn = Btn(name, p.gameObject, 560, y, click);
        // Label and coin are children of the button, so hiding the button hides them too.
        p.buyLabel = Txt("Price", p.buyBtn.gameObject, 540, y);
        p.buyCoin = Img("Coin", p.buyBtn.gameObject, 600, y).transform;
    }

    // ---- Main: the title menu ----

    static void MainScene()
    {
        MakeCamera();
        GameObject canvas = MakeCanvas();
        LoadScene menu = canvas.AddComponent<LoadScene>();
        // LoadScene's target is "Map", the scene name registered at 295.
        menu.scene = "Map";

        Btn("BtnPlay", canvas, 360, 640, menu.LoadLevel);
        Btn("BtnOptions", canvas, 640, 80, menu.SwitchPanelOptions);
        GameObject board = Btn("BtnLeaderboard", canvas, 80, 80, null).gameObject;
        // The button is made without a listener so that LeaderboardButton can be added to that
        // same object first and its method then bound.
        board.GetComponent<Button>().onClick.AddListener(board.AddComponent<LeaderboardButton>().ShowLeaderboard);

        GameObject options = Img("PanelOptions", canvas, 360, 640, false);
        menu.panelOptions = options;
        Btn("BtnOptionsClose", options, 620, 1000, menu.SwitchPanelOptions);
        // Puts the sound and music switches inside the options panel, so they can only be clicked
        // while the panel is open.
        Music(options, 880);
        GameObject notifications = Btn("BtnNotifications", options, 360, 760, menu.SwitchNotifications).gameObject;
        // Both notification images sit at the same spot inside the button.
        menu.notificationsOn = Img("NotificationsOn", notifications, 400, 760);
        menu.notificationsOff = Img("NotificationsOff", notifications, 400, 760);
        Btn("BtnLanguages", options, 360, 640, menu.SwitchPanelLanguages);
        Btn("BtnCredits", options, 360, 520, menu.SwitchPanelCredist);
        Btn("BtnRestore", options, 360, 400, menu.RestorePurchases);

        menu.panelLanguages = Img("PanelLanguages", canvas, 360, 640, false);
        Btn("BtnLanguagesClose", menu.panelLanguages, 620, 1000, menu.SwitchPanelLanguages);
        SetLanguage setLanguage = canvas.AddComponent<SetLanguage>();
        setLanguage.activeLangIcon = new GameObject[Languages.Length];
        for (int i = 0; i < Languages.Length; i++)
        {
            // A fresh local each pass, so every language button's lambda keeps its own code. For
            // example, i = 1 binds "pt-BR" at y 800.
            string code = Languages[i];
            float y = 900 - i * 100;
            GameObject b = Btn("BtnLang_" + code, menu.panelLanguages, 360, y, () => setLanguage.SetLang(code)).gameObject;
            setLanguage.activeLangIcon[i] = Img("Image Selected " + code, b, 480, y);
            // The selection icons carry a shared tag, besides being listed in activeLangIcon by
            // language index.
            setLanguage.activeLangIcon[i].tag = "iconLangSelected";
        }

        menu.panelCredits = Img("PanelCredits", canvas, 360, 640, false);
        Btn("BtnCreditsClose", menu.panelCredits, 620, 1000, menu.SwitchPanelCredist);
        menu.panelLoading = Img("PanelLoading", canvas, 360, 640, false);

        GameObject restore = Img("RestorePurchase", canvas, 360, 640);
        RestorePurchase rp = restore.AddComponent<RestorePurchase>();
        rp.iCloudPanel = Img("iCloudPanel", restore, 360, 640);
        rp.iCloudPanel.AddComponent<Animation>();

        // Clouds: world objects that drift across the sky, recycled by the spawner.
        CloudSpawner spawner = Go("CloudSpawner").AddComponent<CloudSpawner>();
        // Four clouds are made, all inactive. maxNumClouds is 3, so there are more bodies than can
        // be out at once.
        spawner.clouds = new Rigidbody2D[4];
        for (int i = 0; i < spawner.clouds.Length; i++)
        {
            GameObject cloud = Go("Cloud" + (i + 1), spawner.gameObject);
            spawner.clouds[i] = cloud.AddComponent<Rigidbody2D>();
            cloud.SetActive(false);
        }
        spawner.minSpeed = 0.5f;
        spawner.maxSpeed = 1.5f;
        // With the camera at orthographic size 8 on a 720 x 1280 screen, the view spans x from
        // -4.5 to 4.5. The x values -6 and 6 therefore lie off screen, and heights 3 to 7 fall
        // inside the upper half (y up to 8).
        spawner.leftSpawn = -6;
        spawner.rightSpawn = 6;
        spawner.minHeight = 3;
        spawner.maxHeight = 7;
        spawner.maxNumClouds = 3;
        spawner.interval = 1;
        spawner.probability = 50;
    }

    // ---- Map: the world map ----

    static void MapScene()
    {
        MakeCamera();
        GameObject canvas = MakeCanvas();
        GameObject mapObj = Go("MapController", canvas);
        MapController mc = mapObj.AddComponent<MapController>();
        StoreController sc = Go("StoreController").AddComponent<StoreController>();
        // A null parent makes the controller without switches; the map has no mute buttons.
        MusicController music = Music(null, 0);

        // The map path: a button a level (global number, stars, reached by its step), a button a challenge.
        GameObject path = Ui("MapPath", canvas, 360, 640);
        mc.lockChallenge = new Button[5];
        for (int w = 0; w < 5; w++)
        {
            for (int l = 0; l < 20; l++)
            {
                int g = w * 20 + l;
                // The map path runs four columns wide, with one row per level. The row is g + w,
                // which leaves one empty row after each world's 20 levels for its challenge. For
                // example, w = 1 and l = 0 give g = 20: x = 160 and y = 150 + 110 * 21 = 2460.
                float x = 160 + 130 * (g % 4), y = 150 + 110 * (g + w);
                GameObject b = Img("Level" + (g + 1), path, x, y);
                // The step equals the level's row, w * 21 + l, so level numbers and steps part
                // ways after the first world: global level 21 is step 21, but global level 41 is
                // step 42.
                b.AddComponent<Step>().step = w * 21 + l;
                MapButtonLevel mb = b.AddComponent<MapButtonLevel>();
                mb.worldName = (MapButtonLevel.WorldStyle)w;
                mb.levelNumber = l + 1;
                Txt("Text", b, x, y);
                mb.star1 = Img("Star1", b, x - 30, y - 40).GetComponent<Image>();
                mb.star2 = Img("Star2", b, x, y - 40).GetComponent<Image>();
                mb.star3 = Img("Star3", b, x + 30, y - 40).GetComponent<Image>();
                b.AddComponent<Button>().onClick.AddListener(mb.OpenLevel);
            }
            // The challenge takes the spare row, w * 21 + 20. The first world's challenge sits at
            // y 150 + 110 * 20 = 2350.
            GameObject c = Img("Challenge" + (w + 1), path, 360, 150 + 110 * (w * 21 + 20));
            ButtonChallenge bc = c.AddComponent<ButtonChallenge>();
            bc.world = w;
            mc.lockChallenge[w] = c.AddComponent<Button>();
            mc.lockChallenge[w].onClick.AddListener(bc.OpenChallenge);
        }
        // One price per world, all 2000, indexed like lockChallenge.
        mc.challengePrice = new[] { 2000, 2000, 2000, 2000, 2000 };

        mc.buttonHome = Btn("BtnHome", canvas, 80, 80, mc.LoadHome).gameObject;
        mc.buttonStore = Btn("BtnStore", canvas, 640, 80, mc.OpenStoreWindow).gameObject;
        Btn("BtnSpin", canvas, 640, 200, mc.OpenVideoRouletteWindow);
        Btn("BtnFree100Coins", canvas, 640, 320, sc.Free100Coins);

        GameObject content;
        // The level window, with the monster picker.
        mc.panelLevel = Modal("PanelLevel", canvas, true, out content);
        mc.levelName = Txt("LevelName", content, 360, 960);
        mc.levelTime = Txt("LevelTime", Ui("LevelTimeBox", content, 360, 900), 360, 900);
        mc.star1 = Img("Star1", content, 280, 1040);
        mc.star2 = Img("Star2", content, 360, 1060);
        mc.star3 = Img("Star3", content, 440, 1040);
        mc.monsterName = Txt("MonsterName", content, 360, 820);
        Button play = Btn("BtnLevelPlay", content, 360, 380, mc.BtnLoadLevel);
        Btn("BtnLevelClose", content, 620, 1060, mc.CloseLevelWindow);
        GameObject carousel = Ui("Carousel", content, 360, 600);
        ScrollRectEnsureVisible scroller = carousel.AddComponent<ScrollRectEnsureVisible>();
        scroller.centerMonsterMainImage = Img("MonsterMainImage", content, 360, 720).GetComponent<Image>();
        scroller.content = (RectTransform)Ui("CarouselContent", carousel, 360, 600).transform;
        for (int i = 0; i < Monsters.Length; i++)
        {
            string id = "monster_" + Monsters[i].ToLower();
            // The picks are spaced 200 pixels apart from x 360 inside the carousel content, in
            // Monsters order.
            GameObject m = Img("Pick" + Monsters[i], scroller.content.gameObject, 360 + 200 * i, 600);
            m.GetComponent<Image>().sprite = Sprite(id);
            PickMonster pick = m.AddComponent<PickMonster>();
            pick.scroller = scroller;
            pick.btnPlay = play;
            // Both sprites are the same, so a pick looks the same whether enabled or not.
            pick.enabledSprite = pick.disabledSprite = Sprite(id);
            m.AddComponent<Button>().onClick.AddListener(pick.SelectMonster);
        }
        carousel.AddComponent<MonsterCaroussel>().mc = music;

        mc.panelChallenge = Img("PanelChallenge", canvas, 360, 640, false);
        mc.modalChallenge = Ui("ModalChallenge", mc.panelChallenge, 360, 640);
        mc.modalChallenge.AddComponent<Animator>();
        Btn("BtnChallengePlay", mc.modalChallenge, 360, 500, mc.LoadChallenge);
        Btn("BtnChallengeBuy", mc.modalChallenge, 360, 400, mc.CompleteChallenge);
        Btn("BtnBuyChallenge", mc.modalChallenge, 360, 300, sc.BuyChallenge);
        Btn("BtnChallengeClose", mc.modalChallenge, 620, 1000, () => mc.panelChallenge.SetActive(false));
        CurrentChallenge current = Ui("CurrentChallenge", mc.modalChallenge, 360, 800).AddComponent<CurrentChallenge>();
        current.currentChallengeMap = new GameObject[4];
        for (int i = 0; i < 4; i++)
            current.currentChallengeMap[i] = Img("ChallengeMarker" + (i + 1), current.gameObject, 210 + 100 * i, 800);

        mc.panelGift = Img("PanelGift", canvas, 360, 640);
        MonsterGift gift = mc.panelGift.AddComponent<MonsterGift>();
        gift.monsterGift1 = Img("MonsterGift1", mc.panelGift, 200, 800);
        gift.monsterGift2 = Img("MonsterGift2", mc.panelGift, 360, 800);
        gift.monsterGift3 = Img("MonsterGift3", mc.panelGift, 520, 800);
        // Each gift button calls three methods in this order: pick the gift, play that slot's
        // animation, then disable the buttons. The three lambdas differ only in which slot they
        // play.
        gift.gift1 = Btn("BtnGift1", mc.panelGift, 200, 640, () => { gift.GiftRandomMonster(); gift.playMonster1(); gift.DisableButtons(); });
        gift.gift2 = Btn("BtnGift2", mc.panelGift, 360, 640, () => { gift.GiftRandomMonster(); gift.playMonster2(); gift.DisableButtons(); });
        gift.gift3 = Btn("BtnGift3", mc.panelGift, 520, 640, () => { gift.GiftRandomMonster(); gift.playMonster3(); gift.DisableButtons(); });
        foreach (GameObject g in new[] { gift.monsterGift1, gift.monsterGift2, gift.monsterGift3 })
            g.AddComponent<Animator>();
        Btn("BtnGiftFacebook", mc.panelGift, 240, 480, gift.GiftFacebookMonster);
        Btn("BtnGiftVideo", mc.panelGift, 480, 480, gift.GiftVideoMonster);
        // ShowRatePanel runs before the gift panel is hidden.
        Btn("BtnGiftClose", mc.panelGift, 620, 1000, () => { gift.ShowRatePanel(); mc.panelGift.SetActive(false); });

        mc.panelRoulette = Img("PanelRoulette", canvas, 360, 640);
        Ui("Roulette", mc.panelRoulette, 360, 640);
        Btn("BtnRouletteClose", mc.panelRoulette, 620, 1000, mc.CloseRouletteWindow);
        mc.panelVideoRoulette = Img("PanelVideoRoulette", canvas, 360, 640);
        mc.modalVideoRoulette = Ui("ModalVideoRoulette", mc.panelVideoRoulette, 360, 640);
        mc.modalVideoRoulette.AddComponent<Animator>();
        Btn("BtnVideoRouletteClose", mc.modalVideoRoulette, 620, 1000, () => mc.panelVideoRoulette.SetActive(false));

        mc.panelOutoflives = Modal("PanelOutoflives", canvas, false, out content);
        Txt("TimeNextLife", content, 360, 700).gameObject.AddComponent<GuiTimeNextLife>();
        // The lambda reads mc.panelLifeStore only when clicked. By then 724 has assigned it, even
        // though that line comes later.
        Button buyLives = Btn("BtnBuyLives", content, 360, 560, () => mc.panelLifeStore.SetActive(true));
        buyLives.gameObject.AddComponent<BtnBuyLives>();
        Btn("BtnOutoflivesClose", content, 620, 1000, () => mc.panelOutoflives.SetActive(false));

        LifeStore(canvas, sc);
        // LifeStore fills the StoreController's fields, and the map then shares the same panels
        // with MapController.
        mc.panelLifeStore = sc.panelLifeStore;
        mc.panelFreeLives = sc.panelFreeLives;
        // On the map this button calls MapController.GiveLives; the level scene binds
        // StoreController.GiveLives at 820.
        Btn("BtnFreeLives", mc.panelFreeLives, 360, 560, mc.GiveLives);
        mc.panelLoading = Img("PanelLoading", canvas, 360, 640);
    }

    // The life store and the free-lives offer, shared by the map and the levels.
    static void LifeStore(GameObject canvas, StoreController sc)
    {
        GameObject content;
        sc.panelLifeStore = Modal("PanelLifeStore", canvas, false, out content);
        Btn("BtnAddLife", content, 360, 700, sc.AddLife);
        Btn("BtnFreeLife", content, 360, 580, sc.FreeLife);
        Btn("BtnLifeStoreClose", content, 620, 1000, () => sc.panelLifeStore.SetActive(false));
        sc.panelFreeLives = Img("PanelFreeLives", canvas, 360, 640, false);
    }

    // ---- TiledLevels and ChallengeLevels: a level ----

    static void LevelScene(bool challenge)
    {
        MakeCamera();
        GameObject canvas = MakeCanvas();

        // Before GameController: its Awake asks whether the level's tutorial was passed.
        TutorialController tutorials = Go("TutorialController").AddComponent<TutorialController>();
        // Only indices 0 and 3 receive panels. BtnTutorialGoo at 795 reads index 3, so that one
        // must stay filled.
        tutorials.tutorials = new GameObject[4];
        foreach (int level in new[] { 0, 3 })
        {
            tutorials.tutorials[level] = Img("PanelTutorial" + level, canvas, 360, 640, false);
            // Both panels have a button named BtnTutorialClose. Program's click command takes the
            // first one that is active and drawn, so with one panel open only its own button
            // answers.
            Btn("BtnTutorialClose", tutorials.tutorials[level], 360, 300, tutorials.Close);
        }

        GameObject gcObj = Go("GameController");
        gcObj.tag = "GameController";
        GameController gc = gcObj.AddComponent<GameController>();
        gc.isChallenge = challenge;
        gc.TouchController = Go("LeanTouch").AddComponent<Lean.LeanTouch>();
        gc.TMComponent = Go("TiledMap").AddComponent<X_UniTMX.TiledMapComponent>();
        // Three point values, one for each star count.
        gc.levelPoints = new[] { 100, 200, 300 };
        StoreController sc = Go("StoreController").AddComponent<StoreController>();

        // The level's bar: pause, restart, help, goo and hint.
        Btn("BtnPause", canvas, 80, 1200, gc.PauseGame);
        Btn("BtnRestart", canvas, 200, 1200, gc.RestartLevel);
        gc.HelpButton = Btn("BtnHelp", canvas, 640, 1200, gc.OpenTutorials).gameObject;
        Txt("TimePlaying", canvas, 360, 1200);

        DicasController dicas = Go("DicasController").AddComponent<DicasController>();
        Button hint = Btn("BtnHint", canvas, 520, 80, dicas.ShowDica);
        dicas.arrows = new GameObject[4];
        string[] directions = { "Up", "Down", "Left", "Right" };
        // The arrows are indexed in the order Up, Down, Left, Right, all at (360, 160) and hidden.
        for (int i = 0; i < 4; i++)
            dicas.arrows[i] = Img("Hint" + directions[i], canvas, 360, 160, false);
        dicas.panelDica1 = Img("PanelHint1", canvas, 360, 640, false);

        GameObject goo = Img("BtnGoo", canvas, 200, 80);
        goo.GetComponent<Image>().sprite = Sprite("goo");
        GameObject gooPanel = Img("PanelGoo", canvas, 360, 160, false);
        GosmaController gosma = goo.AddComponent<GosmaController>();
        // The Button is added after GosmaController, not made through Btn, so that its listener
        // can target that controller on the same object.
        goo.AddComponent<Button>().onClick.AddListener(gosma.SwitchGosmaPanel);
        gosma.gosma = Resources.Load<GameObject>("Prefabs/Gosma");
        gosma.btnCancelImage = Sprite("cancel");
        gosma.dicasButton = hint;
        gosma.gosmaLeftText = Txt("GooLeft", goo, 240, 60);
        gosma.panelGosma = gooPanel;
        gosma.dicasController = dicas;
        // 1 << 12 is 4096, the Tiles layer. The disabled mask is 4, Ignore Raycast, and the goo
        // mask is 1 << 14 = 16384.
        gosma.tilesLayer = 1 << Layers.Tiles;
        gosma.disabledTilesLayer = Layers.TilesOff;
        gosma.gooLayer = 1 << Layers.GooTiles;
        // Level 3's tutorial teaches the goo: placing one there is free and starts the hints.
        Btn("BtnTutorialGoo", tutorials.tutorials[3], 360, 420, () => { tutorials.Close(); gosma.GosmaTutorial(); });

        GameObject content;
        // The pause modal starts active, while the lose and exit modals below start inactive.
        gc.panelPaused = Modal("PanelPause", canvas, true, out content);
        Btn("BtnResume", content, 360, 800, gc.PlayGame);
        Btn("BtnExit", content, 360, 680, gc.ShowPanelExitLevel);
        Btn("BtnStoreLevel", content, 360, 560, gc.LoadStore);
        Music(content, 440);

        gc.panelWin = Img("PanelWin", canvas, 360, 640);
        gc.starsAni = Ui("Stars", gc.panelWin, 360, 900).AddComponent<Animator>();
        gc.fundoBrilho = Img("Glow", gc.panelWin, 360, 900);
        gc.guiLevelTime = Txt("LevelTime", gc.panelWin, 360, 760).gameObject;
        gc.guiLevelPoints = Txt("LevelPoints", gc.panelWin, 360, 680).gameObject;
        Btn("BtnNext", gc.panelWin, 360, 500, gc.NextLevel);

        gc.panelLose = Modal("PanelLose", canvas, false, out content);
        Btn("BtnLoseRestart", content, 360, 600, gc.RestartLevel);
        Btn("BtnLoseExit", content, 360, 480, gc.LoadMap);

        gc.modalExitLevel = Modal("PanelExit", canvas, false, out content);
        Btn("BtnExitConfirm", content, 280, 600, gc.LoadMap);
        Btn("BtnExitCancel", content, 440, 600, () => gc.modalExitLevel.SetActive(false));

        LifeStore(canvas, sc);
        // The free-lives button here calls StoreController.GiveLives, because a level has no
        // MapController.
        Btn("BtnFreeLives", sc.panelFreeLives, 360, 560, sc.GiveLives);
        gc.panelLoading = Img("PanelLoading", canvas, 360, 640);

        Go("Shake").AddComponent<Shake>();
        GameObject block = Go("BlockEffect");
        block.AddComponent<Animator>();
        BlockEffect be = block.AddComponent<BlockEffect>();
        // The monster mask is 1 << 9 = 512, and the touch mask is 24, covering the Blocks and Box
        // layers.
        be.monsterMask = 1 << Layers.Monsters;
        be.touchMask = Layers.TilesMask;
        GameObject kick = Go("KickEffect");
        kick.AddComponent<Animator>();
        kick.AddComponent<KickEffect>();

        // The worlds' scenery particles, one set a world.
        ParticleScenario particles = Go("ParticleScenario").AddComponent<ParticleScenario>();
        particles.particle = new GameObject[5];
        string[] worlds = { "Green", "Snow", "Desert", "Cemetery", "Moon" };
        for (int i = 0; i < 5; i++)
            particles.particle[i] = Go("Particles" + worlds[i], particles.gameObject);
        // TouchSimulated is made last in the scene, after the GameController and LeanTouch
        // objects.
        Go("TouchSimulated").AddComponent<TouchSimulated>();
    }

    // ---- NotificationTest: the notification plugin's sample screen ----

    static void NotificationTestScene()
    {
        // This screen has no canvas, and when it is the first scene Program builds no persistent
        // objects, so only the camera and the test script exist.
        MakeCamera();
        Go("TestScript").AddComponent<TestScript>();
    }
}
