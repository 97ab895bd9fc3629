/*
 * Shows a message in a UI text and clears it after the given seconds. A new message stops the
 * pending clear, so only the latest delay counts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player_notifications : MonoBehaviour {
	public Text notificationText;

	void Start(){
		notificationText.text = string.Empty;
	}

	public void GiveNotification(string note, float time){
		notificationText.text = note;
		StopAllCoroutines ();
		StartCoroutine (DissapearText (time));
	}
	/// <summary>
	/// The colour stays set for later calls to the two-argument overload.
	/// </summary>
	public void GiveNotification(string note, float time, Color col){
		notificationText.text = note;
		notificationText.color = col;
		StopAllCoroutines ();
		StartCoroutine (DissapearText (time));
	}

	IEnumerator DissapearText(float t){
		yield return new WaitForSeconds(t);
		notificationText.text = string.Empty;
	}
}
