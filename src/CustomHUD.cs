/*
 * On the object "Network_Manager": starts online play as host or joins a host's game at the
 * address typed in, telling the Database whether this player is the host, and disconnects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class CustomHUD : MonoBehaviour {

	public InputField ipAddress;

	public void StartupHost () {
		GameObject.Find ("DATABASE").GetComponent<Database> ().AmIHost = true;
		GetComponent<NetworkManager> ().StartHost ();
	}

	public void JoinGame () {
		GameObject.Find ("DATABASE").GetComponent<Database> ().AmIHost = false;
		GetComponent<NetworkManager> ().networkAddress = ipAddress.text;
		GetComponent<NetworkManager> ().StartClient ();
	}

	public void DisconnectGame () {
		GetComponent<NetworkManager> ().StopHost ();
		Destroy (gameObject);   // the next visit's own Network_Manager goes online
	}
}
