/*
 * Sends a message to the World_Notifications of every player. Called on the server (from a
 * command, or by the host).
 */
using UnityEngine;
using UnityEngine.Networking;

public class Player_World_Notification : NetworkBehaviour {

	public void GiveNotification (string message) {
		RpcGiveNotification (message);
	}

	[ClientRpc]
	void RpcGiveNotification (string message) {
		FindObjectOfType<World_Notifications> ().GiveDeathNotification (message);
	}
}
