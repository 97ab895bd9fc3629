/*
 * Keeps one gun in the guns array active and exposes its GunScript as currentGunStats. The gun is
 * chosen by index at Awake or by object name in ChangeWeapon.
 */
using UnityEngine;

public class Enemy_Weapons : MonoBehaviour
{
    public int curIndex;
    public GameObject[] guns = new GameObject[8];
    public GunScript currentGunStats;


    void Awake()
    {
        currentGunStats = guns[curIndex].GetComponent<GunScript>();
    }

    /// <summary>
    /// If no gun has the given name, every gun stays inactive and curIndex keeps its old value.
    /// </summary>
    public void ChangeWeapon(string gName)
    {
        foreach(var go in guns)
        {
            go.SetActive(false);
        }
        int tempIndex = 0;
        foreach(var go in guns)
        {
            
            if(go.name == gName)
            {

                go.SetActive(true);
                curIndex = tempIndex;
            }
            else
            {
                tempIndex++;
            }
        }
        currentGunStats = guns[curIndex].GetComponent<GunScript>();
    }
}
