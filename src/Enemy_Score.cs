/*
 * Holds an enemy's kill and death counts, both set to zero at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Score : MonoBehaviour {


    public int noOfKills;
    public int noOfDeaths;

	// Use this for initialization
	void Start () 
    {
        noOfKills = 0;
        noOfDeaths = 0;
	}
}
