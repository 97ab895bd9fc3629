/*
 * Plays the offline setup and offline matches through buttons, keys, axes and time steps, then
 * checks slots, bots, scores, coins, pick-ups and powers. The helpers read live objects each time:
 * Om is the Offline_Manager instance, Db the Database on the DATABASE object, Player and Score the
 * Player_Offline object, Bots the match's allBots, and Row a line of the score board. Setup loads
 * Offline_Setup and sets the player's model, AddBot fills a slot from there, and
 * Scenes.OfflineMatch starts a match. Until advances frames against game time, so waits are in
 * seconds whatever the frame rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Object = UnityEngine.Object;

// The offline setup (Offline_Manager, Database) and the offline match
// (Offline_Mod_Manager, Player_Offline_*, Enemy_*, Achievement_Manager, pick-ups, super powers).
public class OfflineTests
{
    /// <summary>
    /// Every lookup runs at each use, so it follows the objects that a scene load or Retry
    /// replaces; the Retry test relies on Player changing.
    /// </summary>
    static Offline_Manager Om => Offline_Manager.omInstance;
    static Database Db => GameObject.Find("DATABASE").GetComponent<Database>();
    static GameObject Player => GameObject.Find("Player_Offline");
    static Player_Offline_Score Score => Player.GetComponent<Player_Offline_Score>();
    static GameObject[] Bots => Object.FindObjectOfType<Offline_Mod_Manager>().allBots.ToArray();
    static string Active => SceneManager.GetActiveScene().name;
    static T Of<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Text(string name) => Of<Text>(name).text;
    /// <summary>
    /// Returns row i's own Text by default, or the Text of one of its columns: column 0 holds kills
    /// and column 1 deaths, as the kill and death tests read them.
    /// </summary>
    static string Row(int i, int column = -1)
    {
        Transform row = Object.FindObjectOfType<Offline_Mod_Manager>().allScores[i].transform;
        return (column < 0 ? row : row.GetChild(column)).GetComponent<Text>().text;
    }
    static void Press(string button) => Of<Button>(button).Press();
    /// <summary>
    /// Press and one frame, then release without a frame, so the release shows on the caller's next
    /// step.
    /// </summary>
    static void Tap(KeyCode k) { Input.Press(k); EngineHost.Step(); Input.Release(k); }
    // A crate a bot's obstacle rays hit, 3 units ahead of it.
    static GameObject CrateAhead(GameObject bot)
    {
        GameObject crate = new GameObject("Crate", typeof(BoxCollider));
        crate.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        crate.transform.position = bot.transform.position + bot.transform.forward * 3;
        return crate;
    }

    // Steps frames until the condition holds or the time runs out.
    static bool Until(Func<bool> done, float seconds)
    {
        // The deadline is measured in Time.time, so captureFramerate changes how many frames fit
        // into it. done is checked once more at the end, so success on the last frame still
        // counts.
        for (float end = Time.time + seconds; !done() && Time.time < end;) EngineHost.Step();
        return done();
    }

    // In Offline_Setup: a bot in the slot, the difficulty button pressed that often.
    static void AddBot(int slot, int nextDifficulty = 0)
    {
        // Opens the slot's bot screen, presses Next_Difficulty n times and confirms; two presses
        // from the start give Hard.
        Om.plusButtons[slot].Press();
        for (int i = 0; i < nextDifficulty; i++) Press("Next_Difficulty");
        Press("Done");
        EngineHost.Step();
    }

    static void Setup(int model = 0)
    {
        // The model index is set after the load, on the Database that this load provides.
        Scenes.Boot();
        Scenes.Load("Offline_Setup");
        Db.myModelIndex = model;
    }

    [Fact]
    public void SetupFillsTheSlotsAndStartsTheMatchInTheChosenArena()
    {
        Setup();
        PlayerPrefs.SetString("Player_Name", "Ace");
        // Two Next_Arena presses reach City, stored as level index 2, and Done_Arena removes the
        // arena picker.
        Press("Next_Arena");
        Press("Next_Arena");
        Assert.Equal("City", Of<Image>("Arena_Image").sprite.name);
        Press("Done_Arena");
        Assert.Equal((null, 2), (GameObject.Find("Arena_Selection"), Db.myLevelIndex));

        // Plus_3 opens the bot screen for slot 3; one Next_Character gives WonderGirl, and two
        // difficulty presses give Hard.
        Press("Plus_3");
        Assert.Equal((true, 3), (Om.botSetupScreen.activeSelf, Om.selectedIndexButton));
        Press("Next_Character");
        Press("Next_Difficulty");
        Press("Next_Difficulty");
        EngineHost.Step();
        Assert.Equal(("WonderGirl", "Hard"), (Text("Character_Name"), Text("Difficulty_Text")));
        Press("Done");
        EngineHost.Step();
        Assert.Equal(("WonderGirl", "Hard"), (Text("Slot_3"), Text("Slot_Difficulty_3")));
        Assert.False(Om.plusButtons[3].gameObject.activeSelf || Om.botSetupScreen.activeSelf);
        // AddBot(0) presses no arrows yet still gets WonderGirl on Hard: the bot screen keeps the
        // last choice. Two Prev_Character presses from there give MetalMan.
        AddBot(0);
        Press("Plus_1");
        Press("Prev_Character");
        Press("Prev_Character");
        Press("Done");
        EngineHost.Step();
        Assert.Equal(("MetalMan", "Hard"), (Text("Slot_1"), Text("Slot_Difficulty_1")));
        // Removing slot 1 deletes its row and shows its plus button again.
        Press("Remove_1");
        EngineHost.Step();
        Assert.Null(GameObject.Find("Slot_1"));
        Assert.True(Om.plusButtons[1].gameObject.activeSelf);

        // With bots on both sides Start shows the loading screen and no confirmation; the scene is
        // still Offline_Setup at 2.9 seconds and has switched by about 3.1.
        Press("Start");
        Assert.Equal((true, false), (Om.loadingScreen.activeSelf, Om.confirmationDialogue.activeSelf));
        EngineHost.Seconds(2.9f);
        Assert.Equal("Offline_Setup", Active);
        EngineHost.Seconds(0.2f);
        EngineHost.Step();
        Assert.Equal("Offline_Scene", Active);
        // Only arena index 2 is active, matching the stored level index.
        Assert.Equal(new[] { false, false, true, false, false }, Object.FindObjectOfType<Arena_Selection>().arenas.Select(a => a.activeSelf));
        GameObject[] bots = Bots;
        // The two bots, from slots 0 and 3, are one per team: green on PlayerTeam and red on
        // EnemyTeam.
        Assert.Equal(new[] { ("Bot: WonderGirl", "PlayerTeam", Color.green), ("Bot: WonderGirl", "EnemyTeam", Color.red) },
            bots.Select(b => (b.name, b.tag, b.transform.GetChild(0).GetComponent<Renderer>().material.color)));
        Assert.Equal(new[] { (Enemy_AI.typesOfDifficuties.hard, 3), (Enemy_AI.typesOfDifficuties.hard, 3) },
            bots.Select(b => (b.GetComponent<Enemy_AI>().myDifficulty, b.transform.Find("Models").GetComponent<Enemy_Model>().curIndex)));
        EngineHost.Frames(2);
        Assert.Equal("Idle", bots[1].transform.Find("Models/WonderGirl/Body").GetComponent<Animator>().playing);
        // The player's row shows the saved name, then one row per bot, and the fourth row is
        // hidden with only three players.
        Assert.Equal(new[] { "Ace", "Bot: WonderGirl", "Bot: WonderGirl" }, new[] { Row(0), Row(1), Row(2) });
        Assert.False(Object.FindObjectOfType<Offline_Mod_Manager>().allScores[3].activeSelf);
        // Offline_Manager and Database carry over into the match without duplicates.
        Assert.Single(Object.FindObjectsOfType<Offline_Manager>());
        Assert.Single(Object.FindObjectsOfType<Database>());
        Assert.Empty(EngineHost.exceptions);
    }

    [Theory]
    [InlineData(-1, "play alone")]
    [InlineData(2, "no players in opposite team")]
    public void StartingWithoutOpponentsAsksFirst(int slot, string message)
    {
        Setup();
        // With no bot the dialogue warns of playing alone; with one bot in slot 2 it warns of an
        // empty opposite team. No closes it, and Yes still starts a match with 0 or 1 bots.
        if (slot >= 0) AddBot(slot);
        Press("Start");
        Assert.Contains(message, Text("Content"));
        Press("No");
        Assert.Null(GameObject.Find("Confirmation"));
        Press("Start");
        Press("Yes");
        Assert.True(Until(() => Active == "Offline_Scene", 3.1f));
        EngineHost.Step();
        Assert.Equal(slot < 0 ? 0 : 1, Bots.Length);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void BackGoesToTheMenuWhereTheSetupIsDropped()
    {
        Setup();
        // Back returns to Start_Main, which drops Offline_Manager but keeps a single Database.
        Press("Back");
        EngineHost.Step();
        Assert.Equal("Start_Main", Active);
        Assert.Null(Object.FindObjectOfType<Offline_Manager>());
        Assert.Single(Object.FindObjectsOfType<Database>());
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void ThePlayerShootsBotsForKillsCoinsAndStreaksAndTheyRespawn()
    {
        Scenes.Boot();
        Scenes.OfflineMatch(2);
        GameObject[] bots = Bots;
        // OfflineMatch(2) fills two rows with BatGuy bots; Scores and Hide_Scores open and close
        // the board.
        Assert.Equal(new[] { "Bot: BatGuy", "Bot: BatGuy" }, new[] { Row(1), Row(2) });
        Press("Scores");
        Assert.NotNull(GameObject.Find("ScoreBoard"));
        Press("Hide_Scores");
        Assert.Null(GameObject.Find("ScoreBoard"));

        var said = new List<string>();
        // kills(n) builds a check that also records the achievement text on every frame, so
        // short-lived banners are still caught.
        Func<int, Func<bool>> kills = n => () => { said.Add(Text("Achievement_Text")); return Score.noOfKills == n; };
        Input.Press(KeyCode.Mouse0);
        // Holding fire must first wound a bot, health strictly between 0 and 100, within a second,
        // and then kill one within 4 seconds.
        Assert.True(Until(() => bots.Any(b => b.GetComponent<Enemy_Health>().health is > 0 and < 100), 1));
        Assert.True(Until(kills(1), 4));
        // last is the bot still alive after the first kill; its respawn is checked later.
        GameObject last = bots.Single(b => b.GetComponent<Enemy_Health>().health > 0);
        Assert.True(Until(kills(2), 4));
        Input.Release(KeyCode.Mouse0);
        EngineHost.Step();
        // Once both bots are dead, Auto_Targetting has no locked target.
        Assert.Null(Player.GetComponent<Auto_Targetting>().currentLockedTransform);   // the dead aren't aimed at
        Assert.Equal(new[] { "FIRST BLOOD", "DOUBLE KILL" }, said.Where(s => s != "").Distinct());
        // 32 = 1 + 10 + 1 + 20: each kill's coin plus 10 for FIRST BLOOD and 20 for DOUBLE KILL,
        // the same bonuses the triple-kill test extends with 30.
        Assert.Equal(1 + 10 + 1 + 20, Score.coinsEarned);
        Assert.Equal("You Killed Bot: BatGuy", Text("Notification_Text"));
        Assert.All(bots, b => Assert.Equal(1, b.GetComponent<Enemy_Score>().noOfDeaths));
        EngineHost.Seconds(1.1f);
        // About a second later the 32 earned coins reach Coins_Tot.
        Assert.Equal(32, PlayerPrefs.GetInt("Coins_Tot"));
        Assert.Equal(("2", "1", "1"), (Row(0, 0), Row(1, 1), Row(2, 1)));

        // 2.7 seconds more and last is still down with its collider off; within 0.3 seconds it is
        // back at full health at its spawn point, SP3 for bots[0] or SP4 for bots[1].
        EngineHost.Seconds(2.7f);
        Assert.False(last.GetComponent<CapsuleCollider>().enabled);
        Assert.True(Until(() => last.GetComponent<Enemy_Health>().health == 100, 0.3f));
        Assert.Equal(GameObject.Find(last == bots[0] ? "SP3" : "SP4").transform.position, last.transform.position);
        Assert.True(last.GetComponent<CapsuleCollider>().enabled);
        Assert.Empty(EngineHost.exceptions);
    }

    [Theory]
    [InlineData(0, 11, 50, 7, 1)]
    [InlineData(1, 14, 50, 4, 3)]
    [InlineData(2, 20, 60, 3, 5)]
    public void DifficultySetsTheBotsValuesAndTheCoinsForItsKill(int presses, int coins, float detect, int miss, int powerChance)
    {
        // Per row, 0, 1 or 2 difficulty presses give detect distance 50, 50 or 60, miss chance 7,
        // 4 or 3, and power chance 1, 3 or 5. The kill earns 11, 14 or 20, that is 1, 4 or 10 plus
        // the first-blood 10.
        Setup();
        AddBot(3, presses);
        Scenes.OfflineMatch(0);
        EngineHost.Step();
        GameObject bot = Bots[0];
        Assert.Equal((detect, miss, powerChance), (bot.GetComponent<Enemy_AI>().GetDetectDistance(),
            bot.GetComponent<Enemy_Shooting>().chancesToMiss, bot.GetComponent<Enemy_Shooting>().chanceToThrowPower));
        Input.Press(KeyCode.Mouse0);
        Assert.True(Until(() => Score.noOfKills == 1, 6));
        Assert.Equal(coins, Score.coinsEarned);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void UnlockedGunsAreListedSwitchedAndZoomedAndAFastOneMakesATripleKill()
    {
        Scenes.Boot();
        // Shock and Mobst are unlocked beforehand, so the list reads Default, Shock, Mobst in that
        // order.
        PlayerPrefs.SetInt("Shock_UL", 1);
        PlayerPrefs.SetInt("Mobst_UL", 1);
        Scenes.OfflineMatch(3);
        weapon_Switchin ws = Player.GetComponentInChildren<weapon_Switchin>();
        Camera cam = Camera.main;
        Assert.Equal(new[] { "Default", "Shock", "Mobst" }, ws.SelectableGuns.Take(ws.noOfGuns).Select(g => g.name));
        // Mouse2 moves to the next gun and Mouse1 zooms: zoomed, the field of view sits near 15,
        // and switching guns brings it back near 60.
        Tap(KeyCode.Mouse2);
        Assert.Equal(("Shock", "Shock"), (ws.currentGunStats.name, Player.GetComponent<Player_Offline_Shooting>().iconSwitch.sprite.name));
        Tap(KeyCode.Mouse1);
        EngineHost.Seconds(1);
        Assert.InRange(cam.fieldOfView, 15, 16);
        Tap(KeyCode.Mouse2);
        EngineHost.Seconds(1);
        Assert.Equal("Mobst", ws.currentGunStats.name);
        Assert.InRange(cam.fieldOfView, 59, 60);

        var said = new List<string>();
        Input.Press(KeyCode.Mouse0);
        // Mobst makes three kills within 4 seconds: FIRST BLOOD, DOUBLE KILL and TRIPLE KILL,
        // worth 3 + 10 + 20 + 30 = 63 coins.
        Assert.True(Until(() => { said.Add(Text("Achievement_Text")); return Score.noOfKills == 3; }, 4));
        Input.Release(KeyCode.Mouse0);
        Assert.Equal(new[] { "FIRST BLOOD", "DOUBLE KILL", "TRIPLE KILL" }, said.Where(s => s != "").Distinct());
        Assert.Equal(3 + 10 + 20 + 30, Score.coinsEarned);
        // The next gun after Mobst wraps around to Default.
        Tap(KeyCode.Mouse2);
        Assert.Equal(new[] { "Default" }, ws.guns.Where(g => g.activeSelf).Select(g => g.name));
        // Mouse2 goes back to Shock, then walking back with S picks up Swarm, raising noOfGuns to
        // 4.
        Tap(KeyCode.Mouse2);
        Input.Press(KeyCode.S);
        Assert.True(Until(() => ws.noOfGuns == 4, 1));
        Input.Release(KeyCode.S);
        Assert.Equal(new[] { "Default", "Swarm", "Shock", "Mobst" }, ws.SelectableGuns.Take(4).Select(g => g.name));
        Tap(KeyCode.Mouse2);   // Swarm, picked up while Shock was shown, is listed before it: the next is still Mobst
        Assert.Equal(new[] { "Mobst" }, ws.guns.Where(g => g.activeSelf).Select(g => g.name));
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void ABotSpotsAndKillsThePlayerWhoRespawns()
    {
        Scenes.Boot();
        Scenes.OfflineMatch(1);
        GameObject bot = Bots[0];
        Enemy_AI ai = bot.GetComponent<Enemy_AI>();
        Player_Offline_Health ph = Player.GetComponent<Player_Offline_Health>();
        // During the first second the bot cannot shoot; once the player walks past z 8 it must
        // spot them, face them with a dot product above 0.99, and shoot.
        EngineHost.Seconds(1);
        Assert.False(ai.canShoot);
        Input.Press(KeyCode.W);
        Assert.True(Until(() => Player.transform.position.z > 8, 1.5f));
        Input.Release(KeyCode.W);
        Assert.True(Until(() => ai.canShoot, 1));
        Assert.True(Vector3.Dot(bot.transform.forward, (Player.transform.position - bot.transform.position).normalized) > 0.99f);
        // The kill names the bot, turns the player's body kinematic, hides the gun, and adds one
        // death and one kill to the rows.
        Assert.True(Until(() => ph.isDead, 30));
        Assert.Equal(("Bot: BatGuy Killed you.", "YOU DIED"), (Text("Notification_Text"), Text("Respawn_Label")));
        Assert.Equal((1, 1), (Score.noOfDeaths, bot.GetComponent<Enemy_Score>().noOfKills));
        Assert.True(Player.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Player.GetComponent<Player_Offline_Death>().Gun.activeSelf);
        EngineHost.Step();
        Assert.Equal(("1", "1"), (Row(0, 1), Row(1, 0)));
        // The power the player threw as it fell gets the bot: dead by its dead foe, it stays dead
        // (it does not jump the crate ahead with its jetpack fuel).
        Enemy_Health eh = bot.GetComponent<Enemy_Health>();
        // Setting lastShooter to the dead player and calling SuperKill gives the power's hit.
        eh.lastShooter = Player;
        eh.SuperKill();
        EngineHost.Step();
        // Fuel and a crate ahead make a living bot jump, as the patrol test shows; here the bot
        // stays in Death with all 30 fuel.
        bot.GetComponent<Enemy_Ability>().ApplyAbility("Jetpack");
        CrateAhead(bot);
        EngineHost.Seconds(1);
        Assert.Equal(("Death", 30f), (bot.GetComponent<Enemy_Animation>().anime.playing, bot.GetComponent<Enemy_Ability>().jetpackFuel));
        // 2.78 seconds more and the player is still dead; within another 0.3 it respawns at full
        // health, no longer kinematic, on one of the spawn points.
        EngineHost.Seconds(2.78f);
        Assert.True(ph.isDead);
        Assert.True(Until(() => !ph.isDead, 0.3f));
        Assert.Equal((100, false), (ph.currentHealth, Player.GetComponent<Rigidbody>().isKinematic));
        Assert.Null(GameObject.Find("Respawn_UI"));
        Assert.Contains(Player.transform.position, GameObject.FindGameObjectsWithTag("Spawn_Points").Select(s => s.transform.position));
        Assert.Empty(EngineHost.exceptions);
    }

    [Theory]
    [InlineData(0, "SuperSpeed", "Super Speed", 15, 8)]
    [InlineData(8, "SuperSpeed", "Super Speed", 30, 20)]
    [InlineData(22, "SuperSpeed", "Super Speed", 20, 15)]
    [InlineData(0, "Berserk", "4x Damage", 4, 1)]
    [InlineData(13, "Berserk", "4x Damage", 8, 3)]
    public void PickUpsGiveTimedAbilitiesThatDependOnTheCharacter(int model, string ability, string note, int during, int after)
    {
        // Base and boosted values per model: speed 8 to 15 for model 0, 20 to 30 for model 8, 15
        // to 20 for model 22; damage multiplier 1 to 4 for model 0 and 3 to 8 for model 13.
        Setup(model);
        Scenes.OfflineMatch(0);
        Func<int> value = ability == "SuperSpeed" ? () => (int)Player.GetComponent<Player_Offline_Movement>().moveSpeed : () => Player.GetComponent<Player_Offline_Shooting>().damageMultiplier;
        Assert.Equal(after, value());
        Collectible_Script pickUp = Of<Collectible_Script>("PickUp_" + ability);
        // Two frames on the pick-up collect it; the player is then moved off it, so the pick-up's
        // return can be checked on its own.
        Player.transform.position = pickUp.transform.position;
        EngineHost.Frames(2);
        Player.transform.position = new Vector3(0, 1, 0);
        Assert.Equal((during, note), (value(), Text("Player_Notification")));
        Assert.False(pickUp.GetComponent<BoxCollider>().enabled);
        // After 10 of the ability's seconds the timer fill is about half; 10.1 seconds more end
        // it, remove the timer and re-enable the pick-up.
        EngineHost.Seconds(10);
        Assert.InRange(Of<Image>("Offline_UI/" + ability + "_Timer/Fill").fillAmount, 0.45f, 0.55f);
        EngineHost.Seconds(10.1f);
        Assert.Equal(after, value());
        Assert.Null(GameObject.Find(ability + "_Timer"));
        Assert.True(pickUp.GetComponent<BoxCollider>().enabled);
        Assert.Empty(EngineHost.exceptions);
    }

    // RedPool (model 7) carries double super powers; the others ten.
    [Theory]
    [InlineData(7, 20)]
    [InlineData(8, 10)]
    public void RedPoolStartsWithDoubleSuperPowers(int model, int powers)
    {
        Setup(model);
        Scenes.OfflineMatch(0);
        EngineHost.Step();
        Player_Offline_Shooting ps = Player.GetComponent<Player_Offline_Shooting>();
        // Both the maximum and the current count of powers start at the character's number.
        Assert.Equal((powers, powers), (ps.maxPowerUps, ps.curPowerUps));
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void ThePlayerMovesLooksJumpsFliesWithFuelAndIsShielded()
    {
        Setup();
        Scenes.OfflineMatch(0);
        Transform t = Player.transform;
        Player_Offline_Ability pa = Player.GetComponent<Player_Offline_Ability>();
        // Half a second of W moves about 4 units, so about 8 units a second.
        Input.Press(KeyCode.W);
        EngineHost.Seconds(0.5f);
        Input.Release(KeyCode.W);
        Assert.InRange(t.position.z, 3.8f, 4.2f);
        // Mouse X at 0.9 for half a second turns about 45 degrees; Mouse Y at 1 for a second
        // pitches the camera to 330, 30 degrees up.
        Input.SetAxis("Mouse X", 0.9f);
        EngineHost.Seconds(0.5f);
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 1);
        EngineHost.Seconds(1);
        Input.SetAxis("Mouse Y", 0);
        Assert.InRange(t.eulerAngles.y, 44, 46);
        Assert.InRange(Camera.main.transform.eulerAngles.x, 329.9f, 330.1f);
        // Q jumps above 1.5 and lands back at 1 within a second; F without fuel leaves the player
        // on the ground.
        Tap(KeyCode.Q);
        EngineHost.Frames(10);
        Assert.True(t.position.y > 1.5f);
        Assert.True(Until(() => t.position.y < 1.001f, 1));
        Tap(KeyCode.F);
        EngineHost.Frames(5);
        Assert.Equal(1, t.position.y, 2);

        // The jetpack pick-up gives 30 fuel and swaps the Jump button for Fly; five frames of F
        // then climb above 2 and burn 1 fuel.
        t.position = Of<Transform>("PickUp_Jetpack").position;
        EngineHost.Frames(2);
        t.position = new Vector3(0, 1, 0);
        EngineHost.Step();
        Assert.Equal((30f, "Jetpack"), (pa.jetpackFuel, Text("Player_Notification")));
        Assert.Equal((true, null), (GameObject.Find("Fly") != null, GameObject.Find("Jump")));
        Press("Fly");
        EngineHost.Frames(5);
        Tap(KeyCode.F);
        EngineHost.Frames(5);
        Assert.True(t.position.y > 2);
        Assert.Equal(29, pa.jetpackFuel);

        Player_Offline_Health ph = Player.GetComponent<Player_Offline_Health>();
        // The shield pick-up blocks damage and shows the shield for 20 seconds, then both return
        // to normal.
        t.position = Of<Transform>("PickUp_Shield").position;
        EngineHost.Frames(2);
        t.position = new Vector3(0, 1, 0);
        Assert.Equal((false, true), (ph.canTakeDamage, ph.Shield.activeSelf));
        EngineHost.Seconds(20.1f);
        Assert.Equal((true, false), (ph.canTakeDamage, ph.Shield.activeSelf));
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void BotsDodgeAThrownPowerAndTheirOwnPowersKill()
    {
        Scenes.Boot();
        Scenes.OfflineMatch(1);
        GameObject bot = Bots[0];
        EngineHost.Step();
        Time.captureFramerate = 10;   // thrown in a frame hitch, the power keeps its speed
        Tap(KeyCode.E);
        Time.captureFramerate = 0;
        // Throwing takes one power from 10, leaving 9.
        Assert.Equal((1, 9), (Object.FindObjectsOfType<superPowerScript>().Length, Player.GetComponent<Player_Offline_Shooting>().curPowerUps));
        // The thrown power flies at 50 even when thrown with captureFramerate set.
        Assert.Equal(50, Object.FindObjectOfType<superPowerScript>().GetComponent<Rigidbody>().velocity.magnitude, 3);
        // The bot's DetectPowers notices the power within a second, and the bot moves more than 1
        // unit sideways from SP3 and stays unhurt.
        Assert.True(Until(() => bot.GetComponent<DetectPowers>().superPComing, 1));
        EngineHost.Seconds(1);
        Assert.True(Mathf.Abs(bot.transform.position.x - GameObject.Find("SP3").transform.position.x) > 1);
        Assert.Equal(100, bot.GetComponent<Enemy_Health>().health);

        bot.GetComponent<Enemy_Shooting>().chanceToThrowPower = 1000;   // out of 1000: it throws whenever it may
        Time.captureFramerate = 30;   // a slower device: the bot's power flies as fast
        Input.Press(KeyCode.W);
        // Walking past z 8 brings the player into the bot's sight, as in the spotting test.
        Until(() => Player.transform.position.z > 8, 1.5f);
        Input.Release(KeyCode.W);
        Assert.True(Until(() => Object.FindObjectsOfType<superPowerScript>().Any(s => s.player == bot), 3));
        // The bot's power also flies at 50 at this frame rate, and it kills the player within 3
        // seconds.
        Assert.Equal(50, Object.FindObjectsOfType<superPowerScript>().First(s => s.player == bot).GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.True(Until(() => Player.GetComponent<Player_Offline_Health>().isDead, 3));
        Assert.InRange(bot.GetComponent<Enemy_Shooting>().curPowerUps, 0, 9);
        Assert.Equal("Bot: BatGuy Killed you.", Text("Notification_Text"));
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void BotsIdleThenPatrolCollectPickUpsNearThemJumpCratesOnceAndGoBackWhenStuck()
    {
        Setup();
        AddBot(3);
        AddBot(6);
        Scenes.OfflineMatch(0);
        // The bot from slot 3 idles at first; the one from slot 6 walks to the Havoc pick-up
        // within 3 seconds and switches its collider off.
        Enemy_AI idler = Bots[0].GetComponent<Enemy_AI>();
        GameObject collector = Bots[1];
        EngineHost.Step();
        Assert.False(idler.canMove);
        Assert.True(Until(() => collector.GetComponentInChildren<Enemy_Weapons>().currentGunStats.name == "Havoc", 3));
        Assert.False(Of<BoxCollider>("PickUp_Havoc").enabled);
        // With jetpack fuel it jumps a crate ahead once; the crate gone, it stays on the ground.
        idler.GetComponent<Enemy_Ability>().ApplyAbility("Jetpack");
        GameObject crate = CrateAhead(idler.gameObject);
        // With fuel and a crate ahead it rises above 1.5 within half a second; with the crate
        // moved far away it lands and stays at height 1.
        Assert.True(Until(() => idler.transform.position.y > 1.5f, 0.5f));
        crate.transform.position = new Vector3(50, 1, -50);
        Assert.True(Until(() => idler.transform.position.y < 1.01f, 5));
        EngineHost.Seconds(1);
        Assert.Equal(1, idler.transform.position.y, 2);
        // Within 15 seconds the idler starts moving and changes position over half a second.
        Assert.True(Until(() => idler.canMove, 15));
        Vector3 at = idler.transform.position;
        EngineHost.Seconds(0.5f);
        Assert.NotEqual(at, idler.transform.position);

        // Held in place (a wall it walks into) by a pick-up far from any foe, it goes back to its start.
        idler.gameObject.SetActive(false);
        Player.transform.position = new Vector3(0, 1, -60);
        // Enemy_Movement off keeps the collector from walking, and with the player far away at z
        // -60 it must still end exactly on SP6 within 16 seconds.
        collector.GetComponent<Enemy_Movement>().enabled = false;
        collector.transform.position = new Vector3(-6, 1, 8);
        Assert.True(Until(() => collector.transform.position == GameObject.Find("SP6").transform.position, 16));
        Assert.Empty(EngineHost.exceptions);
    }

    // A foe in sight is attacked though a later foe in range is behind cover.
    [Fact]
    public void ABotAttacksAFoeInSightThoughAnotherIsBehindCover()
    {
        Setup();
        AddBot(0);
        AddBot(3);
        Scenes.OfflineMatch(0);
        EngineHost.Step();
        Enemy_AI ai = Bots[1].GetComponent<Enemy_AI>();
        Vector3 at = ai.transform.position;
        // The player, 10 to the right and 20 ahead, is in clear view; the other bot, 10 to the
        // left and 20 ahead, has a crate at (-5, 0, 10), the midpoint of the line to it.
        Player.transform.position = at + new Vector3(10, 0, 20);
        Bots[0].transform.position = at + new Vector3(-10, 0, 20);
        new GameObject("Crate", typeof(BoxCollider)).transform.position = at + new Vector3(-5, 0, 10);
        Assert.True(Until(() => ai.canShoot, 0.5f));
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void PauseStopsTheBotsAndItsButtonsRetryOrLeave()
    {
        Scenes.Boot();
        Scenes.OfflineMatch(1);
        GameObject bot = Bots[0];
        // P pauses the match: bots hide, the camera's Blur turns on, and the labels read PAUSED
        // and RESTART; pressing Pause again resumes.
        Tap(KeyCode.P);
        Assert.Equal(("PAUSED", "RESTART"), (Text("Respawn_Label"), Text("Offline_UI/Respawn_UI/Retry/Text")));
        Assert.Equal((false, true), (bot.activeSelf, Camera.main.GetComponent<Blur>().enabled));
        Press("Pause");
        Assert.Equal((true, null), (bot.activeSelf, GameObject.Find("Respawn_UI")));
        Press("Pause");
        GameObject before = Player;
        // Retry reloads Offline_Scene with a new player object and the same single bot.
        Press("Retry");
        EngineHost.Step();
        Assert.Equal(("Offline_Scene", 1), (Active, Bots.Length));
        Assert.NotSame(before, Player);
        Press("Pause");
        // Main_Menu goes to Start_Main and drops Offline_Manager.
        Press("Main_Menu");
        EngineHost.Step();
        Assert.Equal("Start_Main", Active);
        Assert.Null(Object.FindObjectOfType<Offline_Manager>());
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void OpenedWithoutTheSetupItIsFakeOfflineWithRandomBotsAgainstAll()
    {
        Scenes.Boot();
        // Loaded without Offline_Setup, the scene runs FakeOffline with 2 to 6 bots, all on
        // PlayerTeam, red and marked againstAll, and the player targets PlayerTeam.
        Scenes.Load("Offline_Scene");
        EngineHost.Step();
        GameObject[] bots = Bots;
        Assert.True(Om.FakeOffline);
        Assert.InRange(bots.Length, 2, 6);
        Assert.Equal(bots.Length, Om.nOofFakeBots);
        Assert.All(bots, b => Assert.Equal(("PlayerTeam", true, Color.red), (b.tag, b.GetComponent<Enemy_AI>().againstAll, b.transform.GetChild(0).GetComponent<Renderer>().material.color)));
        // Rows 1 to n list the bots in allBots order.
        Assert.Equal(bots.Select(b => b.name), Enumerable.Range(1, bots.Length).Select(i => Row(i)));
        Assert.Equal("PlayerTeam", Player.GetComponent<Auto_Targetting>().targetTagName);
        Assert.True(Object.FindObjectOfType<Arena_Selection>().arenas[Db.myLevelIndex].activeSelf);
        // Five seconds of play must raise no exceptions.
        EngineHost.Seconds(5);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void TheCameraEffectsFollowTheSettingsAndChatPlaysItsSounds()
    {
        Scenes.Boot();
        // A Settings_Database made before the match supplies edge detection and camera blur;
        // anti-aliasing stays off.
        Settings_Database sd = new GameObject("Settings_Database").AddComponent<Settings_Database>();
        sd.EdgeDetection = sd.CameraBlur = true;
        Scenes.OfflineMatch(0);
        Camera cam = Camera.main;
        Assert.Equal((true, false, true), (cam.GetComponent<EdgeDetection>().enabled, cam.GetComponent<Antialiasing>().enabled, cam.GetComponent<MotionBlur>().enabled));
        // Chat opens no window at first; 2 seconds later it does, and Say_Yay plays its sound once
        // and closes the window.
        Press("Chat");
        Assert.Null(GameObject.Find("Chat_Window"));
        EngineHost.Seconds(2);
        Press("Chat");
        Press("Say_Yay");
        Assert.Equal((1, null), (Of<AudioSource>("Yay_Sound").timesPlayed, GameObject.Find("Chat_Window")));
        Assert.Empty(EngineHost.exceptions);
    }
}
