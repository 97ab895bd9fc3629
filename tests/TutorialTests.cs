/*
 * Plays the Tut scene's tutorial through button presses, raw pointer events and cross-platform
 * input axes, checking each dialogue heading, which controls are enabled, how the player moves,
 * enemy health, tutorialProgress and the First_Time preference. Unlike in SelectionTests, Press
 * here does not step the engine, so time moves on only through EngineHost.Seconds, Frames and
 * Step. Each dialogue opens about a second after the previous step, which is why the steps are 1.1
 * seconds apart. ToAiming replays the early steps for the tests that start at aiming, and one test
 * pages through the how-to-play pictures.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The tutorial in Tut (tutorial_manager, tutorialEnemy) and the how-to-play pictures (Tutorial_Manager_New).
public class TutorialTests
{
    static tutorial_manager OpenTut()
    {
        Scenes.Boot();
        // Axes are cleared before loading so that a value left over from an earlier test cannot
        // move or turn the player.
        CrossPlatformInputManager.ClearAxes();
        Scenes.Load("Tut");
        return Object.FindObjectOfType<tutorial_manager>();
    }

    /// <summary>
    /// Leaves the frame unstepped; the following Seconds or Frames call lets the handlers' effects
    /// show.
    /// </summary>
    static void Press(string path) => GameObject.Find(path).GetComponent<Button>().Press();

    // The event system's part: a finger goes down on the object, maybe drags, and lifts unless held.
    static void Touch(string path, bool hold = false)
    {
        GameObject g = GameObject.Find(path);
        // Every pointer-down handler on the object gets an event at the object's own position;
        // with hold set, the finger stays down so Drag and Lift can follow.
        foreach (IPointerDownHandler h in g.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData(g.transform.position));
        if (!hold) Lift(path);
    }
    static void Drag(string path, Vector2 by)
    {
        GameObject g = GameObject.Find(path);
        // The drag point is the object's position plus the offset, so (0, 300) pushes a joystick
        // 300 units straight up.
        foreach (IDragHandler h in g.GetComponents<IDragHandler>()) h.OnDrag(new PointerEventData((Vector2)g.transform.position + by));
    }
    static void Lift(string path)
    {
        GameObject g = GameObject.Find(path);
        foreach (IPointerUpHandler h in g.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData(g.transform.position));
    }

    static void Shows(tutorial_manager tm, string heading)
    {
        Assert.True(tm.dialogueWindow.activeSelf);
        Assert.Equal(heading, tm.dialogueHeading.text);
    }

    // Health bar, moving, jumping, looking and sensitivity, up to the aiming dialogue.
    static tutorial_manager ToAiming()
    {
        tutorial_manager tm = OpenTut();
        // 1.1 seconds is past the one-second delay, since at 0.9 seconds no dialogue is open yet.
        EngineHost.Seconds(1.1f);
        Press("Canvas/Dialogue/OkGotIt");
        EngineHost.Seconds(1.1f);
        // A touch that lifts at once is enough to complete the movement step.
        Touch("LeftJoystick/Joystick");
        EngineHost.Seconds(1.1f);
        Press("Canvas/Jump");
        EngineHost.Seconds(1.1f);
        Touch("Canvas/TouchPad");
        EngineHost.Seconds(1.1f);
        Press("Canvas/Dialogue/OkGotIt");
        EngineHost.Seconds(1.1f);
        Shows(tm, "Aiming");
        return tm;
    }

    // As the first character, as a flyer (his Jetpack button stands for Jump) and as model 23.
    [Theory]
    [InlineData(0, "Jump")]
    [InlineData(6, "Jetpack")]
    [InlineData(23, "Jump")]
    public void TutorialRunsFromTheHealthBarToTheMenu(int model, string jumpButton)
    {
        // A new user, the character chosen in Offline_Sel, presses Offline in the menu: the tutorial comes first.
        Scenes.Boot();
        CrossPlatformInputManager.ClearAxes();
        Scenes.Load("Offline_Sel");
        // Database survives the scene change, so the index set here is the character the tutorial
        // spawns.
        Object.FindObjectOfType<Database>().myModelIndex = model;
        Scenes.Load("Start_Main");
        Press("Main Menu Canvas/Menu UI/Offline");
        Assert.Equal("Tut", SceneManager.GetActiveScene().name);
        EngineHost.Step();
        tutorial_manager tm = Object.FindObjectOfType<tutorial_manager>();
        Transform player = GameObject.Find("Player_Offline").transform;
        Assert.False(tm.healthBar.activeSelf);
        Assert.False(tm.dialogueWindow.activeSelf);
        Assert.True(tm.btm.gameObject.activeSelf);
        EngineHost.Seconds(1.1f);
        Shows(tm, "Health Bar");
        Assert.True(tm.healthBar.activeSelf);

        Press("Canvas/Dialogue/OkGotIt");
        Assert.False(tm.dialogueWindow.activeSelf);
        EngineHost.Seconds(1.1f);
        Shows(tm, "Moving");
        Assert.True(tm.leftJoyObj.GetComponent<Canvas>().enabled);
        // With the stick held up for 10 frames, the player must end up more than one unit further
        // along z.
        float z = player.position.z;
        Touch("LeftJoystick/Joystick", hold: true);
        Drag("LeftJoystick/Joystick", new Vector2(0, 300));
        EngineHost.Frames(10);
        Lift("LeftJoystick/Joystick");
        Assert.True(player.position.z > z + 1);

        EngineHost.Seconds(1.1f);
        Shows(tm, "Jumping");
        Assert.True(tm.jumpB.GetComponent<Image>().enabled);
        // The flyer, model 6, jumps with its Jetpack button and the others with Jump.
        Press("Canvas/" + jumpButton);
        EngineHost.Frames(5);
        Assert.True(player.position.y > 1.2f);

        EngineHost.Seconds(1.1f);
        Shows(tm, "Looking");
        Assert.True(tm.touchPad.activeSelf);
        Touch("Canvas/TouchPad");

        EngineHost.Seconds(1.1f);
        Shows(tm, "Sensitivity");
        Press("Canvas/Dialogue/OkGotIt");
        EngineHost.Seconds(1.1f);
        Shows(tm, "Aiming");
        Assert.True(tm.rightJoyObj.GetComponent<Canvas>().enabled);
        Assert.True(tm.wolverine.activeSelf);
        Press("Canvas/Dialogue/OkGotIt");
        // Holding the right joystick for two seconds fires long enough to bring wolverine's health
        // to 0.
        Touch("RightJoystick/Joystick", hold: true);
        EngineHost.Seconds(2);
        Lift("RightJoystick/Joystick");
        Assert.Equal(0, tm.wolverine.GetComponent<Enemy_Health>().health);

        EngineHost.Seconds(1.1f);
        Shows(tm, "Super Powers");
        Assert.True(tm.hulk.activeSelf);
        Assert.True(tm.spCounter.activeSelf);
        Press("Canvas/Dialogue/OkGotIt");
        // A swipe on the touch pad turns the player until Bulk is locked on, then the power is fired.
        Auto_Targetting at = player.GetComponent<Auto_Targetting>();
        // Turning stops after at most 300 frames even if lock-on never happens, and the axis goes
        // back to 0 so the player stops turning.
        CrossPlatformInputManager.SetAxis("Mouse X", -1);
        for (int i = 0; i < 300 && at.currentLockedTransform != tm.hulk.transform; i++) EngineHost.Step();
        CrossPlatformInputManager.SetAxis("Mouse X", 0);
        // Full health before firing shows the lock-on itself dealt no damage.
        Assert.Equal(100, tm.hulk.GetComponent<Enemy_Health>().health);
        Press("Canvas/SuperPower/Fire_Power");
        EngineHost.Seconds(1.5f);
        Assert.Equal(0, tm.hulk.GetComponent<Enemy_Health>().health);
        // The kill is credited to the player through lastShooter.
        Assert.Same(player.gameObject, tm.hulk.GetComponent<Enemy_Health>().lastShooter);

        Shows(tm, "Congratulations!");
        // First_Time stays 0 until the last dialogue is dismissed.
        Assert.Equal(0, PlayerPrefs.GetInt("First_Time"));
        Press("Canvas/Dialogue/OkGotIt");
        Assert.False(tm.dialogueWindow.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("First_Time"));
        Assert.Empty(EngineHost.exceptions);

        // BTM leaves the tutorial for the main menu.
        Press("Canvas/BTM");
        Assert.Equal("Start_Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HowToPlayPicturesStepBothWaysWrapAndGoBackToTheMenu()
    {
        OpenTut();
        Tutorial_Manager_New pictures = Object.FindObjectOfType<Tutorial_Manager_New>();
        Assert.Equal("HowToPlay_0", pictures.mainImage.sprite.name);
        Press("HowToPlay/Prev");
        // Prev from the first picture wraps to the fifth, and Next from the fifth wraps back to
        // the first.
        Assert.Equal("HowToPlay_4", pictures.mainImage.sprite.name);
        Press("HowToPlay/Next");
        Assert.Equal("HowToPlay_0", pictures.mainImage.sprite.name);
        Press("HowToPlay/Next");
        Press("HowToPlay/Next");
        Assert.Equal("HowToPlay_2", pictures.mainImage.sprite.name);
        Press("HowToPlay/Prev");
        Assert.Equal("HowToPlay_1", pictures.mainImage.sprite.name);
        Assert.Empty(EngineHost.exceptions);

        // Back also counts as finishing: First_Time becomes 1 and the menu loads.
        Press("HowToPlay/Back");
        Assert.Equal(1, PlayerPrefs.GetInt("First_Time"));
        Assert.Equal("Start_Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DialoguesWaitASecondAndOkGotItCannotSkipTheTryItSteps()
    {
        tutorial_manager tm = OpenTut();
        EngineHost.Seconds(0.9f);
        Assert.False(tm.dialogueWindow.activeSelf);
        EngineHost.Seconds(0.2f);
        Shows(tm, "Health Bar");
        Press("Canvas/Dialogue/OkGotIt");
        EngineHost.Seconds(1.1f);
        // Pressed while the Moving dialogue is open; the heading stays on Moving because only the
        // movement itself can end that step.
        Press("Canvas/Dialogue/OkGotIt");
        EngineHost.Seconds(1.1f);
        Shows(tm, "Moving");
        Assert.Equal(tutorial_manager.typeOfStates.learningMovement, tm.tutorialProgress);
        Touch("LeftJoystick/Joystick");
        EngineHost.Seconds(1.1f);
        // Likewise this press cannot skip the Jumping step.
        Press("Canvas/Dialogue/OkGotIt");
        EngineHost.Seconds(1.1f);
        Shows(tm, "Jumping");
        Assert.Equal(tutorial_manager.typeOfStates.learningJumping, tm.tutorialProgress);
        // The touch pad stays hidden until the looking step.
        Assert.False(tm.touchPad.activeSelf);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void EachTouchMovesTheTutorialOnOnlyOnce()
    {
        tutorial_manager tm = ToAiming();
        // Once aiming is open, repeating the earlier steps' inputs must not move the tutorial on:
        // it stays at learningAiming and hulk stays hidden.
        Press("Canvas/Dialogue/OkGotIt");
        Assert.False(tm.dialogueWindow.activeSelf);
        Touch("LeftJoystick/Joystick");
        Press("Canvas/Jump");
        Touch("Canvas/TouchPad");
        EngineHost.Seconds(1.1f);
        Assert.False(tm.dialogueWindow.activeSelf);
        Assert.Equal(tutorial_manager.typeOfStates.learningAiming, tm.tutorialProgress);
        Assert.False(tm.hulk.activeSelf);
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void AKillMovesTheTutorialOnOnceAndOnlyTheLastStepSavesFirstTime()
    {
        tutorial_manager tm = ToAiming();
        Press("Canvas/Dialogue/OkGotIt");
        Touch("RightJoystick/Joystick", hold: true);
        EngineHost.Seconds(2);
        Lift("RightJoystick/Joystick");
        EngineHost.Seconds(1.1f);
        Shows(tm, "Super Powers");
        Press("Canvas/Dialogue/OkGotIt");
        // Two seconds after dismissing, the dead enemy must not move the tutorial on a second
        // time.
        EngineHost.Seconds(2);
        // Joker stays dead: the super powers dialogue is not opened again.
        Assert.Equal(0, tm.wolverine.GetComponent<Enemy_Health>().health);
        Assert.False(tm.dialogueWindow.activeSelf);
        Assert.Equal(tutorial_manager.typeOfStates.learningPower, tm.tutorialProgress);
        // First_Time is still 0 at learningPower, one step before the end.
        Assert.Equal(0, PlayerPrefs.GetInt("First_Time"));
        Assert.Empty(EngineHost.exceptions);
    }
}
