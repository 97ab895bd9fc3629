using UnityEngine;

public class Settings_Database : MonoBehaviour
{
    public string playerName;
    public bool ShowShadows;
    public bool EdgeDetection;
    public bool HighTextures;
    public bool CameraBlur;
    public bool AntiAliasing;

    // The menu's copy takes over, since the menu is wired to it and refills it from PlayerPrefs;
    // the one carried over from an earlier visit is dropped, and this one is kept across loads.
    void Awake()
    {
        foreach (Settings_Database s in FindObjectsOfType<Settings_Database>())
        {
            if (s != this)
            {
                Destroy(s.gameObject);
            }
        }
        DontDestroyOnLoad(gameObject);
    }
}
