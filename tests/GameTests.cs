// One test for each feature of the game, through the scenes and commands of example/, then the
// branches those features rest on. Each test starts from empty saved preferences.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so each test gets its own preferences file. Parallel
/// runs are switched off because Engine.scene, the game's statics and the environment variable are
/// shared by the whole process.
/// </summary>
public class GameTests
{
    /// <summary>
    /// A fresh file name that does not exist yet, so preferences start empty.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
    Game game;
    menu_int Menu => game.menu;
    Vector3 Player => game.player.transform.position;
    float X => game.nullobj.transform.position.x;
    bool Record => game.nullobj.GetComponent<NULL_POSITION>().Record;
    Tap Tap => game.tapzone.GetComponent<Tap>();

    public GameTests()
    {
        // PlayerPrefs reloads whenever the path changes, so it must be set before the first Game
        // is built.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Start();
    }

    // A new start of the program on the same saved preferences, with the statics at their first values.
    void Start(int firstGame = 0)
    {
        if (firstGame == 1) PlayerPrefs.SetInt("FirstGame", 1);
        Time.timeScale = 1;
        Ball.SpeedUp = Scroll.mousedown = menu_int.hasrecord = false;
        Ball.Constant_speed = 3;
        Ball.Coinsamount = 0;
        game = new Game();
    }

    /// <summary>
    /// Returns the state line of the last command only.
    /// </summary>
    string Run(params string[] lines)
    {
        string state = null;
        foreach (var line in lines) state = game.Run(line);
        return state;
    }

    [Fact]
    public void MenuShowsTheRecordOnceARunHasEndedAndThenRunsLightUp()
    {
        Assert.Equal("", Menu.recordtextobj.text);
        // The first run ends at the thorn, so the next start has a saved best to show.
        Run("send STARTPRESSED", "wait 2", "hit thorn");
        Start();
        Assert.Equal("Рекорд: " + PlayerPrefs.GetFloat("distanse"), Menu.recordtextobj.text);
        Assert.True(menu_int.hasrecord);
        // After 3.1 seconds the run has played the normal interface clip and switched the light
        // on.
        Run("send STARTPRESSED", "wait 3.1");
        Assert.Same(Menu.InterfaceAnim_in, Menu.interfaceobj.clip);
        Assert.True(Menu.lightobj.enabled);
    }

    [Fact]
    public void TheFirstRunPlaysTheFirstGameClipAndSpeedsUpWithoutLight()
    {
        Run("send STARTPRESSED");
        Assert.False(Menu.starttextobj.enabled || menu_int.menbol);
        Assert.Same(Menu.InterfaceAnim_in_FirstGame, Menu.interfaceobj.clip);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstGame"));
        // Four whole seconds raise the speed four times: 3 + 4 × 0.1 = 3.4.
        Run("wait 4.05");
        Assert.Equal(3.4, Ball.Constant_speed, 3);
        Assert.False(Menu.lightobj.enabled);
    }

    [Fact]
    public void DistanceGrowsWithSpeedAndOnlyALaterBestRunIsARecord()
    {
        Run("send STARTPRESSED", "wait 1");
        Assert.Equal(-X, NULL_POSITION.Distanse);
        // One second at speed 3 moves NULLobj about 3 left; the upper bound leaves room for the
        // first speed-up.
        Assert.InRange(NULL_POSITION.Distanse, 3, 3.2);
        Assert.Equal(NULL_POSITION.Distanse, PlayerPrefs.GetFloat("distanse"));
        Assert.False(Record);
        // The first run ended, so a second run past the saved best now sets Record.
        Run("hit thorn", "send STARTPRESSED", "wait 1");
        Assert.True(Record);
        Run("hit thorn");
        Assert.True(Menu.record_ui_text.active && !Menu.record_ui_int.active && !Record);
        // A best of 1000 cannot be beaten in one second, so this run shows the last distance
        // instead of a record.
        PlayerPrefs.SetFloat("distanse", 1000);
        Run("send STARTPRESSED", "wait 1", "hit thorn");
        Assert.True(Menu.record_ui_int.active);
        Assert.Equal("Последний: " + NULL_POSITION.Distanse, Menu.Lasttextobj.text);
    }

