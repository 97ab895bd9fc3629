/*
 * Tracks the player's health each frame: it clamps health to maxHealth, starts death through the
 * Player_Offline_Death component at zero, scales the health bar, flashes a blood overlay on any
 * change and shows the shield while damage is blocked. Once isDead is set, a coroutine waits four
 * seconds and calls Respawn, and calledOnce keeps that coroutine from being started again every
 * frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public partial class Player_Offline_Health : MonoBehaviour
{


    Player_Offline_Death pad;


	public RawImage healthUI;

	public GameObject Shield;

	public int maxHealth = 100;
	public int currentHealth = 100;

	public bool canDie = true;
	public bool canTakeDamage = true;

	public bool isDead;

	bool calledOnce;

    public GameObject lastShooter;

    public Image bloodHud;
    public float bloodRemoveSpeed = 1;

    public int tempHealth;
    Vector3 initVals;
    public Vector3 initPos;

	void Start() {
		initVals = healthUI.rectTransform.localScale;
	    SetHealthBar();
        pad = GetComponent<Player_Offline_Death>();
        initPos = transform.position;    
        tempHealth = currentHealth;
	}

	void Update () {
	if(currentHealth>maxHealth){
	currentHealth = maxHealth;
	}
    if (currentHealth <= 0) {
            OnDeath();
            currentHealth = 0;
    }
     
	SetHealthBar();

        MakeBloodHudTransparent();

        // This fires on any change, healing and respawn included, not only on damage.
        if (currentHealth != tempHealth) {
            ShowDamageIndication();
            tempHealth = currentHealth;
        }

		if(canTakeDamage) {
			Shield.SetActive(false);
		}

		if(!canTakeDamage) {
			Shield.SetActive(true);
		}

		if(isDead && !calledOnce) {
						  StartCoroutine(RespawnMe()); 
						  calledOnce = true;
		}


	}

	void SetHealthBar() {
		// E.g. 40 of 100 health with an original x scale of 2 gives 0.4, so the x scale becomes
		// 0.8; only x shrinks.
		float healthPercent = (float)currentHealth/(float)maxHealth;
		healthUI.rectTransform.localScale = new Vector3(healthPercent * initVals.x,initVals.y, initVals.z);
	}

	void OnDeath() {
			// canDie stays false until Respawn, so the death animation plays once even though
			// Update calls this every frame at zero health.
			if(canDie && !isDead) {
			canDie=false;
			pad.PlayDeathAnimation();
			pad.DisablePlayer();
			}
	}

	public void Respawn() {
			currentHealth=maxHealth;
			transform.position = initPos;
			canDie=true;
			pad.EnablePlayer();
			calledOnce = false;
	}





    public void Retry() {
            SceneManager.LoadScene("Offline_Scene");
    }
    public void MainMenu() {
            
        adMobManager.myAdmobInstance.ShowInterAd();

            SceneManager.LoadScene("Start_Main");
    }





	public void InflictDamage(int amt) {
		if(canTakeDamage) {
		currentHealth-=amt;
		}
	}

	public void SuperKill(){
		currentHealth = 0;
	}




	//Coroutines

	    IEnumerator RespawnMe() {

    yield return new WaitForSeconds(4);


		Respawn();

	}

		void MakeBloodHudTransparent() {
		if (bloodHud.color.a > 0) {
			// The fade is per frame, not per second: from the 0.8 alpha set on a hit, speed 1
			// reaches zero after 16 frames.
			bloodHud.color -= new Color(0,0,0,0.05f * bloodRemoveSpeed); ;
		}
	}

	void ShowDamageIndication() {
		bloodHud.color = new Color(1,1,1,0.8f);
	}
	



}
