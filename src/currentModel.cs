/*
 * The character model of a networked player, and the character being shown in the selection
 * scenes (Selection / Offline_Sel). Only the shown model is active. It starts on the character
 * kept in the Database; in the selection scenes choosing an unlocked character (or finishing the
 * rewarded video for a locked one) makes it the one played.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class currentModel : MonoBehaviour {

	public GameObject[] models;
	public GameObject[] powers;

	public int curIndex = 2;
	public Animator curAnim;

	Database db;

	void Start () {
		db = FindObjectOfType<Database> ();
		ChangeModel (db.myModelIndex);
	}

	public void ChangeModel (int index) {
		foreach (GameObject obj in models) {
			obj.SetActive (false);
		}
		models [index].SetActive (true);
		curIndex = index;
		curAnim = models [index].transform.GetChild (0).GetComponent<Animator> ();
	}

	//Selection scenes
	public void NextModel () {
		ChangeModel ((curIndex + 1) % models.Length);
	}

	public void PrevModel () {
		ChangeModel ((curIndex + models.Length - 1) % models.Length);
	}

	public void SelectOnline () {
		if (FindObjectOfType<lockedManager> ().isSelectable) {
			LetPlayTrialOnline ();
		}
	}

	public void SelectOffline () {
		if (FindObjectOfType<lockedManager> ().isSelectable) {
			LetPlayTrialOffline ();
		}
	}

	//Online: the match is then hosted or joined from this scene
	public void LetPlayTrialOnline () {
		db.myModelIndex = curIndex;
	}

	public void LetPlayTrialOffline () {
		db.myModelIndex = curIndex;
		SceneManager.LoadScene ("Offline_Setup");
	}
}
