// The game's scenes, built from the project's real classes in place of the Unity scene files:
// scene 0 is the start screen, scene 2 the game. Each field is wired as its script reads it, with
// the values an inspector would hold, and the objects are named so a player can address them.
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Each builder is registered as a scene-index delegate and creates a new set of objects every time
/// it runs; objects are found later by the names given here.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Only indexes 0 and 2 are filled in by this class.
        Engine.scenes[0] = StartScene;
        Engine.scenes[2] = GameScene;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        // worldPositionStays false keeps the child's local values, so a child made here sits at
        // its parent's position.
        if (parent != null) o.transform.SetParent(parent.transform, false);
        // The active flag is applied after parenting, so an inactive child still lands in the
        // hierarchy at its index.
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>An object with the named children, those starting with '-' inactive.</summary>
    static GameObject Parent(string name, GameObject parent, params string[] children)
    {
        var o = Obj(name, parent);
        // Parent("Box0", shopCanvas, "Price", "-Done", "-Tick") gives child 0 Price active, child
        // 1 Done inactive and child 2 Tick inactive; these positions are what GetChild and numeric
        // Find paths rely on.
        foreach (var child in children) Obj(child.TrimStart('-'), o, !child.StartsWith("-"));
        return o;
    }

    /// <summary>
    /// Many(3, make) calls make with 0, 1 and 2 in that order and keeps the results in that order.
    /// </summary>
    static T[] Many<T>(int count, System.Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    static void StartScene()
    {
        var canvas = Obj("CanvasStart");
        // StartScreen sits on a root object of its own, outside CanvasStart, while its black cover
        // and progress image are under the canvas.
        var screen = Add<StartScreen>("StartScreen");
        screen.FakeBlack = Obj("FakeBlack", canvas, false);
        screen.ProgressCount = Add<Image>("Progress", canvas);
        // The progress image starts empty.
        screen.ProgressCount.fillAmount = 0;
        screen.MaxTime = 11;
    }

    static void GameScene()
    {
        // The camera, the audio and the main script.
        var cameraObject = Obj("MainCamera");
        // The tag lets lookups of the main camera by tag find this object.
        cameraObject.tag = "MainCamera";
        // The camera sits at z -49910, 10 units behind the ball rig at -49900.
        cameraObject.transform.position = new Vector3(0, 6, -49910);
        cameraObject.AddComponent<Camera>();
        var follow = cameraObject.AddComponent<FollowCamera>();
        var cameraAnimator = cameraObject.AddComponent<Animator>();
        cameraObject.AddComponent<CameraToWorld>();
        cameraObject.AddComponent<FastMobileBloom>();
        Add<CameraMove>("MenuCamera");

        var audioObject = Obj("Audio");
        var audio = audioObject.AddComponent<AudioPlayScript>();
        audio.sounds = audioObject.AddComponent<AudioSource>();
        audio.music = audioObject.AddComponent<AudioSource>();
        // Ten clips named effect0 to effect9; an index into this array selects one.
        audio.AudioEffects = Many(10, i => new AudioClip("effect" + i));
        var pause = audioObject.AddComponent<pauseScript>();
        // The pause script and the audio script share one music source, so
        // MainScriptUpgradeChooseBall.MusicOnOff mutes the very source that PlayMusic uses.
        pause.AudioMusic = audio.music;

        var main = Add<MainScriptUpgradeChooseBall>("Main");
        (main.StandartActionTimeAbility, main.StandartReloadTimeAbility) = (5, 10);
        (main.ShieldActionTime, main.ShieldReloadTime) = (5, 10);
        (main.MagnetActionTime, main.MagnetReloadTime) = (5, 10);
        (main.StopTimeActionTime, main.StopTimeReloadTime) = (5, 10);
        // ChangeTextND indexes these names with correctlocchoose, so there is one name for each
        // location 0 to 2.
        main.NameBalls = new[] { "Neon Ball", "Moon Ball", "Alien Ball" };
        main.PauseScript = pause;
        main.CameraAudioScript = audio;
        var ads = Add<ControlShowADS>("Ads");
        (ads.TEST, ads.DeltaTime) = (true, 30);

        // The menu, the start-screen canvas and the blur.
        var startCanvas = Obj("CanvasStartScreen");
        var blur = Obj("Blur");
        var canvasMenu = Obj("CanvasMenu");
        var menuGroup = canvasMenu.AddComponent<CanvasGroup>();
        // The menu starts fully transparent.
        menuGroup.alpha = 0;
        var goldLabel = Label("GoldLabel", canvasMenu, "0");
        // The gold label's Animator is handed to the shop, the daily bonus and the ad reward
        // scripts.
        var goldAnim = goldLabel.gameObject.AddComponent<Animator>();
        main.GoldCountText = goldLabel;
        main.BlurTexture = blur;
        var menu = Add<SetOnMenu>("Menu");
        menu.BlurTexture = blur;
        menu.MenuObject = menuGroup;
        menu.CanvasStartScreen = startCanvas;
        menu.speed = 1;
        menu.watcheffect = Obj("WatchEffect", canvasMenu, false);
        menu.nextbuteffect = Obj("NextEffect", canvasMenu, false);
        menu.maincamera = cameraAnimator;

        // The shop with its six boxes, the No Wi-Fi panel and the loading cover.
        var shopCanvas = Obj("ShopCanvas", null, false);
        main.ShopCanvas = shopCanvas;
        var shop = Add<Shop>("Shop");
        // Each box has Price (0), then Done (1) and Tick (2), both inactive.
        shop.BoxPurch = Many(6, i => Parent("Box" + i, shopCanvas, "Price", "-Done", "-Tick"));
        // The Text goes on child 0, Price.
        foreach (var box in shop.BoxPurch) { box.AddComponent<Button>(); box.transform.GetChild(0).gameObject.AddComponent<Text>(); }
        shop.ShopPacksPrices = new[] { 500, 1200, 2500, 6000, 15000 };
        // Five prices fill boxes 0 to 4; each Gold label becomes child 3 of its box, and box 5
        // gets none.
        shop.ShopPacksPricesText = Many(5, i => Label("Gold", shop.BoxPurch[i]));
        shop.NoWiFi = Obj("NoWiFi", shopCanvas, false);
        shop.LoadBlack = Obj("LoadBlack", null, false);
        // The loading cover's CloseBlackLoad is pointed at its own object.
        shop.LoadBlack.AddComponent<CloseBlackLoad>().CanvasLoadBlack = shop.LoadBlack;
        shop.MainScript = main;
        shop.GoldAnim = goldAnim;

        // The daily bonus panel.
        var goldMenu = Obj("GoldMenu", null, false);
        menu.goldmenu = goldMenu;
        menu.evdbcont = goldMenu.AddComponent<CanvasGroup>();
        menu.evdbcont.alpha = 0;
        var bonus = Add<EveryDayBonus>("DailyBonus");
        menu.EveryDayBonusScript = bonus;
        bonus.CanvasEveryDayBonus = Obj("CanvasEveryDayBonus", goldMenu, false);
        bonus.TakeButton = Obj("TakeButton", bonus.CanvasEveryDayBonus);
        bonus.TakeButton.AddComponent<Button>();
        // Each day has DayIcon (0), Amount (1), Glow (2) and an inactive Taken (3).
        bonus.DaysContainers = Many(5, i => Parent("Day" + i, bonus.CanvasEveryDayBonus, "DayIcon", "Amount", "Glow", "-Taken"));
        // The amount text goes on child 1, so GoldBonus5daysText[i] belongs to day i.
        bonus.GoldBonus5daysText = bonus.DaysContainers.Select(d => d.transform.GetChild(1).gameObject.AddComponent<Text>()).ToArray();
        // One amount per day, five days in order.
        bonus.GoldBonus5days = new[] { 50, 100, 150, 200, 500 };
        bonus.CanvasMenu = canvasMenu;
        bonus.BlurTexture = blur;
        bonus.MainScript = main;
        bonus.GoldAnim = goldAnim;
        bonus.ShopScript = shop;

        // Gold for rewarded ads.
        var watch = Add<WatchADSforGold>("WatchAds");
        watch.goldbonusforads = 100;
        watch.goldbonusforadsText = Label("AdsGoldLabel", canvasMenu);
        watch.WatchADSforGoldButton = Obj("WatchAdsButton", canvasMenu);
        watch.WatchADSforGoldButton.AddComponent<Button>();
        watch.WatchADSBEffect = Obj("WatchAdsEffect", canvasMenu, false);
        (watch.CanvasMenu, watch.BlurTexture, watch.LoadBlack, watch.CanvasGold) = (canvasMenu, blur, shop.LoadBlack, goldLabel.gameObject);
        (watch.MainScript, watch.evb, watch.GoldAnim) = (main, bonus, goldAnim);

        // The location choice and the choose-ball screen.
        var canvasChooseBall = Obj("CanvasChooseBall", null, false);
        // The choose-ball canvas carries detectchangenameball with a link to the main script,
        // through which ChangeTextND is reached.
        canvasChooseBall.AddComponent<detectchangenameball>().main = main;
        main.NameBallLabel = Label("BallName", canvasChooseBall);
        main.CanvasChooseBall = canvasChooseBall;
        var choose = Add<ChooseLocation>("ChooseLocation");
        choose.gameObject.AddComponent<CorrectChooseLocation>();
        main.ChooseLocationScript = choose;
        shop.chooselocscript = choose;
        choose.LocationsAnimator = Add<Animator>("Locations");
        choose.NameLocationLabel = Label("LocationName", canvasMenu, "Neon Skyscrapers");
        (choose.CanvasMenu, choose.CanvasChooseBall, choose.BlurTexture, choose.MainScript) = (canvasMenu, canvasChooseBall, blur, main);
        choose.NextButton = Obj("NextButton", canvasMenu);
        // The buy button has Lock (0), Price (1), BuyLabel (2) and an inactive Bought (3).
        choose.BuyNextButton = Parent("BuyButton", canvasMenu, "Lock", "Price", "BuyLabel", "-Bought");
        choose.BuyNextButton.AddComponent<Button>();
        // The button is hidden after its children are made, so they keep their own active flags
        // and show again when it is activated.
        choose.BuyNextButton.SetActive(false);
        choose.PricesForLocations = new[] { 1000, 2000 };
        // The price text goes on child 1, Price.
        choose.PricesForLocationsText = choose.BuyNextButton.transform.GetChild(1).gameObject.AddComponent<Text>();
        choose.CameraAudio = audioObject;
        choose.goldddd = goldLabel.gameObject;
        // Four colour strings per location, in the same order as for the other two locations.
        choose.blue = new[] { "#00E5FF", "#1A237E", "#0A0F2C", "#40C4FF" };
        choose.yellow = new[] { "#FFD54F", "#5D4037", "#2B1D0E", "#FFE082" };
        choose.fiolet = new[] { "#B388FF", "#1B5E20", "#1A0B2E", "#CE93D8" };
        (choose.bluec, choose.yellowc, choose.fioletc) = (new Color[4], new Color[4], new Color[4]);
        (choose.lightlinemat, choose.objectmazemat, choose.skyboxmat) = (new Material("LightLine"), new Material("ObjectMaze"), new Material("Skybox"));
        // One icon per location, in location order 0 to 2.
        choose.immmainicon = new[] { new Sprite("NeonIcon"), new Sprite("MoonIcon"), new Sprite("ForestIcon") };
        choose.mainicon = Add<Image>("LocationIcon", canvasMenu);
        choose.BestDistanceLabel = Label("BestDistance", canvasMenu, "0");

        // The game-over view.
        var gameOver = Add<correctgameoverw>("GameOver", null, false);
        gameOver.blur = blur;
        gameOver.gameoveranim = gameOver.gameObject.AddComponent<Animator>();
        main.GameOverCanvas = gameOver.gameObject;

        // The track: two segments 311 apart, the first blocks, and the block and coin templates.
        var segments = Many(2, i => Parent("Segment" + i, null, "Build" + i, "Blocks" + i, "Coins" + i, "SpawnNext" + i, "Dc" + i));
        for (var i = 0; i < 2; i++)
        {
            // Segment 0 lands at z -49874 and segment 1 at -49874 + 311 = -49563.
            segments[i].transform.position = new Vector3(0, 1, -49874 + 311 * i);
            // Children 3 and 4 become tagged contacts with colliders.
            Trigger(segments[i].transform.GetChild(3).gameObject, "spawnnext");
            Trigger(segments[i].transform.GetChild(4).gameObject, "dc");
        }
        // The inactive parent keeps the nine blocks and the coin out of the running scene, though
        // each of them stays active itself.
        var templates = Obj("Templates", null, false);
        var blocks = Many(9, i => Parent("Block" + i, templates, "Shape"));
        foreach (var block in blocks)
        {
            // Every block template carries the "danger" tag and a collider.
            Trigger(block, "danger");
            block.AddComponent<BlockReaction>();
            block.AddComponent<Animation>();
            block.AddComponent<RotateSelfAxisY>().speedrot = 0.5f;
            var move = block.AddComponent<MoveUpRight>();
            (move.t, move.speed) = (1, 1);
        }
        var coin = Parent("Coin", templates, "Shine", "Body");
        // The coin template has Shine (0) and Body (1) and the "coin" tag.
        Trigger(coin, "coin");

        // The ball rig: ControlBall moves it forward, the container sideways, the Ball jumps.
        var rig = Obj("BallRig");
        // The rig starts at z -49900: 26 units before segment 0 and 50 before the first blocks at
        // -49850.
        rig.transform.position = new Vector3(0, 1, -49900);
        var control = rig.AddComponent<ControlBall>();
        // The rig stays still until StartRun enables ControlBall.
        control.enabled = false;
        // The container has Ball (0), the inactive ShieldEffect (1), MagnetEffect (2) and
        // StopTimeEffect (3), and CoinParticle (4).
        var container = Parent("Container", rig, "Ball", "-ShieldEffect", "-MagnetEffect", "-StopTimeEffect", "CoinParticle");
        var ball = container.transform.GetChild(0).gameObject;
        Trigger(ball, "Ball");
        container.transform.GetChild(4).gameObject.AddComponent<ParticleSystem>();
        var ballAnimator = ball.AddComponent<Animator>();
        var ballAudio = ball.AddComponent<AudioSource>();
        ballAudio.clip = new AudioClip("coin");
        // Both the audio script's sound source and the ball's source are listed, so Start and
        // SoundsOnOff mute both.
        pause.AudioSounds = new[] { audio.sounds, ballAudio };
        var spawn = ball.AddComponent<SpawnMazesControlMotion>();
        ball.AddComponent<detectblock>();
        var roll = ball.AddComponent<RotateBallForward>();
        (roll.speed, roll.sphere) = (10, ballAnimator);
        // The field is non-public, so reflection sets it; GetField gives null when FollowCamera
        // declares no non-public instance field named target, and SetValue on that null then
        // throws.
        typeof(FollowCamera).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(follow, container.transform);
        (follow.offsetPosition, follow.lookAt, follow.smoothspeed) = (new Vector3(0, 5, -2), true, 5);

        spawn.Mazes = segments.Select(s => s.transform).ToArray();
        spawn.builds = segments;
        // Roads and LocationsObj are one shared array of each segment's child 0, so writing an
        // element through one shows through the other.
        spawn.Roads = spawn.LocationsObj = segments.Select(s => s.transform.GetChild(0).gameObject).ToArray();
        // Index i of Blocks, coinsall, Mazes and builds all belong to segment i.
        spawn.Blocks = segments.Select(s => s.transform.GetChild(1).gameObject).ToArray();
        spawn.coinsall = segments.Select(s => s.transform.GetChild(2).gameObject).ToArray();
        (spawn.BlocksObjects, spawn.CoinPrefab, spawn.Ball) = (blocks, coin, ball);
        (spawn.MainScript, spawn.Control, spawn.CameraAudio) = (main, control, audioObject);
        spawn.DistanceCountText = Label("DistanceLabel", null, "0");
        spawn.firstblocks = Obj("FirstBlocks");
        // The first blocks' parent sits at z -49850, between the rig and segment 0.
        spawn.firstblocks.transform.position = new Vector3(0, 1, -49850);
        spawn.firstend = Obj("FirstEnd");
        // FirstEnd keeps the origin position and gets the "firstend" tag and a collider.
        Trigger(spawn.firstend, "firstend");
        (choose.build1loc, choose.build2loc) = (spawn.LocationsObj[0], spawn.LocationsObj[1]);
        (main.Spawn, main.Control) = (spawn, control);

        control.BallContainer = container.transform;
        control.Ball = ball;
        (control.MoveSpeed, control.MoveLeftRightSpeed) = (40, 10);
        control.MainScript = main;
        var abilities = Obj("Abilities");
        // Six ability images; the Button added to each one's object keeps AbilitiesButtons[i]
        // matched to AbilitiesFillAmount[i].
        control.AbilitiesFillAmount = Many(6, i => Add<Image>("Ability" + i, abilities));
        control.AbilitiesButtons = control.AbilitiesFillAmount.Select(f => f.gameObject.AddComponent<Button>()).ToArray();
        foreach (var button in control.AbilitiesButtons)
        {
            // Each ability button gets Icon (0) and Glow (1), with a Sparks particle object under
            // the glow.
            Obj("Icon", button.gameObject);
            Add<ParticleSystem>("Sparks", Obj("Glow", button.gameObject));
        }
        // i + 1 skips the Ball at child 0: i = 0 gives ShieldEffect, 1 MagnetEffect and 2
        // StopTimeEffect.
        control.BallEffects = Many(3, i => container.transform.GetChild(i + 1).gameObject);
        // Each effect gets one child named after it, such as ShieldEffectGlow.
        foreach (var effect in control.BallEffects) Obj(effect.name + "Glow", effect);
        control.sp = spawn;
        control.ExtraLifeCanvasObject = Parent("ExtraLifeCanvas", null, "Heart", "HeartGlow");
        // The canvas is built with its two children active and is then hidden as a whole.
        control.ExtraLifeCanvasObject.SetActive(false);
        control.ExtraLifeEfeect = Obj("ExtraLifeEffect", null, false);
        // The burst sits under the inactive effect object, with Ring active and Flash inactive.
        Parent("Burst", control.ExtraLifeEfeect, "Ring", "-Flash");
        control.CameraAudio = audioObject;
        // The ball's coin source serves as ass too.
        control.ass = ballAudio;

        // The tablet layout.
        var ipad = Add<CorrectForIpad>("IpadLayout");
        // Each call adds a particle object of the given name under IpadLayout.
        ParticleSystem Sparks(string name) => Add<ParticleSystem>(name, ipad.gameObject);
        ipad.CameraViewUI = Obj("CameraViewUI", ipad.gameObject);
        (ipad.ButtonsPlayNext, ipad.ButtonsBuyOne) = (new[] { Sparks("PlayNextSparks") }, new[] { Sparks("BuyOneSparks") });
        (ipad.ButtonsBuyOneUpgradeW, ipad.ButtonsUpgradeW) = (new[] { Sparks("BuyOneUpgradeSparks") }, new[] { Sparks("UpgradeSparks") });
        (ipad.ButtonRemoveADS, ipad.ButtonWatchADS, ipad.BUTTONPL) = (Sparks("RemoveAdsSparks"), Sparks("WatchAdsSparks"), Sparks("PlaySparks"));
        ipad.Buttonsset = new[] { Sparks("SetSparks") };
        ipad.selectborders = new[] { Obj("SelectBorder", ipad.gameObject) };
        (ipad.nointobj, ipad.perchb, ipad.purchlabel) = (Obj("NoInternetIcon", ipad.gameObject), Obj("PurchaseBox", ipad.gameObject), Obj("PurchaseLabel", ipad.gameObject));
        ipad.goldefff = Obj("GoldEffect", canvasMenu);

        // The mobile control rig and the scene-motion scripts, each on an object of its own.
        var rigControls = Add<MobileControlRig>("MobileControlRig");
        // The scrollbar starts inactive under the rig and feeds the Horizontal axis.
        Add<InputAxisScrollbar>("Scrollbar", rigControls.gameObject, false).axis = "Horizontal";
        Add<SpheresLocUpDown>("SphereUpDown").speed = 1;
        Add<HeartBeatScript>("HeartBeat");
        Add<RandomSphericalPosition>("RandomSphere");
        Add<RotateXYZ>("Spinner").speed = 2;
        var orbit = Add<RotateAround>("Orbiter");
        // The orbiter starts 10 units along x from its pivot, which stays at the origin.
        orbit.transform.position = new Vector3(10, 0, 0);
        orbit.targetTransform = Obj("OrbitPivot").transform;
        // The spinner's Shape child is child 0.
        Parent("SelfSpinner", null, "Shape").AddComponent<RotateSelfAxisY>().speedrot = 0.5f;
        Add<MoveUpRight>("Mover").speed = 1;
        var light = Add<FollowLight>("Light");
        (light.Ball, light.StartOffset) = (ball.transform, new Vector3(0, 10, -5));
        Add<FollowParticle>("BallParticles").Ball = ball.transform;
        Add<FixRotation>("Upright");
        Add<UnscaledTimeParticle>("PauseParticles").gameObject.AddComponent<ParticleSystem>();
    }

    /// <summary>A tagged object with a collider, for the ball's contacts.</summary>
    static void Trigger(GameObject o, string tag)
    {
        o.tag = tag;
        // The tag is set before the collider is added; segment children, blocks, the coin, the
        // ball and FirstEnd are all made this way.
        o.AddComponent<Collider>();
    }
}
