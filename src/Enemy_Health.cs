/*
 * Clamps an enemy's health at zero each frame and calls Enemy_AI.KillMe while it stays at zero. It
 * also scales the health bar and shows the shield object whenever canTakeDamage is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Health : MonoBehaviour
{

	public float health = 100.0f;
    public Enemy_Model em;
    public GameObject lastShooter;
    public bool canTakeDamage = true;

    public RectTransform healthBar;

    public GameObject shieldObj;

	// Update is called once per frame
	void Update ()
	{
		if(health <0)
        {
            health = 0;
        }

        if (health == 0)
        {
            GetComponent<Enemy_AI>().KillMe();
        }
        // The bar width is health divided by 100, so 40 health gives an x scale of 0.4.
        healthBar.localScale = new Vector3(health / 100, 1, 1);

        shieldObj.SetActive(!canTakeDamage);


	}

    public void SuperKill()
    {
        health = 0;
    }
}
