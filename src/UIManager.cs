/*
 * Routes on-screen buttons, sliders and the F key to components on the local player object, and
 * shows or hides the pause, play and respawn UI groups. The player and the network manager are
 * looked up each Update until found, so any handler that reaches localPlayer needs that lookup to
 * have succeeded. Pausing swaps PauseUI for unPauseUI and shows the scoreboard. Dying swaps
 * unPauseUI for the respawn button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityStandardAssets.CrossPlatformInput;

public class UIManager : MonoBehaviour {

	public GameObject localPlayer;
	/// <summary>
	/// PauseUI objects are shown only while paused; unPauseUI objects show during play and hide
	/// while paused or dead.
	/// </summary>
	public GameObject[] PauseUI;
	public GameObject[] unPauseUI;
	public Slider senX, senY;
	public GameObject networkManager;
	public Joystick jPad;
	public Image leftJoy;
	public Image rightJoy;

	bool isPaused;
	public Button zoomBtn;
	public Button respawnButton;
	/// <summary>
	/// Colour of the left joystick at Awake; both joysticks take its RGB whenever their alpha
	/// changes.
	/// </summary>
	Color initCol;

	public GameObject crooshair, loi;

	// Use this for initialization
	void Awake () {
		if (PauseUI.Length == 0) {
			Debug.LogError ("Please Fill the UI Buttons in UI Manager");
		}
		for (int i = 0; i < PauseUI.Length; i++) {
			PauseUI [i].SetActive (false);
		}

		for (int i = 0; i < unPauseUI.Length; i++) {
			unPauseUI [i].SetActive (true);
		}

		if (localPlayer != null) {
			// Shows the zoom button only when the gun found under Hand/Gun reports zoom. This runs
			// only if localPlayer was assigned before Awake, since the tag lookup happens later,
			// in Update.
			zoomBtn.gameObject.SetActive (localPlayer.transform.Find ("Hand").Find ("Gun").GetComponent<weapon_Switchin>().currentGunStats.GetComponent<GunScript> ().isZoomAvaialble);
		}

		initCol = leftJoy.color;
		// Slider changes push the new value to the player's Player_Movement immediately.
		senX.onValueChanged.AddListener (delegate {
			ChangeSensitivityX ();
		});
		senY.onValueChanged.AddListener (delegate {
			ChangeSensitivityY ();
		});
	}
	
	// Update is called once per frame
	void Update () {
		if (localPlayer == null) {
			// Any object tagged Player is taken; once the field is set it is not searched again.
			localPlayer = GameObject.FindGameObjectWithTag ("Player");
		}
		if (networkManager == null) {
			networkManager = GameObject.Find ("Network_Manager");
		}

		if (Input.GetKeyDown (KeyCode.F)) {
			StartShooting ();
		}
		if (Input.GetKeyUp (KeyCode.F)) {
			StopShooting ();
		}
	}

	public void PauseGame()
	{
		localPlayer.GetComponent<Player_Movement> ().PauseGame ();
		isPaused = !isPaused;
		if (isPaused) {
			for (int i = 0; i < PauseUI.Length; i++) {
				PauseUI [i].SetActive (true);
			}
			for (int i = 0; i < unPauseUI.Length; i++) {
				unPauseUI [i].SetActive (false);
			}
			localPlayer.GetComponent<Player_ScoreBoard> ().showScores = true;
		}
		else if (!isPaused) {
			for (int i = 0; i < PauseUI.Length; i++) {
				PauseUI [i].SetActive (false);
			}
			for (int i = 0; i < unPauseUI.Length; i++) {
				unPauseUI [i].SetActive (true);
			}
			localPlayer.GetComponent<Player_ScoreBoard> ().showScores = false;
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			DisconnectGame ();
		}
	}

	public void DisconnectGame()
	{
		networkManager.GetComponent<CustomHUD> ().DisconnectGame ();
	}

	public void ExitGame()
	{
		DisconnectGame ();
		SceneManager.LoadScene ("Start_Main");
	}

	public void StartShooting()
	{
		localPlayer.GetComponent<Player_Shooting> ().performContinousShooting = true;
	}

	public void StopShooting()
	{
		localPlayer.GetComponent<Player_Shooting> ().performContinousShooting = false;
	}

	public void ChangeSensitivityX()
	{
		localPlayer.GetComponent<Player_Movement> ().SenX = senX.value;
	}

	public void ChangeSensitivityY()
	{
		localPlayer.GetComponent<Player_Movement> ().SenY = senY.value ;
	}

	public void ShowDeadUI()
	{
		respawnButton.gameObject.SetActive (true);
		for (int i = 0; i < unPauseUI.Length; i++) {
			unPauseUI [i].SetActive (false);
		}
	}

	public void Respawn()
	{
		// Random.Range with int bounds excludes the maximum, so choice is 0 to 3 and an
		// interstitial ad is requested on about one respawn in four.
		int choice = Random.Range (0, 4);
		if (choice == 0) {
			adMobManager.myAdmobInstance.ShowInterAd ();
		}
		localPlayer.GetComponent<Player_Death> ().EnablePlayer ();
		HideDeadUI ();
	}

	public void HideDeadUI()
	{
		respawnButton.gameObject.SetActive (false);
		for (int i = 0; i < unPauseUI.Length; i++) {
			unPauseUI [i].SetActive (true);
		}
	}

	public void ShowScores()
	{
		localPlayer.GetComponent<Player_ScoreBoard> ().showScores = true;
	}

	public void HideScores()
	{
		localPlayer.GetComponent<Player_ScoreBoard> ().showScores = false;
	}

	public void SetTeamToHeroes()
	{
		localPlayer.GetComponent<Player_Team> ().IAmHero ();
	}

	public void SetTeamToVillains()
	{
		localPlayer.GetComponent<Player_Team> ().IAmVillain ();
	}

	/// <summary>
	/// Alpha 1 is fully opaque and 0.25 is mostly see-through; the RGB always comes from the saved
	/// left joystick colour.
	/// </summary>
	public void FullTransparencyLeft()
	{
		leftJoy.color = new Color (initCol.r, initCol.g, initCol.b, 1f);
	}

	public void QuarterTransparencyLeft()
	{
		leftJoy.color = new Color (initCol.r, initCol.g, initCol.b, 0.25f);
	}

	public void FullTransparencyRight()
	{
		rightJoy.color = new Color (initCol.r, initCol.g, initCol.b, 1f);
	}

	public void QuarterTransparencyRight()
	{
		rightJoy.color = new Color (initCol.r, initCol.g, initCol.b, 0.25f);
	}

	/// <summary>
	/// Also disconnects through the network manager's CustomHUD when the application quits.
	/// </summary>
	void OnApplicationQuit()
	{
		Debug.Log ("Quitting Application");
		DisconnectGame ();
	}
}
