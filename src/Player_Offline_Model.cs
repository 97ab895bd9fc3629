/*
 * Shows the character model at the scene Database's index and hides all the others, then moves the
 * foot flames and hand object onto that model's attach points, read from its model_Info. Each
 * frame, Update picks the power prefab, model and Animator at curIndex, so models and powers must
 * be parallel arrays at least curIndex+1 long.
 */
using UnityEngine;

public class Player_Offline_Model : MonoBehaviour
{
    public GameObject[] models;
    public GameObject[] powers;

    public Animator curAnim;
    public GameObject selectedPower;
    public GameObject selectedModel;

    public Database db;

    



    private Transform handPos;
    private Transform jetPackPosL;
    private Transform jetPackPosR;




    public GameObject FootFlameL;
    public GameObject FootFlameR;
    public GameObject handObj;



    public int curIndex = 2;



    model_Info mi;
    // Start is called before the first frame update
    void Start()
    {
        db = FindObjectOfType<Database>();

        EnableModel(db.myModelIndex);


        

        handPos = mi.handPos;
        jetPackPosL = mi.jetPackPosL;
        jetPackPosR = mi.jetPackPosR;
        AllignJetPackAndHand();
        // Calling EnableModel on its own later changes neither curIndex nor the attachments, so
        // Update keeps using the old index.
        curIndex = db.myModelIndex;

        


    }

    // Update is called once per frame
    void Update()
    {
      selectedPower = powers[curIndex];
      selectedModel = models[curIndex];
      curAnim = selectedModel.transform.GetChild(0).GetComponent<Animator>();
      
    }

    public void EnableModel(int index)
    {

        foreach (GameObject obj in models)
        {
            obj.SetActive(false);
        }
        models[index].SetActive(true);

        mi = models[index].transform.GetChild(0).GetComponent<model_Info>();



    }

    private void AllignJetPackAndHand() {



        FootFlameL.transform.parent = jetPackPosL;
        FootFlameR.transform.parent = jetPackPosR;

        // Assigning parent keeps the world position, so the local positions are zeroed afterwards
        // to snap each object onto its attach point.
        handObj.transform.parent = handPos;
        handObj.transform.localPosition = Vector3.zero;
        
        FootFlameL.transform.localPosition = Vector3.zero;
        FootFlameR.transform.localPosition = Vector3.zero;
    }





}
