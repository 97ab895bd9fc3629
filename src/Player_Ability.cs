/*
 * Runs four timed pickups (shield, super speed, damage boost, jetpack fuel) and a power-up counter
 * for the player. While a timer is above zero its effect is applied to the health, movement or
 * shooting component, and a base value is restored when it reaches zero. ApplyAbility refills a
 * timer to its maximum, and Update drains it by deltaTime times rate each frame and mirrors it on
 * a radialTimer. Maximums are base values plus saved upgrade amounts read once in Start. Speed,
 * damage and jetpack behaviour depend on the model index copied from cMod each frame.
 */
using UnityEngine;

public class Player_Ability : MonoBehaviour {
    enum Abilities {
        Jetpack, Shield, Berserk, SuperSpeed
    }
    Abilities chosenAbility;

    /// <summary>
    /// Remaining amounts; shield, berserk and super speed drain here, while jetpack fuel is only
    /// clamped and displayed in this class.
    /// </summary>
    public float jetpackFuel, shieldTime, berserkTime, superSpeedTime;
    public Player_Health ph;
    public Player_Movement pm;
    public Player_Shooting ps;
    public GameObject JetPackObjectL, JetPackObjectR;

    /// <summary>
    /// Drain per second of game time; with rate 1 a 20 unit timer lasts 20 seconds.
    /// </summary>
    public float rate;

    //Timers
    public GameObject shieldTimer, berserkTimer, superSpeedTimer, jetpackFuelCounter;
    public GameObject superPowerCounter;

    //Store saved data here
    public int maxJetPackFuel, maxShieldTime, maxBerserkTime, maxSuperSpeedTime;

    //Buttons that get changed according to jetpack availability
    public GameObject jumpButton, jetpackButton;

    public currentModel cMod;
    /// <summary>
    /// Copied from cMod.curIndex at the top of each Update, so the CheckJetpack call in Start sees
    /// its initial value.
    /// </summary>
    public int myIndex;
    // Start is called before the first frame update
    void Start() {
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved upgrades the maximums
        // are 30, 20, 20 and 20; a saved 5 under the shield key gives 25.
        maxJetPackFuel = 30+PlayerPrefs.GetInt("Jetpack_F");
        maxShieldTime = 20+PlayerPrefs.GetInt("Shield_T");
        maxBerserkTime = 20+PlayerPrefs.GetInt("Quad_Dam");
        maxSuperSpeedTime = 20+PlayerPrefs.GetInt("SupSpee_U");

        // Sets the jetpack models and the jump or jetpack button before the first frame.
        CheckJetpack();

        //Initialize the max amount of maxAmt in every radial timer
        shieldTimer.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = maxShieldTime;
        // Each timer object's first child holds the radialTimer, and its maximum is set here once.
        superSpeedTimer.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = maxSuperSpeedTime;
        berserkTimer.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = maxBerserkTime;
        jetpackFuelCounter.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = maxJetPackFuel;
        superPowerCounter.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = ps.maxPowerUps;
    }

