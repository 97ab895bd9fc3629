/*
 * Spins its object about its local Y axis at speed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float speed = 30f;

    void Update()
    {
        transform.Rotate(0f, speed * Time.deltaTime, 0f);
    }
}
