/*
 * Runs the player's timed power-ups. ApplyAbility refills the shield, berserk, super speed or
 * jetpack meter to its maximum, and Update drains the three timers by Time.deltaTime * rate,
 * applying each effect while its timer is positive and restoring the base value once it hits zero.
 * Effect sizes depend on the current character model index in cMod, and some models keep a
 * permanent jetpack. Each meter drives a radialTimer child whose maximum is set in Start. Update
 * rewrites canTakeDamage, moveSpeed and damageMultiplier every frame, so changes made to them
 * elsewhere are overwritten.
 */
using UnityEngine;
using UnityEngine.UI;
public class Player_Offline_Ability : MonoBehaviour
{
    enum Abilities 
    {
        Jetpack, 
        Shield, 
        Berserk,
        SuperSpeed
    };
    Abilities chosenAbility;

    public float jetpackFuel;
    public float shieldTime;
    public float berserkTime;
    public float superSpeedTime;

    Player_Offline_Health ph;
    Player_Offline_Movement pm;
    Player_Offline_Shooting ps;

    public Player_Offline_Model cMod;
    public GameObject JetPackObjectL;
    public GameObject JetPackObjectR;
    /// <summary>
    /// Multiplier on Time.deltaTime: at rate 1 a timer of 10 lasts 10 seconds, at rate 2 it lasts
    /// 5.
    /// </summary>
    public float rate;

    public GameObject shieldTimer;
    public GameObject berserkTimer;
    public GameObject superSpeedTimer;
    public GameObject jetpackFuelCounter;
    public GameObject superPowerCounter;

    public int maxJetPackFuel;
    public int maxShieldTime;
    public int maxBerserkTime;
    public int maxSuperSpeedTime;

    public GameObject jumpButton;
    public GameObject jetpackButton;

