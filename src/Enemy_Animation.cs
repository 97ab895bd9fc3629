/*
 * Feeds a bot's state into its model's Animator every frame. It re-reads the Animator from
 * Enemy_Model, copies the shooting flag, turns isMoving into a vertical input of 0 or 1, and sets
 * the parameters unless the bot is dead. With no input, no firing, no death and no jump it forces
 * Idle. Jump clears itself after jumpAnimationLength; death lasts until StopBeingDead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Animation : MonoBehaviour
{
    public float outH, outV;
    public Animator anime;

    [SerializeField] bool isFiring;[SerializeField] bool isDead;[SerializeField] bool isJumping;public bool isMoving;
    public float jumpAnimationLength;
    Enemy_Movement em; Enemy_Shooting es; Enemy_Model model;

    // Start is called before the first frame update
    void Start()
    {
        em = GetComponent<Enemy_Movement>();
        es = GetComponent<Enemy_Shooting>();
        // A child named Models with an Enemy_Model is required. Update re-reads its curAnim, so
        // switching the model switches the Animator.
        model = transform.Find("Models").GetComponent<Enemy_Model>();
    }

    // Update is called once per frame
    void Update()
    {
        if (anime != model.curAnim)
        {
            anime = model.curAnim;
        }

        isFiring = es.isShooting;
        if (isMoving)
        {
            outV = 1;
        }
        else
        {
            outV = 0;
        }
        if (!isDead)
        {
            anime.SetFloat("InputH", outH);
            anime.SetFloat("InputV", outV);
            anime.SetBool("isFiring", isFiring);
        }

        if (outH == 0 && outV == 0 && !isFiring && !isDead && !isJumping)
        {
            anime.Play("Idle", -1);
        }
    }

    public void PlayJumpAnimation()
    {

        anime.Play("Jump", -1);
        isJumping = true;
        StartCoroutine(StopJump(jumpAnimationLength));
    }

    public void PlayDeathAnimation()
    {
        anime.Play("Death", -1);
        isDead = true;
    }

    public void StopBeingDead()
    {
        isDead = false;
    }

    IEnumerator StopJump(float f)
    {
        yield return new WaitForSeconds(f);
        isJumping = false;
    }
}
