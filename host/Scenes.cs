// Builds each scene's objects in code, as the engine would load them from the scene files: every
// script of src/ where its fields and lookups put it, the named objects and tags the scripts look
// up, each button wired to its handler, and blank placeholders for the art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The stand-in of Build Settings: 0 menu, 1 match, then the three shops.</summary>
    public static void Register()
    {
        if (registered) return;
        registered = true;
        Engine.Register("menu", Menu);
        Engine.Register("match", Match);
        Engine.Register("rwsd", RoleShop);
        Engine.Register("wqsd", () => Shop(typeof(WeaponSelector), "WeaponShop", "weapon", 19));
        Engine.Register("szsd", () => Shop(typeof(CharacterSelector), "SkinShop", "skin", 7));
    }
    static bool registered;

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true, bool ui = false)
    {
        var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static GameObject Ui(string name, Transform parent, float x = 0, float y = 0, bool active = true) => Obj(name, parent, x, y, 0, active, true);
    static Text Label(string name, Transform parent, float x = 0, float y = 0, string text = "")
    {
        Text label = Ui(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }
    static Image Picture(string name, Transform parent, Sprite sprite = null, float x = 0, float y = 0, bool active = true)
    {
        Image image = Ui(name, parent, x, y, active).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }
    static GameObject Tap(string name, Transform parent, UnityAction onClick, Sprite sprite = null, float x = 0, float y = 0)
    {
        GameObject go = Picture(name, parent, sprite ?? new Sprite(name), x, y).gameObject;
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }
    static Sprite[] Art(string prefix, int count) => Enumerable.Range(0, count).Select(i => new Sprite(prefix + i)).ToArray();
    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    /// <summary>The camera with its music and ad controller, and the event system, in every scene.</summary>
    static GameObject Camera(float y = 1, float z = -10)
    {
        GameObject camera = Obj("Main Camera", null, 0, y, z);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<Example>();
        Obj("EventSystem").AddComponent<EventSystem>();
        return camera;
    }

    static void Menu()
    {
        Camera().AddComponent<AnalyticsInit>();
        var gm = Obj("GameManager").AddComponent<GameManager>();
        Transform canvas = Ui("Canvas", null).transform;
        gm.jbtext = Label("Coins", canvas, 700, 500);
        Ui("TopBar", canvas, 600, 480).AddComponent<ScreenAdapter>();

        gm.SettingsPanel = Ui("SettingsPanel", canvas, active: false);
        gm.OnOffSprites = new[] { new Sprite("on"), new Sprite("off") };
        gm.ToggleImages = new[] { Tap("Music", gm.SettingsPanel.transform, gm.ToggleMusic), Tap("Sound", gm.SettingsPanel.transform, gm.ToggleSound) }.Select(b => b.GetComponent<Image>()).ToArray();
        Tap("CloseSettings", gm.SettingsPanel.transform, gm.CloseSettings);
        Tap("Settings", canvas, gm.OpenSettings);

        var checkIn = canvas.gameObject.AddComponent<DailyCheckIn>();
        gm.CheckInPanel = Ui("CheckInPanel", canvas);
        Transform panel = gm.CheckInPanel.transform;
        checkIn.CheckInButtons = Many(7, i => Tap("zhou" + (i + 1), panel, checkIn.CheckIn, null, i * 120 - 360));
        foreach (GameObject day in checkIn.CheckInButtons) Picture("bjfg", day.transform, new Sprite("glow")).gameObject.AddComponent<AlphaPingPong>();
        checkIn.ButtonImages = checkIn.CheckInButtons.Select(b => b.GetComponent<Image>()).ToArray();
        checkIn.CheckInSprites = Art("day", 7);
        checkIn.MissedDaysText = Label("Missed", panel, -200, -150);
        checkIn.CheckedInDaysText = Label("Checked", panel, 0, -150);
        checkIn.ConsecutiveDaysText = Label("Streak", panel, 200, -150);
        checkIn.WeeklyRewardSprites = Art("reward", 3);
        checkIn.WeeklyRewardButton = Tap("WeeklyReward", panel, checkIn.ClaimWeeklyReward, checkIn.WeeklyRewardSprites[1], 0, -250);
        Tap("CloseCheckIn", panel, gm.CloseCheckIn, null, 400, 250);
        Tap("CheckIn", canvas, gm.OpenCheckIn);
        checkIn.NetworkErrorPanel = Ui("NetworkError", canvas, active: false);
        checkIn.NetworkErrorImage = checkIn.NetworkErrorPanel.AddComponent<Image>();
        checkIn.NetworkErrorSprites = new[] { new Sprite("noNetwork"), new Sprite("wrongDate") };

        gm.RoleSelectPanel = Ui("RolePanel", canvas, -600, 300);
        gm.RoleIcons = Many(9, i => Picture("role" + i, gm.RoleSelectPanel.transform, new Sprite("role" + i)).gameObject);

        gm.NameInput = Ui("NameInput", canvas, -600, 450).AddComponent<InputField>();
        Tap("ConfirmName", canvas, gm.ConfirmName, null, -400, 450);
        gm.NamePrompt = Ui("NamePrompt", canvas, active: false);
        Tap("EnterName", gm.NamePrompt.transform, gm.ShowNameInput);

        Tap("Start", canvas, gm.StartGame, null, 0, -400);
        gm.ppym = Ui("Matching", canvas, active: false);
        gm.Icons = Art("icon", 9);
        gm.BlankSprite = new Sprite("blank");
        gm.MatchIcons = Many(3, i => Picture("match" + i, gm.ppym.transform, gm.BlankSprite, i * 200 - 200));
        gm.AiIconIndices = new int[3];
        Tap("Cancel", gm.ppym.transform, gm.CancelGame, null, 0, -200);

        Tap("RoleShop", canvas, gm.LoadRoleScene, null, 800, 0);
        Tap("WeaponShop", canvas, gm.LoadWeaponScene, null, 800, -100);
        Tap("SkinShop", canvas, gm.LoadSkinScene, null, 800, -200);

        ItemSelector avatar = null;
        GameObject avatarButton = Tap("Avatar", canvas, () => avatar.OpenPanel(), null, -800, 450);
        avatar = avatarButton.AddComponent<ItemSelector>();
        avatar.PreviewImage = avatarButton;
        avatar.DetailPanel = Ui("AvatarPanel", canvas, active: false);
        avatar.ItemButtons = Many(9, i => Tap("icon" + i, avatar.DetailPanel.transform, avatar.SelectItem, gm.Icons[i], i * 100 - 400));
        foreach (GameObject icon in avatar.ItemButtons)
        {
            icon.GetComponent<Button>().interactable = false;
            Picture("wjs", icon.transform, new Sprite("lock"));
        }
        avatar.SelectionMarker = Picture("Marker", avatar.DetailPanel.transform, new Sprite("marker")).gameObject;
        Tap("CloseAvatar", avatar.DetailPanel.transform, avatar.ClosePanel, null, 400, 200);

        gm.ComingSoonPanel = Ui("ComingSoonPanel", canvas, active: false);
        Tap("ComingSoon", canvas, gm.ShowComingSoon, null, 800, 100);
        Tap("JoinGroup", canvas, gm.jiaqun, null, 800, 200);
        Tap("Video", canvas, gm.ksphsy, null, 800, 300);

        GameObject draw = Ui("DrawPanel", canvas, active: false);
        draw.AddComponent<LuckyDraw>();
        for (int i = 0; i < 7; i++) Picture("prize" + (i + 1), draw.transform, new Sprite("prize" + (i + 1)), 0, 230 - i * 195).gameObject.AddComponent<PrizeScroll>();
        Tap("CloseDraw", draw.transform, () => draw.SetActive(false), null, 400, 300);
        Tap("Draw", canvas, () => draw.SetActive(true), null, 800, 400);
    }

    /// <summary>A role model named "rw" with the bone chains to both hands and its Animator.</summary>
    static GameObject Model(Transform parent, string name, string look)
    {
        GameObject rw = Obj(name, parent);
        rw.AddComponent<Animator>();
        rw.AddComponent<MeshRenderer>().material = new Material(look);
        Transform neck = Chain(rw.transform, 0, "Bip001", "Bip001 Pelvis", "Bip001 Spine", "Bip001 Spine1", "Bip001 Neck");
        Chain(neck, -0.3f, "Bip001 L Clavicle", "Bip001 L UpperArm", "Bip001 L Forearm", "Bip001 L Hand");
        Chain(neck, 0.3f, "Bip001 R Clavicle", "Bip001 R UpperArm", "Bip001 R Forearm", "Bip001 R Hand");
        return rw;
    }
    static Transform Chain(Transform t, float x, params string[] bones)
    {
        foreach (string bone in bones) t = Obj(bone, t, x, x == 0 ? 0.3f : 0).transform;
        return t;
    }

    static void Match()
    {
        GameObject camera = Camera(15, -15);
        camera.transform.localEulerAngles = new Vector3(45, 0, 0);
        var follow = camera.AddComponent<CameraFollow>();
        follow.offset = new Vector3(0, 15, -15);
        GameObject manager = Obj("GameManager");
        var gm = manager.AddComponent<GameManager>();
        manager.AddComponent<NicknameList>();
        var city = manager.AddComponent<CitySpawner>();
        Transform canvas = Ui("Canvas", null).transform;

        Transform prefabs = Obj("Prefabs", active: false).transform;
        gm.WeaponTypes = Many(18, i =>
        {
            GameObject model = Obj("weapon" + (i + 1), prefabs);
            model.AddComponent<SphereCollider>();
            model.AddComponent<MeshRenderer>().material = new Material("weapon" + (i + 1));
            return model;
        });
        gm.Materials = Many(7, i => new Material("skin" + i));
        gm.UpgradeEffect = Obj("UpgradeEffect", prefabs, 0, 1, 0, active: false);
        gm.UpgradeEffect.AddComponent<ParticleSystem>();
        GameObject hitEffect = Obj("HitEffect", prefabs);
        hitEffect.AddComponent<ParticleSystem>();
        hitEffect.AddComponent<destroyMe>().deathtimer = 2;
        Obj("Weather").AddComponent<WeatherSpawner>().weatherPrefabs = new[] { Obj("Rain", prefabs, 0, 30), Obj("Snow", prefabs, 0, 30) };

        GameObject zone = Obj("zxc");
        zone.transform.localScale = new Vector3(400, 400, 160);
        zone.AddComponent<SphereCollider>().isTrigger = true;
        zone.AddComponent<DetectionZone>();
        zone.AddComponent<ShrinkingZone>();

        Transform scene = Obj("Scene").transform;
        for (int i = 0; i < 12; i++)
        {
            float angle = i * MathF.PI / 6, radius = 16 + i / 3 * 6;
            GameObject building = Obj("building" + (i + 1), scene, radius * MathF.Cos(angle), 0, radius * MathF.Sin(angle));
            building.tag = "jianzhu";
            building.transform.localScale = new Vector3(4, 4, 4);
            building.AddComponent<SphereCollider>();
            building.AddComponent<MeshRenderer>();
            building.AddComponent<BlockLevel>().CurrentTier = (BlockLevel.Tier)(i / 3 + 1);
            building.AddComponent<PointDeductor>();
        }

        string[] names = { "Player", "AI1", "AI2" };
        Vector3[] places = { new Vector3(0, 0, 0), new Vector3(20, 0, 0), new Vector3(-20, 0, 5) };
        gm.wanjia = new GameObject[3];
        gm.PlayerWeapons = new GameObject[3];
        for (int k = 0; k < 3; k++)
        {
            GameObject body = Obj(names[k], null, places[k].x, places[k].y, places[k].z);
            body.tag = "wanjia";
            body.AddComponent<Rigidbody>();
            body.AddComponent<SphereCollider>().radius = 1;
            body.AddComponent<AudioSource>();
            body.AddComponent<AnimationSwitcher>();
            body.AddComponent<PointDeductor>();
            var swipe = body.AddComponent<SwipeInput>();
            Obj("rw", body.transform);
            GameObject rig = Obj(names[k] + "Rope", null, places[k].x, places[k].y, places[k].z);
            Obj("Obi Rope", rig.transform).AddComponent<MeshRenderer>();
            swipe.WeaponHand = Obj("hand", rig.transform);
            GameObject weapon = swipe.Weapon = Obj(names[k] + "Weapon", rig.transform, 0, 0, 3);
            var script = weapon.AddComponent<Weapon>();
            script.parent = body;
            script.HitEffect = hitEffect;
            weapon.AddComponent<Rigidbody>();
            weapon.AddComponent<SphereCollider>();
            weapon.AddComponent<MeshRenderer>().material = new Material("sphere");
            Obj("model", weapon.transform);
            gm.wanjia[k] = body;
            gm.PlayerWeapons[k] = weapon;
            if (k > 0)
            {
                body.AddComponent<NavMeshAgent>();
                var agent = body.AddComponent<ChaseAgent>();
                agent.FollowTarget = weapon;
                agent.ball = weapon;
            }
        }
        GameObject player = gm.wanjia[0];
        follow.target = player.transform;
        city.aiUnits = gm.wanjia.Skip(1).ToArray();
        var slide = player.AddComponent<SlideStopper>();
        player.AddComponent<GrowAndFade>().CharacterModels = Many(9, i =>
        {
            GameObject big = Obj("big" + i, player.transform);
            Obj("mesh", big.transform).AddComponent<MeshRenderer>().material = new Material("big" + i);
            return big;
        });
        player.GetComponent<PointDeductor>().PenaltyEffect = Picture("Penalty", canvas, new Sprite("penalty"), active: false).gameObject;
        player.AddComponent<Player>().JoystickObject = Tap("Joystick", canvas, () => { gm.PullPlayerToWeapon(); slide.tuodonli(); }, null, -700, -350);

        Transform board = Ui("Leaderboard", canvas, 700, 300).transform;
        GameObject[] rows = Many(3, k => Ui("row" + k, board, 0, -60 * k));
        gm.defentext = rows.Select(r => Label("score", r.transform, 100)).ToArray();
        gm.RankNameTexts = rows.Select(r => Label("name", r.transform, -50)).ToArray();
        foreach (GameObject row in rows) Picture("wjbj", row.transform, new Sprite("highlight"));
        gm.LeaderScoreLabel = Label("MyScore", canvas, 0, 500).gameObject;
        GameObject popup = Label("ScorePopup", canvas, 0, 400).gameObject;
        popup.AddComponent<FloatUpward>();
        popup.SetActive(false);
        gm.ScorePopup = popup;
        gm.wanjianame = new string[3];
        gm.defen = new int[3];
        gm.Ranks = new int[3];
        gm.wjgstextname = Many(3, k =>
        {
            Text label = Label("name" + k, canvas);
            var followLabel = label.gameObject.AddComponent<UIFollowTarget>();
            followLabel.followTarget = gm.wanjia[k];
            followLabel.offset = new Vector3(0, 3, 0);
            return label;
        });
        gm.huanguan = Many(3, k => Obj("crown" + (k + 1)));

        GameObject result = Ui("Result", canvas, active: false);
        var results = result.AddComponent<ResultPanel>();
        Transform models = Obj("Models", result.transform).transform;
        gm.Characters = Many(9, i => Model(models, "rw", "role" + i));
        GameObject[] resultRows = Many(3, k => Ui("rrow" + k, result.transform, 0, 200 - 100 * k));
        results.RankBackgrounds = resultRows.Select(r => r.AddComponent<Image>()).ToArray();
        results.RankBackgroundSprites = new[] { new Sprite("row"), new Sprite("myRow") };
        results.name = resultRows.Select(r => Label("rname", r.transform, -100)).ToArray();
        results.ScoreLabels = resultRows.Select(r => Label("rscore", r.transform, 100)).ToArray();
        results.RankSprites = Art("rank", 5);
        results.RankImage = Picture("Rank", result.transform, null, 0, 350);
        results.BaseScoreText = Label("BaseScore", result.transform, -200, -200);
        results.shipinjbtext = Label("VideoCoins", result.transform, 200, -200);
        Tap("Home", result.transform, gm.ReturnToMenu, null, -200, -350);
        Tap("WatchVideo", result.transform, gm.ksphsy, null, 200, -350);

        var timer = Ui("Timer", canvas).AddComponent<CountdownTimer>();
        timer.TimeText = Label("Time", canvas, 0, 450, "03:00");
        timer.ResultObject = result;

        var pause = canvas.gameObject.AddComponent<PauseMenu>();
        pause.PausePanel = Ui("PausePanel", canvas, active: false);
        Tap("Resume", pause.PausePanel.transform, pause.Resume, null, 0, 100);
        Tap("Quit", pause.PausePanel.transform, pause.Quit, null, 0, -100);

        Tap("CamForward", canvas, follow.MoveForward, null, 800, -200);
        Tap("CamBackward", canvas, follow.MoveBackward, null, 800, -400);
        Tap("CamLeft", canvas, follow.MoveLeft, null, 700, -300);
        Tap("CamRight", canvas, follow.MoveRight, null, 900, -300);
        Tap("CamFollow", canvas, follow.ResumeFollow, null, 800, -300);

        var arrows = Ui("Arrows", canvas).AddComponent<EdgeArrows>();
        arrows.PlayerTransform = player.transform;
        arrows.OtherTransforms = gm.wanjia.Skip(1).Select(w => w.transform).ToArray();
        arrows.IndicatorObjects = Many(2, k => Picture("arrow" + (k + 1), canvas, new Sprite("arrow")).gameObject);
        arrows.SpecialTarget = zone.transform;
        arrows.SpecialIndicator = Picture("zoneArrow", canvas, new Sprite("zoneArrow")).gameObject;

        Picture("Tip", canvas, new Sprite("tip")).gameObject.AddComponent<ClickToHide>();
        GameObject map = Obj("MapCamera", null, 0, 80);
        map.AddComponent<Camera>();
        map.AddComponent<OverheadCamera>().Player = player;
        Obj("PlayerMarker", null, 0, 60).AddComponent<MinimapFollower>().Target = player;
        GameObject fireworks = Obj("Fireworks", null, 0, 10);
        var particles = fireworks.AddComponent<ParticleSystem>();
        fireworks.AddComponent<particleColorChanger>().colorChangeList = new[]
        {
            new particleColorChanger.colorChange { Name = "fireworks", colored_ParticleSystem = new[] { particles }, customer_Gradient = new Gradient("sunset") },
        };
    }

    static GameManager ShopBase(out Transform canvas)
    {
        Camera(3.5f, 0);
        var gm = Obj("GameManager").AddComponent<GameManager>();
        canvas = Ui("Canvas", null).transform;
        gm.jbtext = Label("Coins", canvas, 700, 500);
        Tap("Back", canvas, gm.ReturnToMenu, null, -800, 450);
        return gm;
    }

    static void RoleShop()
    {
        ShopBase(out Transform canvas);
        var shop = Obj("RoleShop").AddComponent<RoleSelector>();
        shop.RoleTrack = Obj("RoleTrack", null, 0, 3.5f, 18);
        shop.RoleItems = Many(9, i => Obj("role" + i, shop.RoleTrack.transform, i * 20));
        shop.IdleRoles = shop.RoleItems.Select((r, i) => Obj("idle" + i, r.transform)).ToArray();
        shop.ActiveRoles = shop.RoleItems.Select((r, i) => Obj("active" + i, r.transform)).ToArray();
        for (int i = 0; i < 9; i++) Model(shop.ActiveRoles[i].transform, "model", "role" + i);
        shop.SelectSprites = new[] { new Sprite("select"), new Sprite("selected") };
        shop.SelectButton = Tap("Select", canvas, shop.SelectRole, null, 0, -400);
        shop.BuyButton = Tap("Buy", canvas, shop.BuyRole, new Sprite("buy1000"), 0, -400);
        shop.ssym = Picture("Locked", canvas, new Sprite("lock")).gameObject;
        Tap("Left", canvas, shop.MoveLeft, null, -600);
        Tap("Right", canvas, shop.MoveRight, null, 600);
    }

    /// <summary>The weapon and skin shops: the same carousel over count items.</summary>
    static void Shop(Type selector, string name, string item, int count)
    {
        ShopBase(out Transform canvas);
        dynamic shop = Obj(name).AddComponent(selector);
        GameObject carousel = Obj("Carousel", null, 0, 3.5f, 18);
        shop.Carousel = carousel;
        shop.items = Many(count, i => Obj(item + i, carousel.transform, i * 20));
        shop.buttonSprites = new[] { new Sprite("select"), new Sprite("selected") };
        shop.selectButton = Tap("Select", canvas, () => shop.Equip(), null, 0, -400);
        shop.buyButton = Tap("Buy", canvas, () => shop.Purchase(), new Sprite("buy2000"), 0, -400);
        shop.lockedMark = Picture("Locked", canvas, new Sprite("lock")).gameObject;
        Tap("Left", canvas, () => shop.MovePrevious(), null, -600);
        Tap("Right", canvas, () => shop.MoveNext(), null, 600);
    }
}
