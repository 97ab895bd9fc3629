/*
 * Moves and turns the player from either the keyboard and mouse or on-screen joysticks, chosen by
 * touchControls, and handles jumping, jetpack flight, weapon switching and pausing. Start sizes
 * and places the joysticks from the screen size and wires up the sensitivity sliders. Update then
 * reads one input scheme per frame: it moves the Rigidbody with MovePosition, turns the body and
 * pitches the camera within ±30 degrees. PauseGame and DeadGame switch the keyboard scheme off
 * through allControls and show or hide the joystick canvases, and pausing also reaches the death
 * component and the bot manager.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;


public class Player_Offline_Movement : MonoBehaviour
{



    public float moveSpeed;
    public float origMoveSpeed;
    public float turnSpeed;
    public float jumpPower;
    [SerializeField]
    private float distToGround;

    public Joystick leftJoy;
    public Joystick rightJoy;

    float rotationY;

    public Camera thisCam;

    Player_Offline_Ability pa;

    public bool touchControls;


    public weapon_Switchin gunToggleObject;

    public bool isPaused;
    

    public Image joyLeftImage;

    public ParticleSystem.EmissionModule jetpackEML;
    public ParticleSystem.EmissionModule jetpackEMR;



    public float SenX;
    public float SenY;

    public GameObject sliderX;
    public GameObject sliderY;



    public Player_Offline_Model cMod;

    public Offline_Mod_Manager omm;

    //Globals

    bool allControls = true;


    public bool canPause = true;
    void OnApplicationPause(bool pauseStatus){
        if (pauseStatus && canPause) {
            PauseGame();
        }
    }


    void Start()
    {
        pa = GetComponent<Player_Offline_Ability>();

        // This is half the collider's height, the distance from its centre to its bottom;
        // isGrounded adds a margin to it.
        distToGround = GetComponent<Collider>().bounds.extents.y;
        //Touch Stuff
        int height = Screen.height/8;
        // Both sides come from Screen.height, so the joystick is square; on a 1920x1080 screen it
        // is 135 by 135, using integer division.
        int width = Screen.height/8;

        // On 1920x1080 this puts the left stick at (320, 270) and the right stick at (1536, 270).
        Vector3 leftPos = new Vector3(Screen.width/6,Screen.height/4,0);
        Vector3 rightPos = new Vector3(Screen.width * 0.8f,(Screen.height/4),0);

        if(leftJoy!=null) {
        leftJoy.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        leftJoy.GetComponent<RectTransform>().position = leftPos;
        joyLeftImage.GetComponent<RectTransform>().position = leftPos;
        leftJoy.changeInitPos(leftPos);
        // Drag range is in pixels: on a 1080-pixel-high screen it is 180 for the left stick and
        // 108 for the right.
        leftJoy.MovementRange = Screen.height/6;
        Vector2 size = new Vector2(Screen.width/5,Screen.width/5);
        joyLeftImage.GetComponent<RectTransform>().sizeDelta = size;
        }

        if(rightJoy!=null) {
        rightJoy.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        rightJoy.GetComponent<RectTransform>().position = rightPos;
        rightJoy.changeInitPos(rightPos);
        rightJoy.MovementRange = Screen.height/10;
        }

        if(touchControls==true) {
            // With touch controls, the keyboard branch in Update is switched off from the start.
            allControls = false;
        }


        sliderX.SetActive(false);
        sliderY.SetActive(false);

        // Each slider writes its value straight into SenX or SenY, which scale only the touch Look
        // axes.
        sliderX.GetComponent<Slider>().onValueChanged.AddListener(delegate {ChangeSensitivityX(); });
        sliderY.GetComponent<Slider>().onValueChanged.AddListener(delegate {ChangeSensitivityY(); });

    }







    void Update()
    {
        // PauseGame and DeadGame clear allControls, which switches this whole branch off.
        if(allControls==true && touchControls==false) {

            Vector3 move = Vector3.zero;
            if(Input.GetKey(KeyCode.W) == true) {
                move += transform.forward * moveSpeed * Time.deltaTime;
            }

            if(Input.GetKey(KeyCode.S) == true) {
                move -= transform.forward * moveSpeed * Time.deltaTime;
            }

            if(Input.GetKey(KeyCode.D) == true) {
                move += transform.right * moveSpeed * Time.deltaTime;
            }

            if(Input.GetKey(KeyCode.A) == true) {
                move -= transform.right * moveSpeed * Time.deltaTime;
            }
            // Opposite keys cancel out, and with no key down the Rigidbody is not moved at all.
            if(move != Vector3.zero) GetComponent<Rigidbody>().MovePosition(transform.position + move);

            if(Input.GetAxis("Mouse X") != 0) {
                transform.eulerAngles = transform.eulerAngles + Vector3.up * Input.GetAxis("Mouse X") * turnSpeed * Time.deltaTime;
                
            }

             if(Input.GetAxis("Mouse Y") != 0) {
                // Pitch builds up in rotationY and is clamped to ±30 degrees; it is negated
                // because a positive x euler angle tilts the camera down.
                rotationY += Input.GetAxis("Mouse Y") * turnSpeed * Time.deltaTime;
                rotationY = Mathf.Clamp(rotationY, -30,30);
                thisCam.transform.eulerAngles = new Vector3(-rotationY,transform.localEulerAngles.y,0);
            }

            if(Input.GetKeyDown(KeyCode.Q) == true) {
                Jump();
            }

            if(Input.GetKeyDown(KeyCode.Mouse2) == true) {
                SwitchWeapon();
            } 

            if(Input.GetKeyDown(KeyCode.P)) {
                PauseGame();
            }



            if(Input.GetKeyDown(KeyCode.F)) {
                print ("Fly");
				// Only the F key checks fuel; Fly itself does not.
				if(pa.jetpackFuel>0) {
                Fly();
				}

            }


        }

        if(touchControls==true) {


            Vector2 deltaLeft = new Vector2(CrossPlatformInputManager.GetAxis("Horizontal"),CrossPlatformInputManager.GetAxis("Vertical"));
        // While pushed, the stick is tinted yellow and its background is shown; at rest it dims to
        // 60% white and the background is hidden.
        if(deltaLeft.magnitude >0) {
            joyLeftImage.enabled = true;
            leftJoy.GetComponent<Image>().color = new Color(1,1,0,1);
        } 

        if(deltaLeft.magnitude == 0) {
            joyLeftImage.enabled = false;
            leftJoy.GetComponent<Image>().color = new Color(1,1,1,0.6f);
        }


            // This runs every frame even with the stick centred, moving by zero then; the y axis
            // drives forward and the x axis strafes.
            GetComponent<Rigidbody>().MovePosition(transform.position  + transform.forward * moveSpeed * Time.deltaTime * deltaLeft.y + transform.right * moveSpeed * Time.deltaTime * deltaLeft.x);

            Vector2 delta = new Vector2(CrossPlatformInputManager.GetAxis("Mouse X"), CrossPlatformInputManager.GetAxis("Mouse Y"));
            Vector2 deltaRight = new Vector2(CrossPlatformInputManager.GetAxis("Look X")*SenX,CrossPlatformInputManager.GetAxis("Look Y")*SenY);

            // The drag axes count only beyond 0.6 in either direction, and they are scaled down by
            // 0.18 for yaw and 0.1 for pitch.
            if(delta.x>0.6f || delta.x<-0.6f ) {
                transform.eulerAngles = transform.eulerAngles + Vector3.up * delta.x * turnSpeed * Time.deltaTime * 0.18f;
                
            }

             if(delta.y>0.6f || delta.y<-0.6f) {
                rotationY += delta.y * turnSpeed * Time.deltaTime * 0.1f;
                rotationY = Mathf.Clamp(rotationY, -30,30);
                thisCam.transform.eulerAngles = new Vector3(-rotationY,transform.localEulerAngles.y,0);
            }



            // The Look axes have no dead zone and are scaled by the slider sensitivities.
            if(deltaRight.x!=0) {
                transform.eulerAngles = transform.eulerAngles + Vector3.up * deltaRight.x * turnSpeed * Time.deltaTime;
                
            }

            if(deltaRight.y!=0) {
                rotationY += deltaRight.y * turnSpeed * Time.deltaTime;
                rotationY = Mathf.Clamp(rotationY, -30,30);
                thisCam.transform.eulerAngles = new Vector3(-rotationY,transform.localEulerAngles.y,0);
            }



        }

    }


    public void Jump() {
        if(isGrounded()==true ) {

            GetComponent<AudioSource>().Play();
            GetComponent<Player_Offline_Animation>().PlayJumpAnimation();
            GetComponent<Rigidbody>().AddForce(Vector3.up*jumpPower, ForceMode.Impulse);

        }
    }

    public bool isGrounded() {

        // Casts down from the centre for distToGround plus 0.24, so with a 2-unit-tall collider
        // anything within 0.24 below the feet counts as ground.
        return Physics.Raycast(transform.position, -Vector3.up , distToGround + 0.24f);

    }

    public void UnlockWeapon(string myName) {
        gunToggleObject.UnlockWeapon(myName);


    }

    public void SwitchWeapon() {
        gunToggleObject.ChangeWeapon();
    }

    public void PauseGame() {
        // Each call toggles the state, so the same method both pauses and resumes.
        isPaused = !isPaused;

        if(isPaused == true ) {
            thisCam.GetComponent<Blur>().enabled = true;
            sliderX.SetActive(true);
            sliderY.SetActive(true);

            if(touchControls == true) {
                // While paused, the movement stick's canvas is hidden but the right stick's canvas
                // stays on.
                leftJoy.transform.parent.GetComponent<Canvas>().enabled=false;
                rightJoy.transform.parent.GetComponent<Canvas>().enabled=true;
            }


            GetComponent<Player_Offline_Death>().PauseGame(true);
allControls = false;
print ("Player_Movement called pause : " + isPaused);
 			omm.PauseAllBots(true);

        }

        else if (isPaused == false ) {
             thisCam.GetComponent<Blur>().enabled = false;
             sliderX.SetActive(false);
             sliderY.SetActive(false);

            if(touchControls == true) {
                leftJoy.transform.parent.GetComponent<Canvas>().enabled=true;
                rightJoy.transform.parent.GetComponent<Canvas>().enabled=true;
            }


            GetComponent<Player_Offline_Death>().PauseGame(false);
            allControls = true;
            print ("Player_Movement called pause : " + isPaused);
            omm.PauseAllBots(false);
        }

    }

    public void Fly(){
        // The upward impulse is applied on every call, grounded or not, but fuel is spent only
        // while airborne.
        GetComponent<Rigidbody>().AddForce(Vector3.up * jumpPower, ForceMode.Impulse);

        if(isGrounded()==false) {
            pa.jetpackFuel--;
        }
    }

    public void DeadGame(bool flag) {

        // Passing true hides both joystick canvases and disables the keyboard scheme; passing
        // false restores them.
        allControls = !flag;
        leftJoy.transform.parent.GetComponent<Canvas>().enabled = !flag;
        rightJoy.transform.parent.GetComponent<Canvas>().enabled = !flag; 


    }

     void ChangeSensitivityX() {
			SenX = sliderX.GetComponent<Slider>().value;
       
    }

    void ChangeSensitivityY() {
			SenY = sliderY.GetComponent<Slider>().value;
       
    }
    
	/// <summary>
	/// Each takes the slider value as a parameter but reads it again from the Slider component.
	/// </summary>
	void OnSliderXChanged(float value) { ChangeSensitivityX();}
	void OnSliderYChanged(float value) { ChangeSensitivityY();}
    
}
