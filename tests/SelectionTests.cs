/*
 * Drives the character selection screens through scene loads and simulated button presses, then
 * checks which model is shown, whether the lock marker is up, which scene is active and what index
 * the persisted Database holds. Open boots, saves each given PlayerPrefs key as 1 before loading
 * the scene, and steps one frame before returning the currentModel. Press also steps a frame, so a
 * handler's effect can be asserted straight after. Every test ends by asserting that EngineHost
 * recorded no exceptions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Character selection (currentModel, lockedManager, Unity_Ad_Play_Selection, Database).
public class SelectionTests
{
    static currentModel Open(string scene, params string[] unlocked)
    {
        Scenes.Boot();
        foreach (string key in unlocked) PlayerPrefs.SetInt(key, 1);
        Scenes.Load(scene);
        EngineHost.Step();
        return Object.FindObjectOfType<currentModel>();
    }

    static void Press(string button) { GameObject.Find(button).GetComponent<Button>().Press(); EngineHost.Step(); }
    /// <summary>
    /// GameObject.Find returns only active objects, so Locked is true only while an active object
    /// named "Locked" exists.
    /// </summary>
    static bool Locked => GameObject.Find("Locked") != null;
    static Database Db => GameObject.Find("DATABASE").GetComponent<Database>();
    /// <summary>
    /// Null while no active Ad_Dialogue exists; otherwise this is the text of the dialogue's first
    /// child.
    /// </summary>
    static string AdMessage => GameObject.Find("Ad_Dialogue")?.transform.GetChild(0).GetComponent<Text>().text;

    /// <summary>
    /// Only presses Next, so index must be one that Next can reach from curIndex, or the loop never
    /// ends.
    /// </summary>
    static void ShowCharacter(currentModel cm, int index)
    {
        while (cm.curIndex != index) Press("Next");
    }

    [Fact]
    public void ChooseACharacterForAnOfflineMatch()
    {
        currentModel cm = Open("Offline_Sel");
        Assert.Equal(new[] { 0 }, Shown(cm));
        Press("Next");
        Assert.Equal(new[] { 1 }, Shown(cm));
        Assert.Same(cm.models[1].transform.GetChild(0).GetComponent<Animator>(), cm.curAnim);
        Assert.False(Locked);
        Press("Select");
        Assert.Equal("Offline_Setup", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Db.myModelIndex);

        Scenes.Load("Offline_Sel");   // the kept DATABASE wins over the scene's own
        // A second Database here would mean the scene's own copy survived next to the kept one.
        Assert.Single(Object.FindObjectsOfType<Database>());
        Assert.Equal(new[] { 1 }, Shown(Object.FindObjectOfType<currentModel>()));
        Assert.Empty(EngineHost.exceptions);
    }

    /// <summary>
    /// Indexes of the active models, for example { 1 } after one Next from the first character.
    /// </summary>
    static int[] Shown(currentModel cm) => Enumerable.Range(0, cm.models.Length).Where(i => cm.models[i].activeSelf).ToArray();

    [Fact]
    public void ALockedCharacterCantBeChosenAndTheVideoIsNotReady()
    {
        currentModel cm = Open("Offline_Sel");
        Press("Previous");
        // Previous from the first character wraps around to index 24.
        Assert.Equal(24, cm.curIndex);
        Assert.True(Locked);
        Press("Select");
        // The tuple checks that the scene stayed put and the stored index is still the default 0.
        Assert.Equal(("Offline_Sel", 0), (SceneManager.GetActiveScene().name, Db.myModelIndex));
        Assert.Null(AdMessage);
        Press("Watch_Video");
        Assert.Equal("The video ads are not ready yet, try after some time.", AdMessage);
        Press("OK");
        Assert.Null(AdMessage);
        Assert.Equal(("Offline_Sel", 0), (SceneManager.GetActiveScene().name, Db.myModelIndex));
        Assert.Empty(EngineHost.exceptions);
    }

    // Only a finished video (which only a test can make happen) lets a locked character be played.
    [Theory]
    [InlineData("Offline_Sel", ShowResult.Finished, "Offline_Setup", 24)]
    [InlineData("Offline_Sel", ShowResult.Skipped, "Offline_Sel", 0)]
    [InlineData("Selection", ShowResult.Finished, "Selection", 24)]
    public void AFinishedVideoLetsALockedCharacterBePlayed(string scene, ShowResult result, string then, int model)
    {
        currentModel cm = Open(scene);
        Press("Previous");
        // Forces the ad to be ready with the chosen result; the finally restores the not-ready
        // defaults even if the press throws, so later tests see no ready ad.
        AdsTestHook.ready = true;
        AdsTestHook.result = result;
        try { Press("Watch_Video"); }
        finally { AdsTestHook.ready = false; AdsTestHook.result = ShowResult.Finished; }
        // Finished on Offline_Sel stores 24 and moves to Offline_Setup; Skipped stores nothing;
        // Finished on Selection stores 24 but stays on the scene.
        Assert.Equal((then, model), (SceneManager.GetActiveScene().name, Db.myModelIndex));
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void OnlineSelectionKeepsTheChoiceForTheGameHostedFromThere()
    {
        currentModel cm = Open("Selection", "Wonder_UL");
        ShowCharacter(cm, 3);
        Assert.False(Locked);
        Press("Select");
        // Select on Selection stores the index without leaving the scene.
        Assert.Equal(("Selection", 3), (SceneManager.GetActiveScene().name, Db.myModelIndex));
        ShowCharacter(cm, 6);
        Assert.True(Locked);
        Press("Select");
        // Select on the locked index 6 leaves the earlier choice 3 in place.
        Assert.Equal(3, Db.myModelIndex);
        Assert.NotNull(GameObject.Find("Network_Manager").GetComponent<CustomHUD>());
        Assert.Empty(EngineHost.exceptions);
    }

    // The characters the market sells stay locked until their key is saved.
    [Fact]
    public void TheLockListFollowsTheMarketsUnlocks()
    {
        currentModel cm = Open("Offline_Sel", "Wonder_UL", "Hulk_UL", "RaOne_UL");
        // Walks forward through every index in turn and keeps those where the lock marker shows.
        var locked = Enumerable.Range(0, cm.models.Length).Where(i => { ShowCharacter(cm, i); return Locked; }).ToArray();
        Assert.Equal(new[] { 6, 7, 8, 11, 12, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23 }, locked);
        Assert.Empty(EngineHost.exceptions);
    }
}
