/*
 * Drives the local player from keyboard and mouse, or from on-screen joysticks when touchControls
 * is set. Update reads input each frame and moves the Rigidbody, yaws the body and pitches the
 * camera within ±30 degrees. It also triggers jump, jetpack, weapon switch and pause. DeadGame is
 * the switch the death logic uses: it blocks keyboard input and hides the joystick canvases.
 * isGrounded is shared by Jump and Fly.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
public class Player_Movement : MonoBehaviour {

	public float moveSpeed;
	public float turnSpeed;
	public float jumpPower;
	float rotationY;
	public Camera thisCam;
	public Joystick[] joyLeft;
	public Image joyLeftImage;
	public bool touchControls;
	bool allControls=true;
	public bool isPaused = false;
	public weapon_Switchin gunToggleObject;
	public ParticleSystem jetpackEML;
	public ParticleSystem jetpackEMR;
	public float SenX;
	public float SenY;
	Player_Ability pa;
	[SerializeField]float distToGround = 0.0f;
	public Button zoomButton;
	public currentModel cMod;
	public Player_Shooting ps;
	public float dist = 2f;

	// Use this for initialization
	void Start () {
		// Half the collider's height, used as the base length of the ground ray.
		distToGround = this.GetComponent<Collider>().bounds.extents.y;
		pa = GetComponent <Player_Ability> ();
		ps = GetComponent <Player_Shooting> ();
		if (thisCam == null) {
			thisCam = transform.Find ("Main Camera").GetComponent <Camera> ();
		}
		joyLeft = FindObjectsOfType <Joystick>();
		// Both sizes use screen height, so the joystick is square. A 1080-pixel screen gives 135
		// by 135.
		int halfHi = Screen.height / 8;
		int halfWi = Screen.height / 8;
		if (touchControls) {
			joyLeftImage = GameObject.Find ("MobileJoystickImage").GetComponent<Image> ();
		}
		Vector3 initLeftPosition = new Vector3 (Screen.width/6,Screen.height/4,0);
		Vector3 initRightPosition = new Vector3 (Screen.width*0.8f, Screen.height/4,0);
		// Touch mode expects at least two joysticks. Index 1 becomes the left movement stick and
		// index 0 the right one.
		if (touchControls) {
			if (joyLeft [1]!= null) {
				joyLeft [1].GetComponent <RectTransform> ().sizeDelta = new Vector2 (halfWi, halfHi);
				joyLeft [1].GetComponent<RectTransform> ().position = initLeftPosition;
				joyLeftImage.GetComponent<RectTransform> ().position = initLeftPosition;
				joyLeft [1].changeInitPos (initLeftPosition);
				// A 1080-pixel-high screen gives a travel range of 180 for the left stick and 108
				// for the right stick.
				joyLeft [1].MovementRange = Screen.height / 6;
				Vector2 newScale = new Vector2 (Screen.width/5, Screen.width/5);
				joyLeftImage.GetComponent<RectTransform> ().sizeDelta = newScale;
			}
			if (joyLeft [0] != null) {
				joyLeft [0].GetComponent <RectTransform> ().sizeDelta = new Vector2 (halfWi, halfHi);
				joyLeft [0].GetComponent<RectTransform> ().position = initRightPosition;
				joyLeft [0].changeInitPos (initRightPosition);
				joyLeft [0].MovementRange = Screen.height / 10;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		Debug.DrawRay(transform.position, -Vector3.up*dist, Color.red);
		if (!touchControls) {	//Movement Script For PC Controllers
			foreach (Joystick jS in joyLeft) {
				// On PC the joystick canvases are hidden every frame, which also undoes
				// DeadGame(false) re-showing them.
				jS.transform.parent.GetComponent <Canvas> ().enabled = false;
			}
			// allControls gates all keyboard and mouse input, pause included, so a dead player
			// cannot pause from the keyboard.
			if (allControls) {	//Making Sure Player Is Not Dead
				Vector3 move = Vector3.zero;
				if (Input.GetKey (KeyCode.W)) {
					move += transform.forward * moveSpeed * Time.deltaTime;
				}
				if (Input.GetKey (KeyCode.S)) {
					move -= transform.forward * moveSpeed * Time.deltaTime;
				}
				if (Input.GetKey (KeyCode.D)) {
					move += transform.right * moveSpeed * Time.deltaTime;
				}
				if (Input.GetKey (KeyCode.A)) {
					move -= transform.right * moveSpeed * Time.deltaTime;
				}
				if (move != Vector3.zero) GetComponent<Rigidbody> ().MovePosition (transform.position + move);
				if (Input.GetAxis ("Mouse X") != 0) {
					transform.eulerAngles += new Vector3 (0, Input.GetAxis ("Mouse X") * turnSpeed * Time.deltaTime, 0);
				}
				if (Input.GetAxis ("Mouse Y") != 0) {
					// Pitch is kept as a running total and clamped. At 28, a further 5 gives 30,
					// and it is applied negated, so the camera looks up 30 degrees.
					rotationY += Input.GetAxis ("Mouse Y") * turnSpeed * Time.deltaTime;
					rotationY = Mathf.Clamp (rotationY, -30f, 30f);
					thisCam.transform.eulerAngles = new Vector3 (-rotationY, transform.localEulerAngles.y, 0);

				}
				if (Input.GetKeyDown (KeyCode.Q)) {
					Jump ();
				}
				if (Input.GetKeyDown (KeyCode.LeftAlt)) {
					SwitchWeapon ();
				}
				if (Input.GetKeyDown (KeyCode.P)) {
					PauseGame ();
				}

				if (Input.GetKeyDown (KeyCode.F)) {
					// Flight needs at least one unit of fuel at the moment the key is pressed.
					print ("Fly");
					if (pa.jetpackFuel > 0) {
						Fly ();
					}
				}
			}
		}
		// Touch input is not gated by allControls. While dead, DeadGame hides the joysticks
		// instead.
		if (touchControls) {	//Movement Script For Mobile Controls
			Vector2 leftController = new Vector2 (CrossPlatformInputManager.GetAxis ("Horizontal"), CrossPlatformInputManager.GetAxis ("Vertical"));
			if (leftController.magnitude > 0) {
				// The joystick image is shown only while the stick is deflected. If it was lost,
				// it is found again by name so a later frame can toggle it.
				if (joyLeftImage != null) {
					joyLeftImage.enabled = true;
				} else {
					joyLeftImage = GameObject.Find ("MobileJoystickImage").GetComponent<Image> ();
				}
			}
			if (leftController.magnitude == 0) {
				if (joyLeftImage != null) {
					joyLeftImage.enabled = false;
				} else {
					joyLeftImage = GameObject.Find ("MobileJoystickImage").GetComponent<Image> ();
				}
			}
			// Both axes go into one move, so a diagonal stick moves the player diagonally at up to
			// about 1.41 times moveSpeed.
			GetComponent<Rigidbody>().MovePosition (transform.position + transform.forward*moveSpeed*Time.deltaTime*leftController.y + transform.right*moveSpeed*Time.deltaTime*leftController.x);
			Vector2 mouseController = new Vector2 (CrossPlatformInputManager.GetAxis ("Mouse X"), CrossPlatformInputManager.GetAxis ("Mouse Y"));
			Vector2 rightController = new Vector2 (CrossPlatformInputManager.GetAxis ("Look X")*SenX, CrossPlatformInputManager.GetAxis ("Look Y")*SenY);
			// Mouse axes inside ±0.6 are ignored as a dead zone. Beyond it, turning is scaled down
			// to 0.18 for yaw and 0.1 for pitch.
			if (mouseController.x > 0.6f || mouseController.x < -0.6f) {
				transform.eulerAngles += new Vector3 (0, mouseController.x * turnSpeed * Time.deltaTime*0.18f, 0);
			}	
			if (mouseController.y > 0.6f || mouseController.y < -0.6f) {
				rotationY += mouseController.y * turnSpeed * Time.deltaTime*0.1f;
				rotationY = Mathf.Clamp (rotationY, -30f, 30f);
				thisCam.transform.eulerAngles = new Vector3 (-rotationY, transform.localEulerAngles.y, 0);
			}
			if (rightController.x != 0) {
				// While zoomed, look speed drops to 40 percent. With turnSpeed 100, a frame of
				// 0.02 s and full stick, yaw is 2 degrees unzoomed and 0.8 degrees zoomed.
				if (!ps.isZoomed) {
					transform.eulerAngles += new Vector3 (0, rightController.x * turnSpeed * Time.deltaTime, 0);
				} else {
					transform.eulerAngles += new Vector3 (0, rightController.x * turnSpeed * Time.deltaTime * 0.4f, 0);
				}
			}
			if (rightController.y != 0) {
				if (!ps.isZoomed) {
					rotationY += rightController.y * turnSpeed * Time.deltaTime;
					rotationY = Mathf.Clamp (rotationY, -30f, 30f);
					thisCam.transform.eulerAngles = new Vector3 (-rotationY, transform.localEulerAngles.y, 0);
				} else {
					rotationY += rightController.y * turnSpeed * Time.deltaTime * 0.4f;
					rotationY = Mathf.Clamp (rotationY, -30f, 30f);
					thisCam.transform.eulerAngles = new Vector3 (-rotationY, transform.localEulerAngles.y, 0);
				}
			}
		}

	}
	/// <summary>
	/// Pausing only toggles blur and hides the joysticks. Unpausing shows them again only in touch
	/// mode. Movement is not stopped here.
	/// </summary>
	public void PauseGame(){
		isPaused = !isPaused;
		if (isPaused) {
			thisCam.GetComponent <Blur>().enabled = true;
			foreach (Joystick jS in joyLeft) {
				jS.transform.parent.GetComponent <Canvas> ().enabled = false;
			}
		} else if (!isPaused) {
			thisCam.GetComponent <Blur>().enabled = false;
			if (touchControls) {
				foreach (Joystick jS in joyLeft) {
					jS.transform.parent.GetComponent <Canvas> ().enabled = true;
				}
			}
		}
	}
	public void UnlockWeapon(string myName){
		gunToggleObject.UnlockWeapon (myName);
	}
	public void SwitchWeapon(){
		gunToggleObject.ChangeWeapon ();
		// This must follow ChangeWeapon so the zoom button reflects the newly selected gun.
		zoomButton.gameObject.SetActive(gunToggleObject.currentGunStats.GetComponent <GunScript> ().isZoomAvaialble);
	}
	public void Jump(){
		if (isGrounded()) {
			GetComponent <AudioSource> ().Play ();
			GetComponent <Player_Animation> ().PlayJumpAnimation ();
			// Model index 12 gets twice the jump impulse.
			if (cMod.curIndex == 12) {
				GetComponent<Rigidbody> ().AddForce (Vector3.up * jumpPower*2f, ForceMode.Impulse);
			} else {
				GetComponent<Rigidbody> ().AddForce (Vector3.up * jumpPower, ForceMode.Impulse);
			}
		}
	}

	public void Fly(){
		print ("fLY");
		// Each press adds an upward impulse whether grounded or not.
		GetComponent<Rigidbody>().AddForce(Vector3.up*jumpPower,ForceMode.Impulse); 
		// The ground check runs before the impulse has moved the body, so a press made while
		// standing costs no fuel.
		if (!isGrounded ()) {
			GetComponent<Player_Ability>().jetpackFuel--;
		}
		var emissionLeft = jetpackEML.emission;
		var emissionRight = jetpackEMR.emission;
		emissionLeft.enabled = true;
		emissionRight.enabled = true;
	}
	public void DeadGame(bool flag){
		// true blocks keyboard input and hides the joysticks, and false restores both.
		allControls = !flag;
		foreach (Joystick jS in joyLeft) {
			jS.transform.parent.GetComponent <Canvas> ().enabled = !flag;
		}
	}
	public bool isGrounded(){
		// The ray reaches 0.24 past the collider's half-height. With half-height 1, it is 1.24
		// long.
		return Physics.Raycast (transform.position, -Vector3.up, distToGround + 0.24f);
	}
}