    [Fact]
    public void ACoinCountsOnceAndAThornEndsTheRunPuttingEverythingBack()
    {
        // While the menu is up, Ball ignores thorns, so the first hit changes nothing.
        Run("hit thorn", "send STARTPRESSED", "wait 2", "hit coin");
        // The coin found again is the one already taken, with its collider off, so the count stays
        // 1.
        Assert.Contains("coins=1", Run("hit coin"));
        // The boulder has moved left from 10 at 0.5 a second.
        Assert.InRange(game.boulder.transform.position.x, 0, 9);
        Run("hit thorn");
        Assert.True(menu_int.menbol && Menu.starttextobj.enabled);
        Assert.Equal(("1", 1, 1), (Menu.Coinstext.text, PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("startsimple")));
        Assert.Equal(NULL_POSITION.Distanse, PlayerPrefs.GetFloat("Alldistanse"));
        Assert.Equal("Последний: рекорд", Menu.Lasttextobj.text);
        // Ending the run put the boulder back near its start.
        Assert.InRange(game.boulder.transform.position.x, 9.9, 10);
        Assert.True(Menu.backuideadobj.GetComponent<Animation>().isPlaying);
        Assert.Contains("coins=1", Run("hit coin", "wait 1"));
        Assert.InRange(Menu.backdeadui.color.a, 0.59, 0.61);
    }

    [Fact]
    public void PauseSlowsTimeAndResumesAndTheFifthQuitShowsTheRatingPanel()
    {
        Run("send STARTPRESSED", "wait 1");
        Assert.Contains("log: 0", Run("send PAUSE"));
        Run("wait 1");
        Assert.True(Menu.menutext.active && menu_int.menbol && !Menu.GooglePlayAssessment.active);
        // Pausing brings time nearly to a stop.
        Assert.InRange(Time.timeScale, -0.01, 0.01);
        Run("send PAUSE", "wait 1");
        Assert.False(Menu.menutext.active || menu_int.menbol);
        Assert.InRange(Time.timeScale, 1, 1.1);
        PlayerPrefs.SetInt("COUNTOPEN", 5);
        // A saved count of 5 wraps to 0 and shows the rating panel.
        Assert.Contains("COUNTOPEN=0", Run("send PAUSE"));
        Assert.True(Menu.GooglePlayAssessment.active);
    }

    [Fact]
    public void RestartPutsTheRunBackToItsStartWithOneSpeedLoop()
    {
        var spawners = Menu.SpawnArray.Select(s => s.GetComponent<SpawnCactus>()).ToArray();
        Run("send STARTPRESSED", "wait 5", "hit coin");
        // Restart drops the run's coins, while the saved count keeps the coin from before.
        Assert.Contains("coins=0 saved=1", Run("send RESTART"));
        Assert.InRange(X, -0.1, 0);
        Assert.All(spawners, s => Assert.Equal(0, s.spawndist));
        Assert.True(Menu.starttextobj.enabled);
        Assert.InRange(game.boulder.transform.position.x, 9.9, 10);
        Run("wait 3.05");
        // Had two speed loops run after the restart, the speed would rise twice as fast; 3.3 after
        // 3.05 seconds means one loop.
        Assert.Equal(3.3, Ball.Constant_speed, 3);
        Assert.True(Menu.lightobj.enabled);
    }

    [Fact]
    public void QuitToMenuAsksThenResetsTheRunWithoutSavingItsCoins()
    {
        // Quitting to the menu asks for confirmation first; GAMEOUTNO hides the question.
        Run("send STARTPRESSED", "wait 2", "hit coin", "send PAUSE", "wait 1", "send GAMEOUT");
        Assert.True(Menu.realytext.active);
        Run("send GAMEOUTNO");
        Assert.False(Menu.realytext.active);
        Run("send GAMEOUT", "send GAMEOUTYES");
        Assert.Same(Menu.InterfaceAnim_out, Menu.interfaceobj.clip);
        Assert.Equal(0, X);
        // Confirming resets speed and coins, and saves nothing.
        Assert.Contains("speed=3 coins=0 saved=0", Run("wait 1"));
        Assert.InRange(Time.timeScale, 1, 1.1);
    }

