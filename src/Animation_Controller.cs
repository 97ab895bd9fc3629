/*
 * Each frame passes movement axes and fire state to an Animator, playing Special while F is held,
 * or Idle when there is no movement and no firing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// controller, gets input and sets the animation
/// </summary>
public class Animation_Controller : MonoBehaviour
{

    private float inputH;
    private float inputV;

    public Animator anime;

    private bool isFiring; 

    
	// Use this for initialization
	void Start () {

        // Replaces any Animator assigned in the Inspector with the one on this object.
        anime = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        inputH = Input.GetAxis("Horizontal");
        inputV = Input.GetAxis("Vertical");

        anime.SetFloat("InputH", inputH);
        anime.SetFloat("InputV", inputV);
       

        // isFiring changes only further down, so a click reaches the Animator one frame later.
        anime.SetBool("isFiring", isFiring);

        //animator method for activating the special animation
        if (Input.GetKey(KeyCode.F))
            anime.Play("Special");

        else if(Input.GetAxis("Vertical") == 0 && Input.GetAxis("Horizontal") == 0 && !isFiring)      //idle
            anime.Play("Idle");

        if (Input.GetMouseButtonDown(0))
            isFiring = true;
        if (Input.GetMouseButtonUp(0))
            isFiring = false;
    }

   

}
