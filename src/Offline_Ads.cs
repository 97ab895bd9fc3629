/*
 * At Start, slides an ad panel in with a random chance, unless its link was opened before. That
 * fact is stored in PlayerPrefs under "open_Ad".
 */
using UnityEngine;

public class Offline_Ads : MonoBehaviour
{

    bool slideIn;

    public Vector2 fromPos;

    public Vector2 toPos;

    public float transitionSpeed = 10;

    [Range(0, 100)]
    public int chances = 10;

    float slideProgress = 0.0f;

    public string openURL;

    public bool openedOnce = false;
	// Use this for initialization
	void Start ()
    {
        // GetInt returns 0 for a missing key, so a fresh install counts as never having opened the
        // link.
        if (PlayerPrefs.GetInt("open_Ad") == 0)
        {
            openedOnce = false;
        }
        else if (PlayerPrefs.GetInt("open_Ad") == 1)
        {
            openedOnce = true;
        }

        this.gameObject.SetActive(false);
        transform.localPosition = fromPos;
        // Random.Range(0, 100) gives 0 to 99, so with chances at 10 the ad shows on 11 of the 100
        // possible values.
        int randomChance = Random.Range(0, 100);
        Debug.Log(randomChance);

        if (randomChance <= chances && openedOnce == false)
        {
            gameObject.SetActive(true);
            slideIn = true;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(slideIn)
        {
            if(transform.position.x != toPos.x)
            {
                // Lerp clamps its factor at 1, so the panel stops at toPos after 1 /
                // transitionSpeed seconds, which is 0.1 s at the default of 10.
                slideProgress += transitionSpeed * Time.deltaTime;
                transform.localPosition = Vector3.Lerp(fromPos, toPos, slideProgress);
            }
        }
	}

    public void CloseAd()
    {
        gameObject.SetActive(false);
    }

    public void OpenPage()
    {
        Application.OpenURL(openURL);
        openedOnce = true;
        PlayerPrefs.SetInt("open_Ad", 1);
    }
}
