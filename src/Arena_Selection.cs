/*
 * Holds the online arenas. Switched on when the game begins, it shows only the arena chosen in
 * the lobby (Database.myLevelIndex).
 */
using UnityEngine;

public class Arena_Selection : MonoBehaviour {

	public GameObject[] arenas;

	void Start () {
		int index = FindObjectOfType<Database> ().myLevelIndex;
		for (int i = 0; i < arenas.Length; i++) {
			arenas [i].SetActive (i == index);
		}
	}

	public string ReturnLevelName () {
		return arenas [FindObjectOfType<Database> ().myLevelIndex].name;
	}
}
