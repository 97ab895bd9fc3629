/*
 * Runs an enemy's attack while Enemy_AI allows shooting: it aims the hand at the detected enemy
 * and waits a delay. After that, every frame it either throws a super power, with a small chance,
 * or tries a hitscan shot limited by the gun's cooldown. Difficulty, read once at Start, sets the
 * delay, power chance and miss chance, and on medium and hard the power chance falls as powers run
 * out. Gun stats come from Enemy_Weapons and are cached again through CalculateCurrentGunStats, as
 * UnlockWeapon does after a weapon change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy_Shooting : MonoBehaviour
{
    Enemy_AI eai;
    Enemy_AI.typesOfDifficuties diff;
    public Enemy_Weapons ew;

    public GameObject myHand;

    public int damageMultiplier = 1;

    int minDam;
    int maxDam;
    string myEnemyTag = string.Empty;

    ParticleSystem.EmissionModule fireEmission;
    ParticleSystem.EmissionModule trailEmission;

    public AudioSource aSo;

    float coolDown;
    float tempTimer;

    public int maxPowerUps = 10;

    [SerializeField]
    Animator anime;
    
    /// <summary>
    /// This is the delay before shooting begins. It is reset to waitTime on every frame shooting is
    /// not allowed and counts down to 0 once shooting is allowed.
    /// </summary>
    float waitTemp = 0;
    public float waitTime = 1;
    [SerializeField]
    GunScript currentWeapon;

    [Tooltip("Out Of 1000")]

    public int chanceToThrowPower = 0;

    public float superPowerCoolDown = 1;

    [Tooltip("Out Of 10")]
    public int chancesToMiss = 9;

    public int curPowerUps = 0;

    float timer = 0;

    Ray ShootRay;

    public Enemy_Model eMod;

    public Transform superPowerPos;
    public LayerMask IgnoreOnShooting;

    public bool isShooting;

    public string wepName;
	// Use this for initialization
	void Start ()
    {
         eai = GetComponent<Enemy_AI>();

        diff = eai.myDifficulty;

        CalculateCurrentGunStats();

        curPowerUps = maxPowerUps;
        // These values replace the inspector values. For example, easy gets a 1 in 1000 power
        // chance per frame and lands 3 of 10 shots that reach a target.
        if(diff == Enemy_AI.typesOfDifficuties.easy)
        {
            waitTime = Random.Range(1.0f, 1.4f);
            chanceToThrowPower = 1;
            chancesToMiss = 7;
        }
        if (diff == Enemy_AI.typesOfDifficuties.med)
        {
            waitTime = Random.Range(0.6f, 1.0f);
            chanceToThrowPower = 3;
            chancesToMiss = 4;
        }
        if (diff == Enemy_AI.typesOfDifficuties.hard)
        {
            waitTime = Random.Range(0.1f, 0.6f);
            chanceToThrowPower = 5;
            chancesToMiss = 3;
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        wepName = currentWeapon.ToString();
        // The clamp runs before the decrement, so the timer reaches exactly 0 one frame after
        // going negative; Shoot fires only at exactly 0.
        if (tempTimer <= 0)
        {
            tempTimer = 0;
        }

        if (tempTimer > 0)
        {
            tempTimer -= Time.deltaTime;
        }

        if(timer > 0)
        {
            timer -= Time.deltaTime;
        }

        if(timer <= 0)
        {
            timer = 0;
        }

        // Medium keeps its chance of 3 while 8 to 10 powers remain, then uses 2 for 5 to 7 and 1
        // for 4 or fewer.
        if(diff == Enemy_AI.typesOfDifficuties.med)
        {
            if(curPowerUps <= 7 && curPowerUps > 4)
            {
                chanceToThrowPower = 2;
            }
            else if(curPowerUps <= 4)
            {
                chanceToThrowPower = 1;
            }
        }

        // Hard keeps 5 with 9 or 10 powers left, then drops by one for every two powers used: 4 at
        // 7 to 8, 3 at 5 to 6, 2 at 3 to 4, and 1 at 2 or fewer.
        if(diff == Enemy_AI.typesOfDifficuties.hard)
        {
            if (curPowerUps <= 8 && curPowerUps > 6)
            {
                chanceToThrowPower = 4;
            }
            else if (curPowerUps <= 6 && curPowerUps > 4)
            {
                chanceToThrowPower = 3;
            }
            else if(curPowerUps <= 4 && curPowerUps > 2)
            {
                chanceToThrowPower = 2;
            }
            else if (curPowerUps <= 2 )
            {
                chanceToThrowPower = 1;
            }
        }

        // The tag is copied lazily and retried each frame while it is still empty, so a tag set on
        // Enemy_AI after Start is still picked up.
        if(myEnemyTag == string.Empty)
        {
            myEnemyTag = eai.myEnemyTag;
        }

        if(eai.canShoot == false)
        {
            isShooting = false;
        }

        if(eai.canShoot)
        {
            myHand.transform.LookAt(eai.GetDetectedEnemy());

            if(waitTemp > 0)
            {
                waitTemp -= Time.deltaTime;
            } 

            if(waitTemp <= 0)
            {
                waitTemp = 0;
            }


            // Once the delay ends this branch runs every frame, so the 1 to 1000 roll applies per
            // frame. Hard's chance of 5 means a 0.5% chance of a throw each frame.
            if(waitTemp == 0)
            {
                if (curPowerUps > 0)
                {
                    int randomVal = Random.Range(1, 1001);
                    if (randomVal <= chanceToThrowPower)
                    {
                        ThrowPower();
                    }
                    else
                    {
                        Shoot();
                    }
                }
                else
                {
                    Shoot();
                }
            }
        }
        else if(eai.canShoot == false)
        {
            waitTemp = waitTime;
        }
	}

    void Shoot()
    {

        if(tempTimer == 0)
        {
            isShooting = true;
            aSo.Play();
            StartCoroutine(ShootFlash(currentWeapon.muzzleFlashTime));
            // The ray starts at the body and follows its forward axis, not the aimed hand. Only
            // colliders on layers in IgnoreOnShooting can be hit, and only those tagged myEnemyTag
            // take damage.
            ShootRay = new Ray(transform.position, transform.forward * eai.GetDetectDistance());
            RaycastHit hit;
            if (Physics.Raycast(ShootRay, out hit, eai.GetDetectDistance(), IgnoreOnShooting) && hit.collider.tag == myEnemyTag)
            {
                // Random.Range's int overload excludes its upper bound, so adding 1 makes maxDam a
                // possible damage value.
                int actualDam = Random.Range(minDam, maxDam + 1);

                int randomChance = Random.Range(1, 11);


                // The roll gives 1 to 10 and a shot lands on any value above chancesToMiss;
                // medium's 4 lands 6 in 10.
                if (randomChance > chancesToMiss)
                {
                    // The object named Player_Offline uses Player_Offline_Health, and any other
                    // tagged target must carry Enemy_Health.
                    if (hit.collider.name == "Player_Offline")
                    {
                        if (hit.collider.GetComponent<Player_Offline_Health>().canTakeDamage)
                        {
                            hit.collider.GetComponent<Player_Offline_Health>().currentHealth -= actualDam * damageMultiplier;
                            hit.collider.GetComponent<Player_Offline_Health>().lastShooter = gameObject;
                        }
                    }
                    else
                    {
                        if (hit.collider.GetComponent<Enemy_Health>().canTakeDamage)
                        {
                            hit.collider.GetComponent<Enemy_Health>().health -= actualDam * damageMultiplier;
                            hit.collider.GetComponent<Enemy_Health>().lastShooter = gameObject;
                        }
                    }
                }
            }

            tempTimer = coolDown;
        }
    }

    IEnumerator ShootFlash(float f)
    {
        fireEmission.enabled = true;
        trailEmission.enabled = true;
        yield return new WaitForSeconds(f);
        fireEmission.enabled = false;
        trailEmission.enabled = false;
    }

    void ThrowPower()
    {
        // Models at these indices throw no projectile and use no power charge. Of these, index 11
        // raises a shield through Enemy_Ability when none is active.
        if(eMod.curIndex == 3 || eMod.curIndex == 8 || eMod.curIndex == 11 || eMod.curIndex == 12 || eMod.curIndex == 13 || eMod.curIndex == 14 || eMod.curIndex == 17 || eMod.curIndex == 21 || eMod.curIndex == 22)
            {
            if(eMod.curIndex == 11)
            {
               if(GetComponent<Enemy_Ability>().shieldTime <= 0)
                {
                    GetComponent<Enemy_Ability>().ApplyAbility("Shield");
                }
            }

        }
        else
        {
            if (curPowerUps >= 0)
            {
                curPowerUps--;
                // The projectile spawns at superPowerPos, records this enemy as its player and
                // flies along this enemy's forward axis at 50 units per second.
                GameObject powerEm = Instantiate(eMod.selectedPower, superPowerPos.position, superPowerPos.rotation);
                powerEm.GetComponent<superPowerScript>().player = gameObject;
                powerEm.GetComponent<Rigidbody>().velocity = transform.forward * 50;
            }
        }

    }

    public void UnlockWeapon(string myName)
    {
        ew.ChangeWeapon(myName);
        CalculateCurrentGunStats();
    }

    
    /// <summary>
    /// Enemy_Weapons fills currentGunStats in Awake, which runs before this Start, so the first
    /// call already has a gun. Both emissions start off so that no flash shows before a shot.
    /// </summary>
    void CalculateCurrentGunStats()
    {
        currentWeapon = ew.currentGunStats;
        minDam = currentWeapon.minDamage;
        maxDam = currentWeapon.maxDamage;
        aSo = currentWeapon.GetComponent<AudioSource>();

        fireEmission = currentWeapon.fireParticles.emission;
        fireEmission.enabled = false;
        trailEmission = currentWeapon.bulletTrail.emission;
        trailEmission.enabled = false;
        coolDown = currentWeapon.coolDownTime;
    }

    public void ResetPowers()
    {
        curPowerUps = maxPowerUps;
    }

    void ShouldISwitchWeapon(string s)
    {
    }
}
