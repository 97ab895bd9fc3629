// Start_Main, the main menu: menu_Button_Manager with its canvases, name field, coin text, the five
// graphics toggles, the rating prompt, credits, loading screen, the market UI and the market view it
// switches; Settings_Database and adMobManager (both kept across loads); the main camera with the
// effects the menu switches; a share button (Sharing_Text) and the house ad banner (Offline_Ads).
// Coin_Store: the scene EarnCoins loads; no script of src runs there.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    [Scene("Start_Main")]
    public static void Start_Main()
    {
        // The menu gets this camera's transform as mainCamera, so the Bloom, EdgeDetection and
        // SunShafts components sit on the object it moves.
        Camera cam = MainCamera(null, typeof(Bloom), typeof(EdgeDetection), typeof(SunShafts));
        // Settings_Database and adMobManager are root objects, made each time Start_Main is built;
        // Offline_Scene makes its own only when FindObjectOfType finds none.
        Settings_Database sd = Go("Settings_Database").AddComponent<Settings_Database>();
        adMobManager ads = Go("adMobManager").AddComponent<adMobManager>();
        ads.interstitialID = "ca-app-pub-0000000000000000/0000000001";
        ads.rewardVideoID = "ca-app-pub-0000000000000000/0000000002";

        menu_Button_Manager m = Go("menu_Button_Manager").AddComponent<menu_Button_Manager>();
        m.sd = sd;
        m.mainCamera = cam.transform;
        m.mainMenuCanvas = Add<Canvas>("Main Menu Canvas");
        Transform main = m.mainMenuCanvas.transform;
        m.menuUI = Go("Menu UI", main, typeof(RectTransform));
        Transform ui = m.menuUI.transform;
        m.Player_Name = Label("Player_Name", ui);
        m.CoinText = Label("CoinText", ui);
        m.nameField = Add<InputField>("Name Field", ui);
        // Each pair gives a button's name and the menu handler it calls; the names are what
        // GameObject.Find looks up, as Program does for "Offline".
        foreach (var (name, click) in new (string, UnityAction)[] { ("MultiPlayer", m.MultiPlayer), ("Offline", m.Offline),
            ("HowToPlay", m.HowToPlay), ("EarnCoins", m.EarnCoins), ("MarketPlace", m.MarketPlace), ("ShowSettings", m.ShowSettings),
            ("ShowCredits", m.ShowCredits), ("MoreGames", m.MoreGames), ("Exit", m.Exit) })
            Button(name, click, ui);
        // The share button starts without a listener; Sharing_Text is added to the button's own
        // object and its Share is wired afterwards.
        Button share = Button("Share", null, ui);
        Sharing_Text sharing = share.gameObject.AddComponent<Sharing_Text>();
        sharing.subject = "A hero shooter";
        sharing.body = "Play it with me: https://play.google.com/store/apps/details?id=com.example.heroshooter";
        share.onClick.AddListener(sharing.Share);

        // The house ad hangs on the main canvas, outside Menu UI, and its close button is its own
        // child.
        Button houseAd = Button("House Ad", null, main);
        Offline_Ads ad = houseAd.gameObject.AddComponent<Offline_Ads>();
        ad.fromPos = new Vector2(-900, -300);
        ad.toPos = new Vector2(-500, -300);
        ad.openURL = "https://play.google.com/store/apps/details?id=com.example.othergame";
        houseAd.onClick.AddListener(ad.OpenPage);
        Button("Close Ad", ad.CloseAd, houseAd.transform);

        m.Rate_US_Screen = Go("Rate_US_Screen", main, typeof(RectTransform));
        Label("Rate Text", m.Rate_US_Screen.transform, "Enjoying the game? Rate us!");
        Button("RateUsYes", m.RateUsYes, m.Rate_US_Screen.transform);
        Button("RateUsLater", m.RateUsLater, m.Rate_US_Screen.transform);
        Button("RateUsNever", m.RateUsNever, m.Rate_US_Screen.transform);
        // Only the rating prompt is hidden here; the credits and loading screens are left active.
        m.Rate_US_Screen.SetActive(false);
        m.creditScreen = Go("Credits", main, typeof(RectTransform));
        Label("Credits Text", m.creditScreen.transform, "Made by Example Studios");
        // The back buttons reuse the menu's own handlers: ShowCredits here, ShowSettings and
        // MarketPlace below.
        Button("Credits Back", m.ShowCredits, m.creditScreen.transform);
        m.loadingScreen = Go("Loading Screen", main, typeof(RectTransform));
        Label("Loading Text", m.loadingScreen.transform, "Loading...");

        m.SettingsCanvas = Add<Canvas>("Settings Canvas");
        Transform settings = m.SettingsCanvas.transform;
        // Only the Canvas component is off, so the settings object and its toggles stay active and
        // findable while hidden.
        m.SettingsCanvas.enabled = false;
        m.shadowToggle = Add<Toggle>("Shadows Toggle", settings);
        m.edgeToggle = Add<Toggle>("Edges Toggle", settings);
        m.htToggle = Add<Toggle>("High Textures Toggle", settings);
        m.cameraBlurToggle = Add<Toggle>("Motion Blur Toggle", settings);
        m.antiAliasingToggle = Add<Toggle>("Anti Aliasing Toggle", settings);
        Button("Settings Back", m.ShowSettings, settings);

        m.marketUI = Go("Market UI", main, typeof(RectTransform));
        Button("Market Back", m.MarketPlace, m.marketUI.transform);
        // The market view is a root object; MarketHook fills it with marketManager and the items,
        // and puts the market's labels and buttons under Market UI.
        m.marketObj = Go("Market View");
        MarketHook(m.marketObj, m.marketUI);
    }

    /// <summary>The market (Scenes.Market.cs) fills the market view and its UI here.</summary>
    static partial void MarketHook(GameObject marketView, GameObject marketUI);

    /// <summary>
    /// Coin_Store holds nothing but a main camera.
    /// </summary>
    [Scene("Coin_Store")]
    public static void Coin_Store() => MainCamera();
}
