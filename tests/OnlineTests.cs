// The online lobby and match through Start_Main, Selection and Online_Scene as the
// example builds them. This process is the host (or a joining client); the other player is spawned
// as the stand-in spawns a remote connection's, and what its own client would send is sent by
// calling that command on its copy.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class OnlineTests
{
    /// <summary>
    /// Press finds the button by its GameObject name, and GameObject.Find skips inactive objects. A
    /// hidden or absent button therefore throws NullReferenceException on GetComponent before
    /// anything is pressed.
    /// </summary>
    static void Press(string button) => GameObject.Find(button).GetComponent<Button>().Press();
    /// <summary>
    /// Me is looked up again by the "Player" tag on every read. Tests that keep a local such as me
    /// hold that one object, while later reads of Me follow whatever carries the tag at that
    /// moment.
    /// </summary>
    static GameObject Me => GameObject.FindGameObjectWithTag("Player");
    static LobbyManager Lobby => Object.FindObjectOfType<LobbyManager>();
    static Online_Game_Mod Mode => Object.FindObjectOfType<Online_Game_Mod>();
    /// <summary>
    /// Each read copies the notification texts into a new array, so an assertion sees them as they
    /// are after the last engine step, not as they change later.
    /// </summary>
    static string[] Notes => Object.FindObjectOfType<World_Notifications>().NotificationTexts.Select(t => t.text).ToArray();

    // A command the remote player's own client sends; its process is not here, so it runs on its copy.
    static void Cmd(Component c, string method, params object[] args) =>
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, args);

    // What the engine holds for an object (its running coroutines, an event's listeners).
    static System.Collections.IList Held(object o, System.Type t, string field) =>
        (System.Collections.IList)t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

    // Start_Main (name Alice), MultiPlayer, Selection: the second character is chosen, then Host or Join.
    static void GoOnline(string button = "Host", bool edges = false)
    {
        Scenes.Boot();
        // Both preferences are written before Start_Main loads, so the player's name is already
        // set; later assertions expect "Alice" as the player's name and in kill notices.
        PlayerPrefs.SetInt("First_Time", 1);
        PlayerPrefs.SetString("Player_Name", "Alice");
        Scenes.Load("Start_Main");
        // The edge toggle is set on the menu before going online; the lobby test passes true and
        // later expects EdgeDetection on the FPS camera, with MotionBlur and Antialiasing off.
        Object.FindObjectOfType<menu_Button_Manager>().edgeToggle.isOn = edges;
        Visit(button);
    }

    // From the menu: MultiPlayer, the second character chosen, then Host or Join.
    static void Visit(string button)
    {
        Press("MultiPlayer");
        // Game time is advanced 3.1 seconds and then one more frame before Next is pressed, so the
        // Selection buttons are only driven after that wait.
        EngineHost.Seconds(3.1f);
        EngineHost.Step();
        Press("Next");
        EngineHost.Step();
        Press("Select");
        // The address is typed before Host or Join is pressed; the client test reads the same
        // string back from NetworkManager.singleton.networkAddress.
        GameObject.Find("IP_Address").GetComponent<InputField>().Type("192.168.1.20");
        Press(button);
        // Only Host gets an extra frame here; the Join path leaves its first frame to the caller,
        // which steps it before the host's player is added.
        if (button == "Host") EngineHost.Step();
    }

    // Bob joins; his client sends his name.
    static GameObject Join()
    {
        // Bob's player is spawned as a remote connection's would be. His name arrives only through
        // the command called on his copy, and one frame lets the lobby count him.
        GameObject bob = NetworkManager.singleton.AddRemotePlayer();
        Cmd(bob.GetComponent<SyncData>(), "CmdProvideNameToServer", "Bob");
        EngineHost.Step();
        return bob;
    }

    // The arena is taken as shown (unless a mode already took it), both press Ready (Bob on his side)
    // and the countdown runs out.
    static void Begin(GameObject bob)
    {
        // An active first screen means no arena has been taken yet. Callers that already pressed
        // Select_Arena, such as the team match and loot the bank paths, skip a second press.
        if (Lobby.firstScreen.activeSelf) Press("Select_Arena");
        EngineHost.Step();
        // Bob's ready is his client's command, called directly on his copy; a null bob means the
        // host plays alone and only its own Ready is pressed.
        if (bob != null) bob.GetComponent<Player_NetworkSetup>().CmdReadyToPlay();
        Press("Ready");
        // The 4.5 seconds cover the whole countdown. The lobby test sees "3" after both are ready,
        // "1" about 2.1 seconds later, and the match running after 2 more.
        EngineHost.Seconds(4.5f);
    }

    /// <summary>
    /// Positions are compared exactly, so this holds only while the player still stands on a spawn
    /// object's position. A match with any one object under the tag is enough.
    /// </summary>
    static bool AtPoint(GameObject p, string tag) => GameObject.FindGameObjectsWithTag(tag).Any(s => s.transform.position == p.transform.position);

    static void Drag(string stick, float x, float y)
    {
        Joystick j = GameObject.Find(stick).GetComponent<Joystick>();
        Vector3 start = j.transform.position;
        // The pointer is placed at the stick's own position plus the offset, so a large positive y
        // pushes a stick up and a large positive x pushes it right.
        j.OnDrag(new PointerEventData(new Vector2(start.x + x, start.y + y)));
    }

    [Fact]
    public void Lobby_HostPicksTheArena_AllReady_TheCountdownBeginsTheGame()
    {
        GoOnline("Host", edges: true);
        Assert.True(Object.FindObjectOfType<Database>().AmIHost);
        GameObject bob = Join();
        LobbyManager lm = Lobby;
        // The counter already reads 2 after one frame of Join.
        Assert.Equal("Number Of Players : 2", lm.playerCounter.text);
        Assert.Equal(Me, Mode.Host);
        // Factory is what the label shows before any arena choice is made.
        Assert.Equal("Arena Selected : Factory", lm.arenaLabel.text);

        // Next_Arena advances the choice and Select_Arena commits it. Desert then shows as level
        // index 1 and the first screen closes.
        Press("Next_Arena");
        Press("Select_Arena");
        EngineHost.Step();
        Assert.Equal("Arena Selected : Desert", lm.arenaLabel.text);
        Assert.Equal(1, Me.GetComponent<Player_ShowModel>().myLevelIndex);
        Assert.False(lm.firstScreen.activeSelf);

        Press("Ready");
        // Pressing Ready marks a sync var dirty at once, before any frame runs, so the ready state
        // is sent with the next serialisation.
        Assert.NotEqual(0u, Me.GetComponent<Player_NetworkSetup>().syncVarDirtyBits & 2u);   // handed on to the others
        EngineHost.Seconds(0.5f);
        // With one of two ready, the Ready button stays disabled and the countdown remains hidden.
        Assert.Equal(1, lm.numberReady);
        Assert.False(lm.ReadyBtn.interactable);
        Assert.False(lm.countDown.gameObject.activeSelf);

        bob.GetComponent<Player_NetworkSetup>().CmdReadyToPlay();
        EngineHost.Seconds(0.5f);
        Assert.Equal(2, lm.numberReady);
        Assert.Equal("3", lm.countDown.text);
        // Held reads MonoBehaviour's private coroutine list by reflection; if that field is not
        // found, GetField returns null and this line throws.
        Assert.Single(Held(lm, typeof(MonoBehaviour), "m_Coroutines"));   // one countdown, not one a frame
        EngineHost.Seconds(2.1f);
        Assert.Equal("1", lm.countDown.text);
        // During the countdown the player cannot move yet.
        Assert.False(Me.GetComponent<Player_Movement>().enabled);
        EngineHost.Seconds(2);

        // Me is read again here because the match scene has loaded.
        GameObject me = Me;
        Assert.True(me.GetComponent<Player_Movement>().enabled && me.GetComponent<Player_Shooting>().enabled && me.GetComponent<Player_Health>().enabled);
        Camera cam = me.GetComponent<Player_NetworkSetup>().FPSCamera;
        Assert.Equal(cam, Camera.main);
        Assert.True(cam.GetComponent<EdgeDetection>().enabled);
        Assert.False(cam.GetComponent<MotionBlur>().enabled || cam.GetComponent<Antialiasing>().enabled);
        Assert.True(GameObject.Find("MapCamera").GetComponent<miniMapScript>().enabled);
        Assert.True(GameObject.Find("Game_UI").activeSelf && me.GetComponent<Player_NetworkSetup>().myUI.activeSelf);
        // Only the selected arena exists in the match; Factory, the default, is absent.
        Assert.Null(GameObject.Find("Factory"));
        Assert.NotNull(GameObject.Find("Desert"));
        Assert.True(AtPoint(me, "Spawn_Points"));
        Assert.True(Mode.startTimer);
        Assert.False(lm.enabled);
        Assert.Equal("Alice", me.name);
        // Index 1 on both the model and the synced model index matches the second character picked
        // in Visit by Next then Select.
        Assert.Equal(1, me.transform.Find("Models").GetComponent<currentModel>().curIndex);
        Assert.Equal(1, me.GetComponent<Player_ShowModel>().myModelIndex);
        Assert.Empty(EngineHost.exceptions);
    }

    // The host chose death match or loot the bank; in loot the bank the client's own player is in the team match.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Lobby_AClientTakesTheHostsChoice(bool lootTheBank)
    {
        GoOnline("Join");
        Assert.False(Object.FindObjectOfType<Database>().AmIHost);
        Assert.False(NetworkServer.active);
        Assert.Equal("192.168.1.20", NetworkManager.singleton.networkAddress);
        // The client's own player exists before the host's, so the lobby must find its Host later,
        // when that player arrives.
        EngineHost.Step();   // a frame before the host's player arrives
        GameObject host = NetworkManager.singleton.AddRemotePlayer();
        // The Network-prefixed setters put the host's sync vars on this copy as they would arrive
        // from the host; two frames then let the lobby read them.
        host.GetComponent<Player_NetworkSetup>().NetworkamIHost = true;
        host.GetComponent<Player_ShowModel>().NetworkmyLevelIndex = 1;
        host.GetComponent<Player_ShowModel>().NetworkchoseLTC = lootTheBank;
        EngineHost.Frames(2);
        LobbyManager lm = Lobby;
        Assert.Equal(host, lm.Host);
        // Level index 1 reaches the client's Database and shows as Desert, as on the host.
        Assert.Equal(1, Object.FindObjectOfType<Database>().myLevelIndex);
        // The client's team flag follows the host's loot-the-bank choice, false for death match.
        Assert.Equal(lootTheBank, Me.GetComponent<Player_Team>().isTeamMatch);
        Assert.Equal("Arena Selected : Desert", lm.arenaLabel.text);
        // A client sees neither mode button; it goes straight to the second screen.
        Assert.False(lm.DM_Button.activeSelf || lm.LTC_Button.activeSelf);
        Assert.True(lm.secondScreen.activeSelf);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void LobbyManager_SerialisesNumberReadyWhenDirtyOrWhole()
    {
        Scenes.Boot();
        LobbyManager a = new GameObject("A").AddComponent<LobbyManager>(), b = new GameObject("B").AddComponent<LobbyManager>();
        var w = new NetworkWriter();
        // A fresh component with no dirty bits writes nothing and returns false; reading that
        // empty writer leaves b at its default 0.
        Assert.False(a.OnSerialize(w, false));
        b.OnDeserialize(new NetworkReader(w), false);
        Assert.Equal(0, b.numberReady);

        // The Network setter marks the value dirty, and 300, above a byte's range, survives the
        // round trip.
        a.NetworknumberReady = 300;
        w = new NetworkWriter();
        Assert.True(a.OnSerialize(w, false));
        b.OnDeserialize(new NetworkReader(w), false);
        Assert.Equal(300, b.numberReady);

        a.NetworknumberReady = 7;
        // With dirty bits cleared, the initial-state pass (true) still writes the whole state, so
        // 7 arrives.
        a.ClearAllDirtyBits();
        w = new NetworkWriter();
        Assert.True(a.OnSerialize(w, true));
        b.OnDeserialize(new NetworkReader(w), true);
        Assert.Equal(7, b.numberReady);
    }

    [Fact]
    public void Match_MoveShootDieRespawn_ScoreboardPauseAndExit()
    {
        GoOnline();
        GameObject bob = Join();
        Begin(bob);
        GameObject me = Me;

        Vector3 from = me.transform.position, forward = me.transform.forward;
        Drag("Move_Joystick", 0, 1000);
        Drag("Look_Joystick", 1000, 0);
        EngineHost.Seconds(0.5f);
        // More than 2 units along the old forward in 0.5 seconds shows the move stick drove the
        // player.
        Assert.True(Vector3.Dot(me.transform.position - from, forward) > 2);
        Assert.True(me.transform.eulerAngles.y > 40);
        // Both sticks are released with no event data so they stop driving before the keyboard
        // part.
        GameObject.Find("Move_Joystick").GetComponent<Joystick>().OnPointerUp(null);
        GameObject.Find("Look_Joystick").GetComponent<Joystick>().OnPointerUp(null);
        // On PC keys, forward and a strafe held together both move the player.
        me.GetComponent<Player_Movement>().touchControls = false;
        (from, forward) = (me.transform.position, me.transform.forward);
        Vector3 right = me.transform.right;
        Input.Press(KeyCode.W); Input.Press(KeyCode.D);
        EngineHost.Seconds(0.5f);
        Input.Release(KeyCode.W); Input.Release(KeyCode.D);
        // Both dot products must exceed 2, so the strafe and the forward key each moved the player
        // on its own axis.
        Assert.True(Vector3.Dot(me.transform.position - from, forward) > 2 && Vector3.Dot(me.transform.position - from, right) > 2);
        me.GetComponent<Player_Movement>().touchControls = true;

        // Bob is placed 6 units straight ahead so shots along the player's forward reach him; F is
        // held 3 seconds and one frame follows.
        bob.transform.position = me.transform.position + me.transform.forward * 6;
        Input.Press(KeyCode.F);
        EngineHost.Seconds(3);
        Input.Release(KeyCode.F);
        EngineHost.Step();
        Assert.Equal(0, bob.GetComponent<Player_Health>().currentHealth);
        Assert.Contains("Bob killed by Alice", Notes);

        // Bob's client shoots Alice for 100 and sends its kills and deaths; three frames let the
        // death, notices and stats settle.
        Cmd(bob.GetComponent<Player_Shooting>(), "CmdPlayerShot", me, 100);
        Cmd(bob.GetComponent<SyncData>(), "CmdProvideKADToServer", 1, 2);
        EngineHost.Frames(3);
        Assert.Contains("Alice killed by Bob", Notes);
        Assert.True(me.GetComponent<Player_Health>().isDead);
        Assert.True(GameObject.Find("Respawn").activeSelf);
        // HUD is not found because GameObject.Find skips inactive objects while the player is
        // dead.
        Assert.Null(GameObject.Find("HUD"));
        Assert.False(me.GetComponent<Player_Death>().Gun.activeSelf);

        // Tab is pressed and released over separate frames so the scoreboard sees a single press.
        Input.Press(KeyCode.Tab);
        EngineHost.Step();
        Input.Release(KeyCode.Tab);
        EngineHost.Step();
        TextArrays ta = me.GetComponent<Player_ScoreBoard>().ta;
        Assert.True(ta.Scoreboard.activeSelf);
        // Row joins one index of the name, kills, deaths and score columns, in that order.
        string Row(int i) => string.Join(" ", new[] { ta.playerNamesTexts, ta.playerKillsTexts, ta.playerDeathsTexts, ta.playerScoresTexts }.Select(c => c[i].text));
        Assert.Equal("Alice 1 1 2", Row(0));
        Assert.Equal("Bob 1 1 2", Row(1));
        // An unused third slot shows N/A with dashes.
        Assert.Equal("N/A - - -", Row(2));

        // Respawn restores full health and places the player exactly on a spawn point with the HUD
        // and gun back.
        Press("Respawn");
        EngineHost.Step();
        Assert.Equal(100, me.GetComponent<Player_Health>().currentHealth);
        Assert.False(me.GetComponent<Player_Health>().isDead);
        Assert.True(AtPoint(me, "Spawn_Points"));
        Assert.True(GameObject.Find("HUD").activeSelf && me.GetComponent<Player_Death>().Gun.activeSelf);

        Press("Hide_Scores");
        Press("Pause");
        EngineHost.Step();
        // The scoreboard remains open under the pause panel.
        Assert.True(GameObject.Find("Pause_Panel").activeSelf && ta.Scoreboard.activeSelf);
        Assert.True(me.GetComponent<Player_NetworkSetup>().FPSCamera.GetComponent<Blur>().enabled);
        Slider senX = GameObject.Find("Sensitivity_X").GetComponent<Slider>();
        // Setting the slider's value raises onValueChanged, which writes SenX at once without a
        // frame step.
        senX.value = 1.5f;
        Assert.Equal(1.5f, me.GetComponent<Player_Movement>().SenX);
        // The listener list is UnityEvent<float>'s private field, reached by reflection as in
        // Held.
        Assert.Single(Held(senX.onValueChanged, typeof(UnityEngine.Events.UnityEvent<float>), "listeners"));   // one, however many frames ran
        Press("Exit");
        // Exit switches straight back to Start_Main, removes every networked player and stops the
        // server.
        Assert.Equal("Start_Main", SceneManager.GetActiveScene().name);
        Assert.Empty(Object.FindObjectsOfType<Player_NetworkSetup>());
        Assert.False(NetworkServer.active);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void Chat_SpawnsTheMessageAndTellsEveryone_TheWindowCoolsDown_ThenDisconnect()
    {
        GoOnline();
        Begin(null);
        Press("Chat");
        GameObject window = Me.GetComponent<Player_Chat>().chatWindow;
        Assert.True(window.activeSelf);
        Press("Say_Yay");
        EngineHost.Step();
        // Saying Yay closes the window and spawns the message at the player's position after one
        // frame.
        Assert.False(window.activeSelf);
        Assert.Equal(Me.transform.position, GameObject.Find("Yay(Clone)").transform.position);
        Assert.Contains("Alice SAID !", Notes);
        // Chat is ignored during the cooldown, then opens again after 2.1 seconds.
        Press("Chat");
        Assert.False(window.activeSelf);
        EngineHost.Seconds(2.1f);
        Press("Chat");
        Assert.True(window.activeSelf);
        // About 4.1 seconds after saying it, the spawned Yay and its notice are both gone.
        EngineHost.Seconds(2);
        Assert.Null(GameObject.Find("Yay(Clone)"));
        Assert.DoesNotContain("Alice SAID !", Notes);

        Press("Pause");
        Press("Disconnect");
        Assert.Equal("Start_Main", SceneManager.GetActiveScene().name);
        Assert.Empty(Object.FindObjectsOfType<Player_NetworkSetup>());
        Assert.Empty(EngineHost.exceptions);
    }

    // Leaving by the lobby's Back or the match's Exit lets the kept Network_Manager go: the next visit's own one goes online.
    [Theory]
    [InlineData("Back")]
    [InlineData("Exit")]
    public void LeavingOnlinePlay_TheNextVisitGoesOnlineAgain(string leave)
    {
        GoOnline();
        if (leave == "Exit") { Begin(null); Press("Pause"); }
        Press(leave);
        EngineHost.Step();
        Assert.Equal("Start_Main", SceneManager.GetActiveScene().name);
        Visit("Host");
        Assert.Equal("Online_Scene", SceneManager.GetActiveScene().name);
        // Exactly one NetworkManager and one player exist, so the one kept from the earlier visit
        // did not stay alongside the new one.
        Assert.Single(Object.FindObjectsOfType<NetworkManager>());
        Assert.Single(Object.FindObjectsOfType<Player_NetworkSetup>());
        Assert.Empty(EngineHost.exceptions);
    }

    [Theory]
    [InlineData("Heroes", "Spawn_Points", "Spawn_Points_Villain")]
    [InlineData("Villains", "Spawn_Points_Villain", "Spawn_Points")]
    public void TeamDeathMatch_PlayersSpawnAtTheirTeamsPoints(string team, string mine, string theirs)
    {
        GoOnline();
        // Mode and arena are taken here, so Begin finds the first screen closed and skips
        // Select_Arena.
        Press("TeamDeathMatch");
        Press("Select_Arena");
        EngineHost.Step();
        // The team button is pressed on the second screen before both go Ready.
        Press(team);
        Begin(null);
        Assert.True(Me.GetComponent<Player_Team>().isTeamMatch);
        Assert.True(AtPoint(Me, mine));
        Assert.False(AtPoint(Me, theirs));
        Assert.True(Mode.teamUI.activeSelf);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void LootTheBank_AVillainCarriesTheStash_ItResetsOnHisDeath_AtZeroTheHeroesScore()
    {
        GoOnline();
        GameObject bob = Join();
        Press("LootTheBank");
        EngineHost.Step();
        Assert.True(Object.FindObjectOfType<Database>().choseLTC);
        Assert.True(Lobby.secondScreen.activeSelf);
        Press("Villains");
        Begin(bob);
        GameObject me = Me;
        Assert.True(AtPoint(me, "Spawn_Points_Villain"));
        Online_Game_Mod ogm = Mode;
        // The round timer starts just under 60 once the countdown has ended.
        Assert.InRange(ogm.gameTimer.curAmt, 59, 59.99f);

        bank_Stash stash = ogm.stashObject;
        // Standing on the stash for one frame picks it up and hides it.
        me.transform.position = stash.transform.position;
        EngineHost.Step();
        Assert.True(me.GetComponent<Player_Team>().haveStash);
        Assert.False(stash.gameObject.activeSelf);
        // Bob's 100-damage shot kills the carrier, which drops the stash and shows it again.
        Cmd(bob.GetComponent<Player_Shooting>(), "CmdPlayerShot", me, 100);
        EngineHost.Step();
        Assert.False(me.GetComponent<Player_Team>().haveStash);
        Assert.True(stash.gameObject.activeSelf);
        Press("Respawn");

        ogm.gameTimer.curAmt = 0.1f;   // the round's last moment
        // A 0.2-second step crosses zero with no villain carrying the stash. The heroes score 1,
        // the timer restarts between 59 and 60, and the villain is back on a villain spawn point.
        EngineHost.Seconds(0.2f);
        Assert.Equal(1, ogm.heroScore);
        Assert.Equal("1", ogm.heroScoreText.text);
        Assert.Contains("Heroes Score!", Notes);
        Assert.InRange(ogm.gameTimer.curAmt, 59, 60);
        Assert.True(AtPoint(me, "Spawn_Points_Villain"));
        Assert.Empty(EngineHost.exceptions);
    }

    // A player whose scoreboard texts were left unassigned finds them, and its stat slots grow with the players.
    [Fact]
    public void Scoreboard_FindsItsTextsAndGrowsWithThePlayers()
    {
        GoOnline();
        GameObject bob = NetworkManager.singleton.AddRemotePlayer();
        Player_ScoreBoard sb = bob.GetComponent<Player_ScoreBoard>();
        // Clearing ta and shrinking the stat arrays to one slot means the component must find its
        // texts and grow its arrays once the players come in.
        sb.ta = null;
        (sb.pNames, sb.pKills, sb.pDeaths, sb.pScores) = (new string[1], new int[1], new int[1], new int[1]);
        Cmd(bob.GetComponent<SyncData>(), "CmdProvideNameToServer", "Bob");
        Begin(bob);
        // The names are sorted before comparing because their slot order is not fixed.
        Assert.Equal(new[] { "Alice", "Bob", "N/A" }, sb.ta.playerNamesTexts.Take(3).Select(t => t.text).OrderBy(n => n));
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void Damage_AShieldBlocksShots_ASuperPowerKillsAndNamesItsThrower()
    {
        GoOnline();
        GameObject bob = Join();
        Begin(bob);
        GameObject me = Me;
        // Standing on the Shield pickup for two frames shows the notice and disables damage.
        me.transform.position = GameObject.Find("Shield").transform.position;
        EngineHost.Frames(2);
        Assert.Equal("Shield", me.GetComponent<Player_notifications>().notificationText.text);
        Assert.False(me.GetComponent<Player_Health>().canTakeDamage);
        // A 30-damage shot while shielded leaves health at 100.
        Cmd(bob.GetComponent<Player_Shooting>(), "CmdPlayerShot", me, 30);
        Assert.Equal(100, me.GetComponent<Player_Health>().currentHealth);

        bob.transform.position = me.transform.position + me.transform.forward * 6;
        EngineHost.Step();
        // Super_Power consumes one power-up and kills Bob 6 units ahead, counting a kill for the
        // thrower.
        Press("Super_Power");
        EngineHost.Seconds(0.5f);
        Assert.Equal(me.GetComponent<Player_Shooting>().maxPowerUps - 1, me.GetComponent<Player_Shooting>().curPowerUps);
        Assert.Equal(0, bob.GetComponent<Player_Health>().currentHealth);
        Assert.Contains("Bob killed by Alice", Notes);
        Assert.Equal(1, me.GetComponent<Player_ScoreBoard>().playerKills);
        Assert.Empty(EngineHost.exceptions);
    }
}
