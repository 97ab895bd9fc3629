/*
 * Turns a spawned network player into the playable local player once the match begins, and keeps
 * the host and ready flags synced. Start reads the host flag for the local player, and Update
 * sends any change of amIHost to the server through a command. The one-time setup in Update runs
 * while calledOnce is false, and Begin clears that flag so the setup runs again. Every copy hides
 * player models, but only the local copy turns on its controls, camera, minimap, spawn position
 * and match timer.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;
using UnityStandardAssets.ImageEffects;

public class Player_NetworkSetup : NetworkBehaviour {
    public Camera FPSCamera;
    public AudioListener al;
    public GameObject miniMapSphere;
    public GameObject miniMapES;
    public GameObject miniMapRadar;
    public GameObject miniMap;
    public dynamicCamera camCollider;
    public bool ActualGameBegun;
    [SyncVar]
    public bool isReadyToPlay;
    public bool calledOnce;
    Settings_Database sd;
    Light sun;

    //Syncing variables
    [SyncVar]
    public bool amIHost;
    /// <summary>
    /// Last host value sent; Update compares amIHost against it so the command fires only when the
    /// flag changes.
    /// </summary>
    bool tempHost;

    public GameObject touchPad;
    public GameObject myUI;

    public override void OnStartLocalPlayer() {
        gameObject.tag = "Player";
    }

    void Start() {
        if (isLocalPlayer) {
            sd = FindObjectOfType<Settings_Database>();
            // Set through the property, not the field, so the sync system marks the value dirty.
            NetworkamIHost = FindObjectOfType<Database>().AmIHost;
        }
    }
    #region Update

    void Update() {
        // Runs on every copy of the player; TransmitHostVal itself filters to the local player
        // with an active client.
        if (amIHost != tempHost) {
            TransmitHostVal();
            tempHost = amIHost;
        }
        // False at first, so the first Update runs the setup; Begin clears it to run the setup
        // again.
        if (!calledOnce) {
            calledOnce = true;
            if (ActualGameBegun) {
                // Disables Player_ShowModel on every player object in the scene, this one
                // included.
                Player_NetworkSetup[] networkSetups = FindObjectsOfType<Player_NetworkSetup>();
                foreach (Player_NetworkSetup netSet in networkSetups) {
                    netSet.GetComponent<Player_ShowModel>().enabled = false;
                }
                GetComponent<Player_Health>().FindBloodHud();
            }
            // Remote copies stop here, and everything below configures only the player this client
            // controls.
            if (!isLocalPlayer)
                return;

            gameObject.tag = "Player";
            // sd is filled only in Start for the local player, which is why it is read only after
            // the local-player check.
            GetComponent<Player_ScoreBoard>().playerName = sd.playerName;
            if (ActualGameBegun) {
                touchPad.SetActive(true);
                myUI.SetActive(true);
                GetComponent<Player_Movement>().enabled = true;
                GetComponent<Player_Shooting>().enabled = true;
                GetComponent<Player_Health>().enabled = true;
                GetComponent<Player_ScoreBoard>().stopFindingPlayers = true;

                FPSCamera.enabled = true;
                FPSCamera.GetComponent<EdgeDetection>().enabled = sd.EdgeDetection;
                FPSCamera.GetComponent<Antialiasing>().enabled = sd.AntiAliasing;
                FPSCamera.GetComponent<MotionBlur>().enabled = sd.CameraBlur;

                camCollider.enabled = true;
                al.enabled = true;

                miniMapSphere.GetComponent<Renderer>().material.color = Color.green;
                miniMapES.layer = 9;
                miniMapRadar.layer = 9;
                miniMap.layer = 0;
                GameObject.Find("MapCamera").GetComponent<miniMapScript>().enabled = true;

                FindObjectOfType<LobbyManager>().enabled = false;
                GetComponent<Player_Death>().FillSpawnPoints();
                GetComponent<Player_Death>().RandomizePosition();
                GetComponent<Player_Team>().stopTransmitting = true;
                FindObjectOfType<Online_Game_Mod>().startTimer = true;
            }
        }
    }
    #endregion

    /// <summary>
    /// Clearing the flag makes the next Update repeat the setup, for example after ActualGameBegun
    /// has been set to true.
    /// </summary>
    public void Begin() {
        calledOnce = false;
    }

    #region Networking Stuff
    //Called by client. Provides command to send to the server
    //to tell my ID that i am the host of this game
#pragma warning disable 618
    [ClientCallback]
    void TransmitHostVal() {
        if (!NetworkClient.active)
            return;
        if (isLocalPlayer) {
            CmdProvideHostValToServer(amIHost);
        }
    }

    //informing the server
    [Command]
    void CmdProvideHostValToServer(bool temp) {
        // Runs on the server; assigning through the property sets dirty bit 1 so clients receive
        // the new value.
        NetworkamIHost = temp;
    }

    //informing the server that I am ready
    [Command]
    public void CmdReadyToPlay() {
        // Sets the ready flag on the server, which then syncs it out to the clients.
        NetworkisReadyToPlay = true;
    }
    void UNetVersion() {
    }
#pragma warning restore 618

    /// <summary>
    /// Each synced field has its own dirty bit (1 here, 2 for the ready flag); writing the field
    /// directly would skip marking it, and it would not sync.
    /// </summary>
    public bool NetworkamIHost {
        get { return amIHost; }
        [param: In]
        set { SetSyncVar (value, ref amIHost, 1u); }
    }

    public bool NetworkisReadyToPlay {
        get { return isReadyToPlay; }
        [param: In]
        set { SetSyncVar (value, ref isReadyToPlay, 2u); }
    }
    #endregion

}
