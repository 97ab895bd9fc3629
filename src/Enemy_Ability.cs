/*
 * Runs timed power-ups for one enemy. ApplyAbility fills a timer, or the jetpack fuel, to its cap.
 * Update counts each timer down by frame time, holds its effect while the timer is above zero, and
 * restores the resting value once it reaches zero. The effects go to Enemy_Health, Enemy_Movement
 * and Enemy_Shooting, which Start fetches from the same GameObject. The speeds and damage
 * multipliers depend on cMod.curIndex, and CheckJetpack shows or hides the two flame objects.
 */
using UnityEngine;

public class Enemy_Ability : MonoBehaviour
{
    /// <summary>
    /// Remaining seconds for each timed ability; zero means the ability is inactive.
    /// </summary>
    public float jetpackFuel, shieldTime, berserkTime, superSpeedTime;

    /// <summary>
    /// Start overwrites these caps, so values set in the inspector are replaced. Update also clamps
    /// a larger timer back down to its cap.
    /// </summary>
    public int maxJetPackFuel, maxShieldTime, maxBerserkTime, maxSuperSpeedTime;

    public Enemy_Model cMod;

    public GameObject jetPackFlameL, jetPackFlameR;

    /// <summary>
    /// Copied from cMod.curIndex at the top of each Update. CheckJetpack reads this copy, so a call
    /// before the first Update sees 0.
    /// </summary>
    private int myIndex;

    private Enemy_Health eh;
    private Enemy_Movement em;
    private Enemy_Shooting es;


    enum Abilities
    {
        Jetpack, Shield, Berserk, SuperSpeed
    };

    private Abilities chosenAbility;

