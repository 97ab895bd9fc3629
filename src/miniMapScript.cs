/*
 * Keeps this object above the target at a fixed height, one unit ahead along z. It either follows
 * the target's yaw or holds the rotation it started with.
 */
using UnityEngine;

public partial class miniMapScript : MonoBehaviour
{
    public float height;
    public Transform target;
    public bool autoRotate;
    Vector3 initAngles;

    // Use this for initialization
    void Start()
    {
        initAngles = this.transform.eulerAngles;

        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // When the target is null, it is looked up again by the Player tag before use.
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
        transform.position = new Vector3(target.position.x, height, target.position.z + 1);
        if (autoRotate)
        {
            transform.eulerAngles = new Vector3(initAngles.x, target.eulerAngles.y, initAngles.z);
        }
        else if (!autoRotate)
        {
            transform.eulerAngles = initAngles;
        }
    }
}
