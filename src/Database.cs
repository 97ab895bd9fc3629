using UnityEngine;

public class Database : MonoBehaviour
{
    public int myLevelIndex;
    public int myModelIndex;
    public bool AmIHost;
    public bool choseLTC;

    // The first one is kept across loads; a scene's duplicate destroys itself.
    void Awake()
    {
        if (FindObjectsOfType<Database>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        name = "DATABASE";
        DontDestroyOnLoad(gameObject);
    }

    // Hands the chosen arena and mode to the local player's Player_ShowModel, where clients read
    // the host's choice.
    public void ApplyLevelIndex()
    {
        GameObject me = GameObject.FindGameObjectWithTag("Player");
        if (me != null)
        {
            me.GetComponent<Player_ShowModel>().myLevelIndex = myLevelIndex;
            me.GetComponent<Player_ShowModel>().choseLTC = choseLTC;
        }
    }
}
