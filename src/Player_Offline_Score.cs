/*
 * Shows the kills and coins earned, and about once a second saves the coin total as the amount
 * read at start plus the coins earned so far.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
public class Player_Offline_Score : MonoBehaviour
{
    public int initCoins;

    public Text killsScoreText;
    public Text coinsEarnedText;
    public int noOfKills;
    public int noOfDeaths;
    public int coinsEarned;

    public ENDLESS_MOD em;

    public float temp = 1;

    void Start() {
        noOfKills = 0;
        noOfDeaths = 0;
        coinsEarned = 0;



        initCoins = PlayerPrefs.GetInt("Coins_Tot");
    }

    void Update() {
        killsScoreText.text = noOfKills.ToString();
        coinsEarnedText.text = coinsEarned.ToString();

        if(temp>0) {
        temp-=Time.deltaTime;
        }

        if(temp<=0) temp = 0;

        if(temp == 0)
        UpdateCoins();
    }

    void UpdateCoins() {
        // The total is recomputed from the fixed starting amount, so repeated saves never add the
        // same coins twice.
        PlayerPrefs.SetInt("Coins_Tot",initCoins+coinsEarned);
        temp = 1;
    }
}
