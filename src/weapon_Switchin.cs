/*
 * Tracks which guns the player has unlocked and which one is shown, and tells the online or
 * offline shooting script after every switch. Awake loads saved unlock flags into each gun's
 * GunScript, packs the unlocked guns into SelectableGuns, then caches the stats of the starting
 * gun. ChangeWeapon() steps through SelectableGuns and wraps back to the first, while
 * ChangeWeapon(short) and ResetGuns index guns directly. UnlockWeapon and ResetGuns change
 * isSelectable flags and then rebuild SelectableGuns.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class weapon_Switchin : MonoBehaviour {

	public Player_Shooting thisPlayerScript;
	public Player_Offline_Shooting pos;

	/// <summary>
	/// Indexes SelectableGuns in ChangeWeapon() but guns in ChangeWeapon(short) and Awake.
	/// </summary>
	public int currentlySelectedIndex;
	public int noOfGuns;
	/// <summary>
	/// Position in guns of the gun ChangeWeapon() last picked, found by reference; FindIndex gives
	/// -1 if that object is not in guns.
	/// </summary>
	public int absoluteIndex;

	public GameObject[] guns = new GameObject[8];
	public GameObject[] SelectableGuns = new GameObject[10];

	public GunScript currentGunStats;

	public bool runningInOffline;

	/// <summary>
	/// CheckGuns must run before ListGuns, because ListGuns filters on the isSelectable flags that
	/// CheckGuns sets.
	/// </summary>
	void Awake(){
		CheckGuns ();
		ListGuns ();
		currentGunStats = guns[currentlySelectedIndex].GetComponent<GunScript>();

	}


	void Update () {

	}

	public void ChangeWeapon(){
		// Wraps at the end: with noOfGuns 3 and index 2, gun 2 is hidden and gun 0 is shown.
		if (currentlySelectedIndex == noOfGuns - 1) {
			currentlySelectedIndex = 0;
			absoluteIndex = 0;
			SelectableGuns [noOfGuns - 1].SetActive (false);
			SelectableGuns [0].gameObject.SetActive (true);
			currentGunStats = SelectableGuns [0].GetComponent<GunScript> ();

			// Only the shooting script matching runningInOffline is told, so that one must be
			// assigned.
			if (!runningInOffline) {
				thisPlayerScript.SwitchWeapon ();
			} else {
				pos.SwitchWeapon ();
			}

		} else {
			currentlySelectedIndex++;
			SelectableGuns [currentlySelectedIndex].gameObject.SetActive (true);
			GameObject go = SelectableGuns [currentlySelectedIndex];
			absoluteIndex = Array.FindIndex<GameObject> (guns, o => o == go);
			SelectableGuns [currentlySelectedIndex - 1].gameObject.SetActive (false);
			currentGunStats = SelectableGuns [currentlySelectedIndex].GetComponent<GunScript> ();

			if (!runningInOffline) {
				thisPlayerScript.SwitchWeapon ();
			} else {
				pos.SwitchWeapon ();
			}
		}
	}

	public void ChangeWeapon(short index){

		if (index == 0) {
			currentlySelectedIndex = 0;
			currentGunStats.gameObject.SetActive (false);
			guns [0].gameObject.SetActive (true);
			currentGunStats = guns [0].GetComponent<GunScript> ();

			if (!runningInOffline) {
				thisPlayerScript.SwitchWeapon ();
			} else {
				pos.SwitchWeapon ();
			}

		} else {
			currentlySelectedIndex = index;
			currentGunStats.gameObject.SetActive (false);
			guns [currentlySelectedIndex].gameObject.SetActive (true);
			currentGunStats = guns [currentlySelectedIndex].GetComponent<GunScript> ();

			if (!runningInOffline) {
				thisPlayerScript.SwitchWeapon ();
			} else {
				pos.SwitchWeapon ();
			}
		}
	}

	/// <summary>
	/// Packs unlocked guns to the front in order: if guns 0, 2 and 5 are unlocked, SelectableGuns
	/// starts guns[0], guns[2], guns[5], and noOfGuns counts its non-null slots, here 3.
	/// </summary>
	private void ListGuns(){
		noOfGuns = 0; 
		Array.Clear (SelectableGuns, 0, SelectableGuns.Length);
		int tick = 0;
		foreach (GameObject go in guns) {
			if (go != null && go.GetComponent<GunScript>().isSelectable) {
				SelectableGuns [tick] = go;
				tick++;
			}
		}
		foreach (GameObject a in SelectableGuns) {
			if (a != null) {
				noOfGuns++;
			}
		}
	}

	/// <summary>
	/// Matches by GameObject name and changes only the in-memory flag.
	/// </summary>
	public void UnlockWeapon(string myName){
		foreach (GameObject go in guns) {
			if (go != null && go.name == myName) {
				if (go.GetComponent<GunScript> ().isSelectable == false) {
					go.GetComponent<GunScript> ().isSelectable = true;
					print ("Unlock of " + go.name + " completed");
				}
			}
		}
		ListGuns ();
		currentlySelectedIndex = Array.IndexOf (SelectableGuns, currentGunStats.gameObject);
	}
		
	public void ResetGuns(){
		foreach (GameObject go in guns) {
			if (go != null) {
				go.GetComponent<GunScript> ().isSelectable = false;

			}
		}
		guns [0].GetComponent<GunScript> ().isSelectable = true;
		ListGuns();
		ChangeWeapon (0);
	}

	/// <summary>
	/// Slot 0 keeps its scene value; GetInt returns 0 for a key never saved, so those guns start
	/// locked.
	/// </summary>
	private void CheckGuns(){
		guns [1].GetComponent<GunScript> ().isSelectable = IntToBool (PlayerPrefs.GetInt ("Swarm_UL"));

		guns [2].GetComponent<GunScript> ().isSelectable = IntToBool (PlayerPrefs.GetInt ("Havoc_UL"));

		guns [3].GetComponent<GunScript> ().isSelectable = IntToBool (PlayerPrefs.GetInt ("Shock_UL"));

		guns [4].GetComponent<GunScript> ().isSelectable = IntToBool (PlayerPrefs.GetInt ("Night_UL"));

		guns [5].GetComponent<GunScript> ().isSelectable = IntToBool (PlayerPrefs.GetInt ("Justi_UL"));

		guns [6].GetComponent<GunScript> ().isSelectable = IntToBool (PlayerPrefs.GetInt ("Reven_UL"));

		guns [7].GetComponent<GunScript> ().isSelectable = IntToBool (PlayerPrefs.GetInt ("Mobst_UL"));

	}

	/// <summary>
	/// Any nonzero value, such as 1 or -1, counts as unlocked.
	/// </summary>
	private bool IntToBool (int i) {
		if (i == 0) {
			return false;
		} else {
			return true;
		}
	}

	public void MakeAllGunsSelectable(){
		for (int i = 0; i < guns.Length; i++)
			guns [i].GetComponent<GunScript> ().isSelectable = true;
		ListGuns ();
	}
}
