/*
 * Drives the offline match setup menu as a single instance that survives scene loads. Seven bot
 * slots are held in the parallel arrays modelName, difficulties and taken. The per-slot handlers
 * open the bot setup screen for a slot or clear it, and CharacterDone writes the browsed character
 * and difficulty into the chosen slot. While "Offline_Setup" is active, Update recounts bots and
 * redraws the labels and preview. SetupDone then either asks for confirmation or loads
 * "Offline_Scene" behind a loading screen, and the arena choice is written into Database.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class Offline_Manager : MonoBehaviour
{
    /// <summary>
    /// This is the slot, 0 to 6, that the next CharacterDone writes into. The ShowBotSetup and
    /// RemoveBotSetup handlers set it.
    /// </summary>
    public int selectedIndexButton;

    /// <summary>
    /// In difficulties, 0 marks an empty slot; otherwise 1 is easy, 2 medium and 3 hard.
    /// </summary>
    public int[] difficulties = new int[7];
    public string[] modelName = new string[7];
    public bool[] taken = new bool[7];

    //Defaul Index
    public int nameIndex = 2;

    public bool canBePlayed;

    [SerializeField]
    int noOfBots = 0;

    public GameObject botSetupScreen;


    public string[] characterNames;
    public Text playerName;


    [SerializeField]
    private int currentDifficulty = 1;
    public Text difficultyText;



    //bottom labels
    public Text[] labels;

    //Plus Buttons
    public Button[] plusButtons;


    //Unity Singleton and Persistent
    private static Offline_Manager _omInstance;
    public static Offline_Manager omInstance
    {
        get { return _omInstance; }
    }

    public GameObject confirmationDialogue;

    public RawImage characterView;


    //All Chars Player pics
    public Texture[] allCharactersTex;


    //Variable used to check if any player is not added in opposite team
    public bool noBotsInOpposite;


    //LEVEL SELECTION

    public GameObject arenaSelObj;
    public int totalArenas = 5;
    /// <summary>
    /// The current arena index runs from 0 to totalArenas - 1, so arenaTexs must hold at least
    /// totalArenas sprites.
    /// </summary>
    int curArenaIndex;
    public Image ArenaImage;
    public Sprite[] arenaTexs;
    public GameObject loadingScreen;





    //FAKE OFFLINE
    public bool FakeOffline = false;
    public int nOofFakeBots = 0;

    /// <summary>
    /// The first instance is kept in the static field, and any later instance destroys its own game
    /// object.
    /// </summary>
    void Awake()
    {
        if (_omInstance != null && _omInstance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _omInstance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Every slot starts empty, overriding any values set in the inspector.
        for(int i =0;i<modelName.Length;i++)
        {
            modelName[i] = string.Empty;
            difficulties[i] = 0;
            taken[i] = false;
        }
        if(confirmationDialogue != null)
        {
            confirmationDialogue.SetActive(false);
        }

        if (botSetupScreen != null)
        {
            botSetupScreen.SetActive(false);
        }
        //make Offline_Manager persistent!
        DontDestroyOnLoad(this.gameObject);

        CalculateBots();

        // In fake offline mode, a random arena from 0 to totalArenas - 1 is written to Database,
        // since the int overload of Random.Range excludes its upper bound.
        if(FakeOffline)
        {
            int randLevelIndex = Random.Range(0, totalArenas);
            FindObjectOfType<Database>().myLevelIndex = randLevelIndex;
            Debug.Log("Index of level changed by fake offine manager to " + randLevelIndex);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Returning to the main scene destroys the manager, so its slot choices do not carry back
        // there.
        if(SceneManager.GetActiveScene().name == "Start_Main")
        {
            Destroy(this.gameObject);
        }
            if (SceneManager.GetActiveScene().name == "Offline_Setup")
        {
            CalculateBots();
            if(noOfBots > 0)
            {
                canBePlayed = true;

            }
            else
            {
                canBePlayed = false;
            }

            // Slots 3 to 6 form the opposite team. The flag is set when bots exist but none of
            // those four slots is taken; bots only in slots 0 and 2, for example, set it.
            if (canBePlayed && taken[3] != true && taken[4] != true && taken[5] != true && taken[6] != true)
            {
                noBotsInOpposite = true;
            }
            else
            {
                noBotsInOpposite = false;
            }

            playerName.text = characterNames[nameIndex];

            //Calculate difficulty Text
            if (currentDifficulty == 1)
            {
                difficultyText.text = "Easy";
            }
            else if (currentDifficulty == 2)
            {
                difficultyText.text = "Med";
            }
            else if (currentDifficulty == 3)
            {
                difficultyText.text = "Hard";
            }



            for (int i = 0; i < labels.Length; i++)
            {
                // Labels and plus buttons are paired by index, so plusButtons must be at least as
                // long as labels, and labels no longer than the seven slots.
                labels[i].gameObject.SetActive(taken[i]);
                plusButtons[i].gameObject.SetActive(!taken[i]);

                //If deactivated dont show all the information!
                if(labels[i].gameObject.activeSelf)
                {
                    labels[i].text = modelName[i];

                    // The difficulty name goes into the Text on the label's first child.
                    if(difficulties[i] == 1)
                    {
                        labels[i].transform.GetChild(0).GetComponent<Text>().text = "Easy";
                    }
                    else if(difficulties[i] == 2)
                    {
                        labels[i].transform.GetChild(0).GetComponent<Text>().text = "Med";
                    }
                    else if (difficulties[i] == 3)
                    {
                        labels[i].transform.GetChild(0).GetComponent<Text>().text = "Hard";
                    }
                }

            }

            //Provide Selected Players Texture
            characterView.texture = allCharactersTex[nameIndex];
        }
    }

    /// <summary>
    /// This toggles rather than opens the screen, so the call from CharacterDone closes the screen
    /// that a ShowBotSetup handler opened.
    /// </summary>
    public void ShowBotSetup()
    {
        botSetupScreen.SetActive(!botSetupScreen.activeSelf);
    }

    /// <summary>
    /// Toggles the setup screen and records slot 0 as the target for CharacterDone; the handlers
    /// below do the same for slots 1 to 6.
    /// </summary>
    public void ShowBotSetup0()
    {
        botSetupScreen.SetActive(!botSetupScreen.activeSelf);
        selectedIndexButton = 0;
    }
    public void ShowBotSetup1()
    {
        botSetupScreen.SetActive(!botSetupScreen.activeSelf);
        selectedIndexButton = 1;
    }
    public void ShowBotSetup2()
    {
        botSetupScreen.SetActive(!botSetupScreen.activeSelf);
        selectedIndexButton = 2;
    }
    public void ShowBotSetup3()
    {
        botSetupScreen.SetActive(!botSetupScreen.activeSelf);
        selectedIndexButton = 3;
    }
    public void ShowBotSetup4()
    {
        botSetupScreen.SetActive(!botSetupScreen.activeSelf);
        selectedIndexButton = 4;
    }
    public void ShowBotSetup5()
    {
        botSetupScreen.SetActive(!botSetupScreen.activeSelf);
        selectedIndexButton = 5;
    }
    public void ShowBotSetup6()
    {
        botSetupScreen.SetActive(!botSetupScreen.activeSelf);
        selectedIndexButton = 6;
    }


    //REMOVE BOT SETUP

    public void RemoveBotSetup0()
    {
        // Returns slot 0 to its empty state and points selectedIndexButton at it; the handlers
        // below do the same for slots 1 to 6.
        selectedIndexButton = 0;

        modelName[selectedIndexButton] = string.Empty;
        difficulties[selectedIndexButton] = 0;
        taken[selectedIndexButton] = false;
    }

    public void RemoveBotSetup1()
    {
        selectedIndexButton = 1;

        modelName[selectedIndexButton] = string.Empty;
        difficulties[selectedIndexButton] = 0;
        taken[selectedIndexButton] = false;
    }
    public void RemoveBotSetup2()
    {
        selectedIndexButton = 2;

        modelName[selectedIndexButton] = string.Empty;
        difficulties[selectedIndexButton] = 0;
        taken[selectedIndexButton] = false;
    }
    public void RemoveBotSetup3()
    {
        selectedIndexButton = 3;

        modelName[selectedIndexButton] = string.Empty;
        difficulties[selectedIndexButton] = 0;
        taken[selectedIndexButton] = false;
    }
    public void RemoveBotSetup4()
    {
        selectedIndexButton = 4;

        modelName[selectedIndexButton] = string.Empty;
        difficulties[selectedIndexButton] = 0;
        taken[selectedIndexButton] = false;
    }
    public void RemoveBotSetup5()
    {
        selectedIndexButton = 5;

        modelName[selectedIndexButton] = string.Empty;
        difficulties[selectedIndexButton] = 0;
        taken[selectedIndexButton] = false;
    }
    public void RemoveBotSetup6()
    {
        selectedIndexButton = 6;

        modelName[selectedIndexButton] = string.Empty;
        difficulties[selectedIndexButton] = 0;
        taken[selectedIndexButton] = false;
    }



    /// <summary>
    /// Steps through characterNames with wraparound: with 5 names, index 4 goes to 0, and
    /// PrevCharacter takes 0 to 4.
    /// </summary>
    public void NextCharacter()
    {
        if(nameIndex == characterNames.Length - 1)
        {
            nameIndex = 0;
        }

        else
        {
            nameIndex += 1;
        }
    }

    public void PrevCharacter()
    {
        if (nameIndex == 0)
        {
            nameIndex = characterNames.Length - 1;
        }

        else
        {
            nameIndex -= 1;
        }
    }


    /// <summary>
    /// Cycles easy, medium, hard and back to easy.
    /// </summary>
    public void nextDifficulty()
    {
        if (currentDifficulty<3)
        {
            currentDifficulty += 1;

        }
        else if(currentDifficulty == 3)
        {
            currentDifficulty = 1;
        }
    }

    /// <summary>
    /// Overwrites the selected slot even if it is already taken, recounts the bots, then toggles
    /// the setup screen closed.
    /// </summary>
    public void CharacterDone()
    {
        modelName[selectedIndexButton] = characterNames[nameIndex];
        difficulties[selectedIndexButton] = currentDifficulty;
        taken[selectedIndexButton] = true;

        CalculateBots();

        ShowBotSetup();
    }

    /// <summary>
    /// Playing alone is checked first, so with zero bots only that message appears; the
    /// opposite-team warning needs at least one bot.
    /// </summary>
    public void SetupDone()
    {
        if(!canBePlayed)
        {
           ShowConfirmation("Are you sure you want to play alone ? You did not added any bots.\n\n(You can add bots by clicking on the + button)");
        }
        else if(noBotsInOpposite)
        {
            ShowConfirmation("There are no players in opposite team. You did not added any bots.\n\n(You can add bots by clicking on the + button)");

                }
                else
        {
            ConfirmationYES();
        }
    }

    public void ConfirmationNO()
    {
        confirmationDialogue.SetActive(false);
    }

    public void ConfirmationYES()
    {
        // With the loading screen shown, this loads "Offline_Scene" after 3 seconds, and this
        // object persists into that scene.
        StartCoroutine(ShowLoading("Offline_Scene", 3.0f));
    }

    /// <summary>
    /// Counts the taken slots into noOfBots, which Update uses to decide canBePlayed.
    /// </summary>
    void CalculateBots()
    {
        int count = 0;

        foreach(var use in taken)
        {
            if (use)
                count++;
        }
        noOfBots = count;
    }

    void ShowConfirmation(string msg)
    {
        // The dialogue must have a child named "Content" carrying a Text component.
        Text t = confirmationDialogue.transform.Find("Content").GetComponent<Text>();
        t.text = msg;
        confirmationDialogue.SetActive(true);
    }

    //LEVEL SELECTION STUFF
    public void Back()
    {
        SceneManager.LoadScene("Start_Main");
    }

    /// <summary>
    /// Wraps from the last arena back to 0, and the shown sprite always follows curArenaIndex.
    /// </summary>
    public void NextArena()
    {
        if(curArenaIndex == totalArenas - 1)
        {
            curArenaIndex = 0;
            ArenaImage.sprite = arenaTexs[0];
        }
        else
        {
            curArenaIndex += 1;
            ArenaImage.sprite = arenaTexs[curArenaIndex];
        }
    }

    public void PrevArena()
    {
        if (curArenaIndex == 0)
        {
            curArenaIndex = totalArenas - 1;
            ArenaImage.sprite = arenaTexs[curArenaIndex];
        }
        else
        {
            curArenaIndex -= 1;
            ArenaImage.sprite = arenaTexs[curArenaIndex];
        }
    }

    /// <summary>
    /// Hides the arena selection and stores the chosen index in the Database object found in the
    /// scene.
    /// </summary>
    public void DoneArena()
    {
        arenaSelObj.SetActive(false);
        {
            FindObjectOfType<Database>().myLevelIndex = curArenaIndex;
        }
    }
   


    /// <summary>
    /// Shows the loading screen, waits t seconds of scaled game time, then loads the named scene.
    /// </summary>
    IEnumerator ShowLoading(string level, float t)
    {
        //LOADING SCREEN SHOW PLEASE!
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(t);
        SceneManager.LoadScene(level);
    }

}
