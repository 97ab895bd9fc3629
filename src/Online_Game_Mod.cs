using UnityEngine;
using UnityEngine.UI;

public class Online_Game_Mod : MonoBehaviour {
	//ENUM of all Game Mods
	public enum GameMod {
		DeathMatch,
		TeamDeathMatch,
		LootTheBank
	}
//--------------------------------------------------------------------
	//This determines the Game Mod
	public GameMod selectedMod;

	//This will be the panel that let's us select the mod (ment for Host)
	public GameObject selectionPanel;
	public GameObject[] teamSelectionButtons;
	public GameObject teamUI;

	//This is the timer for the objective of the game
	public radialTimer gameTimer;
	public bool startTimer;

	//Team score integers
	public int villainScore;
	public int heroScore;

	//Score Text UI
	public Text heroScoreText;
	public Text villainScoreText;
	private int tempHST;
	private int tempVST;

    public GameObject Host;

	public bank_Stash stashObject;
	public GameObject cashObj;
	public Transform cashObjPos;

	public GameObject FactoryOrig;
	public GameObject Bank_Factory;


//--------------------------------------------------------------------
	public void DeathMatchMod() {
		selectedMod = GameMod.DeathMatch;

		Bank_Factory.SetActive(false);
		FactoryOrig.SetActive(true);
	}
	public void LootTheBankMod() {
		selectedMod = GameMod.LootTheBank;

		//This loops enables the team selection ui
		foreach(GameObject g in teamSelectionButtons) {
			g.SetActive(true);
		}
		teamUI.SetActive(true);
		
		Bank_Factory.SetActive(true);
		FactoryOrig.SetActive(false);
		//Set to TeamDeathMatch
		GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Team>().isTeamMatch = true;
	}
	public void TeamDMMod() {
		selectedMod = GameMod.TeamDeathMatch;

		//This loops enables the team selection ui
		foreach(GameObject g in teamSelectionButtons) {
			g.SetActive(true);
		}
		teamUI.SetActive(true);
		//Set to TeamDeathMatch
		GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Team>().isTeamMatch = true;
		
		Bank_Factory.SetActive(false);
		FactoryOrig.SetActive(true);
	}

	//ResetTime will reset the timer to maxAmt(uses radial Timer to know what/where max amt is stored);
	public void ResetTime() {
		gameTimer.curAmt = gameTimer.maxAmt;
	}

	private void Start() {
		tempHST = heroScore;
		tempVST = villainScore;

		//This loops disables the team selection ui
		foreach(GameObject g in teamSelectionButtons) {
			g.SetActive(false);
		}
	}
	private void Update() {
		if(startTimer) {
			gameTimer.curAmt -= Time.deltaTime * gameTimer.rate;
		}
		
		if(tempHST != heroScore || tempVST != villainScore) {
			ResetRound();
			tempHST = heroScore;
			tempVST = villainScore;
		}

		if(Host == null) {
			Player_NetworkSetup[] pns = FindObjectsOfType<Player_NetworkSetup>();
			foreach(Player_NetworkSetup p in pns) {
				if(p.amIHost) {
					Host = p.gameObject;
				}
			}
		}

		heroScoreText.text = heroScore.ToString();
		villainScoreText.text = villainScore.ToString();

		if(gameTimer.curAmt <= 0 && selectedMod == GameMod.LootTheBank) {
			print("Time Ended");
			if(Host != null) {
				Host.GetComponent<Player_World_Notification>().GiveNotification("Heroes Score!");
				GameObject getMyPlayer = GameObject.FindGameObjectWithTag("Player");
				if(getMyPlayer.GetComponent<Player_NetworkSetup>().amIHost) {
					getMyPlayer.GetComponent<Player_Team>().IncreaseHeroScore();
				}
			}
		}
	}
	public void ResetRound() {
		print("round Reset called on me");
		//Reset Timer
		ResetTime();

		//Reset and spawn cash
		stashObject.ResetStash();
		
		//Reset Position of player
		GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Death>().RandomizePosition();
	}
	//Resets Stash but doesn't actually reset the time
	public void ResetStash() {
		stashObject.ResetStash();
	}
}
