/*
 * Handles the player's death, respawn and pause screens. DisablePlayer records the kill for both
 * sides, freezes the player and shows the shared respawn panel; EnablePlayer reverses this and
 * moves the player to a random object tagged Spawn_Points. PauseGame reuses the same panel with
 * different labels, and Update catches falls below y -30.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Offline_Death : MonoBehaviour
{
    public GameObject RespawnUI;
    public GameObject Gun;
    GameObject[] RespawnPos;
    public Text RespawnUILabel;
    public Text RespawnUITimer;
    public Button Retry;
    public Button Continue;
    public Button BAM;
    public Text notify;
    public Achievement_Manager am;
    void Start()
    {
        RespawnUI.SetActive(false);
        // Spawn points are gathered once; with none found, the later indexing into RespawnPos
        // throws.
        RespawnPos = GameObject.FindGameObjectsWithTag("Spawn_Points");
    }
    void Update()
    {
        // Falling below -30 teleports the player to a spawn point without counting a death.
        if (transform.position.y <= -30)
        {
            int RespawnPosNo = Random.Range(0, RespawnPos.Length);
            transform.position = RespawnPos[RespawnPosNo].transform.position;
        }
    }
    public void DisablePlayer()
    {
        if (am.noOneHasKilled)
        {
            am.noOneHasKilled = false;
        }
        GetComponent<Player_Offline_Health>().isDead = true;
        GetComponent<Player_Offline_Score>().noOfDeaths++;
        // lastShooter must carry Enemy_AI and Enemy_Score; its GameObject name is shown and its
        // kill count is credited.
        notify.text = GetComponent<Player_Offline_Health>().lastShooter.GetComponent<Enemy_AI>().name + " Killed you.";
        GetComponent<Player_Offline_Health>().lastShooter.GetComponent<Enemy_Score>().noOfKills++;

        GetComponent<Player_Offline_Movement>().DeadGame(true);
        // A kinematic body stops physics from moving the player while dead.
        GetComponent<Rigidbody>().isKinematic = true;

        Retry.transform.GetChild(0).GetComponent<Text>().text = "RETRY";
        RespawnUILabel.text = "YOU DIED";
        BAM.gameObject.SetActive(false);
        RespawnUITimer.text = "Respawning...";
        RespawnUITimer.enabled = true;
        RespawnUI.SetActive(true);
        Continue.gameObject.SetActive(false);
        Gun.SetActive(false);

        // Interstitial ad on about one death in four, using the same 0 to 3 roll as the match
        // start.
        int choice = Random.Range(0, 4);
        if (choice == 0)
        {
            adMobManager.myAdmobInstance.ShowInterAd();
        }
    }
    public void PlayDeathAnimation()
    {
        GetComponent<Player_Offline_Animation>().PlayDeathAnimation();
    }
    public void EnablePlayer()
    {
        GetComponent<Player_Offline_Health>().isDead = false;
        GetComponent<Player_Offline_Movement>().DeadGame(false);
        GetComponent<Player_Offline_Animation>().StopBeingDead();
        GetComponent<Rigidbody>().isKinematic = false;
        RespawnUI.SetActive(false);
        // Turns off the main camera's Blur effect, which requires that component on the camera.
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
        Gun.SetActive(true);

        int RespawnPosNo = Random.Range(0, RespawnPos.Length);
        transform.position = RespawnPos[RespawnPosNo].transform.position;
    }
    /// <summary>
    /// Always relabels the panel for pause, then shows it when flag is true and hides it when
    /// false.
    /// </summary>
    public void PauseGame(bool flag)
    {
        Debug.Log("Game Paused : " + flag);
        RespawnUILabel.text = "PAUSED";
        BAM.gameObject.SetActive(true);
        RespawnUITimer.enabled = false;
        Retry.transform.GetChild(0).GetComponent<Text>().text = "RESTART";
        RespawnUI.SetActive(flag);
        Continue.gameObject.SetActive(false);
    }
}
