/*
 * Builds the offline match when the scene starts: it finds spawn points by object name, places the
 * player, spawns bots from one enemy prefab, and labels the scoreboard rows. In normal mode the
 * lineup comes slot by slot from the Offline_Manager's taken, modelName and difficulties arrays.
 * In fake mode it makes two to six free-for-all bots with random names, difficulties and models.
 * FillScores writes the row names, then Update refreshes kills and deaths each frame by pairing
 * scoreboard row k with allBots[k-1], which holds only because bots enter allBots in the same
 * order FillScores fills rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Offline_Mod_Manager : MonoBehaviour
{
    public Offline_Manager om;
    public GameObject enemyPrefab;

    public Transform playerSpawnPos;
    public Transform[] spawnPos;
    public GameObject ScoreBoard;
    public GameObject[] allScores;

    public GameObject Player;
    /// <summary>
    /// Scoreboard row cursor that Update keeps across frames; FillScores uses its own local k
    /// instead.
    /// </summary>
    public int k;
    /// <summary>
    /// Bots in spawn order; entry n is shown on scoreboard row n+1, because row 0 belongs to the
    /// player.
    /// </summary>
    public List<GameObject> allBots;

    public bool startInFake;
    public int noOfBots;
    private void Start()
    {
        // Integer Random.Range excludes the upper bound, so choice is 0 to 3 and the interstitial
        // ad shows on roughly one match start in four.
        int choice = Random.Range(0, 4);
        if (choice == 0)
        {
            adMobManager.myAdmobInstance.ShowInterAd();
        }
        playerSpawnPos = GameObject.Find("PS").transform;
        // spawnPos must already hold at least seven elements, since indices 0 to 6 are filled
        // here, and each named object must exist in the scene for the lookup to return a
        // transform.
        spawnPos[0] = GameObject.Find("SP0").transform;
        spawnPos[1] = GameObject.Find("SP1").transform;
        spawnPos[2] = GameObject.Find("SP2").transform;
        spawnPos[3] = GameObject.Find("SP3").transform;
        spawnPos[4] = GameObject.Find("SP4").transform;
        spawnPos[5] = GameObject.Find("SP5").transform;
        spawnPos[6] = GameObject.Find("SP6").transform;

        Player.transform.position = playerSpawnPos.position;
        Player.GetComponent<Player_Offline_Health>().initPos = playerSpawnPos.position;

        om = FindObjectOfType<Offline_Manager>();
        // The mode is read once here, so changing FakeOffline on the manager later does not switch
        // this match's branch.
        startInFake = om.FakeOffline;
        HideSB();
        // Row 0 always shows the player, named from Settings_Database; bot rows start at index 1.
        allScores[0].GetComponent<Text>().text = FindObjectOfType<Settings_Database>().playerName;
        if (om != null)
        {
            if (!startInFake)
            {
                // Slot i of taken also selects spawnPos[i], so a bot's spawn point is fixed by its
                // slot, not by how many bots came before it.
                for (int i = 0; i < om.taken.Length; i++)
                {
                    if (om.taken[i])
                    {
                        // Slots 0 to 2 form the player's team, tagged PlayerTeam and tinted green;
                        // slots 3 and above are enemies, tagged EnemyTeam and tinted red.
                        if (i <= 2)
                        {
                            GameObject go = Instantiate(enemyPrefab, spawnPos[i].position, Quaternion.identity);
                            allBots.Add(go);
                            go.tag = "PlayerTeam";
                            go.GetComponent<Enemy_AI>().myName = "Bot: " + (om.modelName[i]);
                            go.name = go.GetComponent<Enemy_AI>().myName;
                            go.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.green;
                            // Difficulty codes 1, 2 and 3 map to easy, med and hard; any other
                            // code leaves the prefab's own difficulty.
                            if (om.difficulties[i] == 1)
                            {
                                go.GetComponent<Enemy_AI>().myDifficulty = Enemy_AI.typesOfDifficuties.easy;
                            }
                            else if (om.difficulties[i] == 2)
                            {
                                go.GetComponent<Enemy_AI>().myDifficulty = Enemy_AI.typesOfDifficuties.med;
                            }
                            else if (om.difficulties[i] == 3)
                            {
                                go.GetComponent<Enemy_AI>().myDifficulty = Enemy_AI.typesOfDifficuties.hard;
                            }
                            // FindIndexForModel turns the stored model name into the index
                            // ChangeModel expects; an unrecognised name gives -1.
                            go.transform.Find("Models").GetComponent<Enemy_Model>().ChangeModel(FindIndexForModel(om.modelName[i]));
                        }
                        else if (i > 2)
                        {
                            GameObject go = Instantiate(enemyPrefab, spawnPos[i].position, Quaternion.identity);
                            allBots.Add(go);
                            go.GetComponent<Enemy_AI>().myName = "Bot: " + (om.modelName[i]);
                            go.name = go.GetComponent<Enemy_AI>().myName;
                            go.tag = "EnemyTeam";
                            go.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.red;
                            if (om.difficulties[i] == 1)
                            {
                                go.GetComponent<Enemy_AI>().myDifficulty = Enemy_AI.typesOfDifficuties.easy;
                            }
                            else if (om.difficulties[i] == 2)
                            {
                                go.GetComponent<Enemy_AI>().myDifficulty = Enemy_AI.typesOfDifficuties.med;
                            }
                            else if (om.difficulties[i] == 3)
                            {
                                go.GetComponent<Enemy_AI>().myDifficulty = Enemy_AI.typesOfDifficuties.hard;
                            }
                            go.transform.Find("Models").GetComponent<Enemy_Model>().ChangeModel(FindIndexForModel(om.modelName[i]));
                        }
                    }
                }
                FillScores();
            }
            else
            {
                // Integer Range excludes the top, so this yields 2 to 6 bots, within the seven
                // spawn points; the count is also stored on the manager as nOofFakeBots.
                noOfBots = Random.Range(2, 7);
                om.nOofFakeBots = noOfBots;
                for (int i = 0; i < noOfBots; i++)
                {
                    GameObject go = Instantiate(enemyPrefab, spawnPos[i].position, Quaternion.identity);
                    allBots.Add(go);
                    // Every fake bot gets the same PlayerTeam tag and sets againstAll, so the team
                    // split is not used in this mode.
                    go.tag = "PlayerTeam";
                    // Setting name through a component renames its GameObject, and FillScores
                    // shows that name on the scoreboard. Names are drawn independently, so two
                    // bots can share one.
                    go.GetComponent<Enemy_AI>().name = RandomizeBotName();
                    go.GetComponent<Enemy_AI>().againstAll = true;
                    go.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.red;
                    // Range(1, 3) yields only 1 or 2, so fake bots are easy or med, never hard.
                    int j = Random.Range(1, 3);
                    Debug.Log("Instantiated a bot with name : " + go.GetComponent<Enemy_AI>().myName + " and difficulty: " + j);
                    if (j == 1)
                    {
                        go.GetComponent<Enemy_AI>().myDifficulty = Enemy_AI.typesOfDifficuties.easy;
                    }
                    else if (j == 2)
                    {
                        go.GetComponent<Enemy_AI>().myDifficulty = Enemy_AI.typesOfDifficuties.med;
                    }
                    // Any entry of om.characterNames is equally likely, and several bots can get
                    // the same model.
                    int randCharNum = Random.Range(0, om.characterNames.Length);
                    Debug.Log("The model of above bot is : " + om.characterNames[randCharNum]);
                    go.transform.Find("Models").GetComponent<Enemy_Model>().ChangeModel(FindIndexForModel(om.characterNames[randCharNum]));
                }
                FillScores();
            }
        }
    }
    /// <summary>
    /// Writes bot names into scoreboard rows from 1 upward. In normal mode rows are packed: each
    /// taken slot takes the next row. Example: taken = {true, false, true} puts modelName[0] on row
    /// 1 and modelName[2] on row 2, matching allBots[0] and allBots[1].
    /// </summary>
    private void FillScores()
    {
        if (!startInFake)
        {
            int k = 1;
            for (int i = 1; i < allScores.Length; i++)
            {
                if (om.taken[i - 1])
                {
                    allScores[k].SetActive(true);
                    allScores[k].GetComponent<Text>().text = "Bot: " + om.modelName[i - 1];
                    k += 1;
                }
            }
        }
        else
        {
            // Fake rows 1 to noOfBots get the GameObject names set in Start, so allScores needs at
            // least noOfBots + 1 entries.
            for (int i = 1; i <= noOfBots; i++)
            {
                allScores[i].SetActive(true);
                allScores[i].GetComponent<Text>().text = allBots[i - 1].name;
            }
            // Marking the first noOfBots slots as taken lets Update, which tests om.taken, refresh
            // the fake bots' rows too.
            for (int i = 1; i <= noOfBots; i++)
            {
                om.taken[i - 1] = true;
            }
        }
    }

    /// <summary>
    /// Refreshes kills and deaths on every row each frame. The player row moves k from 0 to 1, then
    /// each taken slot writes row k from allBots[k-1] and advances k. Example with two taken slots:
    /// k goes 0, 1, 2, 3, and on the next frame the first check resets it to 0 because 3 exceeds
    /// the last bot index, 1.
    /// </summary>
    void Update()
    {
        if (k > allBots.Count - 1)
        {
            k = 0;
        }
        if (k <= allBots.Count)
        {
            for (int i = 0; i < allScores.Length; i++)
            {
                if (i == 0)
                {
                        // Child 0 of a row holds the kill count and child 1 the death count; bot
                        // rows use the same layout.
                        allScores[0].transform.GetChild(0).GetComponent<Text>().text = Player.GetComponent<Player_Offline_Score>().noOfKills.ToString();
                        allScores[0].transform.GetChild(1).GetComponent<Text>().text = Player.GetComponent<Player_Offline_Score>().noOfDeaths.ToString();
                        k += 1;
                }
                else
                {
                    // Only taken slots advance k, so empty slots leave no gaps between rows.
                    if (om.taken[i - 1])
                    {
                        allScores[k].transform.GetChild(0).GetComponent<Text>().text = allBots[k - 1].GetComponent<Enemy_Score>().noOfKills.ToString();
                        allScores[k].transform.GetChild(1).GetComponent<Text>().text = allBots[k - 1].GetComponent<Enemy_Score>().noOfDeaths.ToString();
                        k += 1;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Maps a model name to an index from 0 to 24 by exact, case-sensitive comparison; any other
    /// name, null included, returns -1.
    /// </summary>
    int FindIndexForModel(string model)
    {
        if (model == "Captain")
        {
            return 0;
        }
        if (model == "MetalMan")
        {
            return 1;
        }
        if (model == "BatGuy")
        {
            return 2;
        }
        if (model == "WonderGirl")
        {
            return 3;
        }
        if (model == "Thor")
        {
            return 4;
        }
        if (model == "Lantern")
        {
            return 5;
        }
        if (model == "SuperDude")
        {
            return 6;
        }
        if (model == "RedPool")
        {
            return 7;
        }
        if (model == "Slash")
        {
            return 8;
        }
        if (model == "Poker")
        {
            return 9;
        }
        if (model == "BlackPanzer")
        {
            return 10;
        }
        if (model == "WhiteWidow")
        {
            return 11;
        }
        if (model == "DarkSider")
        {
            return 12;
        }
        if (model == "Bulk")
        {
            return 13;
        }
        if (model == "Phanos")
        {
            return 14;
        }
        if (model == "SpiderDude")
        {
            return 15;
        }
        if (model == "Bahubali")
        {
            return 16;
        }
        if (model == "Bhallal")
        {
            return 17;
        }
        if (model == "Gabbar")
        {
            return 18;
        }
        if (model == "Loki")
        {
            return 19;
        }
        if (model == "Bolverine")
        {
            return 20;
        }
        if (model == "Shaktimaan")
        {
            return 21;
        }
        if (model == "Krrish")
        {
            return 22;
        }
        if (model == "G-One")
        {
            return 23;
        }
        if (model == "Ra-One")
        {
            return 24;
        }
        return -1;
    }
    public void ShowSB()
    {
        ScoreBoard.SetActive(true);
    }
    public void HideSB()
    {
        ScoreBoard.SetActive(false);
    }
    /// <summary>
    /// flag true deactivates every bot GameObject and false reactivates them; inactive bots stop
    /// receiving Update calls.
    /// </summary>
    public void PauseAllBots(bool flag)
    {
        foreach (GameObject bots in allBots)
        {
            bots.SetActive(!flag);
        }
    }
    /// <summary>
    /// Returns one name chosen uniformly; the array is rebuilt on every call.
    /// </summary>
    string RandomizeBotName()
    {
        string[] botNames = new string[] { "Astro", "Brock", "StarBoy", "Roaster", "King", "Killer", "Croc", "Shade", "Doom", "Luffy", "Usopp", "Zoro", "Bandit", "Grave", "Shooter", "Butlar", "Major", "Walker", "Trojan", "Twister", "Cyclone", "RifleBoy", "BigHero", "KillSwitch", "Pulse", "Slayer", "Hammer", "Divine", "Thunder", "Fallen", "Mighty", "Dragon", "Fragger", "Crack", "Ninja", "Ghost", "Beast", "Razor", "MidNight", "Burn", "Skull", "Knight", "Werewolf", "Sabre", "DarkSabre", "Claw", "Crazy", "Golden", "Stone", "Shark", "Wolf", "Pride", "Stealth", "IronFist", "Avenger", "Blizzard", "Tornado", "Dynamic", "Wonder", "Kick-Ass", "Bad-Ass", "Dagger", "Assassin", "Meteor", "Comet", "Coffin-Maker", "Steel-Eye", "Eagle", "Hawk", "Smith", "Bond", "Fried Banana", "Atomic Pea", "TiCTiC", "Bacon_Killer", "Psycho", "Pzycho", "Prime", "Octopus Prime", "ThugLife", "Thug", "BuzzKill", "Dead Pitt", "Surfer", "Jaguar", "Killer Ray", "Steel Imp", "Bad Ninja", "The Brutal", "Big Child", "Black Mamba", "Crazy Panda", "MaD PanDa", "Free Candy", "ZEUS", "The Man", "Carnage", "Fire Fist", "Uchiha", "Rebel", "Savage", "Sausage", "Jogger", "Kill_Machine", "Way2Cool", "Way2Mean", "Officer", "Commander", "One Punch Man", "KIA", "MaChine", "Grave Yard", "Vision", "Troller", "KaBoom", "Madness", "Pro", "OMG", "Ace of Spades", "Soldier", "Digital", "NooB", "Afro Boy", "Charger", "Viper", "Dead Bull", "Bullet Bender", "Ultima" };
        return botNames[Random.Range(0, botNames.Length)];
    }
}
