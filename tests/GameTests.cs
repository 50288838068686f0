/*
 * Drives the game through Program.Execute and Engine.Run and checks the scene, the shown objects,
 * texts, prefs and printed lines. xUnit makes a new instance for each test, so the constructor
 * resets the shared static state first: prefs cleared, any leftover GlobalGameObject destroyed,
 * timeScale set to 1, console output captured and LoadingMenu opened. Times are game seconds at 30
 * frames per second, and checks placed just before and just after a deadline pin down when a timed
 * change happens.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// A test for each part of the game, then the rules they rest on. The engine is static: one class, one by one.
public class GameTests
{
    /// <summary>
    /// Printed together when the music resumes and an interstitial is asked for, as after a pause
    /// or a finished level.
    /// </summary>
    const string ResumedWithAd = "MenuMusic resumed\nNo ad service here: no interstitial ad";
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Registering again only overwrites the table's entries by name.
        Scenes.Register();
        // Clears every key, so LoadingMenu sees a first run.
        PlayerPrefs.DeleteAll();
        // A GlobalGameObject from an earlier test would still be here; destroying it, with its
        // manager children, lets LoadingMenu build a fresh one.
        GameObject global = GameObject.Find("GlobalGameObject");
        if (global)
        {
            Object.DestroyImmediate(global);
        }
        // A paused test leaves timeScale at 0, which would stop Engine.time and with it every
        // timer.
        Time.timeScale = 1;
        // From here on, Said holds everything this test prints.
        Console.SetOut(output);
        Open("LoadingMenu");
    }

    static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        // 0.1 s is 3 frames: the load in the first, then Awake, Start and Update.
        Engine.Run(0.1f);
    }

    static void StartLevel(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Open("MainGame");
    }

    /// <summary>
    /// Each command also runs its own frames, 0.1 s for most.
    /// </summary>
    static void Play(params string[] commands) => Array.ForEach(commands, Program.Execute);

    /// <summary>
    /// False for an object that is missing or inactive in the hierarchy.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);

    /// <summary>
    /// Throws when no active object has that name.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// A key never set reads as 0.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key);

    static void InScene(string scene) => Assert.Equal(scene, Engine.Scene);

    string Said => output.ToString();

    // First run
    [Fact]
    public void FirstRunWritesTheDefaultSaveOnceAndKeepsOneGlobalObject()
    {
        // The defaults of a first run: level 1 open, levels 2 to 20 locked, 50 coins, gun 1 owned
        // with 60 bullets, gun 5 not owned with 30.
        Assert.Equal(new[] { 0, 1, 1, 50, 1, 0, 60, 30 }, new[] { "Level1Locked", "Level2Locked", "Level20Locked", "coins", "gun1Purchased", "gun5Purchased", "gun1bullets", "gun5bullets" }.Select(Pref));
        PlayerPrefs.SetInt("coins", 80);
        // Reopening must neither write the defaults again nor add a second set of managers.
        Open("LoadingMenu");
        Assert.Single(Engine.Objects, g => g.name == "SoundManager");
        Open("Menu");
        Assert.True(Shown("MusicManager") && Shown("SoundManager") && Shown("AdsInappManager"));
        // Even with the global object gone, the defaults are not written again: coins stay at 80.
        Object.DestroyImmediate(GameObject.Find("GlobalGameObject"));
        Open("LoadingMenu");
        Assert.Equal(80, Pref("coins"));
    }

    // Splash
    [Fact]
    public void SplashGoesToMenuAfterFourSeconds()
    {
        // With the constructor's 0.1 s, 3.9 s have passed and the splash still shows; 0.2 s more
        // reaches 4.1 s, past four seconds.
        Engine.Run(3.8f);
        InScene("LoadingMenu");
        Engine.Run(0.2f);
        InScene("Menu");
    }

    // Menu and level select, a locked level refused
    [Fact]
    public void MenuLeadsToLevelSelectWhereOnlyAnOpenLevelStarts()
    {
        Open("Menu");
        // Level2 is locked, so its click does nothing and CurrentLevel is never set.
        Play("click Play", "click Level2");
        InScene("SelectLevel");
        Assert.Equal(0, Pref("CurrentLevel"));
        Play("click Level1");
        InScene("GunSelection");
        Assert.Equal(1, Pref("CurrentLevel"));
    }

    // Gun shop
    [Fact]
    public void GunShopPagesThroughTheGunsAndLeaves()
    {
        string[] guns = { "SMG", "Ak47", "Shotgun", "M4", "Sniper" };
        Open("GunSelection");
        Assert.Equal("50", Text("Coins"));
        // The owned SMG shows Play, not Buy, and the first page has no left arrow.
        Assert.True(Shown("SMG") && Shown("Play") && !Shown("Buy") && !Shown("LeftArrow"));
        // Each page shows only its gun; guns 2 to 5 are not owned, so Buy stands in for Play.
        foreach (string gun in guns.Skip(1))
        {
            Play("click RightArrow");
            Assert.Equal(new[] { gun }, guns.Where(Shown));
            Assert.True(Shown("Buy") && !Shown("Play") && Shown("LeftArrow"));
        }
        // The last page, the Sniper, has no right arrow.
        Assert.False(Shown("RightArrow"));
        Play("click Back");
        InScene("SelectLevel");
        Open("GunSelection");
        Play("click Play");
        InScene("Loading");
    }

    // Buying a gun, and a buy with too few coins
    [Fact]
    public void BuyingAGunTakesHundredCoinsOrIsRefused()
    {
        // 150 coins pay 100 for gun 2, leaving 50, too few for gun 3.
        PlayerPrefs.SetInt("coins", 150);
        Open("GunSelection");
        Play("click RightArrow", "click Buy");
        Assert.Equal(1, Pref("gun2Purchased"));
        Assert.Equal(50, Pref("coins"));
        Assert.Equal("Success Weapon Unlocked!", Text("Heading") + " " + Text("Message"));
        Assert.True(Shown("Play") && !Shown("Buy"));
        Play("click Ok", "click RightArrow", "click Buy");
        Assert.Equal("Un Success", Text("Heading"));
        Assert.Equal(0, Pref("gun3Purchased"));
        Assert.Equal(50, Pref("coins"));
    }

    // Purchase and reward callbacks, called as the billing and ad service would after a purchase
    [Fact]
    public void PurchaseAndRewardCallbacksAddCoinsAndGuns()
    {
        Open("GunSelection");
        GunSelection shop = Object.FindObjectOfType<GunSelection>();
        // 50 starting coins, 500 bought and 20 from the video make 570.
        shop.userPurchasedCoins(500);
        Assert.Equal("Purchased 500 Coins", Text("Message"));
        shop.userCompletedChartboostVideo();
        Assert.Equal("Congratulation! You've earned 20 free Coins", Text("Message"));
        Assert.Equal(570, Pref("coins"));
        shop.unlockAllGuns();
        Assert.All(Enumerable.Range(1, 5), gun => Assert.Equal(1, Pref("gun" + gun + "Purchased")));
    }

    // Loading
    [Fact]
    public void LoadingSwitchesToTheGameOneSecondAfterItIsReady()
    {
        Open("Loading");
        // Still Loading 4.9 s after it opened, MainGame by 5.2 s.
        Engine.Run(4.8f);
        InScene("Loading");
        Engine.Run(0.3f);
        InScene("MainGame");
    }

    // Level start: level 1 after its cutscene
    [Fact]
    public void LevelOneShowsTheCutsceneThenOpensAtItsSpawnPoint()
    {
        PlayerPrefs.SetInt("RewardForThisLevel", 30);
        StartLevel(1);
        Assert.Contains("MenuMusic paused", Said);
        // Starting a level resets the reward to 0.
        Assert.Equal(0, Pref("RewardForThisLevel"));
        // With StartLevel's 0.1 s, the cutscene still shows at 37.6 s and has given way to Level1
        // by 38.6 s.
        Engine.Run(37.5f);
        Assert.True(Shown("CutScene") && !Shown("Level1"));
        Engine.Run(1);
        Assert.True(!Shown("CutScene") && Shown("Level1"));
        // Find reaches only the active level's SpawnPoint and Enemies, since the other levels are
        // hidden.
        Assert.Equal(GameObject.Find("SpawnPoint").transform.position, GameObject.Find("Player").transform.position);
        Assert.Equal("0/" + GameObject.Find("Enemies").transform.childCount, Text("KillCounterText"));
    }

    // The other levels show the door at once; the skybox by level
    [Fact]
    public void OtherLevelsShowTheDoorAndTheirSky()
    {
        // Levels whose skybox is sky2; all the others get sky1.
        int[] sky2Levels = { 1, 3, 6, 7, 10, 13, 16, 19 };
        foreach (int level in Enumerable.Range(1, 20))
        {
            StartLevel(level);
            Assert.Equal(sky2Levels.Contains(level) ? "sky2" : "sky1", RenderSettings.skybox.name);
            Assert.Equal(level > 1, Shown("door"));
        }
        // Level 20, loaded last, shows within 0.5 s.
        Engine.Run(0.5f);
        Assert.True(Shown("Level20"));
    }

    // Killing robots
    [Fact]
    public void KillingEveryRobotCompletesTheLevelThreeSecondsLater()
    {
        StartLevel(2);
        Engine.Run(0.5f);
        // Level 2 has 2 + 2 % 3 = 4 robots.
        int robots = GameObject.Find("Enemies").transform.childCount;
        for (int killed = 1; killed < robots; killed++)
        {
            Play("kill");
        }
        Assert.Equal(robots - 1 + "/" + robots, Text("KillCounterText"));
        Play("kill");
        // 10 coins of reward per robot, 40 here.
        Assert.Equal(10 * robots, Pref("RewardForThisLevel"));
        // After the last kill's 0.1 s, 2.9 s still leaves MainGame and 3.1 s reaches
        // LevelComplete.
        Engine.Run(2.8f);
        InScene("MainGame");
        Engine.Run(0.2f);
        InScene("LevelComplete");
    }

    // Level complete, Next not interactable after level 20
    [Fact]
    public void LevelCompleteUnlocksTheNextLevelAndPaysTheReward()
    {
        PlayerPrefs.SetInt("RewardForThisLevel", 30);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        // With CurrentLevel 2, this unlocks level 3 and adds the 30 reward to the 50 coins.
        Open("LevelComplete");
        Assert.Equal(0, Pref("Level3Locked"));
        Assert.Equal(80, Pref("coins"));
        Assert.Contains(ResumedWithAd, Said);
        Play("click Next");
        Assert.Equal(3, Pref("CurrentLevel"));
        InScene("Loading");
        Open("LevelComplete");
        Play("click Replay");
        InScene("Loading");
        Open("LevelComplete");
        Play("click Menu");
        InScene("Menu");
        // After level 20, Next is not interactable, so the click changes nothing.
        PlayerPrefs.SetInt("CurrentLevel", 20);
        Open("LevelComplete");
        Play("click Next");
        InScene("LevelComplete");
        Assert.Equal(20, Pref("CurrentLevel"));
    }

    // Losing
    [Fact]
    public void DyingLeadsToLevelFailedHalfASecondLater()
    {
        StartLevel(2);
        Play("die");
        // 0.4 s after die the game still shows; by 0.6 s LevelFailed does.
        Engine.Run(0.3f);
        InScene("MainGame");
        Engine.Run(0.2f);
        InScene("LevelFailed");
        Assert.Contains(ResumedWithAd, Said);
        Play("click More");
        Assert.Contains("no more apps", Said);
        Play("click Replay");
        InScene("Loading");
        Open("LevelFailed");
        Play("click Menu");
        InScene("Menu");
    }

    // Pause, holding the level's timers
    [Fact]
    public void PauseHoldsTheLevelUntilResumeAndItsExitsRestartTime()
    {
        StartLevel(2);
        Play("click Pause");
        // timeScale 0 stops Engine.time, so no timed step falls due while paused.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(ResumedWithAd, Said);
        Engine.Run(2);
        // Level2 stays hidden through two paused seconds and shows once 0.5 s more of game time
        // have run.
        Assert.True(Shown("PauseContainer") && !Shown("Level2"));
        Play("click Resume", "wait 0.4");
        Assert.True(!Shown("PauseContainer") && Shown("Level2"));
        Play("click Pause", "click Menu");
        // Leaving by Menu or by Replay puts timeScale back to 1.
        Assert.Equal("Menu 1", Engine.Scene + " " + Time.timeScale);
        StartLevel(2);
        Play("click Pause", "click Replay");
        Assert.Equal("Loading 1", Engine.Scene + " " + Time.timeScale);
    }

    // Gates, opened only by the Player, and again while closing
    [Fact]
    public void OnlyThePlayerOpensAGateWhichClosesAfterItsClip()
    {
        StartLevel(2);
        foreach ((string gate, string door, string clip) in new[] { ("gatetrig", "Door", "door"), ("gatetrig1", "Door2", "door2") })
        {
            output.GetStringBuilder().Clear();
            // A collider whose object is neither named Player nor tagged must leave both gates
            // silent.
            Collider robot = new GameObject("Robot").AddComponent<Collider>();
            GameObject.Find(gate).SendMessage("OnTriggerEnter", robot);
            GameObject.Find(gate).SendMessage("OnTriggerExit", robot);
            Assert.Equal("", Said);
            Play("enter " + gate);
            Assert.Contains(door + ": animation " + clip + " played (speed 1, time 0)", Said);
            Play("exit " + gate);
            // Exiting plays the clip backwards from its end, time 1 being the clip length.
            Assert.Contains(door + ": animation " + clip + " played (speed -1, time 1)", Said);
            Assert.DoesNotContain("stopped", Said);
            Engine.Run(1);
            AnimationState state = GameObject.Find(door).GetComponent<Animation>()[clip];
            // A clip length later, time and speed are back to 0 and 1 and the door is stopped, all
            // done by the gate, since the stub's Animation changes neither.
            Assert.Equal("0 1", state.time + " " + state.speed);
            Assert.Contains(door + ": animation stopped", Said);
            Play("enter " + gate, "exit " + gate);
            output.GetStringBuilder().Clear();
            // Entering again while the door closes reopens it forward, and the stop due from the
            // close does not come.
            Play("enter " + gate);
            Engine.Run(1);
            Assert.Contains(door + ": animation " + clip + " played (speed 1,", Said);
            Assert.DoesNotContain("stopped", Said);
        }
    }
}
