/*
 * Fires the player's hitscan weapon and super power, and drives zoom and aiming. Each frame,
 * Update aims a ray either forward from the camera or, when Auto_Targetting is locked, from the
 * player toward the locked target. ShootDown then casts that ray out to the weapon's range and
 * subtracts random damage from the Enemy_Health of a collider carrying the enemy tag. Weapon stats
 * come from weapon_Switchin and are reloaded by SwitchWeapon, while the super power depends on the
 * model index and is limited by a cooldown and a power-up count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
public class Player_Offline_Shooting : MonoBehaviour
{

    public float superPowerCoolDown = 1f;



    public Camera thisCam;


    public weapon_Switchin wep;
    GunScript currentWep;
    public Transform hand;


    Ray cameraToGameRay;
    RaycastHit hitOnClick;



    [SerializeField]
    int damage;
    [SerializeField]
    int range;



    public AudioSource aSo;
    ParticleSystem.EmissionModule fireEmission;
    ParticleSystem.EmissionModule trailEmission;


    public float zoomSpeed = 10f;
    float coolDown = 0f;

    float tempTimer;

    [SerializeField]
    private Animator anime;

    public int maxPowerUps;
    public int curPowerUps;
    public int damageMultiplier = 1;

    

    float timer;
    bool isZoomed = false;

    public bool performContinousShooting;



    public Player_Offline_Model cMod;



    public bool startContinousShooting;

    public Transform superPowerPos;

    bool calledOnce;
    public LayerMask DoCollisionsWith;


    public bool correctPlayerOrientation;
    public Transform model;


    public bool autoTargettingEnabled;


    public bool hitAnyone;
	string enemyTag;

	Offline_Manager om;

	public Image iconSwitch;

    void Start() {
        RecalculateGunValues();
        curPowerUps = maxPowerUps;
        timer = 0;
        // This is read only once here, so enabling or disabling Auto_Targetting later does not
        // change which aiming path Update and ShootDown take.
        autoTargettingEnabled = GetComponent<Auto_Targetting>().isActiveAndEnabled;
		om = FindObjectOfType<Offline_Manager>();

		if(om!=null) {
        // FakeOffline switches the target tag to PlayerTeam, and with no Offline_Manager the tag
        // is EnemyTeam. Auto_Targetting gets the same tag, so it locks onto what shots can damage.
        hitAnyone = FindObjectOfType<Offline_Manager>().FakeOffline;
		} else {
			hitAnyone = false;
		}
        if(hitAnyone == false){
            enemyTag = "EnemyTeam";
        }
        if(hitAnyone == true) {
            enemyTag = "PlayerTeam";
        }
        GetComponent<Auto_Targetting>().targetTagName = enemyTag;

    }

    void Update() {

        // This runs on the first Update, after every Start of objects active at load, so
        // Player_Offline_Model.Start has already set curIndex.
        if(!calledOnce) {

            if(cMod.curIndex == 7) {
            Debug.Log("DeadPool Effect Applied!");
            maxPowerUps = 20 + PlayerPrefs.GetInt("Power_Up");
            } else {
                
            // E.g. a stored Power_Up of 3 gives 13 power-ups, or 23 for model index 7.
            maxPowerUps = 10 + PlayerPrefs.GetInt("Power_Up");
            Debug.Log("Maximum Power Ups Set To 10, index was: " + cMod.curIndex);
            }




            curPowerUps = maxPowerUps;

            GetComponent<Player_Offline_Ability>().ChangePowerUps();

            calledOnce=true;

        }

        // The clamp runs before the decrement, so a tempTimer that goes below zero is reset only
        // on the next frame; ShootDown, which needs exactly zero, can fire from then.
        if(tempTimer<=0) tempTimer = 0;

        if(tempTimer>0) {
        tempTimer-=Time.deltaTime;
        }

        if(timer>0){
        timer-=Time.deltaTime;
        }

        // Here the clamp follows the decrement, so the super power becomes ready in the same
        // frame.
        if(timer<=0) timer = 0;





        if(!autoTargettingEnabled) {
            cameraToGameRay = new Ray(thisCam.transform.position, thisCam.transform.forward);
        }




        if(autoTargettingEnabled) {
            Auto_Targetting at = GetComponent<Auto_Targetting>();

            if(!at.isLocked) {
            cameraToGameRay = new Ray(thisCam.transform.position, thisCam.transform.forward);
            }

            if(at.isLocked) {
                // When locked, the ray starts at the player rather than the camera and points
                // straight at the target, so shots ignore where the camera faces.
                Vector3 dirVector = (at.currentLockedTransform.position - transform.position).normalized;
                cameraToGameRay = new Ray(transform.position, dirVector);
            }


        }






        if(startContinousShooting) {
            ShootDown();
        }





        float x = thisCam.transform.eulerAngles.x;
        
        
        if(correctPlayerOrientation == false) {
        hand.eulerAngles = new Vector3(x, hand.localEulerAngles.y,0);
        }
       





        // The mouse button, the R key and both continuous flags can each call ShootDown in one
        // frame; with coolDown above zero, only the first of them fires.
        if(Input.GetMouseButton(0) == true && GetComponent<Player_Offline_Movement>().touchControls == false) {

           ShootDown();

        }

        //PC CONTROLS, NO TOUCH

        if(Input.GetKey(KeyCode.R) == true && GetComponent<Player_Offline_Movement>().touchControls == false) {

            ShootDown();

        }

        if(Input.GetKeyDown(KeyCode.E) && GetComponent<Player_Offline_Movement>().touchControls == false) {

            SuperPower();
        }

        if(Input.GetMouseButtonDown(1) && GetComponent<Player_Offline_Movement>().touchControls == false) {

            ZoomIn();

        }






            if(performContinousShooting == true) {
                ShootDown();
            }

        if(isZoomed == true) {

           // Each frame the Lerp closes a share of the gap: with zoomSpeed 10 at 60 fps, about 17%
           // of the way to 15 degrees. A weapon without zoom leaves the view where it is.
           if(currentWep.isZoomAvaialble) thisCam.fieldOfView = Mathf.Lerp(thisCam.fieldOfView, 15, Time.deltaTime * zoomSpeed); 
        }

        else if (isZoomed == false) {
            thisCam.fieldOfView = Mathf.Lerp(thisCam.fieldOfView, 60, Time.deltaTime * zoomSpeed);
        }



        if(correctPlayerOrientation == true) {
             if( Physics.Raycast(cameraToGameRay, out hitOnClick, Mathf.Infinity, DoCollisionsWith)) {
            Vector3 dirVector = (hitOnClick.point - transform.position).normalized;
            // The model and hand turn toward the hit only when it is more than 5 units away and in
            // front of the player.
            if(Vector3.Distance(hitOnClick.point, transform.position)>5 && Vector3.Dot(dirVector,transform.forward)>0) {
            model.forward = (hitOnClick.point - model.position).normalized;
            hand.forward = (hitOnClick.point - model.position).normalized;
            }
            }
        }




    }


    public void SwitchWeapon() {

        RecalculateGunValues();
        // Any active zoom is cancelled on a switch, so the view eases back to 60 degrees.
        if(isZoomed == true) ZoomIn();
    }

    void RecalculateGunValues() {
        currentWep = wep.currentGunStats;
        range = currentWep.range;
        aSo = currentWep.GetComponent<AudioSource>();
        // Emission modules write through to their particle systems, so disabling these copies
        // stops the muzzle fire and trail until ShootFlash turns them on.
        fireEmission = currentWep.fireParticles.emission;
        fireEmission.enabled = false;
        trailEmission = currentWep.bulletTrail.emission;
        trailEmission.enabled = false;
        coolDown = currentWep.coolDownTime;

        iconSwitch.sprite = currentWep.myIcon;
    }


    public void ShootDown() {
            
            // The cooldown starts on every shot fired, hit or miss; each branch below casts
            // cameraToGameRay, as Update last aimed it, out to the weapon's range.
            if(tempTimer == 0) {
                        aSo.Play();
                        StartCoroutine(ShootFlash(currentWep.muzzleFlashTime));
                        if(autoTargettingEnabled == false) {
                                if( Physics.Raycast(cameraToGameRay, out hitOnClick, range, DoCollisionsWith)) {
                            Debug.Log(hitOnClick.collider.name);

                            if(hitOnClick.collider.tag == enemyTag) {

                                // Random.Range with ints excludes the upper bound, hence the +1:
                                // minDamage 10 and maxDamage 20 give 10 to 20, and a
                                // damageMultiplier of 2 makes that 20 to 40.
                                damage = Random.Range(currentWep.minDamage,currentWep.maxDamage + 1);

                                // lastShooter is set and health is reduced only when this enemy
                                // can take damage.
                                if(hitOnClick.collider.GetComponent<Enemy_Health>().canTakeDamage != false) {
                                hitOnClick.collider.GetComponent<Enemy_Health>().lastShooter = this.gameObject;
                                hitOnClick.collider.GetComponent<Enemy_Health>().health -= (damage*damageMultiplier);
                                }


                            }

                        }
                        }

                        else if (autoTargettingEnabled == true) {

                            Auto_Targetting at = GetComponent<Auto_Targetting>();

                            if(at.isLocked) {
                                        if( Physics.Raycast(cameraToGameRay, out hitOnClick, range, DoCollisionsWith)) {
                            Debug.Log(hitOnClick.collider.name);

                            if(hitOnClick.collider.tag == enemyTag) {

                                damage = Random.Range(currentWep.minDamage,currentWep.maxDamage + 1);


                                if(hitOnClick.collider.GetComponent<Enemy_Health>().canTakeDamage != false) {
                                hitOnClick.collider.GetComponent<Enemy_Health>().lastShooter = this.gameObject;
                                hitOnClick.collider.GetComponent<Enemy_Health>().health -= (damage*damageMultiplier);
                                }

                            }

                        } 


                            } else if (!at.isLocked) {
                                        if( Physics.Raycast(cameraToGameRay, out hitOnClick, range, DoCollisionsWith)) {
                            Debug.Log(hitOnClick.collider.name);

                            if(hitOnClick.collider.tag == enemyTag) {

                                damage = Random.Range(currentWep.minDamage,currentWep.maxDamage + 1);


                                if(hitOnClick.collider.GetComponent<Enemy_Health>().canTakeDamage != false) {
                                hitOnClick.collider.GetComponent<Enemy_Health>().lastShooter = this.gameObject;
                                hitOnClick.collider.GetComponent<Enemy_Health>().health -= (damage*damageMultiplier);
                                }
                            }

                        } 


                            }



        }

        tempTimer = coolDown;

    }
    }

    IEnumerator ShootFlash(float f) {
        fireEmission.enabled = true;
        trailEmission.enabled = true;
        yield return new WaitForSeconds(f);
        fireEmission.enabled = false;
        trailEmission.enabled = false;

    }

    public void ZoomIn() {
        isZoomed = !isZoomed;
    }

    public void SuperPower() {

        // The cooldown starts on each fire, even for models whose power spends nothing.
        if(timer == 0 && curPowerUps>0) {

        FireSuperPower();
        timer = superPowerCoolDown;
        }
    }

    void FireSuperPower() {

        // These model indices spawn no projectile and spend no power-up; index 11 raises a shield
        // instead, and the rest do nothing here.
        if(cMod.curIndex == 3 || cMod.curIndex == 8 || cMod.curIndex == 11 || cMod.curIndex == 12 || cMod.curIndex ==13 || cMod.curIndex == 14 || cMod.curIndex == 17 || cMod.curIndex == 21 || cMod.curIndex == 22) {

			if(cMod.curIndex == 11) {
				GetComponent<Player_Offline_Ability>().ApplyAbility("Shield");
			}

		} else {
            curPowerUps--;

    	if(autoTargettingEnabled == true) {
        
     
            Auto_Targetting at = GetComponent<Auto_Targetting>();

        // When locked, the spawn point faces the target; otherwise its local rotation is reset so
        // it faces along its parent.
        if(at.isLocked) {
        Vector3 dirVector = (at.currentLockedTransform.position - transform.position).normalized;
        superPowerPos.forward = dirVector;
        } 
        
        else {
        superPowerPos.localEulerAngles = Vector3.zero;
        }

        }

        GameObject obj = Instantiate(cMod.selectedPower, superPowerPos.position, superPowerPos.rotation);
        
        obj.GetComponent<superPowerScript>().player = this.gameObject;
        
        // The power is launched at 50 units per second along the spawn point's forward, after it
        // is told which player fired it.
        obj.GetComponent<Rigidbody>().velocity = superPowerPos.forward * 50;
		}

    }

    public void ResetPowers() {
        curPowerUps = maxPowerUps;
    }

    public void StartContinousShootDown() {
        startContinousShooting = true;
    }

    public void StopContinousShootDown() {
        startContinousShooting = false;
    }

    public float returnGunRange() {
        return range;
    }

}
