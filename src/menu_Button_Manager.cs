/*
 * Drives the main menu: it keeps the player name and five graphics options in PlayerPrefs, mirrors
 * them into sd and the UI toggles, and sets camera effects to match. Start picks a random name if
 * none is stored, loads the saved options, and then subscribes the handlers. Each handler writes
 * PlayerPrefs and then re-reads them through RecalculateSettings and CheckBloomAndShadows. Update
 * polls goToMarket every frame to swing the camera and swap the menu and market panels. The
 * buttons load scenes, sometimes after a random interstitial ad or a timed loading screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class menu_Button_Manager : MonoBehaviour
{
    public Canvas mainMenuCanvas;
    public Canvas SettingsCanvas;
    /// <summary>
    /// Tracks which of the two canvases is enabled; ShowSettings flips it.
    /// </summary>
    private bool settingsShown;
    public Toggle shadowToggle, edgeToggle, htToggle, cameraBlurToggle, antiAliasingToggle;
    public InputField nameField;
    public Settings_Database sd;

    public Text Player_Name;
    public Text CoinText;
    public GameObject Rate_US_Screen;

    /// <summary>
    /// Factor for the per-frame yaw easing. At 10 with a deltaTime of 0.016, each frame closes
    /// about 16% of the remaining angle.
    /// </summary>
    public float lerpSpeed = 10f;

    public Transform mainCamera;

    /// <summary>
    /// MarketPlace toggles this flag, and Update applies the matching camera pose and panels every
    /// frame.
    /// </summary>
    public bool goToMarket;

    /// <summary>
    /// Result of the last roll in OnEnable, between 0 and 10.
    /// </summary>
    public int rand;

    public GameObject menuUI, marketUI;

    public GameObject marketObj;

    public GameObject creditScreen;
    public GameObject loadingScreen;

    /// <summary>
    /// Pool used by RandomizeName, only when no name has been stored yet.
    /// </summary>
    private string[] names = new string[]{"Astro", "Brock", "StarBoy", "Roaster", "King", "Killer", "Croc", "Shade", "Doom", "Luffy", "Usopp", "Zoro", "Bandit", "Grave",
        "Shooter", "Butlar", "Major", "Walker", "Trojan", "Twister", "Cyclone", "RifleBoy", "BigHero", "KillSwitch", "Pulse", "Slayer", "Hammer", "Divine", "Thunder", "Fallen", "Mighty",
        "Dragon", "Fragger", "Crack", "Ninja", "Ghost", "Beast", "Razor", "MidNight", "Burn", "Skull", "Knight", "Werewolf", "Sabre", "DarkSabre", "Claw", "Crazy", "Golden", "Stone", "Shark",
        "Wolf", "Pride", "Stealth", "IronFist", "Avenger", "Blizzard", "Tornado", "Dynamic", "Wonder", "Kick-Ass", "Bad-Ass", "Dagger", "Assassin", "Meteor", "Comet", "Coffin-Maker", "Steel-Eye",
        "Eagle", "Hawk", "Smith", "Bond", "Fried Banana", "Atomic Pea", "TiCTiC", "Bacon_Killer", "Psycho", "Pzycho", "Prime", "Octopus Prime", "ThugLife", "Thug", "BuzzKill", "Dead Pitt", "Surfer",
        "Jaguar", "Killer Ray", "Steel Imp", "Bad Ninja", "The Brutal", "Big Child", "Black Mamba", "Crazy Panda", "MaD PanDa", "Free Candy", "ZEUS", "The Man", "Carnage", "Fire Fist", "Uchiha",
        "Rebel", "Savage", "Sausage", "Jogger", "Kill_Machine", "Way2Cool", "Way2Mean", "Officer", "Commander", "One Punch Man", "KIA", "MaChine", "Grave Yard", "Vision", "Troller",
        "KaBoom", "Madness", "Pro", "OMG", "Ace of Spades", "Soldier", "Digital", "NooB", "Afro Boy", "Charger", "Viper", "Dead Bull", "Bullet Bender", "Ultima"};

    // Use this for initialization
	void Start () {
        // This turns off vertical sync for the whole application, not only for this scene.
        QualitySettings.vSyncCount = 0;
        var name = PlayerPrefs.GetString("Player_Name");
        // PlayerPrefs.GetString returns an empty string for a missing key. On a first run the
        // random name therefore goes through ChangeName, which saves it.
        if (name == string.Empty)
        {
            name = RandomizeName();
            nameField.text = name;
            ChangeName(name);
        }
        // This runs before any listener is attached. Setting isOn here would otherwise fire the
        // handlers and rewrite PlayerPrefs during load.
        RecalculateSettings();
        // onEndEdit passes the final text when editing ends, so the name is saved once per edit,
        // not on every keystroke.
        nameField.onEndEdit.AddListener(ChangeName);
        shadowToggle.onValueChanged.AddListener((value) =>
        {
            HandleShadowCheckbox(value);
        });
        edgeToggle.onValueChanged.AddListener((value) =>
        {
            HandleEdgeCheckbox(value);
        });
        htToggle.onValueChanged.AddListener((value) =>
        {
            HandleHTCheckbox(value);
        });

        cameraBlurToggle.onValueChanged.AddListener((value) =>
        {
            HandleMBCheckBox(value);
        });

        antiAliasingToggle.onValueChanged.AddListener((value) =>
        {
            HandleAACheckBox(value);
        });
        // Holds either the stored name or the newly generated one.
        sd.playerName = name;
        // The market starts hidden. After that, Update sets marketObj every frame from goToMarket.
        marketObj.SetActive(false);
        creditScreen.SetActive(false);
	}

    private void OnEnable()
    {
        // OnEnable runs before Start and again on every re-enable. Hiding the loading screen here
        // clears it when the menu becomes active again.
        loadingScreen.SetActive(false);

        // The prompt is offered only until Rated_Ga is set and only after First_Time is non-zero.
        // Range(0, 11) returns 0 to 10, so a roll of 6 gives a 1-in-11 chance on each enable.
        if (PlayerPrefs.GetInt("Rated_Ga") == 0)
        {
            rand = UnityEngine.Random.Range(0, 11);
            if (rand == 6 && PlayerPrefs.GetInt("First_Time") != 0)
            {
                Rate_US_Screen.SetActive(true);
            }
        }
        CheckBloomAndShadows();
    }

    // Update is called once per frame
    void Update () {
        // Coins and name are re-read every frame, so the coins added by ChangeName appear
        // immediately.
        CoinText.text = PlayerPrefs.GetInt("Coins_Tot").ToString();
        Player_Name.text = sd.playerName;
        if (goToMarket)
        {
            // Market pose: LerpAngle eases the yaw toward -135.34 the short way around 360. Pitch
            // and roll snap to 0 and the position jumps at once.
            mainCamera.transform.eulerAngles = new Vector3(0f, Mathf.LerpAngle(mainCamera.eulerAngles.y, -135.34f, lerpSpeed * Time.deltaTime), 0f);
            mainCamera.transform.position = new Vector3(5.74f, 7.5f, -0.67f);

            menuUI.SetActive(false);
            marketUI.SetActive(true);
            marketObj.SetActive(true);
        }

        if (!goToMarket)
        {
            // Menu pose: only the yaw eases. The height is forced to 11.78, while x and z keep
            // their current values.
            mainCamera.transform.eulerAngles = new Vector3(9.1357f, Mathf.LerpAngle(mainCamera.eulerAngles.y, -70.1158f, lerpSpeed * Time.deltaTime), 5.5498f);
            mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, 11.78f, mainCamera.transform.position.z);

            menuUI.SetActive(true);
            marketUI.SetActive(false);
            marketObj.SetActive(false);
        }

        // F2 asks for a rewarded ad from the first adMobManager found in the scene at the moment
        // of the press.
        if (Input.GetKeyDown(KeyCode.F2))
        {
            FindObjectOfType<adMobManager>().ShowRewardAd();
        }
	}

    /// <summary>
    /// If First_Time is 1, the loading screen shows for 3 seconds before Selection loads. If it is
    /// 0, which is also the value for a missing key, the tutorial loads at once. Any other value
    /// does nothing.
    /// </summary>
    public void MultiPlayer()
    {
        if (PlayerPrefs.GetInt("First_Time") == 1)
        {
            StartCoroutine(ShowLoading("Selection", 3f));
        }
        else if(PlayerPrefs.GetInt("First_Time") == 0)
        {
            SceneManager.LoadScene("Tut");
        }
    }

    /// <summary>
    /// Same branching as MultiPlayer, but the target scene is Offline_Sel.
    /// </summary>
    public void Offline()
    {
        if (PlayerPrefs.GetInt("First_Time") == 1)
        {
            StartCoroutine(ShowLoading("Offline_Sel", 3f));
        }
        else if(PlayerPrefs.GetInt("First_Time") == 0)
        {
            SceneManager.LoadScene("Tut");
        }
    }

    /// <summary>
    /// Range(0, 6) gives a 1-in-6 chance of an interstitial. The same button both enters and leaves
    /// the market, because it flips goToMarket.
    /// </summary>
    public void MarketPlace()
    {
        var rand = UnityEngine.Random.Range(0, 6);
        if(rand == 0)
        {
            adMobManager.myAdmobInstance.ShowInterAd();
        }
        goToMarket = !goToMarket;
    }


    /// <summary>
    /// Swaps the two canvases and flips settingsShown, so repeated calls alternate between them.
    /// </summary>
    public void ShowSettings()
    {
        if (settingsShown)
        {
            SettingsCanvas.enabled = false;
            mainMenuCanvas.enabled = true;
            settingsShown = false;
        }
        else if (!settingsShown)
        {
            SettingsCanvas.enabled = true;
            mainMenuCanvas.enabled = false;
            settingsShown = true;
        }
    }

    public void ShowCredits()
    {
        // Each call toggles the credits from their current active state.
        creditScreen.SetActive(!creditScreen.activeSelf);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void EarnCoins()
    {
        // Range(0, 4) gives a 1-in-4 chance of an interstitial before the coin store loads.
        var rand = UnityEngine.Random.Range(0, 4);
        if (rand == 0)
        {
            adMobManager.myAdmobInstance.ShowInterAd();
        }
        SceneManager.LoadScene("Coin_Store");
    }

    /// <summary>
    /// The flag is stored as 1 or 0 before the re-read. RecalculateSettings then sets isOn to the
    /// value the toggle already has, which does not fire the handler again.
    /// </summary>
    private void HandleShadowCheckbox(bool value)
    {
        sd.ShowShadows = value;
        if (value == true)
        {
            PlayerPrefs.SetInt("Shadow_On", 1);
            RecalculateSettings();
            CheckBloomAndShadows();
        }
        else if (value == false)
        {
            PlayerPrefs.SetInt("Shadow_On", 0);
            RecalculateSettings();
            CheckBloomAndShadows();
        }
    }

    private void HandleEdgeCheckbox(bool value)
    {
        sd.EdgeDetection = value;
        if (value == true)
        {
            PlayerPrefs.SetInt("Edge_On", 1);
            RecalculateSettings();
            CheckBloomAndShadows();
        }
        else if (value == false)
        {
            PlayerPrefs.SetInt("Edge_On", 0);
            RecalculateSettings();
            CheckBloomAndShadows();
        }
    }

    private void HandleHTCheckbox(bool value)
    {
        sd.HighTextures = value;
        if (value == true)
        {
            PlayerPrefs.SetInt("HT_On", 1);
            RecalculateSettings();
            CheckBloomAndShadows();
        }
        else if (value == false)
        {
            PlayerPrefs.SetInt("HT_On", 0);
            RecalculateSettings();
            CheckBloomAndShadows();
        }
    }

    /// <summary>
    /// The motion blur and anti-aliasing handlers only store the flag. No camera effect is changed
    /// here.
    /// </summary>
    private void HandleMBCheckBox(bool value)
    {
        sd.CameraBlur = value;
        PlayerPrefs.SetInt("MB_On", value ? 1 : 0);
    }

    private void HandleAACheckBox(bool value)
    {
        sd.AntiAliasing = value;
        PlayerPrefs.SetInt("AA_On", value ? 1 : 0);
    }

    /// <summary>
    /// The exact text BONUSCODE adds 10000 to Coins_Tot and leaves the name unchanged. Any other
    /// text, including an empty one, becomes the saved name.
    /// </summary>
    private void ChangeName(string s)
    {
        if (s != "BONUSCODE")
        {
            sd.playerName = s;
            PlayerPrefs.SetString("Player_Name", s);
        }
        else if (s == "BONUSCODE")
        {
            var tempCoins = PlayerPrefs.GetInt("Coins_Tot");
            tempCoins += 10000;
            PlayerPrefs.SetInt("Coins_Tot", tempCoins);
        }
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void ShareNative()
    {
    }

    public void RateUsYes()
    {
        // Setting Rated_Ga to 1 stops OnEnable from offering the prompt again.
        PlayerPrefs.SetInt("Rated_Ga", 1);
        Rate_US_Screen.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studios&hl=en");
    }

    public void RateUsLater()
    {
        // Only hides the prompt; Rated_Ga stays 0, so OnEnable can show it again.
        Rate_US_Screen.SetActive(false);
    }

    public void RateUsNever()
    {
        Rate_US_Screen.SetActive(false);
        PlayerPrefs.SetInt("Rated_Ga", 1);
    }

    /// <summary>
    /// GetInt returns 0 for missing keys, so options that were never set read as off. Stored values
    /// other than 0 and 1 leave both the toggle and sd unchanged.
    /// </summary>
    void RecalculateSettings()
    {
        var shadow_ = PlayerPrefs.GetInt("Shadow_On");
        var edge_ = PlayerPrefs.GetInt("Edge_On");
        var ht_ = PlayerPrefs.GetInt("HT_On");
        var antiAlias_ = PlayerPrefs.GetInt("AA_On");
        var camBlur_ = PlayerPrefs.GetInt("MB_On");
        

        if (shadow_ == 1)
        {
            shadowToggle.isOn = true;
            sd.ShowShadows = true;
        }

        if (shadow_ == 0)
        {
            shadowToggle.isOn = false;
            sd.ShowShadows = false;
        }

        if (edge_ == 1)
        {
            edgeToggle.isOn = true;
            sd.EdgeDetection = true;
        }

        if (edge_ == 0)
        {
            edgeToggle.isOn = false;
            sd.EdgeDetection = false;
        }

        if (ht_ == 1)
        {
            htToggle.isOn = true;
            sd.HighTextures = true;
        }
        else if (ht_ == 0)
        {
            htToggle.isOn = false;
            sd.HighTextures = false;
        }

        if (antiAlias_ == 1)
        {
            antiAliasingToggle.isOn = true;
            sd.AntiAliasing = true;
        }
        else if (antiAlias_ == 0)
        {
            antiAliasingToggle.isOn = false;
            sd.AntiAliasing = false;
        }

        if (camBlur_ == 1)
        {
            cameraBlurToggle.isOn = true;
            sd.CameraBlur = true;
        }
        else if (camBlur_ == 0)
        {
            cameraBlurToggle.isOn = false;
            sd.CameraBlur = false;
        }
    }

    /// <summary>
    /// Edge_On switches both EdgeDetection and SunShafts, and Shadow_On switches Bloom. Camera.main
    /// must carry all three components.
    /// </summary>
    void CheckBloomAndShadows()
    {
        if (PlayerPrefs.GetInt("Edge_On") == 1)
        {
            Camera.main.GetComponent<EdgeDetection>().enabled = true;
            Camera.main.GetComponent<SunShafts>().enabled = true;
        }
        else if (PlayerPrefs.GetInt("Edge_On") == 0)
        {
            Camera.main.GetComponent<EdgeDetection>().enabled = false;
            Camera.main.GetComponent<SunShafts>().enabled = false;
        }

        if (PlayerPrefs.GetInt("Shadow_On") == 1)
        {
            Camera.main.GetComponent<Bloom>().enabled = true;
        }
        else if (PlayerPrefs.GetInt("Shadow_On") == 0)
        {
            Camera.main.GetComponent<Bloom>().enabled = false;
        }
    }

    //Performance level settings
    public void ApplySettingsOnHW(int i)
    {
        // Five tiers by i. Example: for i = 1500, the third tier turns on high textures and
        // Shadow_On and turns the rest off. Values at or below 600, negatives included, turn
        // everything off.
        if (i <= 600)
        {
            PlayerPrefs.SetInt("AA_On", 0);
            PlayerPrefs.SetInt("MB_On", 0);
            PlayerPrefs.SetInt("Edge_On", 0);
            PlayerPrefs.SetInt("HT_On", 0);
            PlayerPrefs.SetInt("Shadow_On", 0);

            RecalculateSettings();
            CheckBloomAndShadows();
        }

        else if (i > 600 && i <= 1000)
        {
            PlayerPrefs.SetInt("AA_On", 0);
            PlayerPrefs.SetInt("MB_On", 0);
            PlayerPrefs.SetInt("Edge_On", 0);
            PlayerPrefs.SetInt("HT_On", 1);
            PlayerPrefs.SetInt("Shadow_On", 0);

            RecalculateSettings();
            CheckBloomAndShadows();
        }

        else if (i > 1000 && i <= 2000)
        {
            PlayerPrefs.SetInt("AA_On", 0);
            PlayerPrefs.SetInt("MB_On", 0);
            PlayerPrefs.SetInt("Edge_On", 0);
            PlayerPrefs.SetInt("HT_On", 1);
            PlayerPrefs.SetInt("Shadow_On", 1);

            RecalculateSettings();
            CheckBloomAndShadows();
        }

        else if (i > 2000 && i <= 4000)
        {
            PlayerPrefs.SetInt("AA_On", 1);
            PlayerPrefs.SetInt("MB_On", 0);
            PlayerPrefs.SetInt("Edge_On", 1);
            PlayerPrefs.SetInt("HT_On", 1);
            PlayerPrefs.SetInt("Shadow_On", 1);

            RecalculateSettings();
            CheckBloomAndShadows();
        }

        else if (i > 4000)
        {
            PlayerPrefs.SetInt("AA_On", 1);
            PlayerPrefs.SetInt("MB_On", 1);
            PlayerPrefs.SetInt("Edge_On", 1);
            PlayerPrefs.SetInt("HT_On", 1);
            PlayerPrefs.SetInt("Shadow_On", 1);

            RecalculateSettings();
            CheckBloomAndShadows();
        }

    }

    public void HowToPlay()
    {
        // Range(0, 4) gives a 1-in-4 chance of an interstitial before the tutorial scene loads.
        var rand = UnityEngine.Random.Range(0, 4);
        if (rand == 0)
        {
            adMobManager.myAdmobInstance.ShowInterAd();
        }
        SceneManager.LoadScene("Tut");
    }

    /// <summary>
    /// Shows the loading screen, waits t seconds of scaled game time, and then loads the scene in a
    /// single step.
    /// </summary>
    private IEnumerator ShowLoading(string level, float t)
    {
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(t);
        SceneManager.LoadScene(level);
    }

    private string RandomizeName()
    {
        // The integer Range excludes its upper bound, so the index always falls within names.
        var randomName = UnityEngine.Random.Range(0, names.Length);

        return names[randomName];
    }
}
