// Offline_Setup: Offline_Manager (kept across loads once started) with the seven bot slots (a +
// button each, and a label with the difficulty and a remove button), the bot screen (character,
// difficulty, done), the arena picker, the confirmation, the loading screen, start and back.
// Offline_Scene: an Offline_Manager set for fake offline, which the one from Offline_Setup replaces;
// the five arenas (Arena_Selection shows the one in Database), each with the player's point PS, the
// bots' points SP0..SP6 (PS and SP0..SP2, the player's side, are also Spawn_Points) and pick-ups;
// Offline_Mod_Manager with the scoreboard; the player "Player_Offline" with its Player_Offline_*
// components (keys and mouse: touchControls off; the right stick fires while held), camera and
// image effects, models, guns and UI; Achievement_Manager,
// Notification_Text, joysticks; the bot prefab and the thrown powers under an inactive holder.
// DATABASE, Settings_Database and adMobManager (kept across loads) are made only where no earlier
// scene left them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    // The names Offline_Mod_Manager.FindIndexForModel knows, in model order.
    static readonly string[] OfflineCharacters = { "Captain", "MetalMan", "BatGuy", "WonderGirl", "Thor", "Lantern", "SuperDude",
        "RedPool", "Slash", "Poker", "BlackPanzer", "WhiteWidow", "DarkSider", "Bulk", "Phanos", "SpiderDude", "Bahubali", "Bhallal",
        "Gabbar", "Loki", "Bolverine", "Shaktimaan", "Krrish", "G-One", "Ra-One" };
    /// <summary>
    /// The order is shared: Offline_Scene's Arena_Selection arenas and Offline_Setup's picker
    /// sprites are both built from it, so index a names the same arena in each.
    /// </summary>
    static readonly string[] OfflineArenas = { "Factory", "Desert", "City", "Island", "Snow" };
    // Gun 0 is always there; the others are unlocked under "<name>_UL" or by a weapon pick-up.
    static readonly string[] OfflineGuns = { "Default", "Swarm", "Havoc", "Shock", "Night", "Justi", "Reven", "Mobst" };
    // SP0..SP2 behind the player (its side), SP3..SP6 ahead of it; bots spawn facing +z, as the player does.
    static readonly Vector3[] OfflineSpawns = { new Vector3(-3, 1, -4), new Vector3(3, 1, -4), new Vector3(0, 1, -8),
        new Vector3(-1, 1, 25), new Vector3(1, 1, 28), new Vector3(-2, 1, 31), new Vector3(2, 1, 34) };

    [Scene("Offline_Setup")]
    public static void Offline_Setup()
    {
        MainCamera();
        // The check keeps a Database left by an earlier scene from being joined by a second one
        // when Offline_Setup is loaded again.
        if (Object.FindObjectOfType<Database>() == null) Go("DATABASE", null, typeof(Database));
        // A fresh Offline_Manager each time; its handlers are bound to the buttons below, so these
        // buttons always talk to this instance.
        Offline_Manager om = OfflineManager();
        Transform ui = Go("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        // show[i] and remove[i] belong to slot i, as do plusButtons[i] and labels[i] filled below;
        // OfflineMatch presses plusButtons by that index.
        UnityAction[] show = { om.ShowBotSetup0, om.ShowBotSetup1, om.ShowBotSetup2, om.ShowBotSetup3, om.ShowBotSetup4, om.ShowBotSetup5, om.ShowBotSetup6 };
        UnityAction[] remove = { om.RemoveBotSetup0, om.RemoveBotSetup1, om.RemoveBotSetup2, om.RemoveBotSetup3, om.RemoveBotSetup4, om.RemoveBotSetup5, om.RemoveBotSetup6 };
        om.plusButtons = new Button[7];
        om.labels = new Text[7];
        for (int i = 0; i < 7; i++)
        {
            om.plusButtons[i] = Button("Plus_" + i, show[i], ui);
            om.labels[i] = Label("Slot_" + i, ui);
            // The difficulty label and remove button are children of the slot label, so switching
            // that label's object off hides them with it.
            Label("Slot_Difficulty_" + i, om.labels[i].transform);
            Button("Remove_" + i, remove[i], om.labels[i].transform);
        }
        om.botSetupScreen = Go("Bot_Setup", ui, typeof(RectTransform));
        Transform bs = om.botSetupScreen.transform;
        om.playerName = Label("Character_Name", bs);
        om.characterView = Add<RawImage>("Character_View", bs);
        om.difficultyText = Label("Difficulty_Text", bs);
        // OfflineMatch looks up "Done" by GameObject.Find; Close calls ShowBotSetup, the variant
        // without a slot number.
        foreach (var (name, click) in new (string, UnityAction)[] { ("Next_Character", om.NextCharacter), ("Prev_Character", om.PrevCharacter),
            ("Next_Difficulty", om.nextDifficulty), ("Done", om.CharacterDone), ("Close", om.ShowBotSetup) })
            Button(name, click, bs);

        // The confirmation is left active; OfflineMatch presses Yes only when GameObject.Find,
        // which sees active objects alone, finds it.
        om.confirmationDialogue = Go("Confirmation", ui, typeof(RectTransform));
        Label("Content", om.confirmationDialogue.transform);
        Button("Yes", om.ConfirmationYES, om.confirmationDialogue.transform);
        Button("No", om.ConfirmationNO, om.confirmationDialogue.transform);

        om.arenaSelObj = Go("Arena_Selection", ui, typeof(RectTransform));
        om.ArenaImage = Add<Image>("Arena_Image", om.arenaSelObj.transform);
        // The sprites carry only names, in OfflineArenas order, and the picker starts on index 0,
        // Factory.
        om.arenaTexs = OfflineArenas.Select(n => new Sprite { name = n }).ToArray();
        om.ArenaImage.sprite = om.arenaTexs[0];
        Button("Next_Arena", om.NextArena, om.arenaSelObj.transform);
        Button("Prev_Arena", om.PrevArena, om.arenaSelObj.transform);
        Button("Done_Arena", om.DoneArena, om.arenaSelObj.transform);

        om.loadingScreen = Go("Loading_Screen", ui, typeof(RectTransform));
        Label("Loading_Text", om.loadingScreen.transform, "Loading...");
        // Of the screens here only the loading screen starts hidden.
        om.loadingScreen.SetActive(false);
        Button("Start", om.SetupDone, ui);
        Button("Back", om.Back, ui);
    }

    static Offline_Manager OfflineManager()
    {
        Offline_Manager om = Go("Offline_Manager").AddComponent<Offline_Manager>();
        // Clone gives the manager its own array, so changes it makes to characterNames leave
        // OfflineCharacters as it is; the textures follow the same order.
        om.characterNames = (string[])OfflineCharacters.Clone();
        om.allCharactersTex = OfflineCharacters.Select(n => new Texture { name = n }).ToArray();
        return om;
    }

    /// <summary>The example's match: in Offline_Setup (loaded unless it is the current scene) the shown
    /// arena, then `bots` (up to 7) bots as the bot screen stands (BatGuy, easy at first) in the slots
    /// against the player (3..6, then its side 0..2), then Start (and yes when asked); returns once
    /// Offline_Scene ran its first frame.</summary>
    public static void OfflineMatch(int bots)
    {
        // Loading is skipped when Offline_Setup is already current, so the setup built so far is
        // kept.
        if (SceneManager.GetActiveScene().name != "Offline_Setup") Load("Offline_Setup");
        OfflinePress("Done_Arena");
        for (int i = 0; i < bots; i++)
        {
            // Slots fill from 3: bot 0 goes to 3, bot 3 to 6, bot 4 wraps to 0 and bot 6 to 2; an
            // eighth bot would come back to slot 3.
            Offline_Manager.omInstance.plusButtons[(3 + i) % 7].Press();
            OfflinePress("Done");
        }
        EngineHost.Step();
        OfflinePress("Start");
        if (GameObject.Find("Confirmation") != null) OfflinePress("Yes");
        // The wait is capped at 1000 frames: if Offline_Scene never becomes active the method
        // returns anyway, and the extra Step gives the new scene its first frame.
        for (int i = 0; i < 1000 && SceneManager.GetActiveScene().name != "Offline_Scene"; i++) EngineHost.Step();
        EngineHost.Step();
    }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, and GetComponent on that null
    /// throws, so a wrong name stops the run here.
    /// </summary>
    static void OfflinePress(string button) => GameObject.Find(button).GetComponent<Button>().Press();

    [Scene("Offline_Scene")]
    public static void Offline_Scene()
    {
        if (Object.FindObjectOfType<Database>() == null) Go("DATABASE", null, typeof(Database));
        // A Settings_Database made here takes the name saved under Player_Name, the key Program
        // reads after the rename.
        if (Object.FindObjectOfType<Settings_Database>() == null)
            Go("Settings_Database").AddComponent<Settings_Database>().playerName = PlayerPrefs.GetString("Player_Name");
        // adMobManager gets the same two ad unit IDs Start_Main gives it.
        if (Object.FindObjectOfType<adMobManager>() == null)
        {
            adMobManager ads = Go("adMobManager").AddComponent<adMobManager>();
            ads.interstitialID = "ca-app-pub-0000000000000000/0000000001";
            ads.rewardVideoID = "ca-app-pub-0000000000000000/0000000002";
        }
        // The new Offline_Manager is not kept in a variable; only its FakeOffline flag is set.
        OfflineManager().FakeOffline = true;
        // The box is 1 unit thick and centred at y -0.5, so its top is at y 0 and the points at y
        // 1 stand one unit above it.
        GameObject ground = Go("Ground", null, typeof(BoxCollider));
        ground.GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        ground.transform.position = new Vector3(0, -0.5f, 0);

        Arena_Selection arenas = Go("Arenas").AddComponent<Arena_Selection>();
        arenas.arenas = new GameObject[OfflineArenas.Length];
        for (int a = 0; a < OfflineArenas.Length; a++)
        {
            // The assignment both stores the arena in arenas.arenas[a] and yields it, and its
            // transform parents the points and pick-ups.
            Transform arena = (arenas.arenas[a] = Go(OfflineArenas[a], arenas.transform)).transform;
            // i = -1 makes the player's point PS at (0, 1, 0), the player's own start; i = 0..6
            // make SP0..SP6 at OfflineSpawns[i], and the test i <= 2 tags PS with SP0..SP2.
            for (int i = -1; i < 7; i++)
            {
                GameObject point = Go(i < 0 ? "PS" : "SP" + i, arena);
                // The world position is set, so all five arenas put their points and pick-ups at
                // the same coordinates.
                point.transform.position = i < 0 ? new Vector3(0, 1, 0) : OfflineSpawns[i];
                if (i <= 2) point.tag = "Spawn_Points";
            }
            // Swarm and Havoc are the weapon pick-ups, named like guns 1 and 2 of OfflineGuns;
            // Swarm lies 2 units behind the start, Havoc at z 36, past the farthest bot point at z
            // 34.
            foreach (var (name, at, weapon) in new[] { ("Jetpack", new Vector3(-6, 1, 6), false), ("Shield", new Vector3(6, 1, 6), false),
                ("Berserk", new Vector3(-6, 1, 12), false), ("SuperSpeed", new Vector3(6, 1, 12), false), ("Swarm", new Vector3(0, 1, -2), true),
                ("Havoc", new Vector3(5, 1, 36), true) })
            {
                Collectible_Script c = Go("PickUp_" + name, arena, typeof(BoxCollider), typeof(MeshRenderer)).AddComponent<Collectible_Script>();
                c.collectibleName = name;
                c.isWeapon = weapon;
                // As triggers the pick-ups report overlaps without blocking movement.
                c.GetComponent<BoxCollider>().isTrigger = true;
                c.transform.position = at;
            }
        }

        Offline_Mod_Manager omm = Go("Offline_Mod_Manager").AddComponent<Offline_Mod_Manager>();
        // spawnPos gets seven empty entries here; allBots starts as an empty list.
        omm.spawnPos = new Transform[7];
        omm.allBots = new List<GameObject>();
        GameObject prefabs = Go("Prefabs");
        // The holder is switched off before anything is put under it, so the bot and power prefabs
        // below stay inactive in the hierarchy and run no Update.
        prefabs.SetActive(false);
        // One set of powers serves both the bot prefab and the player's model.
        var powers = OfflinePowers(prefabs.transform);
        omm.enemyPrefab = OfflineBot(prefabs.transform, powers);

        Transform ui = Go("Offline_UI", null, typeof(RectTransform), typeof(Canvas)).transform;
        omm.ScoreBoard = Go("ScoreBoard", ui, typeof(RectTransform));
        // Eight rows, one more than the seven bot slots; only row 0 shows at first, and each has
        // Kills and Deaths labels starting at "0".
        omm.allScores = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            Text row = Label("Score_" + i, omm.ScoreBoard.transform);
            Label("Kills", row.transform, "0");
            Label("Deaths", row.transform, "0");
            row.gameObject.SetActive(i == 0);
            omm.allScores[i] = row.gameObject;
        }
        Button("Scores", omm.ShowSB, ui);
        Button("Hide_Scores", omm.HideSB, omm.ScoreBoard.transform);
        // The same Notification_Text is handed to the player's death component.
        Text notify = Label("Notification_Text", ui);
        Achievement_Manager am = Go("Achievement_Manager").AddComponent<Achievement_Manager>();
        am.achievementT = Label("Achievement_Text", ui);
        // The player is built last, once the UI, the notification text and the Achievement_Manager
        // it is handed exist.
        omm.Player = OfflinePlayer(ui, powers, omm, am, notify);
    }

    static GameObject OfflinePlayer(Transform ui, GameObject[] powers, Offline_Mod_Manager omm, Achievement_Manager am, Text notify)
    {
        GameObject p = Go("Player_Offline", null, typeof(Rigidbody), typeof(CapsuleCollider), typeof(AudioSource));
        p.tag = "PlayerTeam";
        Transform t = p.transform;
        // (0, 1, 0) is the spot of every arena's PS point.
        t.position = new Vector3(0, 1, 0);
        Player_Offline_Movement pom = p.AddComponent<Player_Offline_Movement>();
        Player_Offline_Shooting pos = p.AddComponent<Player_Offline_Shooting>();
        Player_Offline_Health ph = p.AddComponent<Player_Offline_Health>();
        Player_Offline_Death pd = p.AddComponent<Player_Offline_Death>();
        Player_Offline_Ability pa = p.AddComponent<Player_Offline_Ability>();
        Player_Offline_Animation anim = p.AddComponent<Player_Offline_Animation>();
        Player_Offline_Chat chat = p.AddComponent<Player_Offline_Chat>();
        Player_Offline_Graphics gfx = p.AddComponent<Player_Offline_Graphics>();
        Player_Offline_Score score = p.AddComponent<Player_Offline_Score>();
        Player_notifications pn = p.AddComponent<Player_notifications>();
        Auto_Targetting at = p.AddComponent<Auto_Targetting>();

        // The camera is a child of the player, 0.6 up; its Blur starts off, and movement and
        // shooting share this one camera.
        Camera cam = MainCamera(t, typeof(EdgeDetection), typeof(Antialiasing), typeof(MotionBlur), typeof(Blur));
        cam.transform.localPosition = new Vector3(0, 0.6f, 0);
        cam.GetComponent<Blur>().enabled = false;
        gfx.myCam = cam.gameObject;
        pom.thisCam = pos.thisCam = cam;

        Player_Offline_Model cMod = Go("Models", t).AddComponent<Player_Offline_Model>();
        cMod.models = OfflineModels(cMod.transform);
        cMod.powers = powers;
        // Each model's child 0 is the Body with the Animator that OfflineModels makes, so curAnim
        // is taken from the model at curIndex.
        cMod.curAnim = cMod.models[cMod.curIndex].transform.GetChild(0).GetComponent<Animator>();
        // Chained assignments give the ability and model components the same flame objects, and
        // below the model, death and shooting components one Hand.
        pa.JetPackObjectL = cMod.FootFlameL = Go("FootFlameL", t);
        pa.JetPackObjectR = cMod.FootFlameR = Go("FootFlameR", t);
        GameObject hand = cMod.handObj = pd.Gun = Go("Hand", t);
        weapon_Switchin wep = hand.AddComponent<weapon_Switchin>();
        wep.runningInOffline = true;
        wep.pos = pos;
        // Only gun 0 starts active and selectable (OfflineGunSet).
        wep.guns = OfflineGunSet(hand.transform);

        pom.moveSpeed = 8;
        pom.turnSpeed = 100;
        pom.jumpPower = 5;
        pom.SenX = pom.SenY = 1;
        pom.cMod = cMod;
        pom.omm = omm;
        pom.gunToggleObject = pos.wep = wep;
        pom.sliderX = Add<Slider>("Sensitivity_X", ui).gameObject;
        pom.sliderY = Add<Slider>("Sensitivity_Y", ui).gameObject;
        Transform left = Go("Joystick_Canvas_Left", null, typeof(RectTransform), typeof(Canvas)).transform;
        pom.joyLeftImage = Add<Image>("Joystick_Back", left);
        pom.leftJoy = Go("Move_Joystick", left, typeof(RectTransform), typeof(Image)).AddComponent<Joystick>();
        Transform right = Go("Joystick_Canvas_Right", null, typeof(RectTransform), typeof(Canvas)).transform;
        pom.rightJoy = Go("Look_Joystick", right, typeof(RectTransform), typeof(Image)).AddComponent<Joystick>();
        pom.rightJoy.horizontalAxisName = "Look X";
        pom.rightJoy.verticalAxisName = "Look Y";
        // Pressing the right stick starts continuous shooting and lifting it stops; each entry's
        // lambda calls the action of its own pass, since a foreach variable is fresh per
        // iteration.
        EventTrigger fire = pom.rightJoy.gameObject.AddComponent<EventTrigger>();
        foreach (var (id, call) in new (EventTriggerType, UnityAction)[] { (EventTriggerType.PointerDown, pos.StartContinousShootDown), (EventTriggerType.PointerUp, pos.StopContinousShootDown) })
        {
            var entry = new EventTrigger.Entry { eventID = id };
            entry.callback.AddListener(data => call());
            fire.triggers.Add(entry);
        }

        pos.hand = hand.transform;
        pos.cMod = cMod;
        pos.superPowerPos = Go("SuperPowerPos", t).transform;
        pos.superPowerPos.localPosition = new Vector3(0, 0, 1);
        // ~0 sets every bit of the layer mask, so shots test all layers.
        pos.DoCollisionsWith = ~0;
        pos.iconSwitch = Button("Switch_Weapon", pom.SwitchWeapon, ui).gameObject.AddComponent<Image>();
        foreach (var (name, click) in new (string, UnityAction)[] { ("Pause", pom.PauseGame), ("Super_Power", pos.SuperPower), ("Zoom", pos.ZoomIn) })
            Button(name, click, ui);

        ph.healthUI = Add<RawImage>("Health_Bar", ui);
        ph.Shield = Go("Shield", t);
        ph.bloodHud = Add<Image>("Blood_Hud", ui);
        // Color.clear makes the blood overlay fully transparent at the start.
        ph.bloodHud.color = Color.clear;

        pd.RespawnUI = Go("Respawn_UI", ui, typeof(RectTransform));
        Transform r = pd.RespawnUI.transform;
        pd.RespawnUILabel = Label("Respawn_Label", r);
        pd.RespawnUITimer = Label("Respawn_Timer", r);
        pd.Retry = Button("Retry", ph.Retry, r);
        // Continue gets no listener here.
        pd.Continue = Button("Continue", null, r);
        pd.BAM = Button("Main_Menu", ph.MainMenu, r);
        pd.notify = notify;
        pd.am = am;

        pa.cMod = cMod;
        pa.rate = 1;
        pa.maxJetPackFuel = 30;
        // Shield, berserk and super speed share a maximum of 20, against 30 for jetpack fuel.
        pa.maxShieldTime = pa.maxBerserkTime = pa.maxSuperSpeedTime = 20;
        pa.shieldTimer = OfflineTimer("Shield_Timer", ui);
        pa.berserkTimer = OfflineTimer("Berserk_Timer", ui);
        pa.superSpeedTimer = OfflineTimer("SuperSpeed_Timer", ui);
        pa.jetpackFuelCounter = OfflineTimer("Jetpack_Fuel", ui);
        pa.superPowerCounter = OfflineTimer("Super_Powers", ui);
        pa.jumpButton = Button("Jump", pom.Jump, ui).gameObject;
        pa.jetpackButton = Button("Fly", pom.Fly, ui).gameObject;

        anim.jumpAnimationLength = 0.5f;

        chat.chatWindow = Go("Chat_Window", ui, typeof(RectTransform));
        Button("Chat", chat.ShowChatWindow, ui);
        var says = new (string, UnityAction)[] { ("Yay", chat.SayYay), ("IAB", chat.SayIAB), ("ComeOn", chat.SayComeOn), ("NOCKM", chat.SayNOCKM),
            ("KE", chat.SayKE), ("Laugh", chat.SayLaugh), ("ED", chat.SayED), ("BSL", chat.SayBSL), ("GM", chat.SayGM), ("Haveli", chat.SayHaveli),
            ("Cry", chat.SayCry), ("Noo", chat.SayNoo) };
        // sounds[i] matches says[i], and the assignments below take them by index, so the order of
        // says decides which sound each chat field gets.
        var sounds = new AudioSource[says.Length];
        for (int i = 0; i < says.Length; i++)
        {
            Button("Say_" + says[i].Item1, says[i].Item2, chat.chatWindow.transform);
            sounds[i] = Go(says[i].Item1 + "_Sound", t, typeof(AudioSource)).GetComponent<AudioSource>();
        }
        chat.yaySound = sounds[0]; chat.iabSound = sounds[1]; chat.coSound = sounds[2]; chat.nockmSound = sounds[3];
        chat.keSound = sounds[4]; chat.laughSound = sounds[5]; chat.edSound = sounds[6]; chat.bsllSound = sounds[7];
        chat.gmSound = sounds[8]; chat.haveliSound = sounds[9]; chat.crySound = sounds[10]; chat.nooSound = sounds[11];

        score.killsScoreText = Label("Kills_Text", ui);
        score.coinsEarnedText = Label("Coins_Text", ui);
        pn.notificationText = Label("Player_Notification", ui);
        at.offline = true;
        at.crosshair = Add<Image>("Crosshair", ui).gameObject;
        at.lockOnImg = Add<Image>("Lock_On", ui).gameObject;
        return p;
    }

    // The bot Offline_Mod_Manager copies: its team colour on child 0, "Models", the hand with its
    // guns, the points its rays and powers start from.
    static GameObject OfflineBot(Transform prefabs, GameObject[] powers)
    {
        // Under the inactive holder the bot template stays inactive; its Enemy_* components are
        // wired to each other and to the child objects below.
        GameObject b = Go("Bot", prefabs, typeof(Rigidbody), typeof(CapsuleCollider));
        Transform t = b.transform;
        Go("Team_Colour", t, typeof(MeshRenderer));
        Enemy_AI ai = b.AddComponent<Enemy_AI>();
        Enemy_Health eh = b.AddComponent<Enemy_Health>();
        Enemy_Movement em = b.AddComponent<Enemy_Movement>();
        Enemy_Shooting es = b.AddComponent<Enemy_Shooting>();
        Enemy_Ability ea = b.AddComponent<Enemy_Ability>();
        b.AddComponent<Enemy_Animation>().jumpAnimationLength = 0.5f;
        b.AddComponent<Enemy_Score>();
        ai.dp = b.AddComponent<DetectPowers>();

        Enemy_Model mod = Go("Models", t).AddComponent<Enemy_Model>();
        mod.models = OfflineModels(mod.transform);
        mod.powers = powers;
        mod.curAnim = mod.models[mod.curIndex].transform.GetChild(0).GetComponent<Animator>();
        ea.jetPackFlameL = mod.FootFlameL = Go("FootFlameL", t);
        ea.jetPackFlameR = mod.FootFlameR = Go("FootFlameR", t);
        GameObject hand = mod.handObj = es.myHand = Go("Hand", t);
        es.ew = hand.AddComponent<Enemy_Weapons>();
        es.ew.guns = OfflineGunSet(hand.transform);
        // One Enemy_Model is shared by the ability, shooting, movement and health components.
        ea.cMod = es.eMod = em.eMod = eh.em = mod;

        ai.footer = Go("Footer", t).transform;
        // Footer and header sit 0.8 below and above the bot's centre.
        ai.footer.localPosition = new Vector3(0, -0.8f, 0);
        ai.header = Go("Header", t).transform;
        ai.header.localPosition = new Vector3(0, 0.8f, 0);
        es.superPowerPos = Go("SuperPowerPos", t).transform;
        es.superPowerPos.localPosition = new Vector3(0, 0.5f, 1);
        // ~0 sets every layer bit in IgnoreOnShooting.
        es.IgnoreOnShooting = ~0;
        eh.healthBar = (RectTransform)Go("HealthBar", t, typeof(RectTransform)).transform;
        eh.shieldObj = Go("Shield", t);
        return b;
    }

    // One model per character, each with its animator and the points model_Info names.
    static GameObject[] OfflineModels(Transform models)
    {
        // Model i carries the name OfflineCharacters[i], so an index into models picks that
        // character; every call makes a new set, one for the player and one for the bot here.
        var all = new GameObject[OfflineCharacters.Length];
        for (int i = 0; i < all.Length; i++)
        {
            all[i] = Go(OfflineCharacters[i], models);
            model_Info mi = Go("Body", all[i].transform, typeof(Animator)).AddComponent<model_Info>();
            mi.handPos = Go("HandPos", mi.transform).transform;
            mi.jetPackPosL = Go("JetPackPosL", mi.transform).transform;
            mi.jetPackPosR = Go("JetPackPosR", mi.transform).transform;
        }
        return all;
    }

    // Each character's thrown power, a prefab waiting under the inactive holder.
    static GameObject[] OfflinePowers(Transform holder)
    {
        // Each character gets one power, Power_<name>, in OfflineCharacters order, so powers[i]
        // belongs to model i.
        var powers = new GameObject[OfflineCharacters.Length];
        for (int i = 0; i < powers.Length; i++)
        {
            // The powers float and pass through things: gravity off, colliders as triggers.
            powers[i] = Go("Power_" + OfflineCharacters[i], holder, typeof(Rigidbody), typeof(SphereCollider), typeof(superPowerScript));
            powers[i].GetComponent<Rigidbody>().useGravity = false;
            powers[i].GetComponent<SphereCollider>().isTrigger = true;
        }
        return powers;
    }

    static GameObject[] OfflineGunSet(Transform hand)
    {
        var guns = new GameObject[OfflineGuns.Length];
        for (int i = 0; i < guns.Length; i++)
        {
            GunScript gun = Go(OfflineGuns[i], hand, typeof(AudioSource)).AddComponent<GunScript>();
            // Gun 0 alone starts selectable and active; odd indices (Swarm, Shock, Justi, Mobst)
            // can zoom; damage rises 5 per index, from 10..20 for Default to 45..55 for Mobst.
            gun.isSelectable = i == 0;
            gun.isZoomAvaialble = i % 2 == 1;
            gun.minDamage = 10 + 5 * i;
            gun.maxDamage = 20 + 5 * i;
            gun.coolDownTime = 0.2f;
            gun.muzzleFlashTime = 0.05f;
            gun.fireParticles = Go("Muzzle_Flash", gun.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            gun.bulletTrail = Go("Bullet_Trail", gun.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            // Each icon is a bare sprite carrying the gun's name.
            gun.myIcon = new Sprite { name = gun.name };
            gun.gameObject.SetActive(i == 0);
            guns[i] = gun.gameObject;
        }
        return guns;
    }

    // A timer's face: the ability scripts (offline, online, tutorial) show the amount on the radialTimer of its first child.
    static GameObject OfflineTimer(string name, Transform parent)
    {
        GameObject timer = Go(name, parent, typeof(RectTransform));
        // Fill carries the Image and radialTimer; adding another child before it would move it off
        // index 0.
        Go("Fill", timer.transform, typeof(RectTransform), typeof(Image), typeof(radialTimer));
        return timer;
    }
}
