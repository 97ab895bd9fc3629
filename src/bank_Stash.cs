/*
 * The bank's stash in Loot the Bank. A villain who comes within pickUpRange takes it: the stash
 * goes away and that player's haveStash is set. ResetStash puts it back and clears haveStash.
 */
using UnityEngine;

public class bank_Stash : MonoBehaviour {

	public float pickUpRange = 2f;
	Vector3 startPos;

	void Start () {
		startPos = transform.position;
	}

	void Update () {
		foreach (Player_Team p in FindObjectsOfType<Player_Team> ()) {
			if (!p.belongsToHero () && Vector3.Distance (p.transform.position, transform.position) <= pickUpRange) {
				p.haveStash = true;
				gameObject.SetActive (false);
				return;
			}
		}
	}

	public void ResetStash () {
		foreach (Player_Team p in FindObjectsOfType<Player_Team> ()) {
			p.haveStash = false;
		}
		transform.position = startPos;
		gameObject.SetActive (true);
	}
}
