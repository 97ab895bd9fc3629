/*
 * Chooses the enemy's character model and matching power prefab through the shared index curIndex
 * into models and powers. Setup runs in Update once per selection: it reads the Animator and
 * model_Info from the model's first child, then moves the hand object and foot flames onto that
 * model's mount points. ChangeModel activates another model and clears calledOnce, so the next
 * Update repeats the setup for the new index.
 */
using UnityEngine;

public class Enemy_Model : MonoBehaviour {

    public GameObject[] models;

    public GameObject[] powers;

    public int curIndex = 2;

    public Animator curAnim;

    public GameObject selectedPower;
    public GameObject selectedModel;

    private Transform handPos;
    private Transform jetPackPosL;
    private Transform jetPackPosR;

    public GameObject FootFlameL;
    public GameObject FootFlameR;

    public GameObject handObj;

    void Update ()
	{
        if(!calledOnce)
        {
            selectedPower = powers[curIndex];
            selectedModel = models[curIndex];
            Debug.Log("Model selected as : " + models[curIndex].name);
            curAnim = selectedModel.transform.GetChild(0).GetComponent<Animator>();
            calledOnce = true;


            //This function uses "model_info". Just attach the "model_info" script to model itself, make all important holders public and leave every OTHER code from here!
            if(selectedModel != null)
            {
                mi = selectedModel.transform.GetChild(0).GetComponent<model_Info>();
                Debug.Log("Model Info provided successfully");
                handPos = mi.handPos;
                jetPackPosL = mi.jetPackPosL;
                jetPackPosR = mi.jetPackPosR;

                AllignJetPackAndHand();
			}
		}
    }

    /// <summary>
    /// ChangeModel clears this so that Update redoes the selection on the next frame.
    /// </summary>
    bool calledOnce = false;

    public model_Info mi;

    /// <summary>
    /// This only toggles active states and leaves curIndex unchanged, so the setup follows the new
    /// model only when called through ChangeModel.
    /// </summary>
    public void EnableModel(int index)
    {
        foreach(var go in models)
        {
             go.SetActive(false);
        }
        models[index].SetActive(true);
       
    }

    public void ChangeModel(int i)
    {
        EnableModel(i);
        curIndex = i;
        calledOnce = false;
    }


    /// <summary>
    /// Setting parent keeps each object's world pose, so the local positions are zeroed afterwards
    /// to snap them onto the mount points. Local rotation is not reset.
    /// </summary>
    void AllignJetPackAndHand()
    {
        FootFlameL.transform.parent = jetPackPosL;
        FootFlameR.transform.parent = jetPackPosR;
        handObj.transform.parent = handPos;

        handObj.transform.localPosition = Vector3.zero;
        FootFlameL.transform.localPosition = Vector3.zero;
        FootFlameR.transform.localPosition = Vector3.zero;
    }
}
