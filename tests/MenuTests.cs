// The main menu (Start_Main as the example builds it), sharing,
// the house ad, the scroller and the preview animation, and the rules they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// Each test loads Start_Main and works the menu through its buttons, toggles, typed text and keys,
/// then checks scenes, panels, saved PlayerPrefs keys and camera components. Nearly every test ends
/// by asserting that EngineHost recorded no exceptions.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Looked up again on each call, since every scene load replaces the menu object; holding an
    /// older reference would read a destroyed menu.
    /// </summary>
    static menu_Button_Manager Menu() => Object.FindObjectOfType<menu_Button_Manager>();
    static void Press(string button) => GameObject.Find(button).GetComponent<Button>().Press();
    static string Active() => SceneManager.GetActiveScene().name;

    // Loads the menu until its OnEnable drew 6, the prompt's draw (1 in 11).
    static menu_Button_Manager LoadUntilDrawSix()
    {
        for (int i = 0; i < 400; i++)
        {
            Scenes.Load("Start_Main");
            if (Menu().rand == 6) return Menu();
        }
        throw new Xunit.Sdk.XunitException("the prompt's draw never gave 6");
    }

    [Fact]
    public void FirstLaunchGivesARandomName_ThenTheNameFieldRenamesIt()
    {
        // Nothing sets Player_Name before this load, so the menu has to store a non-empty name of
        // its own and show it in both the field and the label.
        Scenes.Boot();
        Scenes.Load("Start_Main");
        EngineHost.Step();
        menu_Button_Manager m = Menu();
        string name = PlayerPrefs.GetString("Player_Name");
        Assert.NotEqual("", name);
        Assert.Equal(name, m.nameField.text);
        Assert.Equal(name, m.Player_Name.text);

        // Typing into the field renames the player; one frame later PlayerPrefs and the label both
        // hold the new name.
        m.nameField.Type("Neo");
        EngineHost.Step();
        Assert.Equal("Neo", PlayerPrefs.GetString("Player_Name"));
        Assert.Equal("Neo", m.Player_Name.text);

        // A second load must keep the typed name and show the coin total set in between, and two
        // loads still leave a single Settings_Database.
        PlayerPrefs.SetInt("Coins_Tot", 250);
        Scenes.Load("Start_Main");
        EngineHost.Step();
        Assert.Equal("Neo", Menu().Player_Name.text);
        Assert.Equal("250", Menu().CoinText.text);
        Assert.Single(Object.FindObjectsOfType<Settings_Database>());
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void BonusCodeAddsTenThousandCoinsAndKeepsTheName()
    {
        // 5 + 10000 = 10005 coins; the typed code must not replace the saved name, neither in
        // PlayerPrefs nor on the label.
        Scenes.Boot();
        PlayerPrefs.SetString("Player_Name", "Neo");
        PlayerPrefs.SetInt("Coins_Tot", 5);
        Scenes.Load("Start_Main");
        Menu().nameField.Type("BONUSCODE");
        EngineHost.Step();
        Assert.Equal(10005, PlayerPrefs.GetInt("Coins_Tot"));
        Assert.Equal("10005", Menu().CoinText.text);
        Assert.Equal("Neo", PlayerPrefs.GetString("Player_Name"));
        Assert.Equal("Neo", Menu().Player_Name.text);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void SettingsTogglesAreSavedAndReachTheCameras()
    {
        Scenes.Boot();
        Scenes.Load("Start_Main");
        menu_Button_Manager m = Menu();
        Camera cam = Camera.main;
        // A fresh boot starts with shadows off, so Bloom on the main camera is off too.
        Assert.False(cam.GetComponent<Bloom>().enabled);

        // Turning all five toggles on must set all five keys to 1 and all five Settings_Database
        // flags to true.
        m.cameraBlurToggle.isOn = true;
        m.antiAliasingToggle.isOn = true;
        m.shadowToggle.isOn = true;
        m.edgeToggle.isOn = true;
        m.htToggle.isOn = true;
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { "Shadow_On", "Edge_On", "HT_On", "MB_On", "AA_On" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.True(m.cameraBlurToggle.isOn && m.antiAliasingToggle.isOn);
        Assert.True(cam.GetComponent<Bloom>().enabled && cam.GetComponent<EdgeDetection>().enabled && cam.GetComponent<SunShafts>().enabled);
        Assert.True(m.sd.ShowShadows && m.sd.EdgeDetection && m.sd.HighTextures && m.sd.CameraBlur && m.sd.AntiAliasing);
        // Shadows off turns Bloom off while EdgeDetection stays on: Bloom follows the shadow
        // setting, EdgeDetection the edge setting.
        m.shadowToggle.isOn = false;
        Assert.Equal(0, PlayerPrefs.GetInt("Shadow_On"));
        Assert.False(cam.GetComponent<Bloom>().enabled);
        Assert.True(cam.GetComponent<EdgeDetection>().enabled);

        // The match's camera takes motion blur and anti-aliasing from the Settings_Database carried over.
        Scenes.Load("Coin_Store");
        GameObject matchCam = null;
        // The match camera and a Player_Offline_Graphics pointing at it are built in Coin_Store;
        // one frame later all three of its effects are on, matching the saved toggles.
        EngineHost.Build(() =>
        {
            matchCam = Scenes.Go("FPS Camera", null, typeof(EdgeDetection), typeof(Antialiasing), typeof(MotionBlur));
            Scenes.Go("Player").AddComponent<Player_Offline_Graphics>().myCam = matchCam;
        });
        EngineHost.Step();
        Assert.True(matchCam.GetComponent<MotionBlur>().enabled && matchCam.GetComponent<Antialiasing>().enabled && matchCam.GetComponent<EdgeDetection>().enabled);

        // Back in the menu the toggles come back from the saved keys: shadows off, the other four
        // on.
        Scenes.Load("Start_Main");
        Assert.False(Menu().shadowToggle.isOn);
        Assert.True(Menu().edgeToggle.isOn && Menu().htToggle.isOn && Menu().cameraBlurToggle.isOn && Menu().antiAliasingToggle.isOn);
        Assert.Empty(EngineHost.exceptions);
    }

    /// <summary>
    /// The rows trace the thresholds: up to 600 all off; from 601 high textures; from 1001 shadows
    /// as well; from 2001 anti-aliasing and edge detection; from 4001 motion blur too. Each pair of
    /// rows sits on one side of a boundary.
    /// </summary>
    [Theory]
    [InlineData(600, 0, 0, 0, 0, 0)]
    [InlineData(601, 0, 0, 0, 1, 0)]
    [InlineData(1000, 0, 0, 0, 1, 0)]
    [InlineData(1001, 0, 0, 0, 1, 1)]
    [InlineData(2000, 0, 0, 0, 1, 1)]
    [InlineData(2001, 1, 0, 1, 1, 1)]
    [InlineData(4000, 1, 0, 1, 1, 1)]
    [InlineData(4001, 1, 1, 1, 1, 1)]
    public void PresetsFollowThePerformanceLevel(int level, int aa, int mb, int edge, int ht, int shadow)
    {
        Scenes.Boot();
        Scenes.Load("Start_Main");
        menu_Button_Manager m = Menu();
        // The first call sets the opposite extreme: all on from 5000, or all off from 0 for the
        // top row. A value the second call should switch off, or on for the top row, cannot pass
        // just by already being in that state.
        m.ApplySettingsOnHW(level > 4000 ? 0 : 5000);
        m.ApplySettingsOnHW(level);
        // Keys, toggles and Settings_Database flags are read in the same order, so one expected
        // array checks all three sources of truth.
        Assert.Equal(new[] { aa, mb, edge, ht, shadow }, new[] { "AA_On", "MB_On", "Edge_On", "HT_On", "Shadow_On" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(new[] { aa, mb, edge, ht, shadow }, new[] { m.antiAliasingToggle, m.cameraBlurToggle, m.edgeToggle, m.htToggle, m.shadowToggle }.Select(t => t.isOn ? 1 : 0));
        Assert.Equal(new[] { aa, mb, edge, ht, shadow }, new[] { m.sd.AntiAliasing, m.sd.CameraBlur, m.sd.EdgeDetection, m.sd.HighTextures, m.sd.ShowShadows }.Select(b => b ? 1 : 0));
        // On the menu camera EdgeDetection and SunShafts follow the edge preset, and Bloom follows
        // the shadow preset.
        Assert.Equal(edge == 1, Camera.main.GetComponent<EdgeDetection>().enabled);
        Assert.Equal(edge == 1, Camera.main.GetComponent<SunShafts>().enabled);
        Assert.Equal(shadow == 1, Camera.main.GetComponent<Bloom>().enabled);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void MenuButtonsOpenPanelsAndScenes()
    {
        Scenes.Boot();
        Scenes.Load("Start_Main");
        menu_Button_Manager m = Menu();
        // None of the four panels is open right after the menu loads.
        Assert.False(m.marketObj.activeSelf || m.creditScreen.activeSelf || m.loadingScreen.activeSelf || m.Rate_US_Screen.activeSelf);

        Press("MarketPlace");
        EngineHost.Step();
        Assert.True(m.marketObj.activeSelf && m.marketUI.activeSelf && !m.menuUI.activeSelf);
        // Eleven presses alternate Market Back and MarketPlace starting from an open market; the
        // last, at i = 10, is Back, so the market ends closed and the menu UI shows again.
        for (int i = 0; i < 11; i++) { Press(i % 2 == 0 ? "Market Back" : "MarketPlace"); EngineHost.Step(); }
        Assert.True(!m.marketObj.activeSelf && !m.marketUI.activeSelf && m.menuUI.activeSelf);

        // Settings and the main menu swap canvases rather than loading a scene; Credits toggles
        // its own screen.
        Press("ShowSettings");
        Assert.True(m.SettingsCanvas.enabled && !m.mainMenuCanvas.enabled);
        Press("Settings Back");
        Assert.True(!m.SettingsCanvas.enabled && m.mainMenuCanvas.enabled);
        Press("ShowCredits");
        Assert.True(m.creditScreen.activeSelf);
        Press("Credits Back");
        Assert.False(m.creditScreen.activeSelf);

        // MoreGames opens exactly one page.
        Press("MoreGames");
        Assert.StartsWith("https://play.google.com/store/apps/dev", Application.openedUrls.Single());
        Input.Press(KeyCode.F2);
        EngineHost.Step();
        // F2 is held down from the frame before, and Exit must still ask the application to quit.
        Press("Exit");
        Assert.True(Application.quitRequested);
        Assert.Empty(EngineHost.exceptions);

        // EarnCoins switches to Coin_Store; coming back to the menu must still leave only one
        // adMobManager.
        Press("EarnCoins");
        Assert.Equal("Coin_Store", Active());
        Scenes.Load("Start_Main");
        Assert.Single(Object.FindObjectsOfType<adMobManager>());
        Press("HowToPlay");
        Assert.Equal("Tut", Active());
        Assert.Empty(EngineHost.exceptions);
    }

    [Theory]
    [InlineData("MultiPlayer", 0, "Tut")]
    [InlineData("Offline", 0, "Tut")]
    [InlineData("MultiPlayer", 1, "Selection")]
    [InlineData("Offline", 1, "Offline_Sel")]
    public void PlayGoesToTheTutorialFirst_ThenThroughTheLoadingScreen(string button, int firstTime, string scene)
    {
        Scenes.Boot();
        PlayerPrefs.SetInt("First_Time", firstTime);
        Scenes.Load("Start_Main");
        Press(button);
        // With First_Time 0 Play goes straight to Tut. With 1 the loading screen shows in
        // Start_Main for at least 2.9 seconds, after which up to 20 more frames are allowed for
        // the switch.
        if (firstTime == 1)
        {
            EngineHost.Seconds(2.9f);
            Assert.Equal("Start_Main", Active());
            Assert.True(Menu().loadingScreen.activeSelf);
            Assert.Empty(EngineHost.exceptions);
            for (int i = 0; i < 20 && Active() == "Start_Main"; i++) EngineHost.Step();
        }
        Assert.Equal(scene, Active());
    }

    [Theory]
    [InlineData(0, 1, true)]
    [InlineData(0, 0, false)]
    [InlineData(1, 1, false)]
    public void RatingPromptShowsOnlyWhenUnratedAndPastTheTutorial(int rated, int firstTime, bool shown)
    {
        Scenes.Boot();
        PlayerPrefs.SetInt("Rated_Ga", rated);
        PlayerPrefs.SetInt("First_Time", firstTime);
        // Over 60 loads the prompt must match each draw: shown exactly when rand is 6 and the row
        // allows it, which only the unrated row with First_Time 1 does.
        for (int i = 0; i < 60; i++)
        {
            Scenes.Load("Start_Main");
            Assert.Equal(shown && Menu().rand == 6, Menu().Rate_US_Screen.activeSelf);
        }
        // The 60 loads may never draw 6, so for both unrated rows a load with a forced 6 checks
        // the outcome directly.
        if (rated == 0) Assert.Equal(shown, LoadUntilDrawSix().Rate_US_Screen.activeSelf);
        Assert.Empty(EngineHost.exceptions);
    }

    [Theory]
    [InlineData("RateUsYes", 1, 1)]
    [InlineData("RateUsLater", 0, 0)]
    [InlineData("RateUsNever", 1, 0)]
    public void RatingPromptAnswersKeepRatedGa(string answer, int rated, int urls)
    {
        Scenes.Boot();
        PlayerPrefs.SetInt("First_Time", 1);
        // The prompt needs Rated_Ga unset and First_Time 1, so the first draw of 6 opens it.
        menu_Button_Manager m = LoadUntilDrawSix();
        Assert.True(m.Rate_US_Screen.activeSelf);
        // Yes saves Rated_Ga 1 and opens one page; Later leaves Rated_Ga at 0 and opens none;
        // Never saves 1 without opening a page.
        Press(answer);
        Assert.False(m.Rate_US_Screen.activeSelf);
        Assert.Equal(rated, PlayerPrefs.GetInt("Rated_Ga"));
        Assert.Equal(urls, Application.openedUrls.Count);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void ShareHandsASendIntentToAndroid()
    {
        Scenes.Boot();
        Scenes.Load("Start_Main");
        // Counted before the press, so exactly one new activity must start from Share.
        int before = AndroidDevice.startedActivities.Count;
        Press("Share");
        AndroidJavaObject intent = AndroidDevice.startedActivities.Last();
        Assert.Equal(before + 1, AndroidDevice.startedActivities.Count);
        Sharing_Text s = GameObject.Find("Share").GetComponent<Sharing_Text>();
        // The intent is a plain-text SEND whose subject and body extras equal the Sharing_Text
        // fields on the Share button.
        Assert.Equal("android.intent.action.SEND", intent.action);
        Assert.Equal("text/plain", intent.type);
        Assert.Equal(s.subject, intent.extras["android.intent.extra.SUBJECT"]);
        Assert.Equal(s.body, intent.extras["android.intent.extra.TEXT"]);
        Assert.Empty(EngineHost.exceptions);
    }

    // The menu is built but not started, so the banner's chance is set before its Start draws.
    static Offline_Ads BuildMenuWithHouseAdChance(int chances)
    {
        // SceneManager.LoadScene is used here rather than Scenes.Load, so the Offline_Ads Start
        // has not run when chances is set; the Step after it does.
        SceneManager.LoadScene("Start_Main");
        Offline_Ads ad = Object.FindObjectOfType<Offline_Ads>();
        ad.chances = chances;
        EngineHost.Step();
        return ad;
    }

    [Fact]
    public void HouseAdSlidesInByChance_ClosesAndOpensItsPageOnce()
    {
        Scenes.Boot();
        Offline_Ads ad = BuildMenuWithHouseAdChance(100);
        Assert.True(ad.gameObject.activeSelf);
        // One frame after Start the banner lies strictly between fromPos and toPos; ten frames
        // later it rests at toPos.
        Assert.True(ad.transform.localPosition.x > ad.fromPos.x && ad.transform.localPosition.x < ad.toPos.x);
        EngineHost.Frames(10);
        Assert.Equal((Vector3)ad.toPos, ad.transform.localPosition);
        // Close Ad hides the banner's whole GameObject.
        Press("Close Ad");
        Assert.False(ad.gameObject.activeSelf);

        ad = BuildMenuWithHouseAdChance(100);
        // Opening the ad's page saves open_Ad as 1, and after that a fresh menu keeps the banner
        // hidden even at a chance of 100.
        Press("House Ad");
        Assert.Equal(ad.openURL, Application.openedUrls.Single());
        Assert.Equal(1, PlayerPrefs.GetInt("open_Ad"));
        Assert.False(BuildMenuWithHouseAdChance(100).gameObject.activeSelf);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void ScrollerDragsItsTargetWithinLimitsAndPushesItBack()
    {
        Scenes.Boot();
        Scroller s = null;
        EngineHost.Build(() =>
        {
            // A horizontal scroller whose Content child may range from x 0 to 500.
            s = Scenes.Add<Scroller>("Scroll Area");
            s.Target = Scenes.Go("Content", s.transform, typeof(RectTransform)).transform;
            s.Scrolling = Scroller.typesOfScrolling.Horizontal;
            s.lowerScrollLimits = new Vector2(0, 0);
            s.higherScrollLimits = new Vector2(500, 0);
        });
        // Target starts at x 10 inside the limits; a drag from pointer x 100 to 300 must leave it
        // at 50.
        s.Target.localPosition = new Vector3(10, 0, 0);
        EngineHost.Step();
        s.OnPointerDown(new PointerEventData(new Vector2(100, 50)));
        s.OnDrag(new PointerEventData(new Vector2(300, 50)));
        Assert.Equal(50f, s.Target.localPosition.x, 3);

        // Outside the limits a drag does not move the target (530 stays 530), but each frame pulls
        // it back toward them: 530 becomes 504 after one step and comes within 0 to 500 after the
        // next.
        s.Target.localPosition = new Vector3(530, 0, 0);
        s.OnDrag(new PointerEventData(new Vector2(300, 50)));
        Assert.Equal(530f, s.Target.localPosition.x, 3);
        EngineHost.Step();
        Assert.Equal(504f, s.Target.localPosition.x, 3);
        EngineHost.Step();
        Assert.InRange(s.Target.localPosition.x, 0f, 500f);

        // Below the lower limit the pull works the other way: -20 becomes 4 in one step.
        s.Target.localPosition = new Vector3(-20, 0, 0);
        EngineHost.Step();
        Assert.Equal(4f, s.Target.localPosition.x, 3);
        // Pointer up resets initMousePos to zero.
        s.OnPointerUp(new PointerEventData(new Vector2(300, 50)));
        Assert.Equal(Vector2.zero, s.initMousePos);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void PreviewAnimationFollowsInput_ParametersGivesItsProducts()
    {
        Scenes.Boot();
        Animator anim = null;
        parameters p = null;
        Transform enemy = null;
        EngineHost.Build(() =>
        {
            anim = Scenes.Go("Preview", null, typeof(Animator), typeof(Animation_Controller)).GetComponent<Animator>();
            enemy = Scenes.Go("Enemy").transform;
            p = Scenes.Go("Watcher").AddComponent<parameters>();
            p.enemyTransform = enemy;
        });
        EngineHost.Step();
        Assert.Equal("Idle", anim.playing);
        // The Horizontal and Vertical axes go straight into the InputH and InputV floats without
        // starting any animation state.
        Input.SetAxis("Horizontal", 0.5f);
        Input.SetAxis("Vertical", -1f);
        // playing is cleared by hand, so the next step shows whether the controller sets a state
        // at all.
        anim.playing = null;
        EngineHost.Step();
        Assert.Equal(0.5f, anim.GetFloat("InputH"));
        Assert.Equal(-1f, anim.GetFloat("InputV"));
        Assert.Null(anim.playing);
        // F plays Special. Holding the left button sets isFiring within two frames and starts no
        // new state while held; releasing clears it and goes back to Idle.
        Input.Press(KeyCode.F);
        EngineHost.Step();
        Assert.Equal("Special", anim.playing);
        Input.Release(KeyCode.F);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Input.Press(KeyCode.Mouse0);
        EngineHost.Frames(2);
        Assert.True(anim.GetBool("isFiring"));
        anim.playing = null;
        EngineHost.Step();
        Assert.Null(anim.playing);
        Input.Release(KeyCode.Mouse0);
        EngineHost.Frames(2);
        Assert.False(anim.GetBool("isFiring"));
        Assert.Equal("Idle", anim.playing);

        // With the enemy at (0, 0, 5) the expected someSin is 1 and someCos 0; at (0, 3, 3), 45
        // degrees up, both are about 0.7071, the square root of 2 over 2.
        enemy.position = new Vector3(0, 0, 5);
        EngineHost.Step();
        Assert.Equal(1f, p.someSin, 3);
        Assert.Equal(0f, p.someCos, 3);
        enemy.position = new Vector3(0, 3, 3);
        EngineHost.Step();
        Assert.Equal(0.7071f, p.someSin, 3);
        Assert.Equal(0.7071f, p.someCos, 3);
        Assert.Empty(EngineHost.exceptions);
    }
}
