// The scenes and the privacy-panel prefab, built in code where Unity would load its scene files:
// the names, tags, layers, children, inspector values and button wiring that the scripts look up.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Host.Start calls this before SceneManager.LoadScene(0); each scene name is paired with the
    /// method below that builds its objects, and the prefab name with the method that returns the
    /// prefab's root.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("Splash", Splash);
        SceneManager.AddScene("Loading", Loading);
        SceneManager.AddScene("Scenes/ColorBlockBump", ColorBlockBump);
        Resources.Register("prefab_ui_privacypanel", PrivacyPanel);
    }

    /// <summary>
    /// The parent setter keeps the world pose, so right after it the new object, still at the
    /// origin with scale one, would hold a local pose that cancels its parent's; the three resets
    /// put it at the parent's origin, in its rotation and scale instead. Example: under a parent
    /// scaled 2, the setter alone would leave a local scale of 0.5.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// Makes a new object with one component of type T and returns that component, not the object.
    /// </summary>
    static T Make<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// With a null onClick no listener is added here, so a tap through Host.Tap runs only listeners
    /// that other code adds to the button.
    /// </summary>
    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        var button = Make<Button>(name, parent);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Text Text(string name, Transform parent) => Make<Text>(name, parent);

    /// <summary>
    /// A panel starts hidden: alpha 0, so Host.Show prints it as hidden, and blocksRaycasts false,
    /// so Host.Tap refuses every object under it, since it checks every parent for such a group.
    /// Showing it and making its buttons tappable takes both values changed.
    /// </summary>
    static GameObject Panel(string name, Transform parent)
    {
        var panel = Make(name, parent);
        var group = panel.AddComponent<CanvasGroup>();
        group.alpha = 0;
        group.blocksRaycasts = false;
        return panel;
    }

    /// <summary>
    /// Activity.Deliver finds the receiver of each Android message with GameObject.Find, by the
    /// names AdManager and AndroidInterface, so these objects must keep exactly those names.
    /// </summary>
    static void Splash()
    {
        Make<AdManager>("AdManager");
        Make<AndroidInterface>("AndroidInterface");
        Make<Splash>("Splash");
    }

    /// <summary>
    /// LoadLevel gets its progress bar through the public Progressbar field, set here as the
    /// inspector would.
    /// </summary>
    static void Loading()
    {
        var canvas = Make("Canvas").transform;
        Make<LoadLevel>("LoadLevel").Progressbar = Make<Slider>("Progressbar", canvas);
    }

    /// <summary>
    /// Only the root carries PrivacyView; the text sits at popup/scrollview/viewport/text and the
    /// button at popup/confirmbtn, which gets no listener here.
    /// </summary>
    static GameObject PrivacyPanel()
    {
        var panel = Make("prefab_ui_privacypanel");
        panel.AddComponent<PrivacyView>();
        var popup = Make("popup", panel.transform).transform;
        Make("text", Make("viewport", Make("scrollview", popup).transform).transform).AddComponent<Text>();
        Button("confirmbtn", popup, null);
        return panel;
    }

    /// <summary>
    /// Six base colours with one channel nudged by shift: added to one channel of the first five,
    /// taken from the blue of the sixth. Example: Palette(0.05f)[0] is (0.9, 0.25, 0.3). For the
    /// shifts used below, -0.1 to 0.1, every channel stays within 0 to 1.
    /// </summary>
    static Color[] Palette(float shift) => new[]
    {
        new Color(0.9f, 0.2f + shift, 0.3f), new Color(0.2f + shift, 0.7f, 0.3f), new Color(0.2f, 0.4f + shift, 0.9f),
        new Color(0.9f, 0.8f, 0.1f + shift), new Color(0.6f + shift, 0.3f, 0.8f), new Color(0.1f, 0.8f, 0.8f - shift),
    };

    static void ColorBlockBump()
    {
        // m is set only near the end of this method, after every button is made; the lambdas
        // capture the variable, not its value, so they call the manager made there as long as no
        // tap comes before the method returns.
        MenuMangarer_ColorBlocks m = null;

        // Tagged MainCamera, the tag Unity's Camera.main looks for; Host.Tap uses Camera.main to
        // turn an object's position into a touch point.
        var cam = Make("Main Camera", null, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraShake>();
        // Ten units up and ten back from the ball's start at (0, 1, 0), pitched 35° down.
        cam.transform.position = new Vector3(0, 10, -10);
        cam.transform.rotation = Quaternion.Euler(35, 0, 0);
        Make("CameraTarget", null, "Finish").transform.rotation = Quaternion.Euler(50, 0, 0);
        var space = Make("Space", null, "Space").AddComponent<Renderer>();
        space.transform.position = new Vector3(0, -50, 100);
        var bgm = Make<AudioSource>("bgm");
        var loseSound = Make<AudioSource>("lose_snd");

        // The canvas: menu, settings, shop, labels and panels.
        var canvas = Make("Canvas").AddComponent<CanvasScaler>().transform;
        // MainMenu is itself a button, so tapping it by name calls StartTheGame; the settings and
        // shop buttons are its children and are tapped by their own names.
        var mainMenu = Button("MainMenu", canvas, () => m.StartTheGame());
        Make<Image>("Icon", mainMenu.transform);
        Button("SettingsBtn", mainMenu.transform, () => m.SettingsPanel());
        Button("ShopBtn", mainMenu.transform, () => m.CustomizePanel());

        // SettingsPanel and ShopPanel are Animators, so Host.Show prints the state each is
        // playing; they carry no CanvasGroup, so nothing here blocks taps on their buttons.
        var settings = Make<Animator>("SettingsPanel", canvas);
        Button("SettingsClose", settings.transform, () => m.CloseSettingsPanel());
        // The sound and vibration buttons carry Animators of their own and go, in this order, into
        // m.Snd_vib_btn.
        var sound = Button("SoundBtn", settings.transform, () => m.sound()).gameObject.AddComponent<Animator>();
        var vib = Button("VibBtn", settings.transform, () => m.vib()).gameObject.AddComponent<Animator>();

        var shop = Make<Animator>("ShopPanel", canvas);
        Button("Skin1", shop.transform, () => m.pattern_1());
        Button("Skin2", shop.transform, () => m.pattern_2());
        Button("Skin3", shop.transform, () => m.pattern_3());
        Button("Skin4", shop.transform, () => m.pattern_4());
        Button("Skin5", shop.transform, () => m.pattern_5());
        Button("Skin6", shop.transform, () => m.pattern_6());
        Button("RemoveSkin", shop.transform, () => m.removeSkin());
        Button("ShopClose", shop.transform, () => m.CloseCustomizePanel());
        var shopScore = Text("ShopScore", shop.transform);

        var levelNumber = Text("LevelNumber", canvas);
        var score = Text("Score", canvas);
        var keys = Text("Keys", canvas);

        // The bar is built active with children named Background, Fill Area and Fill, then turned
        // off, so GameObject.Find and Host.Show skip it until it is turned on again.
        var progress = Make<Slider>("ProgressBar", canvas);
        Make("Background", progress.transform);
        Make<Image>("Fill", Make("Fill Area", progress.transform).transform);
        progress.gameObject.SetActive(false);

        var tips = Make("Tips", canvas);
        Button("TipsClose", tips.transform, () => m.Closetips());
        tips.SetActive(false);

        Make<Menu>("Menu", canvas);
        Button("contactus", canvas, null);
        Button("privacybtn", canvas, null);
        Button("moregamesbtn", canvas, null);

        // RestartPanel and CompletePanel start hidden through Panel, so their Play Again and Next
        // Stage buttons can't be tapped until their groups change; neither button gets a listener
        // here.
        var restart = Panel("RestartPanel", canvas);
        Button("Play Again", restart.transform, null);
        Text("Stage_Lost_panel_no", restart.transform);

        var complete = Panel("CompletePanel", canvas);
        Text("complete_coin_no", complete.transform);
        Make("CoinReward", complete.transform);
        Text("complete_key_no", Make("KeyReward", complete.transform).transform);
        // A second hidden group inside CompletePanel, so showing CompletePanel alone still leaves
        // BonusCoins hidden.
        Panel("BonusCoins", complete.transform);
        Button("Next Stage btn", complete.transform, null);
        Text("Stage_complete_panel_no", complete.transform);

        var flash = Make<Animator>("Flash Screen", canvas);
        var celebration = Make<ParticleSystem>("Celebration");

        // The chest panel stands in the world: open, in the upper part of the menu's view; closed,
        // hidden high above it. Each chest holds its frame.
        var chestPanel = Make<Animator>("ChestBox Panel");
        // A point given in the camera's own axes, 5 units ahead, turned into world space by its
        // rotation and position. Example: InView(0, 0) is (0, 10, -10) + 5·(0, -sin 35°, cos 35°)
        // ≈ (0, 7.13, -5.90).
        Vector3 InView(float x, float y) => cam.transform.TransformPoint(new Vector3(x, y, 5));
        // Eleven chests, i from 0 to 10, in rows of four: x = -1.2 + 0.8·(i % 4) and y = 2.2 -
        // 0.8·(i / 4) with integer division, so chest 5 is at InView(-0.4, 1.4) and the third row
        // holds only chests 8 to 10. They are placed while the panel is still at the origin.
        for (int i = 0; i <= 10; i++)
        {
            var chest = Make("Chest_" + i, chestPanel.transform);
            chest.transform.position = InView(-1.2f + 0.8f * (i % 4), 2.2f - 0.8f * (i / 4));
            // chest is declared inside the loop body, so each clip's action captures its own
            // chest; the action registered for clip chest_i sends show_the_coins to that chest
            // only, whose ShowTheCoins is added next.
            chest.AddComponent<Animator>().AddClip("chest_" + i, () => chest.SendMessage("show_the_coins", null));
            chest.AddComponent<ShowTheCoins>();
            // The first frame is named Chest_Frame and the rest Chest_Frame_1 to Chest_Frame_10,
            // all tagged frame, each with a box collider half a unit on a side.
            Make(i == 0 ? "Chest_Frame" : "Chest_Frame_" + i, chest.transform, "frame").AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
        }
        var chestScore = Make<TextMesh>("ChestScore", chestPanel.transform);
        var chestKeys = Make<TextMesh>("ChestKeys", chestPanel.transform);
        // ChestClose gets two listeners, run in the order added: the manager's
        // Chest_Panel_open_close, then reactivating MainMenu.
        var closeChests = Button("ChestClose", chestPanel.transform, () => m.Chest_Panel_open_close());
        closeChests.onClick.AddListener(() => mainMenu.gameObject.SetActive(true));
        // The group makes the closed panel hidden to Host.Show and untappable for Host.Tap; the
        // chests are not buttons, so a tap on one becomes a screen press at its projected
        // position.
        var chestGroup = chestPanel.gameObject.AddComponent<CanvasGroup>();
        // Moving the panel 100 units up carries all eleven chests, their frames and labels with
        // it, since they are its children.
        void ChestPose(bool open)
        {
            chestPanel.transform.localPosition = open ? Vector3.zero : Vector3.up * 100;
            chestGroup.alpha = open ? 1 : 0;
            chestGroup.blocksRaycasts = open;
        }
        chestPanel.AddClip("Chest Panel_open", () => ChestPose(true));
        chestPanel.AddClip("Chest Panel_open_close", () => ChestPose(false));
        ChestPose(false);
        var coins = Make("Coins", canvas);
        Text("CoinCount", coins.transform);
        coins.SetActive(false);

        // Two walls tagged wall at x = ±6.5, one unit thick, so their inner faces at x = ±6 meet
        // the edges of the 12-wide road; 400 long around z = 150, they run from z = -50 to 350.
        var walls = new Renderer[2];
        for (int side = 0; side < 2; side++)
        {
            var wall = Make(side == 0 ? "WallL" : "WallR", null, "wall");
            walls[side] = wall.AddComponent<Renderer>();
            wall.AddComponent<BoxCollider>();
            wall.transform.position = new Vector3(side == 0 ? -6.5f : 6.5f, 0.5f, 150);
            wall.transform.localScale = new Vector3(1, 2, 400);
        }
        // A trigger 14 wide, 6 tall and 1 deep at z = -4, four units behind the ball's start; 14
        // spans the road and both walls, whose outer faces are at x = ±7.
        var cleaner = Make<CleanTheRoad>("CleanTheRoad").gameObject;
        var cleanerBox = cleaner.AddComponent<BoxCollider>();
        cleanerBox.isTrigger = true;
        cleanerBox.size = new Vector3(14, 6, 1);
        cleaner.transform.position = new Vector3(0, 1, -4);

        // The menu manager starts before the ball, which looks up the level that it opens.
        m = Make<MenuMangarer_ColorBlocks>("MenuMangarer_ColorBlocks");

        // Tagged Player on layer 8, the layer also given to each level's FinishLine; blocks use
        // layer 12 and the two traps 11.
        var player = Make("Player", null, "Player", 8);
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<Renderer>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<SphereCollider>();
        var ball = player.AddComponent<BallManager>();
        player.AddComponent<SwipeBall>();
        player.AddComponent<Detect_Ball_Coins>();
        // Four pieces in a 2×2 grid: with integer i / 2, piece 0 sits at (-0.2, -0.2, 0) and piece
        // 3 at (0.2, 0.2, 0). The group is built active and then turned off.
        var pieces = Make("Pieces", player.transform);
        for (int i = 0; i < 4; i++)
        {
            var piece = Make("Piece", pieces.transform);
            piece.AddComponent<Renderer>();
            piece.AddComponent<AutoDestroy>().delayTime = 2;
            piece.transform.localPosition = new Vector3(i % 2 - 0.5f, i / 2 - 0.5f, 0) * 0.4f;
        }
        pieces.SetActive(false);
        foreach (var name in new[] { "Trail", "Dust", "Sparks" }) Make<ParticleSystem>(name, player.transform);
        ball.bgm = bgm;
        ball.lose_snd = loseSound;
        ball.FlashScreen = flash;

        m.Celebration = celebration;
        m.UiElemets = new[] { mainMenu.gameObject, settings.gameObject, shop.gameObject, levelNumber.gameObject };
        m.ProgressMeter = progress;
        m.Player = player.transform;
        // Levels in the order Level1, Level2, BonusLevel, each built inactive.
        m.Levels = new[] { Level1(), Level2(), BonusLevel() };
        m.Score_txt = score;
        m.ShopPanel_Score_txt = shopScore;
        m.KeyNumber_txt = keys;
        m.Chest_score_txt = chestScore;
        m.Chest_keynumber_txt = chestKeys;
        m.Coins = coins;
        m.Space = space;
        m.RoadSkins = new Texture[6];
        for (int i = 0; i < 6; i++) m.RoadSkins[i] = new Texture { name = "skin_" + (i + 1) };
        m.Snd_vib_btn = new[] { sound, vib };
        m.ChestBoxPanel = chestPanel;
        m.RoadElements = new Renderer[] { null, walls[0], walls[1] };
        m.tips = tips;
        // Each palette has six colours at matching indexes; the walls, ball and against-blocks use
        // the road's colours nudged by 0.05, 0.1 and -0.1.
        m.RoadColor = Palette(0);
        m.WallColor = Palette(0.05f);
        m.PlayerColor = Palette(0.1f);
        m.AgainstBlockColor = Palette(-0.1f);
        m.tail = new Gradient();
        m.bgm = bgm;
    }

    // A level is turned 90° about y, so that Translate along its forward moves it along -z, toward
    // the ball. Its children are placed here by their place and size in the world.
    static Transform Level(string name)
    {
        // Tagged level and turned off before any part is added, so GameObject.Find and Host.Show
        // skip it and its parts, and AddComponent wakes none of their scripts, since it wakes only
        // on objects active in the hierarchy.
        var level = Make(name, null, "level");
        level.transform.rotation = Quaternion.Euler(0, 90, 0);
        level.SetActive(false);
        // The road covers world z from -10 to 100 and x from -6 to 6.
        var road = Part(level.transform, "Road", "road", 0, new Vector3(0, 0, 45), new Vector3(12, 1, 110));
        // The label's pieces sit at the road's origin and take on the road's scale, since Make
        // resets their local scale to one.
        var label = Make("Label", road.transform).transform;
        Make("Plate", label);
        Make("Sign", label);
        Make("LevelText", label).AddComponent<TextMeshPro>();
        // Level1's finish line is at z = 52, past its last blocks at z = 49; every other level's
        // is at z = 30. It is a trigger on layer 8, 12 wide and 2 tall.
        var finish = Part(level.transform, "FinishLine", "Untagged", 8, new Vector3(0, 1, name == "Level1" ? 52 : 30), new Vector3(12, 2, 1));
        finish.GetComponent<BoxCollider>().isTrigger = true;
        return level.transform;
    }

    static GameObject Part(Transform level, string name, string tag, int layer, Vector3 position, Vector3 size)
    {
        var part = Make(name, level, tag, layer);
        part.AddComponent<Renderer>();
        part.AddComponent<BoxCollider>();
        part.transform.position = position;
        // The level's 90° turn about y lays its local x along world -z and its local z along world
        // +x, so the world size is swapped into x and z. Example: the road's size (12, 1, 110)
        // gives local scale (110, 1, 12), 12 across and 110 along the road.
        part.transform.localScale = new Vector3(size.z, size.y, size.x);
        return part;
    }

    // A block on layer 12: "Player" has the ball's colour, "againstplayer" ends the run.
    static GameObject Block(Transform level, string tag, float x, float z, bool kinematic = true)
    {
        // Named Block for tag Player and AgainstBlock for any other tag; each is a 1.5-unit cube
        // on layer 12 centred at y = 1. Example: Block(level, "Player", -3, 8) is Block at (-3, 1,
        // 8).
        var block = Part(level, tag == "Player" ? "Block" : "AgainstBlock", tag, 12, new Vector3(x, 1, z), Vector3.one * 1.5f);
        // Kinematic unless the caller passes false, as the carried block and the two traps do.
        block.AddComponent<Rigidbody>().isKinematic = kinematic;
        return block;
    }

    static Transform Level1()
    {
        var level = Level("Level1");
        // Pairs at z = 8 and 16: an against-block at x = 3 and a ball-coloured one at x = -3; the
        // pair at 16 carries rotate and carryboxsett.
        Block(level, "againstplayer", 3, 8);
        Block(level, "Player", -3, 8);
        Block(level, "againstplayer", 3, 16).AddComponent<rotate>().distance = 10;
        Block(level, "Player", -3, 16, false).AddComponent<carryboxsett>().ChangeConstraints = true;
        Block(level, "againstplayer", 4, 22).AddComponent<MakeMeMove>();
        var leftRight = Block(level, "Player", 2, 26).AddComponent<tranlate_LR>();
        leftRight.LeftRight = true;
        // speed and RL are private fields, set by reflection through Set; a private field declared
        // on a base class is not found that way, and a name not found makes GetField return null,
        // so SetValue throws.
        Set(leftRight, "speed", 2f);
        Set(leftRight, "RL", 4f);
        Block(level, "Player", -2, 30).AddComponent<AddWaveMove>();

        // A 2×2×1 trigger at z = 34 with the trapManager; the two traps beside it at x = ±3 stay
        // tagged againstplayer but move to layer 11 after Block has put them on 12.
        var trigger = Part(level, "TrapTrigger", "Untagged", 0, new Vector3(0, 1, 34), new Vector3(2, 2, 1));
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        var traps = trigger.AddComponent<trapManager>();
        traps.DistanceValue = 10;
        traps.ForceAmount = 800;
        foreach (var x in new[] { -3f, 3f })
        {
            var trap = Block(level, "againstplayer", x, 34, false);
            trap.name = "Trap";
            trap.layer = 11;
        }
        // The only block tagged trap, renamed Spike.
        Block(level, "trap", -4, 38).name = "Spike";

        // The gate has an Animator but no renderer or collider of its own; its child trigger, 1
        // wide, 3 tall and 10 deep, carries GateOfColor, which gets the GateWall renderer and a
        // six-entry colour array left unset.
        var gate = Make("Gate", level);
        gate.AddComponent<Animator>();
        gate.transform.position = new Vector3(0, 1, 42);
        var gateTrigger = Make("GateTrigger", gate.transform);
        var gateBox = gateTrigger.AddComponent<BoxCollider>();
        gateBox.isTrigger = true;
        gateBox.size = new Vector3(1, 3, 10);
        var wall = Make("GateWall", gate.transform).AddComponent<Renderer>();
        var colorGate = gateTrigger.AddComponent<GateOfColor>();
        colorGate.wall = wall;
        colorGate.gate_color = new Color[6];

        // Explosion at (-4.5, 1, 46), three units before the Crate at (-4.5, 1, 49); the Blender
        // opposite it is raised by 1.5 to y = 2.5.
        var explosion = Make("Explosion", level);
        explosion.transform.position = new Vector3(-4.5f, 1, 46);
        explosion.AddComponent<AddExplosion>();
        Block(level, "Player", -4.5f, 49).name = "Crate";
        var blender = Block(level, "Player", 4.5f, 49);
        blender.name = "Blender";
        blender.transform.position += Vector3.up * 1.5f;
        blender.AddComponent<blendObject>();
        return level;
    }

    static Transform Level2()
    {
        var level = Level("Level2");
        // Two mirrored pairs at z = 10 and 20, before the finish at z = 30.
        Block(level, "againstplayer", 3, 10);
        Block(level, "Player", -3, 10);
        Block(level, "againstplayer", -3, 20);
        Block(level, "Player", 3, 20);
        return level;
    }

    static Transform BonusLevel()
    {
        var level = Level("BonusLevel");
        Block(level, "againstplayer", 3, 10);
        Block(level, "Player", -3, 10);
        for (int i = 0; i < 5; i++)
        {
            // Five triggers tagged coin on the road's centre line at z = 6, 10, 14, 18 and 22; the
            // one at 10 sits between the blocks at x = ±3.
            var coin = Part(level, "Coin", "coin", 0, new Vector3(0, 1, 6 + 4 * i), Vector3.one);
            coin.GetComponent<BoxCollider>().isTrigger = true;
        }
        return level;
    }

    // Inspector values of private serialized fields.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
}