    [Fact]
    public void ShopHidesTheAdAndPlaysTheShopClip()
    {
        Run("send SHOP");
        Assert.False(Menu.reclama.active);
        Assert.Same(Menu.InterfaceSHOP_in, Menu.interfaceobj.clip);
        Assert.True(Menu.interfaceobj.isPlaying);
    }

    [Fact]
    public void RewindStepsBackAnEleventhEveryTenthOfASecond()
    {
        Run("send STARTPRESSED", "wait 2", "hit thorn");
        float d = NULL_POSITION.Distanse;
        Run("send returncount");
        // The first step back happens at once: from −d it moves one eleventh of d toward 0.
        Assert.Equal(-d + d / 11, X, 3);
        Run("wait 1.5");
        // After 1.5 seconds the steps have brought NULLobj back to 0.
        Assert.Equal(0, X);
    }

    [Fact]
    public void EachQuitRaisesTheSavedCountFromFiveBackToZero()
    {
        Run("quit");
        Start();
        // The second start and quit give a count of 2.
        Assert.Contains("COUNTOPEN=2", Run("quit"));
        PlayerPrefs.SetInt("COUNTOPEN", 5);
        Assert.Contains("COUNTOPEN=0", Run("quit"));
    }

    [Fact]
    public void SpawnersPlaceOneOfTheirPrefabsAtTheirXAndZWithinTheHeightRange()
    {
        Run("send STARTPRESSED", "wait 6");
        var clones = GameObject.FindGameObjectsWithTag("ThornParent").Where(g => g.name.EndsWith("(Clone)")).ToArray();
        Assert.NotEmpty(clones);
        Assert.All(clones, c =>
        {
            Assert.Contains(c.name, new[] { "SpawnThorns1(Clone)", "SpawnThorns2(Clone)" });
            // Copies keep the spawner's x 12 and z 1; only y is drawn from the height range.
            Assert.Equal((12, 1), (c.transform.position.x, c.transform.position.z));
            Assert.InRange(c.transform.position.y, -2, 2);
        });
        Assert.InRange(Menu.SpawnArray[0].GetComponent<SpawnCactus>().spawndist, -NULL_POSITION.Distanse, -10);
    }

    [Fact]
    public void TapsPushTheCocoonAndCutItsThreadsUnlessTheBlackScreenPlays()
    {
        // A tap gives the cocoon a velocity; the next tap leaves only thread3 of the three side
        // threads on.
        Run("tap");
        Assert.NotEqual(default, Tap.Cocon.velocity);
        Run("tap");
        Assert.False(Tap.thread1.enabled || Tap.thread2.enabled || !Tap.thread3.enabled);
        Run("send STARTPRESSED", "tap");
        Assert.Equal(2, Tap.countclick);
        // Once the black screen clip has played, taps go on to cut thread3 and then thread.
        Run("wait 2.1", "tap", "tap");
        Assert.False(Tap.thread3.enabled);
        Run("tap", "tap");
        Assert.True(Tap.thread.enabled);
        Run("tap");
        Assert.False(Tap.thread.enabled);
        // The last tap removes the tap zone from the scene, so later taps do nothing.
        Assert.DoesNotContain(game.tapzone, Engine.scene);
    }

    [Fact]
    public void InGame1ThePlayerFollowsTheCocoonAndGame2LoadsOnceFirstGameIsSaved()
    {
        Assert.False(game.steering.active);
        Run("tap", "wait 0.5");
        var cocoon = game.cocoon.transform.position;
        // In Game1 the player follows the cocoon's x and y, with z 0.
        Assert.Equal((cocoon.x, cocoon.y, 0f), (Player.x, Player.y, Player.z));
        game.cocoon.GetComponent<Drop>().targ.SetActive(true);
        Run("wait 0.1");
        // Once targ is active, the player goes to targ's y of 3.
        Assert.Equal(3, Player.y);
        Start(1);
        Assert.Equal("Game2", Application.loadedLevelName);
    }

