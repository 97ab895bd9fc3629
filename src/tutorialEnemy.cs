/*
 * Reports a tutorial enemy's death to tutorial_manager once, choosing the callback by isWolverine.
 */
using UnityEngine;

public class tutorialEnemy : MonoBehaviour {

	public Enemy_Health eh;
	public tutorial_manager tm;
	bool calledOnce;
	public bool isWolverine;

	// Update is called once per frame
	void Update () {
		
		// Health must equal exactly 0 to count.
		if (eh.health == 0 && !calledOnce) {
			if (isWolverine) {
				tm.KilledWolverineWithGun ();
			} else if (!isWolverine) {
				tm.KilledHulkWithPower ();
			}
			calledOnce = true;
		}
	}
}
