using UnityEngine;

public class DetectPowers : MonoBehaviour
{
    public bool superPComing;
    public float detectDistance = 15f;

    // A thrown power is coming while it is near and still flying towards the bot, so the bot's own
    // power, flying away from it, is not counted.
    void Update()
    {
        superPComing = false;
        foreach (superPowerScript sp in FindObjectsOfType<superPowerScript>())
        {
            Vector3 toMe = transform.position - sp.transform.position;
            if (toMe.magnitude <= detectDistance && Vector3.Dot(sp.GetComponent<Rigidbody>().velocity, toMe) > 0)
            {
                superPComing = true;
            }
        }
    }
}
