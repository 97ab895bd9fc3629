/*
 * Feeds movement input, firing and jump state into the current character model's animator each
 * frame, and falls back to Idle when nothing is happening. The jump and recoil flags are timed
 * with coroutines, and death stops parameter updates until StopBeingDead is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player_Offline_Animation : MonoBehaviour
{
    float inputH;
    float inputV;
    public Animator anime;
    public float jumpAnimationLength;
    public float recoilAnimationLength;
    [SerializeField]
    bool isFiring;
    [SerializeField]
    bool isDead;
    [SerializeField]
    bool isJumping;
    [SerializeField]
    bool isRecoiling;
    Player_Offline_Movement pom;
    Player_Offline_Shooting pos;
    bool allowJumpOff = false;

    private void Start()
    {
        pom = GetComponent<Player_Offline_Movement>();
        pos = GetComponent<Player_Offline_Shooting>();
    }
    private void Update()
    {
        if (isJumping && allowJumpOff)
        {
            // The jump flag clears only after jumpAnimationLength has passed and the player is
            // grounded, so it is not cleared at takeoff while still touching the ground.
            isJumping = !pom.isGrounded();
        }
        if (anime == null)
        {
            // The animator is fetched lazily from the Models child; setting anime to null makes it
            // pick up a new model's animator.
            anime = transform.Find("Models").GetComponent<Player_Offline_Model>().curAnim;
        }
        if (!pom.touchControls)
        {
            inputH = Input.GetAxis("Horizontal");
            inputV = Input.GetAxis("Vertical");
        }
        else
        {
            inputH = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
            inputV = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
        }
        isFiring = pos.startContinousShooting;
        // Parameters stop updating while dead, so the Death state is not overridden.
        if (!isDead)
        {
            
            anime.SetFloat("InputH", inputH);
            anime.SetFloat("InputV", inputV);
            anime.SetBool("isFiring", isFiring);
            anime.SetBool("isJumping", isJumping);
        }

        // Holding F replays Special every frame and takes priority over the Idle fallback.
        if(Input.GetKey(KeyCode.F))
        {
            anime.Play("Special");
        }
        else if (inputH == 0 && inputV == 0 && isFiring == false && isDead == false && isJumping == false)
        {
            anime.Play("Idle");
        }
    }
    public void PlayDeathAnimation()
    {
        anime.Play("Death");
        isDead = true;
    }
    public void StopBeingDead()
    {
        isDead = false;
    }
    public void PlayJumpAnimation()
    {
        // allowJumpOff stays false until waitFor finishes, which keeps Update from clearing
        // isJumping early.
        allowJumpOff = false;
        isJumping = true;
        StartCoroutine(waitFor(jumpAnimationLength));
    }
    public void PlayRecoilAnimation()
    {
        anime.Play("Fire Recoil");
        isRecoiling = true;
        StartCoroutine(endRecoil());
    }

    IEnumerator waitFor(float f)
    {
        yield return new WaitForSeconds(f);
        allowJumpOff = true;
    }
    IEnumerator endRecoil()
    {
        yield return new WaitForSeconds(recoilAnimationLength);
        isRecoiling = false;
    }
}
