/*
 * Handles a networked player's death and respawn. On death, DisablePlayer freezes movement, shows
 * the death UI and hides the gun. In Loot the Bank mode it also resets the stash if this player
 * carries it. On respawn, EnablePlayer moves the player to a random spawn point and asks the
 * server to restore health. FillSpawnPoints must run before any respawn so RandomizePosition has
 * points to pick from. The UI manager and game-mode object are found only on the local player, so
 * DisablePlayer relies on being called there.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Player_Death : NetworkBehaviour {
	Player_Health healthScript;
	Player_Movement plM;
	UIManager uim;
	public currentModel playerModels;
	[SerializeField] GameObject[] spawnPoints;
	public GameObject Gun;
	public Animator anime;
	public Online_Game_Mod OGM;
	// Use this for initialization
	void Start () {
		healthScript = GetComponent <Player_Health> ();
		plM = GetComponent <Player_Movement> ();
		anime = transform.Find ("Models").GetComponent <currentModel> ().curAnim;
		if (isLocalPlayer) {
			uim = FindObjectOfType<UIManager> ();
			OGM = FindObjectOfType<Online_Game_Mod> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A remote player's animator is fetched again every frame, so a swapped character model is
		// picked up. The local player refetches only after losing it.
		if (anime == null) {
			anime = transform.Find ("Models").GetComponent <currentModel> ().curAnim;
		}
		if (!isLocalPlayer) {
			anime = transform.Find ("Models").GetComponent <currentModel> ().curAnim;
		}
	}
	public void DisablePlayer(){
		healthScript.isDead = true;
		plM.DeadGame (true);
		uim.ShowDeadUI ();
		Gun.SetActive (false);
		// Only the carrier of the stash resets it, so one death triggers a single reset.
		if (OGM.selectedMod == Online_Game_Mod.GameMod.LootTheBank && GetComponent <Player_Team>().haveStash)
        {
			OGM.ResetStash ();
			Debug.LogError ("Stash reset called by: " + transform.name);
        }
	}
	public void EnablePlayer(){
		healthScript.canDie = true;
		healthScript.isDead = false;
		// The player is moved before health is restored, so it comes back at the spawn point
		// rather than where it fell.
		RandomizePosition ();
		CmdRespawnOnServer ();
		plM.DeadGame (false);
		Gun.SetActive (true);
	}
	[Command]
	void CmdRespawnOnServer(){
		healthScript.ResetHealth ();
	}
	public void SuperDeath(){
		CmdSuperDeathOnServer ();
	}
	[Command]
	void CmdSuperDeathOnServer(){
		healthScript.DepleteHealth ();
	}
	public void FillSpawnPoints() {
		if (GetComponent <Player_Team> ().isTeamMatch) {
			if (GetComponent <Player_Team> ().belongsToHero ()) {
				spawnPoints = GameObject.FindGameObjectsWithTag ("Spawn_Points");
			} else if (!GetComponent<Player_Team> ().belongsToHero ()) {
				spawnPoints = GameObject.FindGameObjectsWithTag ("Spawn_Points_Villain");
			}
		} else {
			spawnPoints = GameObject.FindGameObjectsWithTag ("Spawn_Points");
		}
	}
	public void PlayNormalAnimation(){
		// Layer -1 plays the first state found with this name on any layer.
		anime.Play ("New State", -1);
	}
	public void PlayDeathAnimation(){
		anime.Play ("Death", -1);
	}
	public void RandomizePosition(){
		// The upper bound is exclusive, so with four points the index is 0 to 3. At least one
		// point must exist.
		int rando = Random.Range (0,spawnPoints.Length);
        transform.position = spawnPoints[rando].transform.position;
	}
}