    /// <summary>
    /// Refills the named timer to its maximum, replacing any time left; names other than the four
    /// cases do nothing.
    /// </summary>
    public void ApplyAbility(string nameOfAbility) {
        switch(nameOfAbility) {
            case "Jetpack":
                // CheckJetpack runs right away so the jetpack models and button appear on pickup.
                jetpackFuel = maxJetPackFuel;
                CheckJetpack();
                GetComponent<Player_notifications>().GiveNotification("Jetpack", 1f, Color.red);
                Debug.Log("Player Picked a Jetpack");
                break;
            case "Shield":
                shieldTime = maxShieldTime;
                GetComponent<Player_notifications>().GiveNotification("Shield", 1f, Color.blue);
                Debug.Log("Player Picked a Shield");
                break;
            case "Berserk":
                berserkTime = maxBerserkTime;
                GetComponent<Player_notifications>().GiveNotification("4x Damage", 1f, Color.yellow);
                Debug.Log("Player Picked Berserk");
                break;
            case "SuperSpeed":
                superSpeedTime = maxSuperSpeedTime;
                GetComponent<Player_notifications>().GiveNotification("Super Speed", 1f, Color.green);
                Debug.Log("Player Picked SS");
                break;
            default:
                break;
        }
    }
    // Update is called once per frame
    void Update() {
        myIndex = cMod.curIndex;
        
        // The ifs run in sequence each frame: a drain that goes below zero is clamped to 0, the UI
        // is hidden and damage is re-enabled in that same frame; for example, 0.01 left minus 0.02
        // becomes 0.
        if(shieldTime > 0) {
            shieldTime -= Time.deltaTime*rate;
            ph.canTakeDamage = false;
            ShowShieldTime(true, shieldTime);
        } if(shieldTime <= 0) {
            shieldTime = 0;
            ShowShieldTime(false, shieldTime);
        } if(shieldTime == 0) {
            ph.canTakeDamage = true;
        } if(shieldTime > maxShieldTime) {
            shieldTime = maxShieldTime;
        }

        // Boosted and base speeds depend on the model: 15 and 8 for most models, 30 and 20 for
        // index 8, and 20 and 15 for index 22. The base speed is rewritten every frame while the
        // timer is 0.
        if(myIndex != 8 && myIndex != 22) {
            if(superSpeedTime > 0) {
                superSpeedTime -= Time.deltaTime*rate;
                pm.moveSpeed = 15;
                ShowSuperSpeedTime(true, superSpeedTime);
            } if(superSpeedTime <= 0) {
                superSpeedTime = 0;
                ShowSuperSpeedTime(false, superSpeedTime);
            } if(superSpeedTime == 0) {
                pm.moveSpeed = 8;
            } if(superSpeedTime > maxSuperSpeedTime) {
                superSpeedTime = maxSuperSpeedTime;
            }
        }

        if(myIndex == 8) {
            if(superSpeedTime > 0) {
                superSpeedTime -= Time.deltaTime*rate;
                pm.moveSpeed = 30;
                ShowSuperSpeedTime(true, superSpeedTime);
            } if(superSpeedTime <= 0) {
                superSpeedTime = 0;
                ShowSuperSpeedTime(false, superSpeedTime);
            } if(superSpeedTime == 0) {
                pm.moveSpeed = 20;
            } if(superSpeedTime > maxSuperSpeedTime) {
                superSpeedTime = maxSuperSpeedTime;
            }
        }
        if(myIndex == 22) {
            if(superSpeedTime > 0) {
                superSpeedTime -= Time.deltaTime*rate;
                pm.moveSpeed = 20;
                ShowSuperSpeedTime(true, superSpeedTime);
            } if(superSpeedTime <= 0) {
                superSpeedTime = 0;
                ShowSuperSpeedTime(false, superSpeedTime);
            } if(superSpeedTime == 0) {
                pm.moveSpeed = 15;
            } if(superSpeedTime > maxSuperSpeedTime) {
                superSpeedTime = maxSuperSpeedTime;
            }
        }

        // Damage multiplier while berserk and after expiry: 8 and 3 for indexes 12, 13, 14 and 17,
        // otherwise 4 and 1.
        if(myIndex == 12 || myIndex == 13 || myIndex == 14 || myIndex == 17) {
            if(berserkTime > 0) {
            berserkTime -= Time.deltaTime*rate;
            ps.damageMultiplier = 8;
            ShowBerserkTime(true, berserkTime);
            } if(berserkTime <= 0) {
                berserkTime = 0;
                ShowBerserkTime(false, berserkTime);
            } if(berserkTime == 0) {
                ps.damageMultiplier = 3;
            } if(berserkTime > maxBerserkTime) {
                berserkTime = maxBerserkTime;
            }
        } else {
            if(berserkTime > 0) {
            berserkTime -= Time.deltaTime*rate;
            ps.damageMultiplier = 4;
            ShowBerserkTime(true, berserkTime);
            } if(berserkTime <= 0) {
                berserkTime = 0;
                ShowBerserkTime(false, berserkTime);
            } if(berserkTime == 0) {
                ps.damageMultiplier = 1;
            } if(berserkTime > maxBerserkTime) {
                berserkTime = maxBerserkTime;
            }
        }

        // For models other than 3, 6 and 21, fuel at 0 hides the jetpack and switches back to the
        // jump button every frame.
        if(myIndex != 6 && myIndex != 3 && myIndex != 21) {
            if(jetpackFuel > 0) {
                ShowJetpackFuelCounter(true, jetpackFuel);
            } if(jetpackFuel <= 0) {
                jetpackFuel = 0;
            } if(jetpackFuel == 0) {
                CheckJetpack();
                ShowJetpackFuelCounter(false, jetpackFuel);
            }
        } else if (myIndex == 6 || myIndex == 3 || myIndex == 21){
            jetpackFuel = 30;
            CheckJetpack();
        }

        //Super Power Up
        if(ps.curPowerUps > 0) {
            ShowPowerCounter(true, ps.curPowerUps);
        }
        // Negative counts are clamped to 0 and the counter hidden.
        if(ps.curPowerUps <= 0) {
            ps.curPowerUps = 0;
            ShowPowerCounter(false, ps.curPowerUps);
        }
    }
    /// <summary>
    /// Models 3, 6 and 21 always get the jetpack button without the jetpack objects being touched;
    /// others show both objects and the button only while fuel is above 0.
    /// </summary>
    public void CheckJetpack() {
        if(myIndex != 6 && myIndex != 3 && myIndex != 21) {
            if(jetpackFuel > 0) {
            JetPackObjectL.SetActive(true);
            JetPackObjectR.SetActive(true);
            ShowJetpackButton(true);
            } else {
                JetPackObjectL.SetActive(false);
                JetPackObjectR.SetActive(false);
                ShowJetpackButton(false);
            }
        } else if(myIndex == 6 || myIndex == 3 || myIndex == 21) {
            ShowJetpackButton(true);
        }
    }
    void ShowShieldTime(bool flag, float amt) {
        shieldTimer.SetActive(flag);
        shieldTimer.transform.GetChild(0).GetComponent<radialTimer>().curAmt = amt;
    }
    void ShowBerserkTime(bool flag, float amt) {
        berserkTimer.SetActive(flag);
        berserkTimer.transform.GetChild(0).GetComponent<radialTimer>().curAmt = amt;
    }
    void ShowSuperSpeedTime(bool flag, float amt) {
        superSpeedTimer.SetActive(flag);
        superSpeedTimer.transform.GetChild(0).GetComponent<radialTimer>().curAmt = amt;
    }
    void ShowJetpackFuelCounter(bool flag, float amt) {
        jetpackFuelCounter.SetActive(flag);
        jetpackFuelCounter.transform.GetChild(0).GetComponent<radialTimer>().curAmt = amt;
    }
    /// <summary>
    /// Exactly one of the jump and jetpack buttons is active after each call.
    /// </summary>
    void ShowJetpackButton(bool flag) {
        jetpackButton.SetActive(flag);
        jumpButton.SetActive(!flag);
    }
    void ShowPowerCounter(bool flag, float amt) {
        superPowerCounter.SetActive(flag);
        superPowerCounter.transform.GetChild(0).GetComponent<radialTimer>().curAmt = amt;
    }

    /// <summary>
    /// Re-syncs the counter's maximum after ps.maxPowerUps changes, since Start copies it only
    /// once.
    /// </summary>
    public void ChangePowerUps() {
        superPowerCounter.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = ps.maxPowerUps;
    }
}
