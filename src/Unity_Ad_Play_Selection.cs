/*
 * Shows a rewarded video ad and, when it plays to the end, unlocks a trial through currentModel,
 * online or offline according to onlineSelection. If no ad is ready, a dialogue with a message
 * appears instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Unity_Ad_Play_Selection : MonoBehaviour {

	public string gameIDAndroid, gameIDIOS;
	public currentModel cm;



	public GameObject adDialogue;
	Text dialogueText;

	void Start()
	{
		// The dialogue's first child must carry the Text component used for messages.
		dialogueText = adDialogue.transform.GetChild (0).gameObject.GetComponent<Text> ();
		RemoveAdDialogue ();
		// Initialization is skipped when Ads are already initialized, for example when this scene
		// is loaded again.
		if (!Advertisement.isInitialized) {
			string gameID = "YOUR_UNITY_ADS_GAME_ID";
			gameID = gameIDAndroid;
			Advertisement.Initialize (gameID);
		}
	}

	public void rewardedAd()
	{
		Debug.Log (string.Format("Platform is {0}supported\nUnity Ads {1}initialized", Advertisement.isSupported ? "" : "not ", Advertisement.isInitialized ? "" : "not "));

		// HandleShowResult is called with the outcome once the ad closes.
		if (Advertisement.IsReady ("rewardedVideo")) {
			ShowOptions options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show ("rewardedVideo", options);
		} else {
			Debug.Log ("Advertisement not ready");
			adDialogue.SetActive (true);
			dialogueText.text = "The video ads are not ready yet, try after some time.";

		}
	}

	public bool onlineSelection = true;

	void HandleShowResult(ShowResult result)
	{
		switch (result) {
		// Only a finished ad grants the trial; skipped or failed ads just log.
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			if (onlineSelection) {
				cm.LetPlayTrialOnline ();
			} else if (!onlineSelection) {
				cm.LetPlayTrialOffline ();
			}
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	public void RemoveAdDialogue()
	{
		adDialogue.SetActive (false);
	}
}
