/*
 * Moves an enemy forward at a constant speed while its AI allows it and tells Enemy_Animation
 * whether it is moving. It also performs the jumps the AI requests whenever a downward ray finds
 * ground.
 */
using UnityEngine;

public class Enemy_Movement : MonoBehaviour {


    Enemy_AI myAI;
    Rigidbody myRB;
    public Enemy_Model eMod;
    

    public float speed = 8.0f;
    public float jumpPower = 10;
    [SerializeField]
    private float distToGround;
    public bool amIGrounded;

    Enemy_Animation ea;

	// Use this for initialization
	void Start () 
    {
        myAI = GetComponent<Enemy_AI>();
        myRB = GetComponent<Rigidbody>();
        distToGround = GetComponent<Collider>().bounds.extents.y;
        ea = GetComponent<Enemy_Animation>();
	}


    void Update()
    {
        if(myAI.canMove)
        {
            myRB.MovePosition(transform.position + transform.forward * speed * Time.deltaTime);
                ea.isMoving = true;
        }
        else
        {
                ea.isMoving = false;
        }

        if (myAI.mustJump && isGrounded())
        {
            Jump();
        }

        amIGrounded = isGrounded();
    }
    
    /// <summary>
    /// Each successful jump clears the AI's request, so a single mustJump causes one jump. It also
    /// uses up one unit of Enemy_Ability.jetpackFuel.
    /// </summary>
    public void Jump()
    {
        if (isGrounded())
        {
            GetComponent<Rigidbody>().AddForce(Vector3.up * jumpPower, ForceMode.Impulse);

            ea.PlayJumpAnimation();
            myAI.mustJump = false;
            GetComponent<Enemy_Ability>().jetpackFuel--;
        }

    }
    /// <summary>
    /// The ray length is the collider's half-height, measured once at Start, plus 0.24; a collider
    /// 2 units tall gives a 1.24-unit ray.
    /// </summary>
    bool isGrounded()
    {
        return Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.24f);
    }

   
}
