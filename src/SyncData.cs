/*
 * Copies a player's name, kills and deaths from the owning client to every other copy of that
 * player. The local player sends them to the server through Commands, and the server stores them
 * in SyncVars. Each non-local copy writes those SyncVars into its Player_ScoreBoard every
 * FixedUpdate. The name is resent every 2 seconds, but kills and deaths are sent only when they
 * change.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

[RequireComponent (typeof (Player_ScoreBoard))]
public class SyncData : NetworkBehaviour
{
	[SyncVar]
	int syncKills;
	[SyncVar]
	int syncDeaths;
	[SyncVar]
	string syncName;

	float nameSyncTimer = 2f;

	public Player_ScoreBoard ps;

	/// <summary>
	/// Last kills and deaths sent; because both start at 0, nothing is sent until a score leaves 0.
	/// </summary>
	int tempDeaths;
	int tempKills;



	#region Updates

	void Update ()
	{
		//Sending the name to the server every 2s
		if (nameSyncTimer > 0)
		{
			nameSyncTimer -= Time.deltaTime;
		}
		// Clamping lets the zero test below fire: from 0.01 with a 0.016 s frame the timer reaches
		// -0.006, becomes 0, then the name is sent and the timer restarts at 2.
		if (nameSyncTimer < 0)
		{
			nameSyncTimer = 0;
		}
		if (nameSyncTimer == 0)
		{
			TransmitName ();
			nameSyncTimer = 2f;
		}

		if (!isLocalPlayer)
		{
			return;
		}

		if (Input.GetKeyDown (KeyCode.Tab))
		{
			ps.showScores = !ps.showScores;
		}
	}

	void FixedUpdate ()
	{
		ChangeTheName ();
		if (tempDeaths != ps.playerDeaths || tempKills != ps.playerKills)
		{
			TransmitKAD ();
			tempDeaths = ps.playerDeaths;
			tempKills = ps.playerKills;
		}
		ChangeKAD ();
	}
	#endregion



	#region Other Player Sync

	void ChangeTheName ()
	{
		if (!isLocalPlayer)
		{
			ps.playerName = syncName;
		}
	}

	void ChangeKAD ()
	{
		if (!isLocalPlayer)
		{
			ps.playerKills = syncKills;
			ps.playerDeaths = syncDeaths;
		}
	}

	#endregion



	#region Command & Client Callback

	[Command]
	void CmdProvideNameToServer (string s)
	{
		syncName = s;
	}

	[ClientCallback]
	void TransmitName ()
	{
		if (!NetworkClient.active)
		{
			return;
		}

		if (isLocalPlayer)
		{
			CmdProvideNameToServer (ps.playerName);
		}
	}

	[ClientCallback]
	void TransmitKAD()
	{
		if (!NetworkClient.active)
		{
			return;
		}

		if (isLocalPlayer)
		{
			CmdProvideKADToServer(ps.playerKills, ps.playerDeaths);
		}
	}

	[Command]
	void CmdProvideKADToServer(int k, int d)
	{
		syncKills = k;
		syncDeaths = d;
	}

	#endregion

}
