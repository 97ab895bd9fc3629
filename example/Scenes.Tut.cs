// Tut: the tutorial (tutorial_manager, the parts of the screen it shows step by step, the offline
// player it teaches on a floor, the two tutorial enemies it wakes) and the how-to-play pictures
// (Tutorial_Manager_New on a canvas of its own).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    const int HowToPlayPictures = 5;

    /// <summary>
    /// Boot registers this public static method under "Tut", so Load("Tut") runs it and then steps
    /// one frame.
    /// </summary>
    [Scene("Tut")]
    public static void Tut()
    {
        // If a Database was kept from an earlier scene, this one's Awake finds two and destroys
        // itself, so the earlier indexes survive.
        Go("DATABASE", null, typeof(Database));
        // The box is 1 high and centred at y = -0.5, so its top face lies at y = 0, just under the
        // player and enemies placed at y = 1.
        GameObject ground = Go("Ground", null, typeof(BoxCollider));
        ground.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        ground.transform.position = new Vector3(0, -0.5f, 0);

        // The manager comes first because its notification text, health bar and window fields are
        // handed to the player parts and enemies built below.
        tutorial_manager tm = Go("Tutorial_Manager").AddComponent<tutorial_manager>();
        Transform ui = Go("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        tm.notificationText = Label("Notification_Text", ui);
        tm.healthBar = Go("HealthBar", ui, typeof(RectTransform));
        tm.miniMap = Add<RawImage>("MiniMap", ui).gameObject;
        tm.touchPad = Add<Image>("TouchPad", ui).gameObject;
        // Touching the pad reports to the manager through an EventTrigger entry that
        // TutTutOnPointer adds.
        TutOnPointer(tm.touchPad, EventTriggerType.PointerDown, tm.touchedTP);
        tm.dialogueWindow = Add<Image>("Dialogue", ui).gameObject;
        tm.dialogueHeading = Label("Heading", tm.dialogueWindow.transform);
        tm.dialogueContent = Label("Content", tm.dialogueWindow.transform);
        Button("OkGotIt", tm.OkGotIt, tm.dialogueWindow.transform);
        tm.btm = Button("BTM", tm.BTM, ui);
        // tm.wolverine holds the object named "Joker" with isWolverine true, and tm.hulk holds
        // "Bulk" with false. Both start inactive.
        tm.wolverine = TutEnemy("Joker", new Vector3(0, 1, 10), tm, true);
        tm.hulk = TutEnemy("Bulk", new Vector3(-6, 1, 8), tm, false);

        // The player: the offline player's parts the tutorial runs through.
        GameObject player = Go("Player_Offline", null, typeof(Rigidbody), typeof(CapsuleCollider), typeof(AudioSource));
        player.tag = "PlayerTeam";
        player.transform.position = new Vector3(0, 1, 0);
        // The camera is a child of the player with a Blur effect. Its local offset of 0.6 puts it
        // at y = 1.6 in the world while the player is at y = 1.
        Camera cam = MainCamera(player.transform, typeof(Blur));
        cam.transform.localPosition = new Vector3(0, 0.6f, 0);
        Player_Offline_Movement pom = player.AddComponent<Player_Offline_Movement>();
        Player_Offline_Shooting pos = player.AddComponent<Player_Offline_Shooting>();
        Player_Offline_Ability pa = player.AddComponent<Player_Offline_Ability>();
        Player_Offline_Health ph = player.AddComponent<Player_Offline_Health>();
        player.AddComponent<Player_Offline_Animation>().jumpAnimationLength = 0.5f;
        Auto_Targetting at = player.AddComponent<Auto_Targetting>();
        // The notifications share the manager's Notification_Text label, so both write to the same
        // Text.
        player.AddComponent<Player_notifications>().notificationText = tm.notificationText;

        // Models: one per character, each with its thrown power (prefabs sit under an inactive holder).
        Player_Offline_Model cMod = Go("Models", player.transform).AddComponent<Player_Offline_Model>();
        GameObject prefabs = Go("Prefabs");
        // Children of an inactive holder are inactive in the hierarchy, so the power prefabs built
        // under it don't run Start or Update.
        prefabs.SetActive(false);
        cMod.models = OfflineModels(cMod.transform);
        cMod.powers = OfflinePowers(prefabs.transform);
        // This needs OfflineModels to give models[0] a first child, because GetChild(0) throws
        // when there is none.
        cMod.curAnim = cMod.models[0].transform.GetChild(0).GetComponent<Animator>();
        // The same two flame objects are shared by the ability and model components.
        pa.JetPackObjectL = cMod.FootFlameL = Go("FootFlameL", player.transform);
        pa.JetPackObjectR = cMod.FootFlameR = Go("FootFlameR", player.transform);
        cMod.handObj = Go("Hand", player.transform);

        weapon_Switchin wep = cMod.handObj.AddComponent<weapon_Switchin>();
        wep.runningInOffline = true;
        wep.pos = pos;
        wep.guns = OfflineGunSet(cMod.handObj.transform);

        // Joysticks: each on a canvas of its own; the right one aims and fires while held.
        tm.leftJoyObj = Go("LeftJoystick", null, typeof(RectTransform), typeof(Canvas));
        pom.joyLeftImage = Add<Image>("JoystickBack", tm.leftJoyObj.transform);
        pom.leftJoy = TutStick(tm.leftJoyObj.transform, "Horizontal", "Vertical");
        TutOnPointer(pom.leftJoy.gameObject, EventTriggerType.PointerDown, tm.touchedLeftJoy);
        tm.rightJoyObj = Go("RightJoystick", null, typeof(RectTransform), typeof(Canvas));
        pom.rightJoy = TutStick(tm.rightJoyObj.transform, "Look X", "Look Y");
        // Pointer down starts continuous shooting and pointer up stops it, so the right stick
        // fires only while held. Both entries stack on one EventTrigger.
        TutOnPointer(pom.rightJoy.gameObject, EventTriggerType.PointerDown, pos.StartContinousShootDown);
        TutOnPointer(pom.rightJoy.gameObject, EventTriggerType.PointerUp, pos.StopContinousShootDown);

        // Button() adds pom.Jump first, so a click runs the jump and then tells the manager.
        // UnityEvent listeners run in the order they were added.
        Button jump = Button("Jump", pom.Jump, ui);
        jump.onClick.AddListener(tm.touchedJumpButton);
        jump.gameObject.AddComponent<Image>();
        pa.jumpButton = tm.jumpB = jump.gameObject;
        Button fly = Button("Jetpack", pom.Fly, ui);
        // The jetpack button reports to the manager through touchedJumpButton too, so either
        // button counts as that step.
        fly.onClick.AddListener(tm.touchedJumpButton);
        pa.jetpackButton = fly.gameObject;
        tm.wepCB = Button("WeaponChange", pom.SwitchWeapon, ui).gameObject;
        tm.spCounter = Go("SuperPower", ui, typeof(RectTransform));
        Button("Fire_Power", pos.SuperPower, tm.spCounter.transform);
        pa.superPowerCounter = OfflineTimer("Counter", tm.spCounter.transform);
        pa.shieldTimer = OfflineTimer("ShieldTimer", ui);
        pa.berserkTimer = OfflineTimer("BerserkTimer", ui);
        pa.superSpeedTimer = OfflineTimer("SuperSpeedTimer", ui);
        pa.jetpackFuelCounter = OfflineTimer("JetpackFuel", ui);

        pom.touchControls = true;
        // The move speed and origMoveSpeed both start at 8.
        pom.moveSpeed = pom.origMoveSpeed = 8;
        pom.turnSpeed = 100;
        pom.jumpPower = 5;
        pom.SenX = pom.SenY = 1;
        pom.thisCam = cam;
        pom.cMod = cMod;
        pom.gunToggleObject = wep;
        pom.sliderX = Add<Slider>("SensitivityX", ui).gameObject;
        pom.sliderY = Add<Slider>("SensitivityY", ui).gameObject;

        pos.thisCam = cam;
        pos.wep = wep;
        pos.hand = cMod.handObj.transform;
        pos.model = cMod.transform;
        pos.cMod = cMod;
        pos.superPowerPos = Go("SuperPowerPos", player.transform).transform;
        pos.superPowerPos.localPosition = new Vector3(0, 0, 1);
        // ~0 sets every bit, so as a layer mask it includes every layer.
        pos.DoCollisionsWith = ~0;
        // The weapon-change button's Image becomes the icon the shooting component switches.
        pos.iconSwitch = tm.wepCB.AddComponent<Image>();

        pa.cMod = cMod;
        pa.rate = 1;
        pa.maxJetPackFuel = 30;
        // All three ability timers share a maximum of 10, and jetpack fuel has its own maximum of
        // 30.
        pa.maxShieldTime = pa.maxBerserkTime = pa.maxSuperSpeedTime = 10;

        ph.healthUI = Add<RawImage>("Health", tm.healthBar.transform);
        ph.Shield = Go("Shield", player.transform);
        ph.bloodHud = Add<Image>("BloodHud", ui);

        at.offline = true;
        at.myCamera = cam;
        at.crosshair = Add<Image>("Crosshair", ui).gameObject;
        at.lockOnImg = Add<Image>("LockOn", ui).gameObject;

        // How to play: pictures stepped forwards and backwards.
        Transform howTo = Go("HowToPlay", null, typeof(RectTransform), typeof(Canvas)).transform;
        Tutorial_Manager_New pictures = howTo.gameObject.AddComponent<Tutorial_Manager_New>();
        pictures.mainImage = Add<Image>("Picture", howTo);
        pictures.allSprites = new Sprite[HowToPlayPictures];
        for (int i = 0; i < HowToPlayPictures; i++) pictures.allSprites[i] = new Sprite { name = "HowToPlay_" + i };
        Button("Next", pictures.NextImage, howTo);
        Button("Prev", pictures.PrevImage, howTo);
        Button("Back", pictures.BackToMain, howTo);
    }

    // A tutorial enemy: a target that stands still (its bot AI is switched off and only takes KillMe).
    static GameObject TutEnemy(string name, Vector3 at, tutorial_manager tm, bool isWolverine)
    {
        GameObject e = Go(name, null, typeof(CapsuleCollider));
        e.tag = "EnemyTeam";
        e.transform.position = at;
        Enemy_Health eh = e.AddComponent<Enemy_Health>();
        eh.healthBar = (RectTransform)Go("HealthBar", e.transform, typeof(RectTransform)).transform;
        eh.shieldObj = Go("Shield", e.transform);
        // A disabled MonoBehaviour gets no Update calls, so the enemy stands still while
        // tutorialEnemy drives it.
        e.AddComponent<Enemy_AI>().enabled = false;
        tutorialEnemy te = e.AddComponent<tutorialEnemy>();
        te.eh = eh;
        te.tm = tm;
        te.isWolverine = isWolverine;
        // The enemy is built active so that AddComponent runs each Awake, then it is switched off
        // until the manager wakes it.
        e.SetActive(false);
        return e;
    }

    /// <summary>
    /// A joystick feeding the named input axes. The left stick uses "Horizontal"/"Vertical" and the
    /// right stick uses "Look X"/"Look Y".
    /// </summary>
    static Joystick TutStick(Transform canvas, string xAxis, string yAxis)
    {
        Joystick j = Go("Joystick", canvas, typeof(RectTransform), typeof(Image)).AddComponent<Joystick>();
        j.horizontalAxisName = xAxis;
        j.verticalAxisName = yAxis;
        return j;
    }

    static void TutOnPointer(GameObject go, EventTriggerType id, UnityAction call)
    {
        // An existing EventTrigger is reused, so several entries can stack on one object.
        EventTrigger t = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
        var entry = new EventTrigger.Entry { eventID = id };
        // The event data is discarded, so any parameterless UnityAction can be used. Calling this
        // twice with the same id makes the action fire twice.
        entry.callback.AddListener(data => call());
        t.triggers.Add(entry);
    }
}
