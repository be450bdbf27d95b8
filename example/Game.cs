// The game's start. It does the engine's part: builds the scenes Game1 and Game2 in code, plays
// frames and turns typed commands into the taps, touches, collisions and button presses that the
// engine would deliver, then prints one line of state.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Holds references into the scene that Build made last, so Run and the tests can drive it. Build
/// runs again on every scene load and overwrites these fields, so they always point at objects of
/// the current scene.
/// </summary>
public class Game
{
    /// <summary>
    /// Returned in place of a state line for any line that matches no command; a test compares
    /// against it.
    /// </summary>
    public const string Commands = "commands: wait S | send STARTPRESSED|PAUSE|GAMEOUT|GAMEOUTYES|GAMEOUTNO|RESTART|SHOP|returncount"
        + " | tap | touch X Y | drag X Y | release | hit thorn | hit coin | reset | quit";
    public menu_int menu;
    /// <summary>
    /// In Game2 both tapzone and cocoon stay null, because Build returns before making them; Press
    /// checks for null.
    /// </summary>
    public GameObject player, nullobj, steering, tapzone, cocoon, boulder;
    public camera cameraeffects;
    public text_in_game hints;
    public UIColor uicolor;
    public UIColorImage uicolorimage;
    public TestMode testMode;

    /// <summary>
    /// Reads commands until input ends or a line is "quit". The quit command runs exactly once
    /// after the loop, so input that ends without "quit" still calls Application.Quit and prints a
    /// final state line.
    /// </summary>
    public static void Main()
    {
        var game = new Game();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Console.WriteLine(game.Run(line));
        Console.WriteLine(game.Run("quit"));
    }

    public Game()
    {
        // With the invariant culture, "2.5" in a command parses with a dot, and the state line
        // prints numbers with a dot on every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.scenes["Game1"] = () => Build(true);
        Engine.scenes["Game2"] = () => Build(false);
        // Engine.scene is static, so objects from an earlier Game in the same process (the tests
        // make several) are cleared before loading.
        Engine.scene.Clear();
        // LoadLevel only marks the level as pending. Each Frame that loads a scene returns true,
        // so the loop keeps playing frames until one loads nothing; this also follows a load
        // requested by the new scene itself.
        Application.LoadLevel("Game1");
        while (Engine.Frame()) { }
    }

