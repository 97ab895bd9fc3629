/*
 * Builds a list of locked character indices from the unlock flags saved in PlayerPrefs. A missing
 * or zero flag counts as locked. Each frame it compares the current model index against that list
 * to show a lock overlay and set isSelectable.
 */
using UnityEngine;

public class lockedManager : MonoBehaviour
{

    public int[] lockedIndices;

    public GameObject lockObject;
    public currentModel cMod;

    public bool isSelectable = true;

    // Use this for initialization
    void Start()
    {
        // Slots that stay unused keep the value -1.
        lockedIndices = new int[18];

        for(int i=0;i<lockedIndices.Length;i++)
        {
            lockedIndices[i] = -1;
        }

        // Next free slot in lockedIndices. Locked indices are packed from the front in the order
        // they are checked, so if only Wonder_UL and DP_UL are 0 the list starts 3, 7, -1.
        int curLockedIndexNumber = 0;


        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so a character stays locked
        // until its flag is stored as a nonzero value.
        if (PlayerPrefs.GetInt("Wonder_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 3;
            curLockedIndexNumber++;
        }
        if (PlayerPrefs.GetInt("Super_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 6;
            curLockedIndexNumber++;


        }
        if (PlayerPrefs.GetInt("DP_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 7;
            curLockedIndexNumber++;
        }
        if (PlayerPrefs.GetInt("Flash_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 8;
            curLockedIndexNumber++;
        }
        if (PlayerPrefs.GetInt("BW_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 11;
            curLockedIndexNumber++;
        }


        if (PlayerPrefs.GetInt("DarkS_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 12;
            curLockedIndexNumber++;

        }
        if (PlayerPrefs.GetInt("Hulk_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 13;
            curLockedIndexNumber++;


        }
        if (PlayerPrefs.GetInt("Thano_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 14;
            curLockedIndexNumber++;
        }
        if (PlayerPrefs.GetInt("Spidey_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 15;
            curLockedIndexNumber++;

        }





        if (PlayerPrefs.GetInt("Bahu_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 16;
            curLockedIndexNumber++;
        }
        if (PlayerPrefs.GetInt("Bhal_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 17;
            curLockedIndexNumber++;
        }
        if (PlayerPrefs.GetInt("Gabba_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 18;
            curLockedIndexNumber++;
        }
        if (PlayerPrefs.GetInt("Loki_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 19;
            curLockedIndexNumber++;
        }

        if (PlayerPrefs.GetInt("Wolve_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 20;
            curLockedIndexNumber++;
        }



        if (PlayerPrefs.GetInt("Shakti_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 21;
            curLockedIndexNumber++;
        }
        if (PlayerPrefs.GetInt("Krish_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 22;
            curLockedIndexNumber++;
        }
        if (PlayerPrefs.GetInt("GOne_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 23;
            curLockedIndexNumber++;
        }
        if (PlayerPrefs.GetInt("RaOne_UL") == 0)
        {
            lockedIndices[curLockedIndexNumber] = 24;
            curLockedIndexNumber++;
        }



    }

    // Update is called once per frame
    void Update()
    {
        // Each entry that doesn't match hides the lock and marks the model selectable. The first
        // match shows the lock and returns, so later entries can't undo it. For example, with the
        // list 3, 7 and curIndex 7, the first pass hides the lock and the second shows it, then
        // the loop stops.
        foreach (int k in lockedIndices)
        {
            if (cMod.curIndex == k)
            {
                lockObject.SetActive(true);
                isSelectable = false;
                return;
            }
            else
            {
                lockObject.SetActive(false);
                isSelectable = true;
            }

        }


    }
}
