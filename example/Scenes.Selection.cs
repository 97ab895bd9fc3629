// The character selection scenes: Selection (online; the game is then hosted or joined from here
// through CustomHUD on "Network_Manager") and Offline_Sel (the choice goes on to Offline_Setup).
// The shown character (currentModel), its lock (lockedManager) and the rewarded-video trial
// (Unity_Ad_Play_Selection). DATABASE is the scene's Database; one kept from an earlier scene wins.
using UnityEngine;
using UnityEngine.Networking;

public static partial class Scenes
{
    [Scene("Selection")]
    public static void Selection()
    {
        currentModel cm = SelectionView(true);
        Button("Select", cm.SelectOnline);
        GameObject nm = Go("Network_Manager", null, typeof(NetworkManager));
        CustomHUD hud = nm.AddComponent<CustomHUD>();
        hud.ipAddress = Add<UnityEngine.UI.InputField>("IP_Address");
        Button("Host", hud.StartupHost);
        Button("Join", hud.JoinGame);
        NetworkHook(nm);
    }

    /// <summary>The online part (issues 9-10, Scenes.Online.cs) sets where Network_Manager goes online and the player it spawns.</summary>
    static partial void NetworkHook(GameObject networkManager);

    [Scene("Offline_Sel")]
    public static void Offline_Sel()
    {
        currentModel cm = SelectionView(false);
        Button("Select", cm.SelectOffline);
    }

    static currentModel SelectionView(bool online)
    {
        MainCamera();
        Go("DATABASE", null, typeof(Database));
        currentModel cm = Go("Models").AddComponent<currentModel>();
        cm.models = new GameObject[25];
        for (int i = 0; i < cm.models.Length; i++)
        {
            cm.models[i] = Go("Model_" + i, cm.transform);
            Go("Body", cm.models[i].transform, typeof(Animator));
        }
        lockedManager lm = Go("Lock_Manager").AddComponent<lockedManager>();
        lm.cMod = cm;
        lm.lockObject = Label("Locked", null, "Locked").gameObject;
        Button("Next", cm.NextModel);
        Button("Previous", cm.PrevModel);

        Unity_Ad_Play_Selection ad = Go("Unity_Ads").AddComponent<Unity_Ad_Play_Selection>();
        ad.cm = cm;
        ad.onlineSelection = online;
        ad.adDialogue = Go("Ad_Dialogue", null, typeof(RectTransform));
        Label("Message", ad.adDialogue.transform);
        Button("OK", ad.RemoveAdDialogue, ad.adDialogue.transform);
        Button("Watch_Video", ad.rewardedAd);
        return cm;
    }
}