    // Plays one command and returns the state line, with what Debug.Log printed.
    public string Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] buttons = { "STARTPRESSED", "PAUSE", "GAMEOUT", "GAMEOUTYES", "GAMEOUTNO", "RESTART", "SHOP", "returncount" };
        Vector3 p = default;
        // Only a three-word line with two numbers gives a point; z stays 0.
        bool point = w.Length == 3 && float.TryParse(w[1], out p.x) && float.TryParse(w[2], out p.y);
        // The key joins the first word to the word count, so "touch 400 240" matches "touch3",
        // "wait" with no number matches nothing, and an empty line gives "0" and falls to null.
        Action command = (w.FirstOrDefault() + w.Length) switch
        {
            "wait2" when float.TryParse(w[1], out var s) => () => { for (int i = 0; i < s * Application.targetFrameRate; i++) Engine.Frame(); },
            "send2" when buttons.Contains(w[1]) => () => menu.gameObject.SendMessage(w[1]),
            "tap1" => () => Press(tapzone, "OnMouseDown"),
            "touch3" when point => () => { Input.mousePosition = p; Press(steering, "OnMouseDown"); },
            "drag3" when point => () => Input.mousePosition = p,
            "release1" => () => Press(steering, "OnMouseUp"),
            "hit2" when w[1] == "thorn" || w[1] == "coin" => () => Hit(w[1] == "thorn" ? "ThornParent" : "Coins"),
            "reset1" => () => testMode.RESETDATA = true,
            "quit1" => Application.Quit,
            _ => null
        };
        // A line that is not understood returns Commands without playing any frame.
        if (command == null) return Commands;
        var output = Console.Out;
        var log = new StringWriter();
        // Debug.Log writes to Console.Out, so the command's log lines are captured for the state
        // line; Debug.LogError goes to standard error and is not captured.
        Console.SetOut(log);
        try
        {
            command();
            // "wait" has already played its frames and "quit" plays none. Every other command
            // plays at least one frame, and keeps playing while frames load scenes.
            if (w[0] != "wait" && w[0] != "quit") while (Engine.Frame()) { }
        }
        finally { Console.SetOut(output); }
        // Log lines are joined with " | " so the state stays on one line.
        var printed = log.ToString().Trim().Replace(Environment.NewLine, " | ");
        return $"{Application.loadedLevelName} menu={(menu_int.menbol ? "up" : "down")} distance={NULL_POSITION.Distanse:0.##}"
            + $" speed={Ball.Constant_speed:0.##} coins={Ball.Coinsamount} saved={PlayerPrefs.GetInt("Coins")}"
            + $" record='{menu.recordtextobj.text}' last='{menu.Lasttextobj.text}' timescale={Time.timeScale:0.######}"
            + $" COUNTOPEN={PlayerPrefs.GetInt("COUNTOPEN")}" + (printed == "" ? "" : " log: " + printed);
    }

    // A press or release on an object of the scene that is live.
    static void Press(GameObject g, string message)
    {
        // The object must be active and still in the scene. A tap zone removed by Destroy, or
        // missing in Game2, therefore ignores presses.
        if (g != null && g.active && Engine.scene.Contains(g)) g.SendMessage(message);
    }

    // The contact that the physics would report when the player touches the first object with the tag.
    void Hit(string tag)
    {
        // Takes the first active object with the tag in scene order. Prefabs are destroyed and so
        // skipped, which makes this the Thorn at x 6 or the Coin at x 4. Once Ball has switched
        // that coin's collider off, a second "hit coin" finds the same coin, sends nothing and
        // counts nothing.
        var collider = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault()?.GetComponent<Collider2D>();
        if (collider != null && collider.enabled) player.SendMessage("OnTriggerEnter2D", collider);
    }

    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var g = new GameObject(name) { active = active };
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Creates a new object of that name holding one new T.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() { return Obj(name).AddComponent<T>(); }

    static AnimationClip Clip(string name, float length) { return new AnimationClip { name = name, length = length }; }

    /// <summary>
    /// Attaches an Animation whose clip lasts length seconds of scaled time.
    /// </summary>
    static Animation Anim(GameObject g, string clip, float length)
    {
        var a = g.AddComponent<Animation>();
        a.clip = Clip(clip, length);
        return a;
    }

    // An obstacle or a coin; a prefab is taken out of the scene, as prefabs are not in it.
    static GameObject Thing(string name, string tag, float x, float y, bool prefab = false)
    {
        var g = Obj(name, x, y);
        g.tag = tag;
        g.AddComponent<Collider2D>();
        g.AddComponent<ReturnPosition>();
        if (prefab) Object.Destroy(g);
        return g;
    }

    GameObject Spawner(string name, string tag, float x, float down, float up)
    {
        // The spawner sits at z 1, and the tests expect spawned copies at the spawner's x and z.
        var s = Obj(name, x, 0, 1);
        var c = s.AddComponent<SpawnCactus>();
        c.NULLobj = nullobj;
        c.frequency1 = 2;
        c.frequency2 = 4;
        c.criticalDistans = 10;
        c.object1 = Thing(name + "1", tag, 0, 0, true);
        c.object2 = Thing(name + "2", tag, 0, 0, true);
        // Both prefabs get one height range, for example −2 to 2 for thorns.
        c.heihgtdown1 = c.heihgtdown2 = down;
        c.heightup1 = c.heightup2 = up;
        return s;
    }

    /// <summary>
    /// Engine.Frame calls this after clearing the scene on each load, so every field is rebuilt.
    /// game1 adds the cocoon and the tap zone.
    /// </summary>
    void Build(bool game1)
    {
        var m = menu = Add<menu_int>("menu");
        m.Logotextobj = Add<Text>("Logotextobj");
        m.recordtextobj = Add<Text>("recordtextobj");
        m.Lasttextobj = Add<Text>("Lasttextobj");
        m.distansetextobj = Add<Text>("distansetextobj");
        m.Coinstext = Add<Text>("Coinstext");
        m.starttextobj = Add<Button>("starttextobj");
        m.restartimageobj = Add<Image>("restartimageobj");
        m.pauseimageobj = Add<Image>("pauseimageobj");
        m.pausesp = new Sprite { name = "pausesp" };
        m.playsp = new Sprite { name = "playsp" };
        m.interfaceobj = Add<Animation>("interfaceobj");
        m.InterfaceAnim_in = Clip("InterfaceAnim_in", 1);
        m.InterfaceAnim_in_FirstGame = Clip("InterfaceAnim_in_FirstGame", 2);
        m.InterfaceAnim_out = Clip("InterfaceAnim_out", 1);
        m.InterfaceSHOP_in = Clip("InterfaceSHOP_in", 1);
        m.InterfaceDEAD_in = Clip("InterfaceDEAD_in", 1);
        m.reclama = Obj("reclama");
        m.backdeadui = Add<Image>("backdeadui");
        m.backuideadobj = Obj("backuideadobj");
        Anim(m.backuideadobj, "DeadUI", 1);
        m.backuideadobj.AddComponent<DeadStartUI>();
        m.record_ui_text = Obj("record_ui_text", active: false);
        m.record_ui_int = Obj("record_ui_int", active: false);
        m.realytext = Obj("realytext", active: false);
        m.menutext = Obj("menutext", active: false);
        m.GooglePlayAssessment = Obj("GooglePlayAssessment", active: false);
        m.pause = true;

        // The player starts at x −4. The Light added below starts off, and Ball.LIGHTUP switches
        // it on.
        player = m.Player = Obj("Player", -4);
        player.AddComponent<Ball>().menu = m;
        player.AddComponent<Scroll>();
        m.lightobj = player.AddComponent<Light>();
        m.lightobj.enabled = false;
        nullobj = m.NULLobj = Obj("NULLobj");
        nullobj.AddComponent<NULL_POSITION>();
        m.SpawnArray = new[] { Spawner("SpawnThorns", "ThornParent", 12, -2, 2), Spawner("SpawnCoins", "Coins", 14, -1, 3) };
        Thing("Thorn", "ThornParent", 6, 0);
        boulder = Thing("Boulder", "ThornParent", 10, -1);
        // Engine moves the boulder left by 0.5 each second of scaled time, so a run shows whether
        // RETURNPOSITION puts it back at x 10.
        boulder.AddComponent<Rigidbody2D>().velocity = new Vector2(-0.5f, 0);
        Thing("Coin", "Coins", 4, 1);
        Thing("Coin", "Coins", 8, 1);

        var cam = Obj("Main Camera", 0, 0, -10);
        // The tag lets Camera.main find this camera. Scroll turns touch points into world points
        // through it.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cameraeffects = cam.AddComponent<camera>();
        cameraeffects.frequency1 = 5;
        cameraeffects.frequency2 = 10;
        cameraeffects.RotAmim = Anim(cam, "RotAmim", 2);
        cameraeffects.persanim = Anim(player, "persanim", 1);
        cameraeffects.tupe2anim = Clip("tupe2anim", 1);

        hints = Add<text_in_game>("text_in_game");
        hints.textobj = hints.gameObject.AddComponent<Text>();
        hints.anim = Anim(hints.gameObject, "hint", 8);
        hints.TEXT = new[] { "Веди пальцем", "Собирай монеты", "Берегись шипов" };
        hints.timemin = 5;
        hints.timemax = 10;

        steering = Obj("nullscroll");
        steering.AddComponent<nullscroll>().jost = Obj("jost");
        uicolor = m.Logotextobj.gameObject.AddComponent<UIColor>();
        uicolor.uitext = m.Logotextobj;
        uicolor.color = new Color(1, 0.8f, 0, 1);
        uicolorimage = m.restartimageobj.gameObject.AddComponent<UIColorImage>();
        uicolorimage.uitext = m.restartimageobj;
        uicolorimage.color = new Color(1, 1, 1, 0.5f);
        testMode = Add<TestMode>("TestMode");
        // Clears values left from an earlier Game1 load before a Game2 build returns early.
        cocoon = tapzone = null;
        if (!game1) return;

        cocoon = Obj("Cocon", 0, 2, 1);
        var drop = cocoon.AddComponent<Drop>();
        drop.Cocon = cocoon.AddComponent<Rigidbody2D>();
        drop.player = player;
        drop.targ = Obj("targ", 0, 3, active: false);
        drop.scrollnull = steering;
        drop.interfaceobj = m.interfaceobj;
        var tap = Add<Tap>("tapzone");
        tapzone = tap.gameObject;
        tap.Cocon = drop.Cocon;
        tap.tapForce = 50;
        tap.thread = Add<DistanceJoint2D>("thread");
        tap.thread1 = Add<DistanceJoint2D>("thread1");
        tap.thread2 = Add<DistanceJoint2D>("thread2");
        tap.thread3 = Add<DistanceJoint2D>("thread3");
        tap.tapzone = tapzone;
        tap.blackSoild = Anim(Obj("blackSoild"), "blackSoild", 2);
    }
}
