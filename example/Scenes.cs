// The two scenes, built as the engine would load them: every object the scripts reach, with its
// components, inspector fields and button handlers. Art is blank placeholders; prefabs are kept
// under an inactive holder, as assets live outside the scene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(0, "Game", BuildGame);
        Engine.RegisterScene(1, "Map", BuildMap);
    }

    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        var g = new GameObject(name, types);
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    static GameObject UI(string name, Transform parent, params Type[] types) => Obj(name, parent, types.Prepend(typeof(RectTransform)).ToArray());

    static GameObject Off(GameObject g) { g.SetActive(false); return g; }

    /// <summary>A Text holding a child Text, as the game's labels are drawn twice.</summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = UI(name, parent, typeof(Text)).GetComponent<Text>();
        UI(name + "Out", t.transform, typeof(Text)).GetComponent<Text>().text = t.text = text;
        return t;
    }

    static Text Inner(Text t) => t.transform.GetChild(0).GetComponent<Text>();

    static GameObject Button(string name, Transform parent, UnityAction click)
    {
        GameObject g = UI(name, parent, typeof(Image), typeof(Button));
        g.GetComponent<Button>().onClick.AddListener(click);
        return g;
    }

    static T Art<T>(string name) where T : Object, new() => new T { name = name };
    static T[] Arts<T>(string name, int n) where T : Object, new() => Enumerable.Range(1, n).Select(i => Art<T>(name + i)).ToArray();

    static GameObject Shape(string name, Transform parent, Material mat, string tag = "Untagged")
    {
        GameObject g = Obj(name, parent, typeof(MeshFilter), typeof(MeshRenderer));
        g.GetComponent<MeshRenderer>().material = mat;
        g.tag = tag;
        return g;
    }

    static ParticleSystem Particles(string name, Transform parent) => Obj(name, parent, typeof(ParticleSystem)).GetComponent<ParticleSystem>();

    static void BuildGame()
    {
        scr_Perm perm = Obj("Perm", null).AddComponent<scr_Perm>();
        perm.mat_objects = Art<Material>("Objects");
        perm.t_normal = Art<Texture>("Normal"); perm.t_dark = Art<Texture>("Dark"); perm.t_orange = Art<Texture>("Orange");
        perm.t_pink = Art<Texture>("Pink"); perm.t_ice = Art<Texture>("Ice"); perm.t_blue = Art<Texture>("Blue");
        perm.mat_haus1 = Art<Material>("Haus1"); perm.mat_haus2 = Art<Material>("Haus2"); perm.mat_haus3 = Art<Material>("Haus3");
        perm.txt_red = Arts<Texture>("Red", 3); perm.txt_orange = Arts<Texture>("Orange", 3);
        perm.txt_yellow = Arts<Texture>("Yellow", 3); perm.txt_lila = Arts<Texture>("Lila", 3);
        perm.mat_baum1 = Art<Material>("Baum1"); perm.mat_baum2 = Art<Material>("Baum2"); perm.mat_baum3 = Art<Material>("Baum3");
        perm.txt_baum1 = Arts<Texture>("BaumA", 5); perm.txt_baum2 = Arts<Texture>("BaumB", 5); perm.txt_baum3 = Arts<Texture>("BaumC", 5);

        scr_Sounds sounds = Obj("Sounds", null, typeof(AudioSource)).AddComponent<scr_Sounds>();
        sounds.ac_but_ = Art<AudioClip>("But"); sounds.ac_win_ = Art<AudioClip>("Win"); sounds.ac_nextStage_ = Art<AudioClip>("NextStage");
        sounds.ac_coin_ = Art<AudioClip>("Coin"); sounds.ac_unlock_ = Art<AudioClip>("Unlock"); sounds.ac_perfect_ = Art<AudioClip>("Perfect");
        sounds.ac_sizeUp_ = Art<AudioClip>("SizeUp"); sounds.ac_boom_ = Art<AudioClip>("Boom"); sounds.ac_shoke_ = Art<AudioClip>("Shoke");
        GameObject music = Obj("Music", null, typeof(AudioSource));
        Obj("Material", null).AddComponent<scr_Material>().mat_starPlayer = Art<Material>("StarPlayer");
        Obj("Notification", null, typeof(scr_Notification));

        GameObject camera = Obj("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 20, -25);
        GameObject player = Shape("Player", null, Art<Material>("PlayerNormal"), "Player");
        player.AddComponent<BoxCollider>(); player.AddComponent<TrailRenderer>(); player.AddComponent<Rigidbody>();
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<scr_Player>().tr_camera = camera.transform;
        Transform skinsOnPlayer = Obj("PlayerSkins", player.transform).transform;

        var game = Obj("GameManager", null).AddComponent<scr_Game>();
        game.perm_ = perm;
        game.Sound_enabnle = music;
        game.mat_water = Art<Material>("Water"); game.mat_ground = Art<Material>("Ground");
        game.mat_bridge = Art<Material>("Bridge"); game.mat_markierung = Art<Material>("Markierung");
        game.mat_bonusLineGround = Art<Material>("BonusLineGround"); game.mat_bonusLineMarkierung = Art<Material>("BonusLineMarkierung");
        game.mesh = Arts<Mesh>("Mesh", 5);
        game.ms_crystal = Art<Mesh>("Crystal"); game.mat_crystal = Art<Material>("Crystal");
        Shape("Water", null, game.mat_water).AddComponent<anim_water>();

        Transform prefabs = Off(Obj("Prefabs", null)).transform;
        game.pref_stage = Stage(prefabs, game);
        game.obj_balls1 = new[] { Balls(prefabs, 6) }; game.obj_balls2 = new[] { Balls(prefabs, 8) };
        game.obj_balls3 = new[] { Balls(prefabs, 10) }; game.obj_balls4 = new[] { Balls(prefabs, 12) };
        game.obj_balls5 = new[] { Balls(prefabs, 14) };
        game.pref_end = new[] { End("End", prefabs) }; game.pref_endHouse = new[] { End("EndHouse", prefabs) };
        game.pref_endForest = new[] { End("EndForest", prefabs) };
        game.pref_deko = new[] { Shape("Deko", prefabs, null) }; game.pref_haus = new[] { Shape("Haus", prefabs, perm.mat_haus1) };
        game.pref_forest = new[] { Shape("Forest", prefabs, perm.mat_baum1) };

        GameObject canvas = Obj("Canvas", null, typeof(Canvas), typeof(CanvasScaler), typeof(scr_Canvas));
        Transform ui = UI("Game", canvas.transform).transform;
        game.obj_titel = Label("Title", ui, "Clean the Beach").gameObject;
        game.obj_tts = Label("TapToStart", ui, "Tap to start").gameObject;
        game.obj_tts.AddComponent<anim_taptostart>();
        game.img_start = Button("Start", ui, game.GameStart).GetComponent<Image>();
        game.txt_scoreOut = Label("Score", ui, "0"); game.txt_score = Inner(game.txt_scoreOut);
        Off(game.txt_scoreOut.gameObject);

        game.obj_gems = UI("Gems", ui);
        UI("GemIcon", game.obj_gems.transform, typeof(Image));
        game.txt_myCrystal = game._txt_coin = Label("GemCount", game.obj_gems.transform); game.txt_myCrystalOut = Inner(game.txt_myCrystal);

        scr_LevelBar bar = UI("LevelBar", ui).AddComponent<scr_LevelBar>();
        game.obj_gridLevel = bar.gameObject;
        bar.img_first = LevelEnd("LevelFirst", ui); bar.img_last = LevelEnd("LevelLast", ui);
        bar.pref_levelImg = UI("LevelMark", prefabs, typeof(Image));
        Off(UI("Done", bar.pref_levelImg.transform, typeof(Image)));

        game.obj_map = Button("Map", ui, game.ClickMap);
        game.obj_mark = Off(UI("MapMark", game.obj_map.transform, typeof(Image)));
        game.obj_setting = Button("Settings", ui, game.setingButtonPrass);
        game.settingBu_ = Off(UI("SettingsPanel", ui));
        game.img_Vib = Button("Vibration", game.settingBu_.transform, () => game.ClickVib(false)).GetComponent<Image>();
        game.img_voice = Button("Sound", game.settingBu_.transform, () => game.clickVoice(false)).GetComponent<Image>();
        game.spr_VibOn = Art<Sprite>("VibOn"); game.spr_VibOff = Art<Sprite>("VibOff");
        game.voiceOn = Art<Sprite>("VoiceOn"); game.voiceOff = Art<Sprite>("VoiceOff");

        GameObject pauseView = Off(UI("PauseView", ui));
        StopBtnMgr pause = UI("Pause", ui).AddComponent<StopBtnMgr>();
        game.obj_option = Button("PauseOpen", ui, () => { pauseView.SetActive(true); pause.onOpenClick(); });
        Button("PauseClose", pauseView.transform, () => { pauseView.SetActive(false); pause.onCloseClick(); });
        Button("LookAd", ui, () => { }).AddComponent<LookAdvertising>();
        Button("MoreGame", ui, () => { }).AddComponent<MoreGame>();

        game.obj_perfectText = Popup("PerfectText", ui, false);
        game.obj_bonusText = Popup("BonusText", ui, true);
        game.obj_sizeText = Popup("SizeText", ui, false);

        game.obj_win = Off(UI("WinPanel", ui));
        Transform win = game.obj_win.transform;
        UI("WinImage", win, typeof(Image)).AddComponent<anim_winPanel>().win = true;
        UI("WinShine", win, typeof(Image)).AddComponent<anim_winshine>();
        game.EndLevel = Label("EndLevel", win); game.EndLevelOut = Inner(game.EndLevel);
        game.txt_endScore = Label("EndScore", win); game.txt_endScoreOut = Inner(game.txt_endScore);
        game.txt_endBest = Label("EndBest", win); game.txt_endBestOut = Inner(game.txt_endBest);
        game.txt_endCrystal = Label("EndGems", win); game.txt_endCrystalOut = Inner(game.txt_endCrystal);
        GameObject next = Button("Next", win, game.GameRestart);
        next.AddComponent<anim_button>().methods = new UnityEvent();
        next.GetComponent<anim_button>().methods.AddListener(sounds.Button);
        game.obj_getGems = Button("GetGems", win, game.GetGems);
        game.showRewoard = Label("Reward", game.obj_getGems.transform); game.showRewoard2 = Inner(game.showRewoard);
        game.obj_winPanel = new[] { game.EndLevel.gameObject, game.txt_endScore.gameObject, game.txt_endBest.gameObject, game.txt_endCrystal.gameObject, next };
        foreach (GameObject g in game.obj_winPanel) g.SetActive(false);

        game.obj_fail = Off(UI("FailPanel", ui));
        Transform fail = game.obj_fail.transform;
        game.FEndLevel = Label("FailLevel", fail); game.FEndLevelOut = Inner(game.FEndLevel);
        game.txt_FendScore = Label("FailScore", fail); game.txt_FendScoreOut = Inner(game.txt_FendScore);
        game.txt_FendBest = Label("FailBest", fail); game.txt_FendBestOut = Inner(game.txt_FendBest);
        GameObject retry = Button("Retry", fail, game.GameRestart);
        game.obj_losePanel = new[] { game.FEndLevel.gameObject, game.txt_FendScore.gameObject, game.txt_FendBest.gameObject, retry };
        foreach (GameObject g in game.obj_losePanel) g.SetActive(false);

        game.obj_Revive = Off(UI("RevivePanel", ui));
        game.obj_Revive.AddComponent<anim_Popup>();
        game.img_fillRevive = UI("ReviveFill", game.obj_Revive.transform, typeof(Image)).GetComponent<Image>();
        game.but_revive = Button("Revive", game.obj_Revive.transform, game.Weiter);

        game.obj_shop = Shop(canvas.transform, ui.gameObject, skinsOnPlayer, game.txt_myCrystal.transform);

        Scr_PP pp = UI("Consent", canvas.transform).AddComponent<Scr_PP>();
        Label("ConsentText", pp.transform, "Privacy policy");
        Button("Accept", pp.transform, pp.Accept);
        Button("Privacy", pp.transform, pp.PrivacyPolicy);
        Fade(canvas.transform);
    }

    static Image LevelEnd(string name, Transform parent)
    {
        GameObject g = UI(name, parent, typeof(Image));
        ((RectTransform)g.transform).sizeDelta = new Vector2(60, 60);
        Label(name + "Text", g.transform);
        return g.GetComponent<Image>();
    }

    static GameObject Popup(string name, Transform parent, bool bonus)
    {
        Text t = Label(name, parent, name);
        t.gameObject.AddComponent<anim_PopupText>().bl_bonus = bonus;
        return Off(t.gameObject);
    }

    static void Fade(Transform canvas)
    {
        GameObject fade = UI("Fade", canvas, typeof(Image));
        fade.GetComponent<Image>().color = new Color(0, 0, 0, 1);
        fade.AddComponent<Scr_Fade>();
    }

    /// <summary>The shop panel (hidden by the shop's Start) and the shop camera.</summary>
    static GameObject Shop(Transform canvas, GameObject otherCanvas, Transform skinsOnPlayer, Transform gemCounter)
    {
        GameObject panel = UI("ShopPanel", canvas);
        scr_Shop shop = UI("ShopScript", panel.transform).AddComponent<scr_Shop>();
        shop.obj_otherCanvas = otherCanvas;
        shop.obj_shopCam = Off(Obj("ShopCamera", null, typeof(Camera)));
        shop.tr_parent = UI("Skins", panel.transform).transform;
        shop.tr_player = skinsOnPlayer;
        Transform prefabs = Off(Obj("ShopPrefabs", null)).transform;
        string[] names = { "Classic", "Star", "Fire" };
        shop.pref_skins = names.Select(n =>
        {
            GameObject skin = Shape("Skin" + n, prefabs, Art<Material>(n));
            skin.AddComponent<str_name>().skinName = n;
            return skin;
        }).ToArray();
        shop.pref_shopButton = UI("ShopBuy", prefabs, typeof(Button), typeof(Image));
        UI("Price", shop.pref_shopButton.transform, typeof(Text));
        UI("PriceGem", shop.pref_shopButton.transform, typeof(Image));
        shop.spr_select = Art<Sprite>("Select"); shop.spr_buy = Art<Sprite>("Buy");
        shop.txt_name = Label("SkinName", panel.transform);
        Button("ShopLeft", panel.transform, () => shop.ChangeSkinSelection(false));
        Button("ShopRight", panel.transform, () => shop.ChangeSkinSelection(true));
        Button("WatchAd", panel.transform, shop.watchAdaddCoins);
        shop.shopPanel = Off(UI("NoGemsPanel", panel.transform));
        Label("NoGemsText", shop.shopPanel.transform, "Not enough gems");
        Button("NoGemsClose", shop.shopPanel.transform, () => shop.shopPanel.SetActive(false));
        shop.noadText = Off(Label("NoAdText", panel.transform, "No video right now").gameObject);
        CoinsAnima coins = UI("CoinBurst", panel.transform).AddComponent<CoinsAnima>();
        coins.pref_coin = (RectTransform)UI("Coin", prefabs, typeof(Image)).transform;
        coins.tr_target = gemCounter;
        return Button("Shop", otherCanvas.transform, () => { panel.SetActive(true); otherCanvas.SetActive(false); shop.obj_shopCam.SetActive(true); });
    }

    /// <summary>Child 0 the ground, 1 the cup, 2 the edge, 3 the bridge's base holding the bridge and its sign.</summary>
    static GameObject Stage(Transform prefabs, scr_Game game)
    {
        GameObject stage = Obj("Stage", prefabs);
        GameObject ground = Shape("Ground", stage.transform, game.mat_ground);
        ground.transform.localScale = new Vector3(30, 50, 20);
        Shape("Sand", ground.transform, game.mat_ground);
        Shape("Line", ground.transform, game.mat_markierung, "bonuslinerand");

        scr_Cup cup = Obj("Cup", stage.transform, typeof(BoxCollider)).AddComponent<scr_Cup>();
        cup.transform.localPosition = new Vector3(0, 25.5f, 0);
        Transform label = UI("CupCanvas", cup.transform, typeof(Canvas)).transform;
        label.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        cup.txt_ballCount = UI("BallCount", label, typeof(Text), typeof(Outline)).GetComponent<Text>();
        cup.ps = new[] { Particles("Confetti1", cup.transform), Particles("Confetti2", cup.transform) };
        cup.psHell = Particles("Hell", cup.transform);
        cup.tr_L = Shape("WallL", cup.transform, game.mat_ground).transform;
        cup.tr_R = Shape("WallR", cup.transform, game.mat_ground).transform;
        Shape("WallLineL", cup.tr_L, game.mat_markierung, "bonuslinerand");
        Shape("WallLineR", cup.tr_R, game.mat_markierung, "bonuslinerand");
        cup.tr_parRays = Obj("Rays", cup.transform).transform;
        cup.stop = Obj("Stop", cup.transform, typeof(BoxCollider)).transform;

        Shape("Edge", stage.transform, game.mat_ground);
        Transform bridgeBase = Obj("BridgeBase", stage.transform).transform;
        cup.tr_bridge = Shape("Bridge", bridgeBase, game.mat_bridge).transform;
        cup.tr_bridge.localEulerAngles = new Vector3(0, -90, 0);
        Shape("Sign", cup.tr_bridge, game.mat_bridge);
        return stage;
    }

    /// <summary>A ball group: balls on a grid and one of each obstacle.</summary>
    static GameObject Balls(Transform prefabs, int count)
    {
        GameObject group = Obj("Balls" + count, prefabs);
        for (int i = 0; i < count; i++)
        {
            GameObject ball = Shape("Ball", group.transform, null);
            ball.AddComponent<Rigidbody>(); ball.AddComponent<BoxCollider>();
            ball.transform.localPosition = new Vector3(i % 4 * 3 - 4.5f, 0, i / 4 * 3);
        }
        GameObject enemy1 = Obj("Enemy1", group.transform, typeof(BoxCollider));
        enemy1.tag = "Enemy";
        enemy1.transform.localPosition = new Vector3(-6, 0, 20);
        scr_Enemy enemy = enemy1.AddComponent<scr_Enemy>();
        enemy.ps = Particles("Smoke", enemy1.transform);
        enemy.tr_can = Shape("Can", enemy1.transform, null).transform;
        enemy1.AddComponent<scr_ExclamationMark>().tr_image = Obj("Warning", enemy1.transform).transform;

        GameObject enemy2 = Obj("Enemy2", group.transform, typeof(BoxCollider));
        enemy2.tag = "Enemy";
        enemy2.transform.localPosition = new Vector3(0, 0, 25);
        enemy2.AddComponent<scr_wall>().ps = Particles("Dust", enemy2.transform);

        GameObject enemy3 = Obj("Enemy3", group.transform, typeof(BoxCollider), typeof(scr_Staubsauger));
        enemy3.tag = "Enemy";
        enemy3.transform.localPosition = new Vector3(6, 0, 30);

        GameObject boom = Shape("BOOM", group.transform, null, "BOOM");
        boom.AddComponent<BoxCollider>();
        boom.transform.localPosition = new Vector3(0, 0, 15);
        scr_BOOM bomb = boom.AddComponent<scr_BOOM>();
        bomb.ps = Particles("Explosion", boom.transform);
        bomb.obj_fire = Shape("Fire", boom.transform, null);
        return group;
    }

    static GameObject End(string name, Transform prefabs)
    {
        GameObject end = Shape(name, prefabs, null);
        end.transform.localScale = new Vector3(40, 50, 40);
        return end;
    }

    static void BuildMap()
    {
        GameObject canvas = Obj("Canvas", null, typeof(Canvas), typeof(CanvasScaler));
        scr_Map map = Obj("Map", null).AddComponent<scr_Map>();
        map.allobjects = Enumerable.Range(1, 3).Select(i => UI("Area" + i, canvas.transform, typeof(Image))).ToArray();
        map.txt_gems = Label("MapGems", canvas.transform); map.txt_gemsOut = Inner(map.txt_gems);
        GameObject buy = Button("Buy", canvas.transform, map.Buy);
        map.but_Buy = buy.GetComponent<Button>();
        map.txt_cost = UI("Cost", buy.transform, typeof(Text)).GetComponent<Text>();
        Button("Back", canvas.transform, map.Back);
        Fade(canvas.transform);
    }
}
