// Online_Scene, the scene NetworkManager.onlineScene names: StartHost or StartClient on Selection's
// "Network_Manager" loads it, then each connection's player is spawned from the player prefab.
// It holds the lobby (LobbyManager, Online_Game_Mod's mode buttons, the arena pictures, ready and
// team buttons, the countdown), the arenas with their spawn points, pick-ups and the bank's stash
// (Arena_Selection, switched on when the game begins), the game UI (UIManager; switched on when
// the game begins), World_Notifications, the minimap camera and the joysticks.
// The player prefab (every online Player_* component, its camera with the image effects, its own
// UI) and the prefabs it throws or spawns wait under an inactive holder kept with Network_Manager.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    /// <summary>
    /// Runs for Selection's Network_Manager object: it points the manager at the two scenes and
    /// builds the player prefab under a holder parented to it.
    /// </summary>
    static partial void NetworkHook(GameObject networkManager)
    {
        NetworkManager nm = networkManager.GetComponent<NetworkManager>();
        nm.onlineScene = "Online_Scene";
        // offlineScene is where NetworkManager returns when networking stops, here the main menu.
        nm.offlineScene = "Start_Main";
        GameObject prefabs = Go("Prefabs", networkManager.transform);
        // The holder is inactive before the prefab goes under it, so the template itself stays
        // inactive; spawned copies are what play.
        prefabs.SetActive(false);
        // The prefab has a NetworkIdentity, which NetworkManager needs of a player prefab.
        nm.playerPrefab = OnlinePlayer(prefabs.transform);
    }

    [Scene("Online_Scene")]
    public static void Online_Scene()
    {
        // The lobby camera is the scene's main camera, handed to LobbyManager below.
        Camera lobbyCam = MainCamera();
        GameObject ground = Go("Ground", null, typeof(BoxCollider));
        ground.GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        ground.transform.position = new Vector3(0, -0.5f, 0);

        Online_Game_Mod ogm = Go("Online_Game_Mod").AddComponent<Online_Game_Mod>();
        LobbyManager lm = Go("LobbyManager").AddComponent<LobbyManager>();
        UIManager uim = Go("UIManager").AddComponent<UIManager>();
        lm.OGM = ogm;
        lm.lobbyCam = lobbyCam;

        // The arenas: spawn points for all (heroes in team matches) and for villains, the pick-ups.
        lm.aSe = Go("Arenas").AddComponent<Arena_Selection>();
        // Two arenas, Factory at index 0 and Desert at 1, in the order of the arena picker's
        // sprites.
        lm.aSe.arenas = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            Transform arena = Go(i == 0 ? "Factory" : "Desert", lm.aSe.transform).transform;
            lm.aSe.arenas[i] = arena.gameObject;
            // For j = 0..3 the pairs stand at x = 8j - 12, that is -12, -4, 4, 12; heroes' points
            // at z -20 and villains' at z 20, 5 more in Desert: j = 0 in Desert gives (-12, 1,
            // -15) and (-12, 1, 25).
            for (int j = 0; j < 4; j++)
            {
                foreach (var (tag, z) in new[] { ("Spawn_Points", -20), ("Spawn_Points_Villain", 20) })
                {
                    // Each point is named after its tag and j, for example Spawn_Points_Villain_2.
                    GameObject point = Go(tag + "_" + j, arena);
                    point.tag = tag;
                    point.transform.position = new Vector3(8 * j - 12, 1, z + 5 * i);
                }
                // One pick-up per j, named from the array and placed between the two sides at z 0;
                // its collectibleName is that name.
                Collectible_Script c = Go(new[] { "Jetpack", "Shield", "Berserk", "SuperSpeed" }[j], arena, typeof(BoxCollider), typeof(MeshRenderer)).AddComponent<Collectible_Script>();
                c.collectibleName = c.name;
                c.GetComponent<BoxCollider>().isTrigger = true;
                c.transform.position = new Vector3(8 * j - 12, 1, 0);
            }
        }
        // Only Factory gets the bank: its stash stands at (0, 1, 10) under Bank_Factory, which
        // starts off.
        Transform factory = lm.aSe.arenas[0].transform;
        ogm.FactoryOrig = Go("FactoryOrig", factory);
        ogm.Bank_Factory = Go("Bank_Factory", factory);
        ogm.stashObject = Go("Bank_Stash", ogm.Bank_Factory.transform, typeof(MeshRenderer)).AddComponent<bank_Stash>();
        ogm.stashObject.transform.position = new Vector3(0, 1, 10);
        ogm.Bank_Factory.SetActive(false);
        // The whole Arenas object is switched off for the lobby.
        lm.aSe.gameObject.SetActive(false);

        // The lobby.
        lm.LobbyQuad = Go("LobbyQuad", null, typeof(MeshRenderer));
        // The lobby canvas carries an Animator that starts disabled.
        lm.AdditionalLobby = Go("AdditionalLobby", null, typeof(RectTransform), typeof(Canvas), typeof(Animator));
        lm.AdditionalLobby.GetComponent<Animator>().enabled = false;
        Transform lobby = lm.AdditionalLobby.transform;
        lm.playerCounter = Label("Player_Counter", lobby);
        lm.arenaLabel = Label("Arena_Label", lobby);
        lm.countDown = Label("CountDown", lobby);
        Button("Back", lm.Back, lobby);
        lm.firstScreen = Go("First_Screen", lobby, typeof(RectTransform));
        Transform first = lm.firstScreen.transform;
        ogm.selectionPanel = Go("Mode_Panel", first, typeof(RectTransform));
        // DeathMatch and LootTheBank are kept on LobbyManager as objects, TeamDeathMatch is not.
        lm.DM_Button = Button("DeathMatch", ogm.DeathMatchMod, ogm.selectionPanel.transform).gameObject;
        Button("TeamDeathMatch", ogm.TeamDMMod, ogm.selectionPanel.transform);
        Button ltc = Button("LootTheBank", ogm.LootTheBankMod, ogm.selectionPanel.transform);
        // LootTheBank has a second listener: after the mode call, SelectLevel runs too, as the
        // Select_Arena button would.
        ltc.onClick.AddListener(lm.SelectLevel);
        lm.LTC_Button = ltc.gameObject;
        lm.ai = Go("Arena_Picker", first, typeof(RectTransform)).AddComponent<ArenaImageSelector>();
        lm.ai.ArenaImage = Add<Image>("Arena_Image", lm.ai.transform);
        lm.ai.arenaTexs = new[] { new Sprite { name = "Factory" }, new Sprite { name = "Desert" } };
        // The picker starts on the first sprite, Factory.
        lm.ai.ArenaImage.sprite = lm.ai.arenaTexs[0];
        Button("Next_Arena", lm.ai.NextArena, first);
        Button("Previous_Arena", lm.ai.PrevArena, first);
        // Select_Arena calls the same SelectLevel as LootTheBank's second listener.
        Button("Select_Arena", lm.SelectLevel, first);
        lm.secondScreen = Go("Second_Screen", lobby, typeof(RectTransform));
        lm.ReadyBtn = Button("Ready", lm.Ready, lm.secondScreen.transform);
        // teamSelectionButtons[0] is Heroes, [1] Villains.
        ogm.teamSelectionButtons = new[] { Button("Heroes", uim.SetTeamToHeroes, lm.secondScreen.transform).gameObject,
            Button("Villains", uim.SetTeamToVillains, lm.secondScreen.transform).gameObject };
        // Only the first screen shows at first; the second, with Ready and the team buttons, is
        // hidden.
        lm.secondScreen.SetActive(false);

        // The game UI, hidden in the lobby.
        GameObject game = Go("Game_UI", null, typeof(RectTransform), typeof(Canvas));
        // Game_UI is LobbyManager's only disabled thing, though it is left active here.
        lm.DisabledThings = new[] { game };
        Transform g = game.transform;
        // Alpha 0 keeps the blood overlay invisible at the start.
        Add<Image>("BloodHud", g).color = new Color(1, 1, 1, 0);
        uim.crooshair = Add<Image>("Crosshair", g).gameObject;
        uim.loi = Add<Image>("Lock_On", g).gameObject;
        GameObject hud = Go("HUD", g, typeof(RectTransform));
        // Pause on the HUD and Resume on the pause panel call the same PauseGame.
        foreach (var (name, click) in new (string, UnityAction)[] { ("Pause", uim.PauseGame), ("Scores", uim.ShowScores), ("Hide_Scores", uim.HideScores) })
            Button(name, click, hud.transform);
        // unPauseUI holds the HUD and PauseUI the pause panel, one object each.
        uim.unPauseUI = new[] { hud };
        GameObject pause = Go("Pause_Panel", g, typeof(RectTransform));
        foreach (var (name, click) in new (string, UnityAction)[] { ("Resume", uim.PauseGame), ("Disconnect", uim.DisconnectGame), ("Exit", uim.ExitGame) })
            Button(name, click, pause.transform);
        uim.senX = Add<Slider>("Sensitivity_X", pause.transform);
        uim.senY = Add<Slider>("Sensitivity_Y", pause.transform);
        // maxValue is raised to 2 before the values are set, so the value 1 sits in the middle of
        // the 0..2 range, matching the SenX and SenY of 1 on the player.
        uim.senX.maxValue = uim.senY.maxValue = 2;
        uim.senX.value = uim.senY.value = 1;
        uim.PauseUI = new[] { pause };
        uim.respawnButton = Button("Respawn", uim.Respawn, g);
        // The respawn button exists from the start but is hidden.
        uim.respawnButton.gameObject.SetActive(false);
        ogm.teamUI = Go("Team_UI", g, typeof(RectTransform));
        ogm.heroScoreText = Label("Hero_Score", ogm.teamUI.transform);
        ogm.villainScoreText = Label("Villain_Score", ogm.teamUI.transform);
        ogm.teamUI.SetActive(false);
        ogm.gameTimer = Add<Image>("Game_Timer", g).gameObject.AddComponent<radialTimer>();
        // The game timer starts full, at 60 of 60.
        ogm.gameTimer.curAmt = ogm.gameTimer.maxAmt = 60;

        // Joysticks: the look stick first (Player_Movement takes index 0 for it), then the move stick.
        Joystick look = Add<Joystick>("Look_Joystick", Add<Canvas>("Joystick_Canvas_Right").transform);
        look.horizontalAxisName = "Look X";
        look.verticalAxisName = "Look Y";
        Joystick move = Add<Joystick>("Move_Joystick", Add<Canvas>("Joystick_Canvas_Left").transform);
        // MobileJoystickImage lies on the move stick's canvas, beside the stick.
        Add<Image>("MobileJoystickImage", move.transform.parent);
        lm.joyS = new[] { look.transform.parent.GetComponent<Canvas>(), move.transform.parent.GetComponent<Canvas>() };
        uim.jPad = move;
        uim.leftJoy = move.gameObject.AddComponent<Image>();
        // Image components are added on the stick objects themselves and given to UIManager as
        // leftJoy and rightJoy.
        uim.rightJoy = look.gameObject.AddComponent<Image>();

        // The minimap script starts disabled, at height 40 and set to rotate.
        miniMapScript map = Go("MapCamera", null, typeof(Camera)).AddComponent<miniMapScript>();
        map.height = 40;
        map.autoRotate = true;
        map.enabled = false;

        World_Notifications wn = Go("World_Notifications", null, typeof(RectTransform)).AddComponent<World_Notifications>();
        // Three notification lines, Notification_0..2, under World_Notifications.
        wn.NotificationTexts = new Text[3];
        for (int i = 0; i < 3; i++) wn.NotificationTexts[i] = Label("Notification_" + i, wn.transform);
    }

    static GameObject OnlinePlayer(Transform prefabs)
    {
        GameObject p = Go("Player", prefabs, typeof(NetworkIdentity), typeof(Rigidbody), typeof(CapsuleCollider), typeof(AudioSource));
        p.tag = "Enemy";   // what other players are to the local one, which tags itself "Player"
        Transform t = p.transform;
        t.localPosition = new Vector3(0, 1, 0);
        Player_NetworkSetup ns = p.AddComponent<Player_NetworkSetup>();
        Player_Movement pm = p.AddComponent<Player_Movement>();
        Player_Shooting ps = p.AddComponent<Player_Shooting>();
        Player_Health ph = p.AddComponent<Player_Health>();
        // Movement, shooting and health start disabled in the prefab, so every spawned copy starts
        // with them off.
        pm.enabled = ps.enabled = ph.enabled = false;
        Player_Death pd = p.AddComponent<Player_Death>();
        p.AddComponent<Player_death_Status>();
        Player_ScoreBoard sb = p.AddComponent<Player_ScoreBoard>();
        // SyncData gets the same Player_ScoreBoard.
        p.AddComponent<SyncData>().ps = sb;
        p.AddComponent<Player_Team>();
        p.AddComponent<Player_World_Notification>();
        p.AddComponent<Player_ShowModel>();
        Player_Chat chat = p.AddComponent<Player_Chat>();
        Player_Ability pa = p.AddComponent<Player_Ability>();
        Player_Animation anim = p.AddComponent<Player_Animation>();
        Player_notifications pn = p.AddComponent<Player_notifications>();
        Auto_Targetting at = p.AddComponent<Auto_Targetting>();
        // Auto_Targetting looks for the Enemy tag, the prefab's own tag, so it aims at the other
        // players.
        at.targetTagName = "Enemy";

        Camera cam = MainCamera(t, typeof(EdgeDetection), typeof(Antialiasing), typeof(MotionBlur), typeof(Blur), typeof(dynamicCamera));
        cam.transform.localPosition = new Vector3(0, 0.8f, 0);
        // The camera, its Blur, its AudioListener and its dynamicCamera all start off, so no copy
        // renders or listens until they are switched on.
        cam.enabled = cam.GetComponent<Blur>().enabled = false;
        ns.FPSCamera = pm.thisCam = ps.thisCam = cam;
        ns.al = cam.GetComponent<AudioListener>();
        ns.camCollider = cam.GetComponent<dynamicCamera>();
        ns.al.enabled = ns.camCollider.enabled = false;

        currentModel cm = Go("Models", t).AddComponent<currentModel>();
        // The models reuse OfflineModels, a fresh set of 25 named ones under this Models object.
        cm.models = OfflineModels(cm.transform);
        // The powers go straight under the inactive holder, beside the player prefab.
        cm.powers = OfflinePowers(prefabs);
        pm.cMod = pa.cMod = anim.cm = pd.playerModels = cm;
        anim.jumpAnimationLength = 0.5f;

        // The guns hang under Gun, which hangs under Hand; weapon_Switchin sits on Gun, and Gun is
        // the object Player_Death gets.
        weapon_Switchin ws = Go("Gun", Go("Hand", t).transform).AddComponent<weapon_Switchin>();
        ws.guns = OfflineGunSet(ws.transform);
        ws.thisPlayerScript = ps;
        pm.gunToggleObject = ps.wep = ws;
        pd.Gun = ws.gameObject;
        ps.superPowerPos = Go("Super_Power_Pos", t).transform;
        ps.superPowerPos.localPosition = new Vector3(0, 0.5f, 1);
        // A mask of 1 covers layer 0 only, Unity's Default layer, unlike the offline player's ~0.
        ps.DoCollisionsWith = 1;
        ph.Shield = Go("Shield_Bubble", t, typeof(MeshRenderer));
        pa.JetPackObjectL = Go("JetPack_L", t);
        pa.JetPackObjectR = Go("JetPack_R", t);
        pm.jetpackEML = Go("Flame", pa.JetPackObjectL.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        pm.jetpackEMR = Go("Flame", pa.JetPackObjectR.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        pm.moveSpeed = 8;
        pm.turnSpeed = 100;
        pm.jumpPower = 5;
        // Touch controls are on for every online copy.
        pm.touchControls = true;
        pm.SenX = pm.SenY = 1;
        // The ability component gets health, movement and shooting directly.
        pa.ph = ph;
        pa.pm = pm;
        pa.ps = ps;
        pa.rate = 1;

        ns.miniMapSphere = Go("MiniMap_Sphere", t, typeof(MeshRenderer));
        ns.miniMapSphere.GetComponent<Renderer>().material.color = Color.red;
        ns.miniMapES = Go("MiniMap_ES", t);
        ns.miniMapRadar = Go("MiniMap_Radar", t);
        ns.miniMap = Go("MiniMap", t);
        ns.miniMap.layer = 9;

        // The player's own UI, switched on for the local player when the game begins.
        ns.touchPad = Go("TouchPad", t, typeof(RectTransform), typeof(Canvas));
        ns.myUI = Go("Player_UI", t, typeof(RectTransform), typeof(Canvas));
        Transform u = ns.myUI.transform;
        ph.healthUI = Add<RawImage>("Health_Bar", u);
        pn.notificationText = Label("Notification", u);
        pa.shieldTimer = OfflineTimer("Shield_Timer", u);
        pa.berserkTimer = OfflineTimer("Berserk_Timer", u);
        pa.superSpeedTimer = OfflineTimer("SuperSpeed_Timer", u);
        pa.jetpackFuelCounter = OfflineTimer("Jetpack_Fuel", u);
        pa.superPowerCounter = OfflineTimer("Super_Powers", u);
        pa.jumpButton = Button("Jump", pm.Jump, u).gameObject;
        pa.jetpackButton = Button("Fly", pm.Fly, u).gameObject;
        Button("Super_Power", ps.SuperPower, u);
        pm.zoomButton = Button("Zoom", ps.ZoomIn, u);
        Button("Switch_Weapon", pm.SwitchWeapon, u);
        Button("Chat", chat.ShowChatWindow, u);
        chat.chatWindow = Go("Chat_Window", u, typeof(RectTransform));
        var says = new (string, UnityAction)[] { ("Yay", chat.SayYay), ("IAB", chat.SayIAB), ("ComeOn", chat.SayComeOn), ("NOCKM", chat.SayNOCKM),
            ("KE", chat.SayKE), ("Laugh", chat.SayLaugh), ("ED", chat.SayED), ("BSL", chat.SayBSL), ("GM", chat.SayGM), ("Haveli", chat.SayHaveli),
            ("Cry", chat.SayCry), ("Noo", chat.SayNoo) };
        var messages = new GameObject[says.Length];
        for (int i = 0; i < says.Length; i++)
        {
            Button("Say_" + says[i].Item1, says[i].Item2, chat.chatWindow.transform);
            // Chat message prefabs sit under the holder with a SpriteRenderer each, in says order,
            // and the fields below take them by index.
            messages[i] = Go(says[i].Item1, prefabs, typeof(SpriteRenderer));
        }
        chat.yayPrefab = messages[0]; chat.iabPrefab = messages[1]; chat.coPrefab = messages[2]; chat.nockmPrefab = messages[3];
        chat.kePrefab = messages[4]; chat.laughPrefab = messages[5]; chat.edPrefab = messages[6]; chat.bsllPrefab = messages[7];
        chat.gmPrefab = messages[8]; chat.haveliPrefab = messages[9]; chat.cryPrefab = messages[10]; chat.nooPrefab = messages[11];

        sb.ta = Go("ScoreBoard", u).AddComponent<TextArrays>();
        sb.ta.Scoreboard = Go("Scoreboard_Panel", u, typeof(RectTransform));
        // Eight entries in each scoreboard array, matching the eight text rows.
        sb.pNames = new string[8];
        sb.pKills = new int[8];
        sb.pDeaths = new int[8];
        sb.pScores = new int[8];
        // rows holds the same four arrays as ta, so filling rows[c][i] fills ta: column 0 names, 1
        // kills, 2 deaths, 3 scores; Row_2_1 is the kills text of entry 2.
        Text[][] rows = { sb.ta.playerNamesTexts = new Text[8], sb.ta.playerKillsTexts = new Text[8], sb.ta.playerDeathsTexts = new Text[8], sb.ta.playerScoresTexts = new Text[8] };
        for (int i = 0; i < 8; i++)
            for (int c = 0; c < 4; c++) rows[c][i] = Label("Row_" + i + "_" + c, sb.ta.Scoreboard.transform);
        ns.touchPad.SetActive(false);
        ns.myUI.SetActive(false);
        return p;
    }
}
