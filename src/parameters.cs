/*
 * Each frame measures how the direction to enemyTransform lines up with this object's forward and
 * up axes.
 */
using UnityEngine;

public class parameters : MonoBehaviour
{
    public Transform enemyTransform;
    public float someSin, someCos;
    void Update() {
        Vector3 dir = (enemyTransform.position - this.transform.position).normalized;
        float distForward = Vector3.Distance(this.transform.position, enemyTransform.position);
        Debug.DrawRay(this.transform.position, dir*distForward, Color.black);
        // Both are unit vectors, so the values run from -1 to 1, with 1 meaning directly along
        // that axis.
        someSin = Vector3.Dot(dir, this.transform.forward);
        someCos = Vector3.Dot(dir, this.transform.up);
    }
}
