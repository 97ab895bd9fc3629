/*
 * Lobby data on a networked player, switched off when the game begins. The host's player carries
 * the host's choice of arena and mode, which the clients' lobbies read. Every player carries the
 * character it chose, so the other copies show that character.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Player_ShowModel : NetworkBehaviour {

	[SyncVar]
	public int myLevelIndex;
	[SyncVar]
	public bool choseLTC;
	[SyncVar]
	public int myModelIndex;

	Database db;
	currentModel cMod;

	void Start () {
		db = FindObjectOfType<Database> ();
		cMod = transform.Find ("Models").GetComponent<currentModel> ();
		if (isLocalPlayer) {
			CmdProvideModelToServer (db.myModelIndex);
		}
	}

	void Update () {
		if (isLocalPlayer && isServer) {
			NetworkmyLevelIndex = db.myLevelIndex;
			NetworkchoseLTC = db.choseLTC;
		}
		if (!isLocalPlayer && cMod.curIndex != myModelIndex) {
			cMod.ChangeModel (myModelIndex);
			GetComponent<Player_Animation> ().UpdateAnimator ();
		}
	}

	[Command]
	void CmdProvideModelToServer (int i) {
		NetworkmyModelIndex = i;
	}

	public int NetworkmyLevelIndex {
		get { return myLevelIndex; }
		set { SetSyncVar (value, ref myLevelIndex, 1u); }
	}

	public bool NetworkchoseLTC {
		get { return choseLTC; }
		set { SetSyncVar (value, ref choseLTC, 2u); }
	}

	public int NetworkmyModelIndex {
		get { return myModelIndex; }
		set { SetSyncVar (value, ref myModelIndex, 4u); }
	}
}
