/*
 * Health of a networked player. The server owns currentHealth: shots reach it through the
 * shooter's command (DeductHealth), respawn and super death through Player_Death's commands.
 * The local player watches it: at zero it hands on to Player_Death.DisablePlayer and counts the
 * death; the server tells every client who killed whom, and the killer's own client counts the
 * kill. Enabled only on the local player when the game begins.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Player_Health : NetworkBehaviour {

	Player_Death pd;

	public RawImage healthUI;
	public GameObject Shield;

	public int maxHealth = 100;
	[SyncVar]
	public int currentHealth = 100;

	public bool canDie = true;
	public bool canTakeDamage = true;
	public bool isDead;

	public GameObject lastShooter;

	public Image bloodHud;
	public float bloodRemoveSpeed = 1;

	Vector3 initVals;
	int tempHealth;
	bool tempShield = true;

	void Start () {
		pd = GetComponent<Player_Death> ();
		initVals = healthUI.rectTransform.localScale;
		tempHealth = currentHealth;
	}

	void Update () {
		if (!isLocalPlayer)
			return;
		if (currentHealth <= 0) {
			OnDeath ();
		}
		SetHealthBar ();
		MakeBloodHudTransparent ();
		if (currentHealth < tempHealth) {
			ShowDamageIndication ();
		}
		tempHealth = currentHealth;

		Shield.SetActive (!canTakeDamage);
		//The shield is checked on the server, where the damage is dealt
		if (canTakeDamage != tempShield) {
			CmdProvideShieldToServer (canTakeDamage);
			tempShield = canTakeDamage;
		}
	}

	//The blood HUD lies in the scene's UI, which is switched on when the game begins
	public void FindBloodHud () {
		bloodHud = GameObject.Find ("BloodHud").GetComponent<Image> ();
	}

	void OnDeath () {
		if (canDie && !isDead) {
			canDie = false;
			pd.PlayDeathAnimation ();
			pd.DisablePlayer ();
			//The scoreboard halves the deaths it shows and scores: a death counts two
			GetComponent<Player_ScoreBoard> ().playerDeaths += 2;
		}
	}

	//Server: called from the shooter's command
	public void DeductHealth (int dmg, GameObject shooter) {
		if (canTakeDamage && currentHealth > 0) {
			lastShooter = shooter;
			NetworkcurrentHealth = Mathf.Max (currentHealth - dmg, 0);
			if (currentHealth == 0) {
				RpcKilledBy (shooter);
			}
		}
	}

	//Server: respawn
	public void ResetHealth () {
		NetworkcurrentHealth = maxHealth;
		lastShooter = null;
	}

	//Server: hit by a super power
	public void DepleteHealth () {
		if (currentHealth > 0) {
			NetworkcurrentHealth = 0;
			if (lastShooter != null) {
				RpcKilledBy (lastShooter);
			}
		}
	}

	[Command]
	void CmdProvideShieldToServer (bool b) {
		canTakeDamage = b;
	}

	[ClientRpc]
	void RpcKilledBy (GameObject killer) {
		FindObjectOfType<World_Notifications> ().GiveDeathNotification (killer.name, transform.name);
		if (killer.GetComponent<Player_Health> ().isLocalPlayer) {
			killer.GetComponent<Player_ScoreBoard> ().playerKills++;
		}
	}

	void SetHealthBar () {
		float healthPercent = (float)currentHealth / (float)maxHealth;
		healthUI.rectTransform.localScale = new Vector3 (healthPercent * initVals.x, initVals.y, initVals.z);
	}

	void MakeBloodHudTransparent () {
		if (bloodHud.color.a > 0) {
			bloodHud.color -= new Color (0, 0, 0, 0.05f * bloodRemoveSpeed);
		}
	}

	void ShowDamageIndication () {
		bloodHud.color = new Color (1, 1, 1, 0.8f);
	}

	public int NetworkcurrentHealth {
		get { return currentHealth; }
		set { SetSyncVar (value, ref currentHealth, 1u); }
	}
}
