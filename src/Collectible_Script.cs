/*
 * A pickup hands its name to whichever offline player, online player or enemy walks into it, then
 * hides itself for comeBackTime seconds. OnTriggerEnter picks the receiver by which ability
 * component the other collider carries, and calls UnlockWeapon when isWeapon is set or
 * ApplyAbility otherwise. It then starts ComeBack, which switches the BoxCollider and Renderer off
 * and, after the wait, on again.
 */
using System.Collections;
using UnityEngine;

public class Collectible_Script : MonoBehaviour
{
    [Tooltip("Jetpack, Shield, Berserk, SuperSpeed, or the name of a gun")]
    public string collectibleName;
    public bool isWeapon;
    public float comeBackTime = 20f;

    void OnTriggerEnter(Collider other)
    {
        if (!GetComponent<BoxCollider>().enabled)
        {
            return;
        }

        // The three kinds are checked in order and only the first match receives the pickup.
        if (other.GetComponent<Player_Offline_Ability>() != null)
        {
            if (isWeapon) other.GetComponent<Player_Offline_Movement>().UnlockWeapon(collectibleName);
            else other.GetComponent<Player_Offline_Ability>().ApplyAbility(collectibleName);
        }
        else if (other.GetComponent<Player_Ability>() != null)
        {
            if (isWeapon) other.GetComponent<Player_Movement>().UnlockWeapon(collectibleName);
            else other.GetComponent<Player_Ability>().ApplyAbility(collectibleName);
        }
        else if (other.GetComponent<Enemy_Ability>() != null)
        {
            if (isWeapon) other.GetComponent<Enemy_Shooting>().UnlockWeapon(collectibleName);
            else other.GetComponent<Enemy_Ability>().ApplyAbility(collectibleName);
        }
        else
        {
            // A collider with none of the three ability components leaves the pickup in place,
            // because ComeBack is never started.
            return;
        }
        StartCoroutine(ComeBack());
    }

    // Picked: hidden and out of reach (Enemy_AI skips it while its collider is off) until it comes back.
    IEnumerator ComeBack()
    {
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(comeBackTime);
        GetComponent<BoxCollider>().enabled = true;
        GetComponent<Renderer>().enabled = true;
    }
}
