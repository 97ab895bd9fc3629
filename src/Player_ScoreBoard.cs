/*
 * Each player object keeps its own kills, deaths and score, and also builds a scoreboard from
 * every player object. Update finds the TextArrays object if it is missing and reruns Start to
 * cache its texts. While stopFindingPlayers is false, it rescans for players once a second. Each
 * frame it copies every player's values into parallel arrays, writes them into the UI texts, shows
 * or hides the board, and recomputes its own score.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Player_ScoreBoard : MonoBehaviour {
    public Player_ScoreBoard [] players;
	public bool showScores;

    public string[] pNames;
	public int[] pKills;
	public int[] pDeaths;
	public int[] pScores;

	Text[] Name_Texts,Kill_Texts,Death_Texts,Score_Texts;

    public string playerName = "Unnamed";
	public int playerKills;
	public int playerDeaths;
	public int playerScore;

    [SerializeField]
    public TextArrays ta;
    GameObject ScoreBoard;

    [SerializeField]
    int numberOfPlayers;

    float timer;
	public bool stopFindingPlayers;

    void Start(){
        // With no TextArrays yet, Start does nothing; Update finds one later and calls Start
        // again.
        if (ta == null) return;
        ScoreBoard = ta.Scoreboard;
        transform.name = playerName;
        Name_Texts = ta.playerNamesTexts;
        Kill_Texts = ta.playerKillsTexts;
        Death_Texts = ta.playerDeathsTexts;
        Score_Texts = ta.playerScoresTexts;
    }
    void Update(){
        if (ta == null)
        {
            ta = FindObjectOfType<TextArrays>();
            if (ta == null) return;
            Start();
        }
		// The timer counts down and is clamped at 0, and at 0 the players are rescanned and the
		// timer reset to 1 second; it starts at 0, so the first pass scans at once.
		if (stopFindingPlayers == false) {
			if (timer > 0)
				timer -= Time.deltaTime;
			if (timer < 0)
				timer = 0;
			if (timer == 0) {
				players = FindObjectsOfType<Player_ScoreBoard> ();
				timer = 1f;
			}
		}
        numberOfPlayers = players.Length;
        // The arrays only grow; stale entries past numberOfPlayers stay but are never shown,
        // because the List methods check i < numberOfPlayers.
        if (pNames.Length < numberOfPlayers) {
            pNames = new string[numberOfPlayers]; pKills = new int[numberOfPlayers]; pDeaths = new int[numberOfPlayers]; pScores = new int[numberOfPlayers];
        }
        transform.name = playerName;

        if (players.Length > 0) {
            for (int i = 0; i < numberOfPlayers; i++) {
                pNames [i] = players [i].playerName;
				pDeaths [i] = players[i].playerDeaths;
				pKills [i] = players[i].playerKills;
				pScores [i] = players[i].playerScore;
            }
        }
       
        ListNames();
		ListKills ();
		ListDeaths ();
		ListScores ();

        if (showScores == true)
        {
            ScoreBoard.SetActive(true);
        }
        else
        {
            ScoreBoard.SetActive(false);
        }
		// Uses integer division, so 5 kills and 3 deaths give 15 - 1 = 14; it runs after the
		// lists, so the shown score is a frame behind.
		playerScore = playerKills * 3 - playerDeaths/2;
    }

    void ListNames()
    {
        // Text slots beyond the player count show "N/A", and players beyond the slot count are not
        // shown.
        for (int i = 0; i < Name_Texts.Length; i++)
        {
            if (i < numberOfPlayers)
            {
				Name_Texts [i].text = pNames [i];
            }
            else
            {
                Name_Texts[i].text = "N/A";
            }
        }
    }
	void ListKills()
	{
		for (int i = 0; i < Kill_Texts.Length; i++)
		{
			if (i < numberOfPlayers)
			{
				Kill_Texts [i].text = pKills[i].ToString();
			}
			else
			{
				Kill_Texts[i].text = "-";
			}
		}
	}
	void ListDeaths()
	{
		for (int i = 0; i < Death_Texts.Length; i++)
		{
			if (i < numberOfPlayers)
			{
				// Deaths are shown halved with integer division, so a stored 3 is shown as 1.
				Death_Texts [i].text = (pDeaths[i]/2).ToString();
			}
			else
			{
				Death_Texts[i].text = "-";
			}
		}
	}
	void ListScores()
	{
		for (int i = 0; i < Score_Texts.Length; i++)
		{
			if (i < numberOfPlayers)
			{
				Score_Texts [i].text = pScores[i].ToString();
			}
			else
			{
				Score_Texts[i].text = "-";
			}
		}
	}
}
