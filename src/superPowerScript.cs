/*
 * A thrown power that destroys itself after lifeTime seconds, or on its first non-trigger hit on
 * anything other than its thrower. A networked player it hits dies by SuperDeath; an offline
 * target carrying the thrower's enemy tag is super-killed if it can take damage.
 */
using UnityEngine;

public class superPowerScript : MonoBehaviour
{
    public GameObject player;
    public float lifeTime = 5f;

    void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    void OnTriggerEnter(Collider other)
    {
        // Without this check the power would end as soon as it touched its own thrower.
        if (other.gameObject == player || other.isTrigger)
        {
            return;
        }

        if (other.GetComponent<Player_Death>() != null)
        {
            // This is set before the kill so the death is credited to the thrower.
            other.GetComponent<Player_Health>().lastShooter = player;
            other.GetComponent<Player_Death>().SuperDeath();
        }
        else if (other.tag == EnemyTagOfThrower())
        {
            Enemy_Health eh = other.GetComponent<Enemy_Health>();
            Player_Offline_Health poh = other.GetComponent<Player_Offline_Health>();
            if (eh != null && eh.canTakeDamage)
            {
                eh.lastShooter = player;
                eh.SuperKill();
            }
            else if (poh != null && poh.canTakeDamage)
            {
                poh.lastShooter = player;
                poh.SuperKill();
            }
        }
        Destroy(gameObject);
    }

    // The tag the thrower shoots at: a bot's myEnemyTag, or the one Player_Offline_Shooting hands
    // its Auto_Targetting.
    string EnemyTagOfThrower()
    {
        if (player.GetComponent<Enemy_AI>() != null)
        {
            return player.GetComponent<Enemy_AI>().myEnemyTag;
        }
        return player.GetComponent<Auto_Targetting>().targetTagName;
    }
}
