using UnityEngine;

public class Player_Offline_Graphics : MonoBehaviour
{
    public GameObject myCam;
    public Settings_Database sd;
    // Start is called before the first frame update
    void Start()
    {
        sd = FindObjectOfType<Settings_Database>();
        myCam.GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = sd.EdgeDetection;
        myCam.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = sd.AntiAliasing;
        myCam.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = sd.CameraBlur;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
