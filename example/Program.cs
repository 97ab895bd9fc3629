// The example: the host starts the game's first scene from empty PlayerPrefs and plays it as a new
// user would, printing what happened.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Boot();
        Scenes.Load("Start_Main");
        // Five frames let the menu's start-up code run before its name and coin labels are read.
        EngineHost.Frames(5);
        var menu = UnityEngine.Object.FindObjectOfType<menu_Button_Manager>();
        Console.WriteLine("Start_Main: the player got the name " + menu.Player_Name.text + ", coins: " + menu.CoinText.text);
        // Typing and then one Step let the field's handlers run before the label and the saved
        // Player_Name key are read back.
        menu.nameField.Type("Neo");
        EngineHost.Step();
        Console.WriteLine("Renamed: " + menu.Player_Name.text + " (saved: " + PlayerPrefs.GetString("Player_Name") + ")");

        GameObject.Find("Offline").GetComponent<Button>().Press();
        EngineHost.Seconds(4);
        Console.WriteLine("Offline pressed on a first launch: scene " + SceneManager.GetActiveScene().name);

        // Two bots: OfflineMatch puts them in slots 3 and 4, the side against the player.
        Scenes.OfflineMatch(2);
        Console.WriteLine("Offline_Scene: " + string.Join(", ", UnityEngine.Object.FindObjectOfType<Offline_Mod_Manager>().allBots.Select(b => b.name)));
        var player = GameObject.Find("Player_Offline");
        var notes = new System.Collections.Generic.List<string>();
        Text[] shown = { GameObject.Find("Notification_Text").GetComponent<Text>(), GameObject.Find("Achievement_Text").GetComponent<Text>() };
        // last holds each label's text from the previous frame, so a text is noted once each time
        // it appears: "" then "A", "A", "" and "A" again notes "A" twice.
        string[] last = { "", "" };
        // Mouse0 stays held for the whole loop, ten seconds of game time, and is released after
        // it.
        Input.Press(KeyCode.Mouse0);
        for (float end = Time.time + 10; Time.time < end; )
        {
            EngineHost.Step();
            for (int i = 0; i < shown.Length; i++)
            {
                if (shown[i].text != last[i] && shown[i].text != "") notes.Add(shown[i].text);
                last[i] = shown[i].text;
            }
        }
        Input.Release(KeyCode.Mouse0);
        // A further 1.1 s of game time passes before the score and the Coins_Tot key are read.
        EngineHost.Seconds(1.1f);
        var score = player.GetComponent<Player_Offline_Score>();
        Console.WriteLine("After 10 s of firing: kills " + score.noOfKills + ", deaths " + score.noOfDeaths + ", coins earned " + score.coinsEarned
            + ", coins saved " + PlayerPrefs.GetInt("Coins_Tot"));
        Console.WriteLine("Notifications: " + string.Join(" | ", notes));
        if (EngineHost.exceptions.Count > 0) Console.WriteLine(EngineHost.exceptions.Count + " script exceptions, the first: " + EngineHost.exceptions[0].Message);
    }
}
