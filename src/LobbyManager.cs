/*
 * Runs the networked pre-game lobby: it finds the player objects, tracks how many are ready, picks
 * or copies the arena and game mode, and starts the match once everyone is ready. Update rescans
 * the players every frame and recounts readiness into the synced numberReady. When numberReady
 * equals the player count, it starts the beginningCountDown coroutine once, which calls StartGame
 * and shows a three-second countdown. A client copies the host's level choice through
 * SelectLevelClient, and the host's own choice goes through SelectLevel. The OnSerialize and
 * OnDeserialize overrides carry numberReady between peers under dirty bit 1.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LobbyManager : NetworkBehaviour {


    public int numberOfPlayers;
    public NetworkManager nm;
    public Text playerCounter;
    public Text arenaLabel;
    public Text countDown;
    [SerializeField]
    Player_NetworkSetup[] players;
    [SyncVar]
    public int numberReady;
    public Button ReadyBtn;
    public GameObject myPlayer;

    public GameObject[] DisabledThings;
    public GameObject LobbyQuad;
    public GameObject AdditionalLobby;
    public Canvas[] joyS;
    public GameObject secondScreen, firstScreen;

    public bool levelSelected = false;

    public Database db;

    //Level selection buttons and stuff
   
    public ArenaImageSelector ai;
    public Arena_Selection aSe;

    public Camera lobbyCam;

    /// <summary>
    /// Seconds left on the visible countdown. Update lowers it once showCD is set.
    /// </summary>
    float i = 3;
    bool showCD;
    /// <summary>
    /// Makes sure the local player's Begin runs only once, even if the countdown coroutine finishes
    /// more than once.
    /// </summary>
    bool calledOnce;
    /// <summary>
    /// Set when the countdown coroutine starts, so later frames with everyone still ready don't
    /// start it again.
    /// </summary>
    bool countDownStarted;

    public Online_Game_Mod OGM;
    public Text ArenaSelectedName;

    public GameObject Host;
    public GameObject DM_Button, LTC_Button;
    // Use this for initialization

   
    void Start()
    {
        nm = GameObject.Find("Network_Manager").GetComponent<NetworkManager>();
        players = FindObjectsOfType<Player_NetworkSetup>();
        // The host is the player object whose amIHost flag is set. Update retries this search on
        // clients if no host is found here.
        foreach (Player_NetworkSetup p in players)
        {
            if (p.amIHost)
            {
                Host = p.gameObject;
            }
        }
        playerCounter.text = "Number Of Players : " + numberOfPlayers;
        Recount();
        myPlayer = GameObject.FindGameObjectWithTag("Player");
        // Gameplay objects and joystick canvases stay hidden in the lobby, and StartGame turns
        // them back on.
        foreach (GameObject go in DisabledThings)
        {
            go.SetActive(false);
        }
        foreach(Canvas c in joyS)
        {
            c.enabled = false;
        }
        db = GameObject.Find("DATABASE").GetComponent<Database>();

        // A client takes its arena and mode from the host and hides the mode buttons. The host
        // picks them itself through SelectLevel.
        if (db.AmIHost == false)
        {
            if (Host != null)
            {
                SelectLevelClient();
                DM_Button.SetActive(false);
                LTC_Button.SetActive(false); ;
            }
        }
        countDown.gameObject.SetActive(false);
    }

    void Update()
    {
        if (db.AmIHost == false)
        {
            if (players.Length == 0)
            {
                players = FindObjectsOfType<Player_NetworkSetup>();
            }
            // The host object may spawn after Start, so clients keep searching each frame and copy
            // its level choice as soon as it appears.
            if (Host == null)
            {
                foreach(Player_NetworkSetup p in players)
                {
                    if (p.amIHost)
                    {
                        Host = p.gameObject;
                    }
                }
                if (Host != null) SelectLevelClient();
            }
            
        }
        


        if (OGM.selectedMod == Online_Game_Mod.GameMod.LootTheBank)
        {
            firstScreen.SetActive(false);
            secondScreen.SetActive(true);
        }

        if (db == null)
        {
            FindObjectOfType<Database>();
        }

        if (players.Length == 0)
        {
            players = FindObjectsOfType<Player_NetworkSetup>();
        }
        if (myPlayer == null)
        {
            myPlayer = GameObject.FindGameObjectWithTag("Player");
        }

        // Rescanning every frame keeps numberOfPlayers current as players join or leave.
        players = FindObjectsOfType<Player_NetworkSetup>();
        numberOfPlayers = players.Length;


        playerCounter.text = "Number Of Players : " + numberOfPlayers;

        if (OGM.selectedMod != Online_Game_Mod.GameMod.LootTheBank)
        {
            arenaLabel.text = "Arena Selected : " + aSe.ReturnLevelName();
        }
        else
            arenaLabel.text = "Arena Selected : Loot The Bank";

        // Once a level is chosen on either side, the lobby moves to the second screen and the
        // label shows the chosen level name.
        if (levelSelected == true)
        {
            firstScreen.SetActive(false);
            secondScreen.SetActive(true);
            arenaLabel.text = "Arena Selected : " + aSe.ReturnLevelName();
        }

        Recount();
        // The countdown needs at least one player, and numberReady must match the current player
        // count. For example, with 2 players found and both ready, 2 == 2 starts it.
        if (numberReady == numberOfPlayers && players.Length!=0 && !countDownStarted)
        {
            countDownStarted = true;
            StartCoroutine(beginningCountDown());
        }

        if(showCD == true)
        {
            countDown.gameObject.SetActive(true);
            i -= Time.deltaTime;
            // Shows the whole seconds left, rounded up. For example, i = 2.4 shows 3 and i = 0.3
            // shows 1, and the text is hidden once i drops below zero.
            countDown.text = "" + (int)(i + 1);
            if (i < 0)
            {
                countDown.gameObject.SetActive(false);
            }
        }
	}

    /// <summary>
    /// Sends the ready command for the local player and turns off the button so it can't be pressed
    /// twice.
    /// </summary>
    public void Ready()
    {
        myPlayer.GetComponent<Player_NetworkSetup>().CmdReadyToPlay();
        Recount();
        ReadyBtn.interactable = false;
    }

    public void Back()
    {
        // Disconnects through the network manager's CustomHUD before going back to the start
        // scene.
        GameObject.Find("Network_Manager").GetComponent<CustomHUD>().DisconnectGame();

        SceneManager.LoadScene("Start_Main");
    }

    /// <summary>
    /// Resets the synced count to zero and adds one for each player whose isReadyToPlay flag is
    /// set. Each step goes through the property, so the count is marked for syncing.
    /// </summary>
    void Recount()
    {
        NetworknumberReady = 0;
        foreach (Player_NetworkSetup p in players)
        {
            if (p.isReadyToPlay)
            {
                NetworknumberReady = numberReady + 1;
            }
        }
    }

    /// <summary>
    /// Starts the lobby animation, waits 0.1 s, hides the lobby quad and starts the game. It then
    /// shows the countdown, and after 4 s it turns off the lobby camera and lobby and begins play
    /// for the local player.
    /// </summary>
    IEnumerator beginningCountDown()
    {
        AdditionalLobby.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        LobbyQuad.SetActive(false);
        StartGame();
        showCD = true;
        yield return new WaitForSeconds(4);
        lobbyCam.enabled = false;
        AdditionalLobby.SetActive(false);
        if (calledOnce == false)
        {
            calledOnce = true;
            myPlayer.GetComponent<Player_NetworkSetup>().Begin();
        }
    }

    /// <summary>
    /// Called on the host. It stores the selected arena index and whether Loot The Bank mode was
    /// chosen, then applies them to the database.
    /// </summary>
    public void SelectLevel()
    {
        db.myLevelIndex = ai.curIndex;

        if (OGM.selectedMod != Online_Game_Mod.GameMod.LootTheBank)
        {
            db.choseLTC = false;
        }
        else   
            db.choseLTC = true;

        db.ApplyLevelIndex();
        levelSelected = true;
    }

    void SelectLevelClient()
    {        
        // Reads the host's level index and mode flag from its Player_ShowModel component, then
        // sets the matching game mode here.
        db.myLevelIndex = Host.GetComponent<Player_ShowModel>().myLevelIndex;
        db.choseLTC = Host.GetComponent<Player_ShowModel>().choseLTC;
        db.ApplyLevelIndex();
        DM_Button.SetActive(false);
        LTC_Button.SetActive(false);
        if (db.choseLTC == true)
        {
            OGM.LootTheBankMod();
        }
        else if (db.choseLTC == false)
        {
            OGM.DeathMatchMod();
        }
        levelSelected = true;
    }

    void StartGame()
    {
        foreach (GameObject go in DisabledThings)
        {
            go.SetActive(true);
        }
        foreach(Canvas c in joyS)
        {
            c.enabled = true;
        }
        secondScreen.SetActive(false);
        // Marks the local player as in-game and ready, so its state matches the match that has
        // started.
        myPlayer.GetComponent<Player_NetworkSetup>().ActualGameBegun = true;
        myPlayer.GetComponent<Player_NetworkSetup>().isReadyToPlay = true;
        aSe.gameObject.SetActive(true);
    }


    //SYNCER FUNCTIONS-------



    //SyncerS below-----
    public int NetworknumberReady
    {
        get
        {
            return numberReady;
        }

        set
        {
            // Sets bit 1 in the dirty mask when the value changes, which lets OnSerialize send it.
            SetSyncVar(value, ref numberReady, 1);
        }
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // A full state write sends only the value, and OnDeserialize reads it the same way when
        // initialState is true.
        if (forceAll)
        {
            writer.WritePackedUInt32((uint)numberReady);
            return true;
        }

        bool wroteSyncVar = false;

        // A delta write sends the dirty mask first, then the value if bit 1 is set. If nothing is
        // dirty, only the mask is written and the method returns false.
        if ((base.syncVarDirtyBits & 1) != 0u)
        {
            if (!wroteSyncVar)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                wroteSyncVar = true;
            }
            writer.WritePackedUInt32((uint)numberReady);
        }

        if (!wroteSyncVar)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        } 

        return wroteSyncVar;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        if (initialState)
        {
            numberReady = (int)reader.ReadPackedUInt32();
            return;
        }
        // Reads the dirty mask first, then reads the value only if bit 1 is set, matching the
        // order OnSerialize writes in.
        int dirty = (int)reader.ReadPackedUInt32();
        if ((dirty & 1) != 0)
        {
            numberReady = (int)reader.ReadPackedUInt32();

        }
    }
}//SYNCER FUNCTIONS END------