    [Fact]
    public void CameraEffectsPlayDuringARunAndTheRotationResetsWithTheMenuUp()
    {
        var cam = game.cameraeffects;
        Run("send STARTPRESSED", "wait 11");
        Assert.True(!cam.make || cam.persanim.clip == cam.tupe2anim);
        Run("hit thorn");
        float speed = cam.speed;
        Run("wait 1");
        // With the menu up, the camera's speed grows by 6 in one second.
        Assert.Equal(speed + 6, cam.speed, 1);
        Run("wait 60");
        Assert.True(cam.make);
        // Left long enough with the menu up, the camera's rotation returns to 0.
        Assert.Equal(0, cam.transform.eulerAngles.z);
    }

    [Fact]
    public void HintsShowDuringARunAgainAndStartAnewOnTheNextRun()
    {
        var hints = game.hints;
        // A hint appears within 11.1 seconds of the start and again within the next 19.1 seconds.
        Run("send STARTPRESSED", "wait 11.1");
        Assert.Contains(hints.textobj.text, hints.TEXT);
        hints.textobj.text = "";
        Run("wait 19.1");
        Assert.Contains(hints.textobj.text, hints.TEXT);
        Run("hit thorn", "wait 20");
        Assert.False(hints.work);
        Run("send STARTPRESSED");
        // Hints stop after the run ends and start again on the next STARTPRESSED.
        Assert.True(hints.work);
    }

    [Fact]
    public void UIColourIsCopiedEveryFrame()
    {
        game.uicolor.color = new Color(0, 1, 0, 1);
        game.uicolorimage.color = new Color(0, 0, 1, 1);
        Run("wait 0.02");
        // One frame is enough for both colours to be copied onto their targets.
        Assert.Equal(game.uicolor.color, Menu.Logotextobj.color);
        Assert.Equal(game.uicolorimage.color, Menu.restartimageobj.color);
    }

    [Fact]
    public void SteeringMovesThePlayerWithTheFingerUntilRelease()
    {
        Start(1);
        var jost = game.steering.GetComponent<nullscroll>().jost.transform;
        var start = Player;
        // At 800 × 480 pixels with a size of 5, one pixel is 10 / 480 = 1/48 world units. Point
        // (400, 240) is the centre, at world (0, 0); dragging 48 and 24 pixels therefore moves the
        // player by 1 and 0.5.
        Run("touch 400 240", "drag 448 264", "touch 448 264");
        Assert.Equal(0, jost.position.x);
        Assert.Equal((start.x + 1, start.y + 0.5f), (Player.x, Player.y));
        // After release, dragging moves the player no further.
        Run("release", "drag 600 240", "wait 0.1");
        Assert.Equal(start.x + 1, Player.x, 3);
    }

    [Fact]
    public void ResetDataWritesTheDefaultsClearsTheRecordAndLoadsGame1()
    {
        PlayerPrefs.SetInt("Coins", 7);
        PlayerPrefs.SetFloat("distanse", 50);
        Start(1);
        Assert.StartsWith("Game1 ", Run("reset"));
        Assert.False(menu_int.hasrecord);
        // Reset writes 0 for the first five keys and 1 for the three after them.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 1, 1 },
            new[] { "startsimple", "FirstGame", "Coins", "COUNTOPEN", "mus1set", "mus3buy", "mus3set", "sound" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(0, PlayerPrefs.GetFloat("distanse"));
    }

    [Fact]
    public void EveryMessageFindsItsReceiverAndAnUnknownCommandChangesNothing()
    {
        var stderr = Console.Error;
        var errors = new StringWriter();
        Console.SetError(errors);
        // SendMessage writes to standard error when nothing receives a message, so empty captured
        // error output means every message in this sequence found a receiver.
        try { Run("send STARTPRESSED", "wait 4", "hit coin", "hit thorn", "send RESTART", "wait 4", "send GAMEOUTYES"); }
        finally { Console.SetError(stderr); }
        Assert.Equal("", errors.ToString());
        int frame = Engine.frameCount;
        // An unknown command returns the command list and plays no frame.
        Assert.Equal(Game.Commands, Run("jump"));
        Assert.Equal(frame, Engine.frameCount);
    }
}
