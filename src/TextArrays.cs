/*
 * Holds the scoreboard's Text columns and root object, assigned in the inspector, for other
 * scripts to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextArrays : MonoBehaviour {
	public Text[] playerNamesTexts;
	public Text[] playerKillsTexts;
	public Text[] playerDeathsTexts;
	public Text[] playerScoresTexts;
    public GameObject Scoreboard;

}
