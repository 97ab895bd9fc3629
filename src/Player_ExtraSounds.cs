	/*
	 * Plays a footstep clip each time the player has moved far enough across the ground. It then
	 * waits out the clip's length before another can play.
	 */
	using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player_ExtraSounds : MonoBehaviour {
	public AudioSource extraSoundsObj;
	Rigidbody thisRig;
	public float soundFileDuration;
	public float distanceThreshold = 0.5f;
	public bool canPlaySound = true;
	Vector2 lastPos;
	Vector2 currentPos;

	// Use this for initialization
	void Start () {
		thisRig = GetComponent<Rigidbody> ();
		// Only x and z are compared, so jumping or falling alone never triggers a step.
		currentPos = new Vector2 (transform.position.x, transform.position.z);
		lastPos = currentPos;
	}
	
	// Update is called once per frame
	void Update () {
		currentPos = new Vector2 (transform.position.x, transform.position.z);
		if (Vector2.Distance (currentPos, lastPos) 
			> distanceThreshold 
			&& canPlaySound) {
			canPlaySound = false;
			Debug.Log ("Calling Sound Coroutine");
			StartCoroutine (PlayWalkingSound ());
			// lastPos moves only when a sound starts, so small moves add up. At a threshold of 0.5
			// and 0.1 per frame, the sound plays on the sixth frame.
			lastPos = currentPos;
		}
	}
	IEnumerator PlayWalkingSound(){
		Debug.Log ("Sound Played!!");
		extraSoundsObj.Play ();
		yield return new WaitForSeconds (soundFileDuration);
		canPlaySound = true;
	}
}
