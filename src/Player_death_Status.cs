/*
 * Copies the local player's dead flag into a networked field, sending it to the server only when
 * it changes. On every other copy, the flag switches the player's collider off while dead and back
 * on once alive.
 */
using UnityEngine;
using UnityEngine.Networking;
public class Player_death_Status : NetworkBehaviour {
	[SyncVar]public bool isDead = false;
	bool lastSentIsDead = false;
	
	// Update is called once per frame
	void Update () {
		if (isLocalPlayer) {
			NetworkisDead = GetComponent<Player_Health> ().isDead;
			// The command goes out once per change rather than every frame.
			if (lastSentIsDead != isDead) {
				TransmitDeathStatus ();
				lastSentIsDead = isDead;
			}
		} 
		UpdateDeath ();
	}
	[ClientCallback]
	void TransmitDeathStatus(){
		if (!NetworkClient.active) {
			return;
		}
		if (isLocalPlayer) {
			CmdDeathToServer (isDead);
		}
	}
	[Command]
	void CmdDeathToServer(bool b){
		NetworkisDead = b;
	}
	void UpdateDeath(){
		if (!isLocalPlayer) {
			if (isDead) {
				GetComponent<CapsuleCollider> ().enabled = false;
			}
			if (!isDead) {
				GetComponent<CapsuleCollider> ().enabled = true;
			}
		}
	}
	public bool NetworkisDead {
		get { return isDead; }
		set { SetSyncVar (value, ref isDead, 1u); }
	}
}
