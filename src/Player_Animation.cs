/*
 * Animates a networked player from movement, firing and jump state. Each frame the local player
 * reads these values, sends any that changed to the server through a Command, and feeds them to
 * its own animator. The server stores them in SyncVars, which reach the other clients. There
 * UpdateValues animates the remote copies from the SyncVars. On every instance the dead flag comes
 * from Player_death_Status, and while it is set the Death state replaces all other animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Player animation.
/// </summary>
public class Player_Animation : NetworkBehaviour {

	// Current model.
	public currentModel cm;

	// The animator
	public Animator anime;

	// Length of jump animation in speed 1 (used in animator)
	public float jumpAnimationLength;

	// Scripts (optimization)
	private Player_Movement pm;
	private Player_Shooting ps;
	private Player_death_Status pds;

	// Inputs (touch inputs)
	private float inputH;
	/// <summary>
	/// These inputs change only while touch controls are on; otherwise they keep their last values,
	/// zero at start.
	/// </summary>
	private float inputV;

	// Firing? Dead? Jumping?
	[SerializeField] private bool isFiring;
	[SerializeField] private bool isDead;
	[SerializeField] private bool isJumping;

	// Syncvars
	[SyncVar]
	private float syncH;
	/// <summary>
	/// Each SyncVar is set locally and then again on the server by its Command, so remote instances
	/// receive the new value.
	/// </summary>
	[SyncVar]
	private float syncV;
	[SyncVar]
	public bool syncFiringFlag;
	[SyncVar]
	public bool syncJumpFlag;

	// Bool for determine whether jumping animation bool is turn off
	private bool allowJumpOff;

	// Use this for initialization
	void Start () {
		// Optimization
		pm = GetComponent<Player_Movement> ();
		ps = GetComponent<Player_Shooting> ();
		pds = GetComponent<Player_death_Status> ();
	}

	// Update is called once per frame
	void Update ()
    {
        // The animator is taken from the current model on first use; UpdateAnimator can point it
        // at a new one later.
        if (anime == null) {
			anime = cm.curAnim;
		}

		// Sync the dead flag
		isDead = pds.isDead;

		// The local player
		if (isLocalPlayer) {

			// If the touch controls are enabled
			if (pm.touchControls == true) {

				// Refresh inputs
				inputH = CrossPlatformInputManager.GetAxis ("Horizontal");
				inputV = CrossPlatformInputManager.GetAxis ("Vertical");

				// Refresh firing indicator
				isFiring = ps.performContinousShooting;

				// Check if the player is still jumping. If not, refresh the flag
				if (isJumping == true && allowJumpOff == true) {
					// isJumping is cleared only after waitFor sets allowJumpOff. A jump therefore
					// lasts at least jumpAnimationLength seconds, and then until isGrounded
					// returns true.
					isJumping = !pm.isGrounded ();
				}
			}

			// Step 1: Sync local values to the syncvars if the local values are modified
			// H
			if (syncH != inputH) {
				// sync it
				syncH = inputH;

				// Transmit it over the network
				TransmitOutputsHForAnimation ();
			}
			// V
			if (syncV != inputV) {
				// sync it
				syncV = inputV;

				// Transmit it over the network
				TransmitOutputsVForAnimation ();
			}
			// Firing flag
			if (syncFiringFlag != isFiring) {
				// sync it
				syncFiringFlag = isFiring;

				// Transmit it over the network
				TransmitFiringForAnimation ();
			}
			// Jumping flag
			if (syncJumpFlag != isJumping) {
				// sync it
				syncJumpFlag = isJumping;

				// Transmit it over the network
				TransmitJumpingForAnimation ();
			}

			// Step 2: Animate the player with local values if not dead

			// Is alive
			if (isDead == false)
            {
                // The local player animates from its own values at once rather than from the
                // replicated ones.
                anime.SetFloat("InputH", inputH);
				anime.SetFloat("InputV", inputV);
				anime.SetBool("isFiring", isFiring);
				anime.SetBool("isJumping", isJumping);

				// Avoid jammed / wrong animation
				if (inputH == 0 && inputV == 0 && isJumping == false && isFiring == false) {
					// Idle is forced only when both axes are exactly zero and neither flag is set;
					// an input of 0.1 on either axis leaves the state to the animator.
					anime.Play ("Idle");
				}
			} 
			// Player is dead
			else {
				// Animate the death animation locally
				PlayDeathAnimation ();
			}
		} else if (!isLocalPlayer) {
			// Update the values from the syncvars
			UpdateValues();
		}
	}

	// Transmitting data
	[ClientCallback]
	void TransmitOutputsHForAnimation(){
		// Without an active client no Command is sent; the local SyncVar already holds the new
		// value.
		if (!NetworkClient.active) {
			return;
		}

		CmdInputHToServer (syncH);
	}

	/// <summary>
	/// This runs on the server, whose copy of the SyncVar is the one sent to other clients.
	/// </summary>
	[Command]
	void CmdInputHToServer(float f){
		syncH = f;
	}

	// Transmitting data
	[ClientCallback]
	void TransmitOutputsVForAnimation(){
		if (!NetworkClient.active) {
			return;
		}

		CmdInputVToServer (syncV);
	}

	[Command]
	void CmdInputVToServer(float f){
		syncV = f;
	}

	// Transmitting data
	[ClientCallback]
	void TransmitFiringForAnimation(){
		if (!NetworkClient.active) {
			return;
		}

		CmdFiringToServer (syncFiringFlag);
	}

	[Command]
	void CmdFiringToServer(bool b){
		syncFiringFlag = b;
	}

	// Transmitting data
	[ClientCallback]
	void TransmitJumpingForAnimation(){
		if (!NetworkClient.active) {
			return;
		}

		CmdJumpingToServer (syncJumpFlag);
	}

	[Command]
	void CmdJumpingToServer(bool b){
		syncJumpFlag = b;
	}

	/// <summary>
	/// Plays the death animation.
	/// </summary>
	public void PlayDeathAnimation ()
    {
        anime.Play("Death");
    }

	/// <summary>
	/// Play the jump animation, and wait for the function to turn off the bool for the animation
	/// </summary>
	public void PlayJumpAnimation(){
		// allowJumpOff is reset first, so Update keeps isJumping set until waitFor has run for
		// jumpAnimationLength seconds.
		allowJumpOff = false;
		isJumping = true;
		StartCoroutine (waitFor (jumpAnimationLength));
	}

	// Wait for it...
	IEnumerator waitFor (float f){
		yield return new WaitForSeconds (f);
		allowJumpOff = true;
	}

	/// <summary>
	/// Updates the values.
	/// </summary>
	void UpdateValues(){
		// Is alive
		if (isDead == false) {
            // Remote characters use only the replicated values, while isDead still comes from this
            // instance's Player_death_Status.
            anime.SetFloat ("InputH", syncH);
			anime.SetFloat ("InputV", syncV);
			anime.SetBool ("isFiring", syncFiringFlag);
			anime.SetBool ("isJumping", syncJumpFlag);

			// Avoid jammed / wrong animation
			if (syncH == 0 && syncV == 0 && syncJumpFlag == false && syncFiringFlag == false) {
				anime.Play ("Idle");
			}
		} 
		// Player is dead
		else {
			// Animate the death animation
			PlayDeathAnimation ();
		}
	}

	/// <summary>
	/// Updates the animator.
	/// </summary>
	public void UpdateAnimator(){
		// Rebinds to whatever animator cm.curAnim holds now.
		anime = cm.curAnim;
	}
}
