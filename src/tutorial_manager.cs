/*
 * Runs a step-by-step tutorial as a state machine over typeOfStates, revealing one control at a
 * time. Each step is entered by setting tutorialProgress and starting the tutorial coroutine,
 * which waits one second and then shows the dialogue and control for that step. Steps advance from
 * the OK button for health and sensitivity, and from the first touches of the left joystick, jump
 * button and touch pad. They also advance when tutorialEnemy reports each enemy's death. Finishing
 * saves the First_Time flag, which the back-to-main button also saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class tutorial_manager : MonoBehaviour {
	public Text notificationText;
	public GameObject dialogueWindow;
	public Text dialogueHeading, dialogueContent;
	public GameObject wolverine, hulk;
	/// <summary>
	/// Declared in the order the tutorial visits them.
	/// </summary>
	public enum typeOfStates
	{
		learningHealth,
		learningMovement,
		learningJumping,
		learningLooking,
		learningSensitivity,
		learningAiming,
		learningPower,
		completedTutorial
	};
	public typeOfStates tutorialProgress;
	public GameObject healthBar;
	public GameObject leftJoyObj, rightJoyObj;
	public GameObject touchPad;
	public GameObject jumpB;
	public GameObject miniMap;
	public GameObject wepCB;
	public GameObject spCounter;
	public Button btm;

	/// <summary>
	/// Each flag lets only the first touch of its control advance the tutorial; later touches are
	/// ignored.
	/// </summary>
	bool jumpCalledOnce, moveTouchedOnce, TPtouchedOnce;

	// Use this for initialization
	void Start () {
		tutorialProgress = typeOfStates.learningHealth;
		healthBar.SetActive (false);
		jumpB.GetComponent<Image> ().enabled = false;
		miniMap.SetActive (false);
		wepCB.SetActive (false);
		spCounter.SetActive (false);
		touchPad.SetActive (false);
		dialogueWindow.SetActive (false);
		// The joystick objects stay active; only their Canvas is disabled, and ShowDialogue
		// reveals them by re-enabling it.
		leftJoyObj.GetComponent<Canvas> ().enabled = false;
		rightJoyObj.GetComponent<Canvas> ().enabled = false;
		StartCoroutine (tutorial ());
		btm.gameObject.SetActive (true);
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void OkGotIt()
	{
		// In the movement and jumping states the OK button does nothing, so the dialogue stays
		// open until the player uses the control. In the aiming and power states it only closes
		// the dialogue, and the step ends with a kill.
		if (tutorialProgress == typeOfStates.learningHealth) {
			dialogueWindow.SetActive (false);
			tutorialProgress = typeOfStates.learningMovement;
			StartCoroutine(tutorial());
		} 
		else if (tutorialProgress == typeOfStates.learningMovement) {
		} else if (tutorialProgress == typeOfStates.learningJumping) {
		} else if (tutorialProgress == typeOfStates.learningAiming) {
			dialogueWindow.SetActive (false);
		}
		else if (tutorialProgress == typeOfStates.learningSensitivity) {
			dialogueWindow.SetActive (false);
			tutorialProgress = typeOfStates.learningAiming;
			StartCoroutine(tutorial());
		}
		else if (tutorialProgress == typeOfStates.learningPower) {
			dialogueWindow.SetActive (false);
		}
		else if (tutorialProgress == typeOfStates.completedTutorial) {
			// The tutorial ends here: the back button is shown and First_Time is saved as 1.
			dialogueWindow.SetActive (false);
			btm.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("First_Time", 1);
		}
	}

	/// <summary>
	/// ShowDialogue reads tutorialProgress when the wait ends, not when the coroutine starts, so a
	/// later state change within that second decides what is shown.
	/// </summary>
	IEnumerator tutorial()
	{
		yield return new WaitForSeconds (1f);
		ShowDialogue ();
	}


	/// <summary>
	/// Each branch reveals its control before opening the dialogue; the sensitivity and completion
	/// steps reveal nothing new.
	/// </summary>
	void ShowDialogue()
	{
		if (tutorialProgress == typeOfStates.learningHealth) {
			healthBar.SetActive (true);
			dialogueHeading.text = "Health Bar";
			dialogueContent.text = "The bar in upper left corner indcates your current health. If your health drops to zero, you will die.";
			dialogueWindow.SetActive (true);
		} else if (tutorialProgress == typeOfStates.learningMovement) 
		{
			leftJoyObj.GetComponent<Canvas>().enabled = true;
			dialogueHeading.text = "Moving";
			dialogueContent.text = "Use the joystick in lower left corner to move around. Try it now !";
			dialogueWindow.SetActive (true);
		}
		else if (tutorialProgress == typeOfStates.learningJumping) 
		{
			jumpB.GetComponent<Image> ().enabled = true;
			dialogueHeading.text = "Jumping";
			dialogueContent.text = "Tap the button in right corner of the screen to jump. Jumping is useful in dodging attacks.";
			dialogueWindow.SetActive (true);
		}
		else if (tutorialProgress == typeOfStates.learningLooking) 
		{
			touchPad.SetActive (true);
			dialogueHeading.text = "Looking";
			dialogueContent.text = "Swipe anywhere on screen to look here and there. Its the quickest way to aim.";
			dialogueWindow.SetActive (true);
		}
		else if (tutorialProgress == typeOfStates.learningAiming) {
			rightJoyObj.GetComponent<Canvas>().enabled = true;
			wolverine.SetActive (true);
			dialogueHeading.text = "Aiming";
			dialogueContent.text = "Use the joystick in right corner of the screen to aim and fire your gun. Try killing Joker!";
			dialogueWindow.SetActive (true);
		}
		else if (tutorialProgress == typeOfStates.learningSensitivity) {
			dialogueHeading.text = "Sensitivity";
			dialogueContent.text = "If you are having difficulty in aiming, you can always adjust the joystick sensitivity from pause menu.";
			dialogueWindow.SetActive (true);
		}
		else if (tutorialProgress == typeOfStates.learningPower) {
			spCounter.SetActive (true);
			hulk.SetActive (true);
			dialogueHeading.text = "Super Powers";
			dialogueContent.text = "Use the button in right corner to fire super powers. Kill Bulk with Batrangs!";
			dialogueWindow.SetActive (true);
		}
		else if (tutorialProgress == typeOfStates.completedTutorial) {
			dialogueHeading.text = "Congratulations!";
			dialogueContent.text = "You have successfully completed the tutorial. Now you are ready for battle!";
			dialogueWindow.SetActive (true);
		}
	}

	public void BTM()
	{
		PlayerPrefs.SetInt ("First_Time", 1);
		SceneManager.LoadScene ("Start_Main");
	}

	/// <summary>
	/// Called by tutorialEnemy; moves straight to the power step.
	/// </summary>
	public void KilledWolverineWithGun()
	{
		tutorialProgress = typeOfStates.learningPower;
		StartCoroutine (tutorial());
	}

	public void KilledHulkWithPower()
	{
		tutorialProgress = typeOfStates.completedTutorial;
		StartCoroutine (tutorial());
	}

	/// <summary>
	/// Looking leads to the sensitivity step, not aiming; OkGotIt then moves sensitivity on to
	/// aiming.
	/// </summary>
	public void touchedTP()
	{
		if (!TPtouchedOnce) {
			dialogueWindow.SetActive (false);
			tutorialProgress = typeOfStates.learningSensitivity;
			StartCoroutine (tutorial ());
			TPtouchedOnce = true;
		}
	}

	public void touchedLeftJoy()
	{
		if (!moveTouchedOnce) {
			dialogueWindow.SetActive (false);
			tutorialProgress = typeOfStates.learningJumping;
			StartCoroutine (tutorial ());
			moveTouchedOnce = true;
		}
	}

	public void touchedJumpButton()
	{
		if (!jumpCalledOnce) {
			dialogueWindow.SetActive (false);
			tutorialProgress = typeOfStates.learningLooking;
			StartCoroutine (tutorial ());
			jumpCalledOnce = true;
		}
	}
}
