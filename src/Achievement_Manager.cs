/*
 * Shows an achievement string that pulses in scale until a countdown set by GiveAchievement clears
 * it. ChangeStateTo starts double- or triple-kill timers, and Update counts them down and derives
 * status from whichever still runs, falling back to singleKill once both reach zero.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///this view class is responsible for showing text achievesments
///defines different types of kills
/// </summary>
public class Achievement_Manager : MonoBehaviour
{
    public Text achievementT;  //achievement text
    /// <summary>
    /// Seconds left before the achievement text is cleared; zero means nothing is shown.
    /// </summary>
    private float achievementTimeLeft;
    public float coolDownT = 2f;
    public enum killStates { singleKill, doubleKill, tripleKill};
    public killStates status;
    public bool noOneHasKilled = true;

    public float doubleKillTime = 3f;   //how much time do you need to rapidfire to get the title double kill
    public float TripleKillTime = 1.7f;

    private float dTimer;
    private float tTimer;   // timer for triple kills

    // Use this for initialization
    void Start ()
    {
        status = killStates.singleKill;
	}
	
	// Update is called once per frame
	void Update ()
    {
        
        if (achievementT.text != string.Empty)           //if theres actually an achievement text
        {
            float s = Mathf.PingPong(Time.time, .15f);      //somths showing they just got an achievement
            // PingPong over 0.15 swings the scale between 1 and 1.15; z scale is set to 0.
            achievementT.rectTransform.localScale = new Vector3(1f + s, 1f + s, 0f);
        }
       

        if (achievementTimeLeft > 0f)       //so the achievement text stays on the screen as long as the cooldown
            achievementTimeLeft -= Time.deltaTime;

        // Clamping lets the exact zero test below succeed after overshooting.
        if (achievementTimeLeft <= 0f) achievementTimeLeft = 0f;

        if(achievementTimeLeft == 0f)      //because the achievement only happens onces, the whole time it will keep resetted after the cooldown until the 'GiveAchievement' func gets called again
        {
            achievementT.text = string.Empty;       //and that way its the only time that the achievement gets shown
        }

        //handle the states
        if (dTimer > 0f)
        {
            dTimer -= Time.deltaTime;
            status = killStates.doubleKill;
        }
        if (dTimer <= 0f) dTimer = 0f;

        // Checked after the double timer, so when both run, tripleKill wins.
        if (tTimer > 0f)
        {
            tTimer -= Time.deltaTime;
            status = killStates.tripleKill;
        }
        if (tTimer <= 0f) tTimer = 0f;

        // For example, ChangeStateTo(doubleKill) sets dTimer to 3, keeping doubleKill for about 3
        // seconds before this resets it.
        if (dTimer == 0f && tTimer == 0f) status = killStates.singleKill;



    }

    public void GiveAchievement(string s)
    {
        // A new call while text is showing replaces it and restarts the full cooldown.
        achievementTimeLeft = coolDownT;
        achievementT.text = s;
    }

    public void ChangeStateTo(killStates ks)
    {

        if (ks == killStates.singleKill)
        {
            dTimer = 0f;
            tTimer = 0f;
        }

        if (ks == killStates.doubleKill)
        {
            dTimer = doubleKillTime;
        }

        if (ks == killStates.tripleKill)
        {
            tTimer = TripleKillTime;
            // Clearing dTimer stops a running double streak from reasserting doubleKill after the
            // triple timer ends.
            dTimer = 0f;
        }
    }
}
