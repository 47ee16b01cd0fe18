// The scenes and prefabs that Unity would load from its scene files, built in code: names, tags,
// references and inspector values follow the scripts. Sizes are in canvas units (1 px on a 1080x1920
// screen); the canvas turns them into world units at 0.01. Art is blank.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The scene Program loads first; Register must run before that, since Engine.Load looks the
    /// name up in its table.
    /// </summary>
    public const string First = "Splash";
    const float Width = 150;           // C_GamePlayController.widthEnemy
    const float BallScale = 1.16f;     // the scale SpawnEnemy gives each ball
    /// <summary>
    /// 150 × 23 / 27 ≈ 127.8 canvas units; it enters only the TopRowHolder height below.
    /// </summary>
    const float Row = Width * 23f / 27f;

    public static void Register()
    {
        Engine.AddScene(First, Splash);
        Engine.AddScene("HomeScreen", HomeScreen);
        // Registered under the name kept in C_HomeScreenController.gameplay, so a load by that
        // constant finds this builder.
        Engine.AddScene(C_HomeScreenController.gameplay, GamePlay);
    }

    /// <summary>
    /// Only parentless objects, each created with its components already attached; Awake for them
    /// runs in Engine.Load after this builder returns.
    /// </summary>
    static void Splash()
    {
        new GameObject("NextScreen", typeof(NextScreen));
        new GameObject("CoinController", typeof(CoinController));
        new GameObject("HighScoreController", typeof(HighScoreController));
        new GameObject("CharacterSave", typeof(CharacterSave));
        new GameObject("myAdController", typeof(myAdController));
        new GameObject("BGSound", typeof(AudioSource), typeof(BGSound));
    }

    static void HomeScreen()
    {
        Transform canvas = Canvas();
        // Made before the buttons, because each button's listener is a method of this instance
        // passed as an Action.
        var home = Make("HomeScreenController", canvas, 0, 0, typeof(C_HomeScreenController)).GetComponent<C_HomeScreenController>();
        home.coin_Text = Label("coin_Text", canvas, 0, 1700);
        Button("playButton", canvas, 0, 900, home.playButton);
        Button("openAppURL", canvas, 0, 700, home.openAppURL);
        Button("leaderBoardIOSButton", canvas, -300, 500, home.leaderBoardIOSButton);
        Button("leaderBoardAndroidButton", canvas, -100, 500, home.leaderBoardAndroidButton);
        Button("shareFBButton", canvas, 100, 500, home.shareFBButton);
        Button("openMoreAppsURL", canvas, 300, 500, home.openMoreAppsURL);
        // Placed at y 960, half of the 1920 canvas height, with both background images at its own
        // origin.
        var background = Make("Background", canvas, 0, 960, typeof(FixBGWithCanvas)).GetComponent<FixBGWithCanvas>();
        background.BG169 = Make("BG169", background.transform, 0, 0, typeof(Image));
        background.BG43 = Make("BG43", background.transform, 0, 0, typeof(Image));
    }

    static void GamePlay()
    {
        Transform canvas = Canvas();
        Sprite[] colours = Colours();
        Transform prefabs = new GameObject("Prefabs").transform;
        // Inactive holder: Load wakes only behaviours active in hierarchy, and Frame starts only
        // active and enabled ones, so the templates under it never run. Copies keep a template's
        // own active flag and run once placed under an active parent.
        prefabs.gameObject.SetActive(false);
        // The explosion template sits under the inactive holder too; each ball keeps a reference
        // to it.
        GameObject explosion = new GameObject("Explosion", typeof(ParticleSystem), typeof(UnScaleTimeParticleSystem));
        explosion.transform.SetParent(prefabs, false);
        var pop = new AudioClip { name = "Pop" };

        var camera = new GameObject("Main Camera", typeof(Camera), typeof(FollowPlayer)) { tag = "MainCamera" };
        // Orthographic size 9.6 at y 9.6 shows world y 0 to 19.2, which is canvas y 0 to 1920
        // after the 0.01 scale.
        camera.transform.position = new Vector3(0, 9.6f, -10);
        camera.GetComponent<Camera>().orthographicSize = 9.6f;

        // In this order: each Start reads the one before.
        var game = Make("GamePlayController", canvas, 0, 0, typeof(C_GamePlayController)).GetComponent<C_GamePlayController>();
        Transform enemies = Make("Enemies_Group", canvas, 0, 0).transform;
        Transform frame = Make("Frame", canvas, 0, 0).transform;
        // Half a ball width left of centre: x −75, y 200, inside the frame.
        Transform hand = Make("handHoldBall", frame, -Width / 2, 200).transform;
        var next = Make("NextBall", frame, 250, 120, typeof(Image), typeof(C_NextBall)).GetComponent<C_NextBall>();
        // Player and Arrow are children of the hand, so moving the hand carries both.
        GameObject playerObject = Make("Player", hand, 0, 0, typeof(Image), typeof(Rigidbody2D), typeof(C_Player));
        playerObject.tag = "Player";
        var player = playerObject.GetComponent<C_Player>();
        Make("Arrow", hand, 0, 0, typeof(Image), typeof(C_Arrow));

        Paint(next, colours);
        Paint(player, colours);
        player.shotSound = new AudioClip { name = "Shot" };
        // player.clone is the fired-ball template, whose triggers start inactive (see Ball).
        player.clone = Ball("Player_Clone", prefabs, true, colours, pop, explosion);
        // The cast works because Make gives every object a RectTransform.
        player.rect = (RectTransform)frame;
        player.itemgroup = hand;
        player.cloneballgroup = enemies;
        player.DontDestroy = true;

        game.prefabs_Enemy = Ball("Enemy", prefabs, false, colours, pop, explosion);
        game.player = player;
        game.enemies_group = enemies;
        game.handHoldBall = (RectTransform)hand;
        game.Run = false;
        game.score = Label("score", frame, 0, 1850);
        game.score.text = "0";
        // The pause Button itself is kept, with its listener on game.pauseButton.
        game.pause = Button("pauseButton", frame, 450, 1850, game.pauseButton);

        // Left active at build, unlike pausePanel, which is switched off after its buttons are
        // added.
        game.losePanel = Make("losePanel", frame, 0, 1000, typeof(Image));
        game.scoretextpanel = Label("scoretextpanel", game.losePanel.transform, 0, 200);
        game.hstextpanel = Label("hstextpanel", game.losePanel.transform, 0, 100);
        game.continueButton = Button("continueButton", game.losePanel.transform, 0, -100, game.oneMoreLifeToAds).gameObject;
        Button("restartButton", game.losePanel.transform, -200, -300, game.restartButton);
        Button("homeButton", game.losePanel.transform, 200, -300, game.homeButton);

        game.pausePanel = Make("pausePanel", frame, 0, 1000, typeof(Image));
        Button("resumeButton", game.pausePanel.transform, 0, 200, game.resumeButton);
        // These names repeat those under losePanel, and the click command finds a button by name
        // alone.
        Button("restartButton", game.pausePanel.transform, 0, 0, game.restartButton);
        Button("homeButton", game.pausePanel.transform, 0, -200, game.homeButton);
        Button("rateButton", game.pausePanel.transform, -200, -400, game.rateButton);
        Button("shareButton", game.pausePanel.transform, 200, -400, game.shareButton);
        game.pausePanel.SetActive(false);

        // What keeps its place on screen as the rows come down stands on the rising frame.
        Box(Make("DeadLine", frame, 0, 440, typeof(C_Deadline)), "DeadLine", 1080, 40, true);
        // Solid walls 100 wide centred at ±590 put their inner faces at ±540, the sides of a
        // 1080-wide canvas, and their outer faces at ±640.
        Box(Make("WallLeft", frame, -590, 1000), "GroundLeft", 100, 4000, false);
        Box(Make("WallRight", frame, 590, 1000), "GroundRight", 100, 4000, false);
        // Trigger strips 59 wide centred at ±630.5 cover 601 to 660 on each side, overlapping each
        // wall's outer 39 units.
        Box(Make("GroundLeft", frame, -630.5f, 1000), "Ground", 59, 4000, true);
        Box(Make("GroundRight", frame, 630.5f, 1000), "Ground", 59, 4000, true);
        // Holds the top row from above: after the first rise its lower edge lies on the top row's centres.
        Box(Make("TopRowHolder", frame, 0, 8.5f * Width + 46f / 27f * Width - Row + 150, typeof(C_AvoidBottomLR)), "LeftEnemy", 2100, 300, true);
    }

    /// <summary>Enemy, and Player_Clone ("fired"): a ball with its scan trigger, its four slots where a ball
    /// snapped from them lands, and a side sensor each way for C_AvoidSideGround.</summary>
    static GameObject Ball(string name, Transform prefabs, bool fired, Sprite[] colours, AudioClip pop, GameObject explosion)
    {
        GameObject ball = Make(name, prefabs, 0, 0, typeof(Image));
        // Every ball is scaled 1.16; the sizes below are divided by this so they come out in
        // canvas units after scaling.
        ball.transform.localScale = Vector3.one * BallScale;
        // Body radius 70: a trigger on enemies, solid on the fired ball.
        Circle(ball, 70, !fired);
        // The scan circle, radius 95, reaches 25 units past the body.
        GameObject scan = Circle(Make("Scan", ball.transform, 0, 0), 95, true);
        // Bottom slots sit half a width aside and 140 down, and beside slots a full width aside:
        // with Width 150 these are (±75, −140) and (±150, 0) in canvas units.
        GameObject bottomLeft = Slot("BottomLeft", ball, -Width / 2, -(Width - 10), "LeftEnemy", typeof(C_AvoidBottomLR));
        GameObject bottomRight = Slot("BottomRight", ball, Width / 2, -(Width - 10), "RightEnemy", typeof(C_AvoidBottomLR));
        GameObject besideLeft = Slot("BesideLeft", ball, -Width, 0, "LeftBeside", typeof(C_AvoidBesideLR));
        GameObject besideRight = Slot("BesideRight", ball, Width, 0, "RightBeside", typeof(C_AvoidBesideLR));
        // Each sensor, radius 4 and 80 units out, is tied to the bottom slot and the beside slot
        // on its own side.
        Sensor("SensorLeft", ball, -80, bottomLeft, besideLeft);
        Sensor("SensorRight", ball, 80, bottomRight, besideRight);

        // dynamic lets the same field assignments reach Enemy or CloneBall by name, bound at run
        // time; a name that one class lacks would throw here.
        dynamic script = fired ? ball.AddComponent<CloneBall>() : ball.AddComponent<Enemy>();
        Paint(script, colours);
        script.destroySound = pop;
        script.explosion = explosion;
        script.scan_Trigger = scan;
        script.bottomLeft_Trigger = bottomLeft;
        script.bottomRight_Trigger = bottomRight;
        script.besideLeft_Trigger = besideLeft;
        script.besideRight_Trigger = besideRight;
        var c_Scan = scan.AddComponent<C_Scan>();
        c_Scan.parent = ball;
        if (fired)
        {
            ball.tag = "Clone";
            ball.AddComponent<Rigidbody2D>();
            c_Scan.parent_CloneBall_C = script;
            // Instantiate copies each object's active flag, so copies of the fired ball also start
            // with all five triggers off.
            foreach (GameObject trigger in new[] { scan, bottomLeft, bottomRight, besideLeft, besideRight }) trigger.SetActive(false);
        }
        else c_Scan.parent_Enemy_C = script;
        return ball;
    }

    static GameObject Slot(string name, GameObject ball, float x, float y, string tag, Type avoid)
    {
        // Position is divided by the ball's scale too: x −75 becomes about −64.7 locally and −75
        // again after the 1.16 scale.
        GameObject slot = Circle(Make(name, ball.transform, x / BallScale, y / BallScale, avoid), 30, true);
        slot.tag = tag;
        return slot;
    }

    static void Sensor(string name, GameObject ball, float x, GameObject trigger, GameObject triggerBeside)
    {
        // Sensor offsets take the same division: ±80 becomes about ±69 locally.
        var avoid = Circle(Make(name, ball.transform, x / BallScale, 0, typeof(C_AvoidSideGround)), 4, true).GetComponent<C_AvoidSideGround>();
        avoid.trigger = trigger;
        avoid.triggerBeside = triggerBeside;
    }

    /// <summary>A circle collider of the given radius in canvas units, under a ball's scale.</summary>
    static GameObject Circle(GameObject g, float radius, bool trigger)
    {
        var circle = g.AddComponent<CircleCollider2D>();
        // Radius 70 becomes about 60.3, which is 70 again after the 1.16 scale.
        circle.radius = radius / BallScale;
        circle.isTrigger = trigger;
        return g;
    }

    static void Box(GameObject g, string tag, float width, float height, bool trigger)
    {
        g.tag = tag;
        var box = g.AddComponent<BoxCollider2D>();
        // Sizes are used as given, since frame children carry no extra scale.
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static Transform Canvas()
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        // At 0.01, a 1080×1920 canvas spans 10.8×19.2 world units.
        canvas.transform.localScale = Vector3.one * 0.01f;
        return canvas.transform;
    }

    /// <summary>Sets image1..image6 of C_NextBall, C_Player, Enemy or CloneBall to the colour sprites.</summary>
    static void Paint(dynamic script, Sprite[] c) =>
        (script.image1, script.image2, script.image3, script.image4, script.image5, script.image6) = (c[0], c[1], c[2], c[3], c[4], c[5]);

    /// <summary>
    /// The order fixes the index: White is image1 and Blue is image6.
    /// </summary>
    static Sprite[] Colours() => Array.ConvertAll(new[] { "White", "Red", "Yellow", "Pink", "Green", "Blue" }, n => new Sprite { name = n });

    static GameObject Make(string name, Transform parent, float x, float y, params Type[] components)
    {
        var g = new GameObject(name, typeof(RectTransform));
        // worldPositionStays is false, so the position set next is relative to the parent.
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        // Components are added after parenting; while a scene builds, Engine.AwakeTree returns at
        // once, so Awake runs only when Load finishes.
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    static Text Label(string name, Transform parent, float x, float y) => Make(name, parent, x, y, typeof(Text)).GetComponent<Text>();

    static Button Button(string name, Transform parent, float x, float y, Action onClick)
    {
        var button = Make(name, parent, x, y, typeof(Image), typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }
}