    private void Start()
    {
        ph = GetComponent<Player_Offline_Health>();
        pm = GetComponent<Player_Offline_Movement>();
        ps = GetComponent<Player_Offline_Shooting>();
        // Called here so the jetpack or jump button matches the starting fuel and model.
        CheckJetpack();
        shieldTimer.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = maxShieldTime;
        superSpeedTimer.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = maxSuperSpeedTime;
        berserkTimer.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = maxBerserkTime;
        jetpackFuelCounter.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = maxJetPackFuel;
        // The power-up counter's maximum comes from the shooting component; call ChangePowerUps
        // again whenever ps.maxPowerUps changes.
        superPowerCounter.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = ps.maxPowerUps;
    }
    /// <summary>
    /// Refills the named meter to its maximum rather than adding to it, then shows a notification;
    /// an unknown name does nothing. Only the jetpack case updates visuals at once, while the
    /// timers act on the next Update.
    /// </summary>
    public void ApplyAbility(string nameOfAbility)
    {
        switch (nameOfAbility)
        {
            case "Jetpack":
                jetpackFuel = maxJetPackFuel;
                CheckJetpack();
                GetComponent<Player_notifications>().GiveNotification("Jetpack", 1, Color.red);
                break;
            case "Shield":
                shieldTime = maxShieldTime;
                GetComponent<Player_notifications>().GiveNotification("Shield", 1, Color.blue);
                break;
            case "Berserk":
                berserkTime = maxBerserkTime;
                GetComponent<Player_notifications>().GiveNotification("4x Damage", 1, Color.yellow);
                break;
            case "SuperSpeed":
                superSpeedTime = maxSuperSpeedTime;
                GetComponent<Player_notifications>().GiveNotification("Super Speed", 1, Color.green);
                break;
        }
    }
    private void Update()
    {
        if (shieldTime > 0)
        {
            // The steps run in order: drain, clamp negatives to 0, then restore on exactly 0.
            // Example: a timer at 0.01 with a 0.02 step drops to -0.01, is set to 0, and damage is
            // allowed again in the same frame.
            shieldTime -= Time.deltaTime * rate;
            ph.canTakeDamage = false;
            ShowShieldTime(true, shieldTime);
        }
        if (shieldTime <= 0)
        {
            shieldTime = 0;
            ShowShieldTime(false, 0);
        }
        if (shieldTime == 0)
        {
            ph.canTakeDamage = true;
        }
        // Clamping here also trims a value above maxShieldTime set from the inspector.
        if (shieldTime > maxShieldTime)
        {
            shieldTime = maxShieldTime;
        }

        // Base and boosted move speeds by model: index 8 uses 20 and 30, index 22 uses 15 and 20,
        // and every other model uses 8 and 15.
        if (cMod.curIndex != 8 && cMod.curIndex != 22)
        {
            if (superSpeedTime > 0)
            {
                superSpeedTime -= Time.deltaTime * rate;
                pm.moveSpeed = 15;
                ShowSuperSpeedTime(true, superSpeedTime);
            }
            if (superSpeedTime <= 0)
            {
                superSpeedTime = 0;
                ShowSuperSpeedTime(false, 0);
            }
            if (superSpeedTime == 0)
            {
                pm.moveSpeed = 8;
            }
            if (superSpeedTime > maxSuperSpeedTime)
            {
                superSpeedTime = maxSuperSpeedTime;
            }
        }
        else if (cMod.curIndex == 8)
        {
            if (superSpeedTime > 0)
            {
                superSpeedTime -= Time.deltaTime * rate;
                pm.moveSpeed = 30;
                ShowSuperSpeedTime(true, superSpeedTime);
            }
            if (superSpeedTime <= 0)
            {
                superSpeedTime = 0;
                ShowSuperSpeedTime(false, 0);
            }
            if (superSpeedTime == 0)
            {
                pm.moveSpeed = 20;
            }
            if (superSpeedTime > maxSuperSpeedTime)
            {
                superSpeedTime = maxSuperSpeedTime;
            }
        }
        else if (cMod.curIndex == 22)
        {
            if (superSpeedTime > 0)
            {
                superSpeedTime -= Time.deltaTime * rate;
                pm.moveSpeed = 20;
                ShowSuperSpeedTime(true, superSpeedTime);
            }
            if (superSpeedTime <= 0)
            {
                superSpeedTime = 0;
                ShowSuperSpeedTime(false, 0);
            }
            if (superSpeedTime == 0)
            {
                pm.moveSpeed = 15;
            }
            if (superSpeedTime > maxSuperSpeedTime)
            {
                superSpeedTime = maxSuperSpeedTime;
            }
        }

        // Models 12, 13, 14 and 17 hit harder, with a damage multiplier of 3 normally and 8 during
        // berserk; other models use 1 and 4.
        if (cMod.curIndex == 12 || cMod.curIndex == 13 || cMod.curIndex == 14 || cMod.curIndex == 17)
        {
            if (berserkTime > 0)
            {
                berserkTime -= Time.deltaTime * rate;
                ps.damageMultiplier = 8;
                ShowBerserkTime(true, berserkTime);
            }
            if (berserkTime <= 0)
            {
                berserkTime = 0;
                ShowBerserkTime(false, 0);
            }
            if (berserkTime == 0)
            {
                ps.damageMultiplier = 3;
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
                berserkTime -= Time.deltaTime * rate;
                ps.damageMultiplier = 4;
                ShowBerserkTime(true, berserkTime);
            }
            if (berserkTime <= 0)
            {
                berserkTime = 0;
                ShowBerserkTime(false, 0);
            }
            if (berserkTime == 0)
            {
                ps.damageMultiplier = 1;
            }
            if (berserkTime > maxBerserkTime)
            {
                berserkTime = maxBerserkTime;
            }
        }
        // Models 6, 3 and 21 have fuel pinned at 30 every frame, so their jetpack never runs out.
        // For other models this block spends no fuel; it clamps fuel at 0 and, once empty, hides
        // the jetpack and the fuel counter.
        if (cMod.curIndex != 6 && cMod.curIndex != 3 && cMod.curIndex != 21)
        {
            if (jetpackFuel > 0)
            {
                ShowJetpackFuelCounter(true, jetpackFuel);
            }
            if (jetpackFuel <= 0)
            {
                jetpackFuel = 0;
            }
            if (jetpackFuel == 0)
            {
                CheckJetpack();
                ShowJetpackFuelCounter(false, 0);
            }
        }
        else if (cMod.curIndex == 6 || cMod.curIndex == 3 || cMod.curIndex == 21)
        {
            jetpackFuel = 30;
            CheckJetpack();
        }
        // A negative power-up count on the shooting component is reset to 0 here and its counter
        // is hidden.
        if (ps.curPowerUps > 0)
        {
            ShowPowerCounter(true, ps.curPowerUps);
        }
        if (ps.curPowerUps <= 0)
        {
            ps.curPowerUps = 0;
            ShowPowerCounter(false, 0);
        }
    }
    /// <summary>
    /// For models 6, 3 and 21 only the button is forced on, and the jetpack objects are left as
    /// they are; otherwise the objects and button follow whether fuel is above 0.
    /// </summary>
    public void CheckJetpack()
    {
        if (cMod.curIndex != 6 && cMod.curIndex != 3 && cMod.curIndex != 21)
        {
            if (jetpackFuel > 0)
            {
                JetPackObjectL.SetActive(true);
                JetPackObjectR.SetActive(true);
                ShowJetpackButton(true);
            }
            else
            {
                JetPackObjectL.SetActive(false);
                JetPackObjectR.SetActive(false);
                ShowJetpackButton(false);
            }
        }
        else
        {
            ShowJetpackButton(true);
        }
    }
    void ShowShieldTime(bool flag, float amt)
    {
        shieldTimer.SetActive(flag);
        shieldTimer.transform.GetChild(0).GetComponent<radialTimer>().curAmt = amt;
    }
    void ShowBerserkTime(bool flag, float amt)
    {
        berserkTimer.SetActive(flag);
        berserkTimer.transform.GetChild(0).GetComponent<radialTimer>().curAmt = amt;
    }
    void ShowSuperSpeedTime(bool flag, float amt)
    {
        superSpeedTimer.SetActive(flag);
        superSpeedTimer.transform.GetChild(0).GetComponent<radialTimer>().curAmt = amt;
    }
    void ShowJetpackFuelCounter(bool flag, float amt)
    {
        jetpackFuelCounter.SetActive(flag);
        jetpackFuelCounter.transform.GetChild(0).GetComponent<radialTimer>().curAmt = amt;
    }
    /// <summary>
    /// Shows either the jetpack button or the jump button, never both.
    /// </summary>
    void ShowJetpackButton(bool flag)
    {
        jetpackButton.SetActive(flag);
        jumpButton.SetActive(!flag);
    }
    void ShowPowerCounter(bool flag, float amt)
    {
        superPowerCounter.SetActive(flag);
        superPowerCounter.transform.GetChild(0).GetComponent<radialTimer>().curAmt = amt;
    }
    /// <summary>
    /// Copies ps.maxPowerUps into the counter's radial maximum.
    /// </summary>
    public void ChangePowerUps()
    {
        superPowerCounter.transform.GetChild(0).GetComponent<radialTimer>().maxAmt = ps.maxPowerUps;
    }
}
