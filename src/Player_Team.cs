/*
 * The team of a networked player (hero or villain) in team matches. The local player's choice is
 * sent to the server until the game begins. haveStash is set by the bank stash when this player
 * picks it up.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Player_Team : NetworkBehaviour {

	public bool isTeamMatch;
	public bool haveStash;
	public bool stopTransmitting;

	[SyncVar]
	public bool isHero = true;
	bool tempHero = true;

	void Update () {
		if (isLocalPlayer && !stopTransmitting && isHero != tempHero) {
			CmdProvideTeamToServer (isHero);
			tempHero = isHero;
		}
	}

	public bool belongsToHero () {
		return isHero;
	}

	public void IAmHero () {
		isHero = true;
	}

	public void IAmVillain () {
		isHero = false;
	}

	//Called by the host: every client counts the heroes' point
	public void IncreaseHeroScore () {
		RpcIncreaseHeroScore ();
	}

	[Command]
	void CmdProvideTeamToServer (bool b) {
		NetworkisHero = b;
	}

	[ClientRpc]
	void RpcIncreaseHeroScore () {
		FindObjectOfType<Online_Game_Mod> ().heroScore++;
	}

	public bool NetworkisHero {
		get { return isHero; }
		set { SetSyncVar (value, ref isHero, 1u); }
	}
}
