/*
 * Plays one of a fixed set of voice clips chosen from the chat window, then closes the window. A
 * cooldown counted down in Update limits how often the window can be toggled, but the clip methods
 * do not check it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Offline_Chat : MonoBehaviour
{
    public AudioSource yaySound;
    public AudioSource iabSound;
    public AudioSource coSound;
    public AudioSource nockmSound;
    public AudioSource keSound;
    public AudioSource laughSound;
    public AudioSource edSound;
    public AudioSource bsllSound;
    public AudioSource gmSound;
    public AudioSource haveliSound;
    public AudioSource crySound;
    public AudioSource nooSound;

    public GameObject chatWindow;
    /// <summary>
    /// Starts at 2, so the window cannot open during the first two seconds.
    /// </summary>
    public float chatCoolDown = 2f;
    private void Start()
    {
        chatWindow.SetActive(false);
    }
    private void Update()
    {
        // Counts down and clamps at 0, which is what lets ShowChatWindow's exact test for 0 become
        // true.
        if (chatCoolDown > 0)
        {
            chatCoolDown -= Time.deltaTime;
        }
        if (chatCoolDown <= 0)
        {
            chatCoolDown = 0;
        }
    }
    public void SayYay()
    {
        yaySound.Play();
        chatWindow.SetActive(false);
    }
    public void SayIAB()
    {
        iabSound.Play();
        chatWindow.SetActive(false);
    }
    public void SayComeOn()
    {
        coSound.Play();
        chatWindow.SetActive(false);
    }
    public void SayNOCKM()
    {
        nockmSound.Play();
        chatWindow.SetActive(false);
    }
    public void SayKE()
    {
        keSound.Play();
        chatWindow.SetActive(false);
    }
    public void SayLaugh()
    {
        laughSound.Play();
        chatWindow.SetActive(false);
    }
    public void SayED()
    {
        edSound.Play();
        chatWindow.SetActive(false);
    }
    public void SayBSL()
    {
        bsllSound.Play();
        chatWindow.SetActive(false);
    }
    public void SayGM()
    {
        gmSound.Play();
        chatWindow.SetActive(false);
    }
    public void SayHaveli()
    {
        haveliSound.Play();
        chatWindow.SetActive(false);
    }
    public void SayCry()
    {
        crySound.Play();
        chatWindow.SetActive(false);
    }
    public void SayNoo()
    {
        nooSound.Play();
        chatWindow.SetActive(false);
    }

    /// <summary>
    /// Toggles the window only once the cooldown has fully run out, then restarts it at 2 seconds;
    /// clicks in between are ignored.
    /// </summary>
    public void ShowChatWindow()
    {
        if (chatCoolDown == 0)
        {
            chatWindow.SetActive(!chatWindow.activeSelf);
            chatCoolDown = 2;
        }
    }
}
