/*
 * Lets a networked player post canned chat reactions. Each public Say method calls a matching
 * server command, then hides the chat window. On the server, each command instantiates its prefab
 * at the player's position, sends a notification through Player_World_Notification, spawns the
 * object for clients and destroys it after four seconds. A cooldown counted down in Update gates
 * only ShowChatWindow; sending a message neither checks nor resets it.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Player_Chat : NetworkBehaviour 
{
	/// <summary>
	/// Each prefab is used by exactly one command; NetworkServer.Spawn needs it to carry a
	/// NetworkIdentity.
	/// </summary>
	public GameObject yayPrefab;
	public GameObject iabPrefab;
	public GameObject coPrefab;
	public GameObject nockmPrefab;
	public GameObject kePrefab;
	public GameObject laughPrefab;
	public GameObject edPrefab;
	public GameObject bsllPrefab;
	public GameObject gmPrefab;
	public GameObject haveliPrefab;
	public GameObject cryPrefab;
	public GameObject nooPrefab;
	/// <summary>
	/// Hidden in Start and after every Say method; toggled only by ShowChatWindow.
	/// </summary>
	public GameObject chatWindow;

	/// <summary>
	/// Seconds left before ShowChatWindow may toggle the window again; Update counts it down and
	/// holds it at exactly 0.
	/// </summary>
	public float chatCoolDown = 2f;

	void Start () 
	{
		chatWindow.SetActive (false);
	}

	void Update () 
	{
		if (chatCoolDown > 0) 
		{
			chatCoolDown -= Time.deltaTime;
		}
		// The clamp matters because ShowChatWindow tests for equality with 0. For example, 0.01
		// minus a 0.016 frame gives -0.006, which would never equal 0 and would lock the window.
		if (chatCoolDown <= 0) 
		{
			chatCoolDown = 0;
		}
	}

	/// <summary>
	/// Called on the client but run on the server, so the spawn and notification happen there. The
	/// twelve commands differ only in which prefab they use.
	/// </summary>
	[Command]
	void CmdSayMessageYay()
	{
		// Uses the player's position as the server sees it when the command runs.
		GameObject yayMessage = Instantiate (yayPrefab,
			transform.position, Quaternion.identity);

		// All commands send the same text, built from this object's name, so the notification does
		// not say which message was chosen.
		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (yayMessage);
		// This four-second lifetime is the same for every message.
		Destroy (yayMessage, 4f);
	}
	[Command]
	void CmdSayMessageIAB()
	{
		GameObject iabMessage = Instantiate (iabPrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (iabMessage);
		Destroy (iabMessage, 4f);
	}
	[Command]
	void CmdSayMessageComeOn()
	{
		GameObject coMessage = Instantiate (coPrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (coMessage);
		Destroy (coMessage, 4f);
	}
	[Command]
	void CmdSayMessageNOCKM()
	{
		GameObject nockmMessage = Instantiate (nockmPrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (nockmMessage);
		Destroy (nockmMessage, 4f);
	}
	[Command]
	void CmdSayMessageKE()
	{
		GameObject keMessage = Instantiate (kePrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (keMessage);
		Destroy (keMessage, 4f);
	}
	[Command]
	void CmdSayMessageLaugh()
	{
		GameObject laughMessage = Instantiate (laughPrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (laughMessage);
		Destroy (laughMessage, 4f);
	}
	[Command]
	void CmdSayMessageED()
	{
		GameObject edMessage = Instantiate (edPrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (edMessage);
		Destroy (edMessage, 4f);
	}
	[Command]
	void CmdSayMessageBSL()
	{
		GameObject bsllMessage = Instantiate (bsllPrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (bsllMessage);
		Destroy (bsllMessage, 4f);
	}
	[Command]
	void CmdSayMessageGM()
	{
		GameObject gmMessage = Instantiate (gmPrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (gmMessage);
		Destroy (gmMessage, 4f);
	}
	[Command]
	void CmdSayMessageHaveli()
	{
		GameObject haveliMessage = Instantiate (haveliPrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (haveliMessage);
		Destroy (haveliMessage, 4f);
	}
	[Command]
	void CmdSayMessageCry()
	{
		GameObject cryMessage = Instantiate (cryPrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (cryMessage);
		Destroy (cryMessage, 4f);
	}
	[Command]
	void CmdSayMessageNoo()
	{
		GameObject nooMessage = Instantiate (nooPrefab,
			transform.position, Quaternion.identity);

		GetComponent<Player_World_Notification> ().GiveNotification (transform.name + " SAID !");

		NetworkServer.Spawn (nooMessage);
		Destroy (nooMessage, 4f);
	}

	/// <summary>
	/// The command is sent before the window is hidden. Hiding here does not reset chatCoolDown.
	/// </summary>
	public void SayYay()
	{
		CmdSayMessageYay ();
		chatWindow.SetActive (false);
	}
	public void SayIAB()
	{
		CmdSayMessageIAB ();
		chatWindow.SetActive (false);
	}
	public void SayComeOn()
	{
		CmdSayMessageComeOn ();
		chatWindow.SetActive (false);
	}
	public void SayNOCKM()
	{
		CmdSayMessageNOCKM ();
		chatWindow.SetActive (false);
	}
	public void SayKE()
	{
		CmdSayMessageKE ();
		chatWindow.SetActive (false);
	}
	public void SayLaugh()
	{
		CmdSayMessageLaugh ();
		chatWindow.SetActive (false);
	}
	public void SayED()
	{
		CmdSayMessageED ();
		chatWindow.SetActive (false);
	}
	public void SayBSL()
	{
		CmdSayMessageBSL ();
		chatWindow.SetActive (false);
	}
	public void SayGM()
	{
		CmdSayMessageGM ();
		chatWindow.SetActive (false);
	}
	public void SayHaveli()
	{
		CmdSayMessageHaveli ();
		chatWindow.SetActive (false);
	}
	public void SayCry()
	{
		CmdSayMessageCry ();
		chatWindow.SetActive (false);
	}
	public void SayNoo()
	{
		CmdSayMessageNoo ();
		chatWindow.SetActive (false);
	}

	public void ShowChatWindow()
	{
		// After a toggle sets chatCoolDown to 2, further calls are ignored until Update has
		// counted about two seconds back down to 0.
		if (chatCoolDown == 0) 
		{
			chatWindow.SetActive (!chatWindow.activeSelf);
			chatCoolDown = 2;
		}
	}
}
