/*
 * Shows short messages in up to three Text slots, each cleared four seconds after it is filled.
 * Update picks the first empty slot every frame, and both GiveDeathNotification overloads write
 * into that slot and start the clearing coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class World_Notifications : MonoBehaviour {

	public Text[] NotificationTexts;
	private Text selectedText;

	void Start () {
		foreach (Text t in NotificationTexts) {
			t.text = string.Empty;
		}
	}

	void Update () {
		if (NotificationTexts[0].text.Length == 0) {
			selectedText = NotificationTexts[0];
		} else if (NotificationTexts[0].text.Length != 0) {
			if (NotificationTexts[1].text.Length == 0) {
				selectedText = NotificationTexts[1];
			} else if (NotificationTexts[1].text.Length != 0) {
				selectedText = NotificationTexts[2];
			} 
		}
	}

	public void GiveDeathNotification(string killer, string killed){
		selectedText.text = killed + " killed by " + killer;
		StartCoroutine (Remove (selectedText));
	}

	public void GiveDeathNotification(string message) {
		selectedText.text = message;
		StartCoroutine (Remove (selectedText));
	}

	/// <summary>
	/// Each run clears only the Text it was handed.
	/// </summary>
	IEnumerator Remove (Text t){
		yield return new WaitForSeconds (4f);
		t.text = string.Empty;
	}
}