	// Use this for initialization
	void Start ()
    {
        maxJetPackFuel = 30;
        maxShieldTime = 20;
        maxBerserkTime = 20;
        maxSuperSpeedTime = 20;

        eh = GetComponent<Enemy_Health>();
        em = GetComponent<Enemy_Movement>();
        es = GetComponent<Enemy_Shooting>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Re-read every frame, so a model change on cMod takes effect on the next frame.
        myIndex = cMod.curIndex;
        //Shield Code Section
        if (shieldTime > 0)
        {
            shieldTime -= Time.deltaTime;
            eh.canTakeDamage = false;

        }
        // The clamp must run before the zero check. Example: with 0.01 s left and a deltaTime of
        // 0.02, the timer goes to -0.01, is clamped to 0, and damage is re-enabled in the same
        // frame.
        if (shieldTime <= 0)
        {
            shieldTime = 0;

        }
        if (shieldTime == 0)
        {
            eh.canTakeDamage = true;
        }
        if (shieldTime > maxShieldTime)
        {
            shieldTime = maxShieldTime;
        }

        //Super Speed Code Section
        if (myIndex != 8 && myIndex != 22)
        {
            // For every index other than 8 and 22, speed is 15 while boosted and 8 otherwise. The
            // zero branch writes em.speed every frame while idle, so it keeps replacing any other
            // value.
            if (superSpeedTime > 0)
            {
                superSpeedTime -= Time.deltaTime;
                em.speed = 15;

            }
            if (superSpeedTime <= 0)
            {
                superSpeedTime = 0;

            }
            if (superSpeedTime == 0)
            {
                em.speed = 8;
            }
            if (superSpeedTime > maxSuperSpeedTime)
            {
                superSpeedTime = maxSuperSpeedTime;
            }
        }
        if (myIndex == 8)
        {
            // Index 8 uses a boosted speed of 30 and a resting speed of 20.
            if (superSpeedTime > 0)
            {
                superSpeedTime -= Time.deltaTime;
                em.speed = 30;

            }
            if (superSpeedTime <= 0)
            {
                superSpeedTime = 0;

            }
            if (superSpeedTime == 0)
            {
                em.speed = 20;
            }
            if (superSpeedTime > maxSuperSpeedTime)
            {
                superSpeedTime = maxSuperSpeedTime;
            }
        }
        if (myIndex == 22)
        {
            // Index 22 uses a boosted speed of 20 and a resting speed of 15.
            if (superSpeedTime > 0)
            {
                superSpeedTime -= Time.deltaTime;
                em.speed = 20;

            }
            if (superSpeedTime <= 0)
            {
                superSpeedTime = 0;

            }
            if (superSpeedTime == 0)
            {
                em.speed = 15;
            }
            if (superSpeedTime > maxSuperSpeedTime)
            {
                superSpeedTime = maxSuperSpeedTime;
            }
        }

        //Berserk modifications
        if (myIndex == 12 || myIndex == 13 || myIndex == 14 || myIndex == 17)
        {
            // Indices 12, 13, 14 and 17 get a multiplier of 8 while berserk and 3 at rest. All
            // other indices get 4 and 1.
            if(berserkTime > 0)
            {
                berserkTime -= Time.deltaTime;
                es.damageMultiplier = 8;
            }
            if(berserkTime <= 0)
            {
                berserkTime = 0;
            }
            if (berserkTime == 0)
            {
                es.damageMultiplier = 3;
            }
            if (berserkTime > maxBerserkTime)
            {
                berserkTime = maxBerserkTime;
            }
        }
        else
        {
            if (berserkTime > 0)
            {
                berserkTime -= Time.deltaTime;
                es.damageMultiplier = 4;
            }
            if (berserkTime <= 0)
            {
                berserkTime = 0;
            }
            if (berserkTime == 0)
            {
                es.damageMultiplier = 1;
            }
            if (berserkTime > maxBerserkTime)
            {
                berserkTime = maxBerserkTime;
            }
        }

        //Jetpack Code Section
        if (myIndex != 6 && myIndex != 3 && myIndex != 21)
        {
            // Fuel is only clamped here, never spent. While it sits at zero, CheckJetpack runs
            // every frame and keeps both flames off.
            if (jetpackFuel <= 0)
            {
                jetpackFuel = 0;
            }
            if (jetpackFuel == 0)
            {
                CheckJetpack();
            }
        }
        else if(myIndex == 6 || myIndex == 3 || myIndex == 21)
        {
            // For indices 6, 3 and 21, fuel is pinned at 30 every frame. CheckJetpack skips these
            // indices, so their flames keep whatever state they already had.
            jetpackFuel = 30;
            CheckJetpack();
            
        }
    }

    /// <summary>
    /// Flames are on only when the index is not 6, 3 or 21, health is above zero, and fuel is above
    /// zero; for those other indices, every other case turns them off. Health comes from a fresh
    /// GetComponent call, not from the cached eh.
    /// </summary>
    public void CheckJetpack()
    {
        if (myIndex != 6 && myIndex != 3 && myIndex != 21)
        {
            if (GetComponent<Enemy_Health>().health > 0)
            {
                if (jetpackFuel > 0)
                {
                    jetPackFlameL.SetActive(true);
                    jetPackFlameR.SetActive(true);
                }
                else
                {
                    jetPackFlameL.SetActive(false);
                    jetPackFlameR.SetActive(false);
                }
            }
            else if (GetComponent<Enemy_Health>().health <= 0)
            {

                jetPackFlameL.SetActive(false);
                jetPackFlameR.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The name must match one of the four cases exactly, case included; any other string only
    /// logs. Jetpack refreshes the flames at once, while the other timers take effect on the next
    /// Update.
    /// </summary>
    public void ApplyAbility(string nameOfAbility)
    {
        Debug.Log("AI picked an ability!");
        switch (nameOfAbility)
        {
            case "Jetpack":
                jetpackFuel = maxJetPackFuel;
                CheckJetpack();
                break;
            case "Shield":
                shieldTime = maxShieldTime;
                break;
            case "Berserk":
                berserkTime = maxBerserkTime;
                break;
            case "SuperSpeed":
                superSpeedTime = maxSuperSpeedTime;
                break;
        }
    }
}
