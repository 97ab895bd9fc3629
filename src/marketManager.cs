/*
 * Runs a shop screen where the player steps through a row of items, reads stats and a price for
 * the selected one, and spends coins stored in PlayerPrefs on tiered upgrades or one-time unlocks.
 * Start loads the stored upgrade amounts and unlock flags into fields, lays the items out in a
 * row, and enlarges and spins whichever item the camera ray hits. Keys or a horizontal mouse drag
 * change curIndex and start a timed slide of the row in FixedUpdate, while DataLogic rewrites the
 * text panels each frame from curIndex and the loaded fields. Purchase only picks a dialog;
 * ActualPurchasing deducts the price and writes the new amount or flag back to PlayerPrefs.
 * CheckPurchaseButtonDisability and ReturnPrice hold the per-index availability and price rules
 * that both the display and the buying path read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class marketManager : MonoBehaviour
{
    /// <summary>
    /// The order of this array sets each item's slot in RepositionObjects, and its length caps how
    /// far StartLerpingRight can move curIndex; the text, price and availability tables give
    /// content for indexes 0 to 30.
    /// </summary>
    public GameObject[] AllPurchasables;
    /// <summary>
    /// Spacing in local units between neighbouring items; with the default 6, RepositionObjects
    /// puts items at x = 0, 6, 12 and so on, and the slide targets in the two StartLerping methods
    /// scale by it too.
    /// </summary>
    public int gaping = 6;
    /// <summary>
    /// Set from the camera ray in Update, not from curIndex, so the enlarged, spinning item is
    /// whatever the ray hits and can differ from the item whose text is on screen.
    /// </summary>
    public GameObject highlightedObject;
    /// <summary>
    /// Rebuilt each frame in Update from the camera position and forward direction.
    /// </summary>
    Ray FromCam;

    /// <summary>
    /// Overwritten with Camera.main in Start, so a camera assigned in the Inspector is replaced by
    /// the scene's main camera.
    /// </summary>
    public Camera mainCam;
    /// <summary>
    /// The parent that slides when the index changes; its local position at Start becomes awakePos,
    /// the origin of every slide target.
    /// </summary>
    public Transform purchaseSingleObj;

    /// <summary>
    /// Set by StartLerpingLeft and cleared together with DoRTLerp when a slide reaches its end;
    /// FixedUpdate only checks whether either flag is set.
    /// </summary>
    [SerializeField]
    bool DoLTLerp = false;    
    [SerializeField]
    bool DoRTLerp = false;
    /// <summary>
    /// Selected item index that drives DataLogic, Purchase, ReturnPrice and ActualPurchasing; the
    /// two slide starters keep it between 0 and AllPurchasables.Length - 1.
    /// </summary>
    public int curIndex = 0;

    /// <summary>
    /// Vertical shift added to the camera position to form the ray origin, letting the ray be aimed
    /// at items above or below the camera's own height.
    /// </summary>
    public float yOffset;
    /// <summary>
    /// Seconds one slide takes; FixedUpdate divides elapsed time by it, so with 1 second and 0.5
    /// elapsed the row sits halfway between start and target.
    /// </summary>
    public float timeTakenDuringLerp = 1f;
    float _timeStartedLerping;
    /// <summary>
    /// awakePos is captured once in Start; _startPosition and _endPosition are refreshed at each
    /// slide start.
    /// </summary>
    Vector3 awakePos, _startPosition, _endPosition;

    /// <summary>
    /// Text fields rewritten every frame by DataLogic; for indexes 13 and above only the title,
    /// hero description, price and button label are written, so the other labels keep whatever a
    /// lower index last put in them.
    /// </summary>
    public Text TitleText;
    public Text LevelText;
    public Text DescriptionText;
    public Text Text_Mod;
    public Text Text_Mod2;
    public Text currentValue;
    public Text upgradedVal;
    public Text CurrentLevel;
    /// <summary>
    /// Shown for indexes up to 12 and hidden above, while heroDesc does the opposite, so weapons
    /// and upgrades use the stats panel and characters use the description panel.
    /// </summary>
    public GameObject br_Panel;
    public GameObject heroDesc;
    public Text heroDescText;

    /// <summary>
    /// Upgrade amounts loaded from PlayerPrefs by CheckFlags, so values set in the Inspector are
    /// replaced at Start. Each grows by a fixed step per purchase (10, 5, 2, 5, 2, 2 in field
    /// order) and its cap is checked in CheckPurchaseButtonDisability.
    /// </summary>
    [SerializeField]
    int jetpackUpgradedAmt =0;
    [SerializeField]
    int shieldUpgradedAmt = 0;
    [SerializeField]
    int quadamageUpgradedAmt = 0;
    [SerializeField]
    int superSpeedUpgAmt = 0;
    [SerializeField]
    int damageUpgAmt = 0;
    [SerializeField]
    int powerUpAmt = 0;

    /// <summary>
    /// Shows the stored balance; set in OnEnable and again after each ActualPurchasing call.
    /// </summary>
    public Text CoinsText;
    public Text prizeText;
    public Text buyButtonLabel;
    /// <summary>
    /// One panel reused by all three Show methods; it needs children named Mod_Text, Yes and No,
    /// with a Text as No's first child, because Transform.Find returns null for a missing name and
    /// the chained GetComponent call would then throw.
    /// </summary>
    public GameObject confirmationDialogue;

    /// <summary>
    /// Unlock flags mirror the *_UL PlayerPrefs keys read in CheckFlags and are replaced from
    /// storage at Start; CheckPurchaseButtonDisability reads one of them for each index from 6
    /// upward.
    /// </summary>
    [SerializeField]
    bool Unlocked_Swarm = false;
    [SerializeField]
    bool Unlocked_Havoc = false;
    [SerializeField]
    bool Unlocked_Shock = false;
    [SerializeField]
    bool Unlocked_Night = false;
    [SerializeField]
    bool Unlocked_Justi = false;
    [SerializeField]
    bool Unlocked_Reven = false;
    [SerializeField]
    bool Unlocked_Mobst = false;
    [SerializeField]
    bool Unlocked_SuperMan = false;
    [SerializeField]
    bool Unlocked_Hulk = false;
    [SerializeField]
    bool Unlocked_DS = false;
    [SerializeField]
    bool Unlocked_Thanos = false;
    [SerializeField]
    bool Unlocked_Flash = false;
    [SerializeField]
    bool Unlocked_WonderGirl = false;
    [SerializeField]
    bool Unlocked_RedPool = false;
    [SerializeField]
    bool Unlocked_WhiteWidow = false;
    [SerializeField]
    bool Unlocked_SpiderDude = false;
    [SerializeField]
    bool Unlocked_Bahu = false;
    [SerializeField]
    bool Unlocked_Bhalla = false;
    [SerializeField]
    bool Unlocked_Gabbar = false;
    [SerializeField]
    bool Unlocked_Loki = false;
    [SerializeField]
    bool Unlocked_Bolverine = false;
    [SerializeField]
    bool Unlocked_Fakti = false;
    [SerializeField]
    bool Unlocked_Krishna = false;
    [SerializeField]
    bool Unlocked_GTwo = false;
    [SerializeField]
    bool Unlocked_RaTwo = false;

    /// <summary>
    /// Working copy of the Coins_Tot balance, loaded in OnEnable and lowered and saved in
    /// ActualPurchasing; Purchase compares it against ReturnPrice.
    /// </summary>
    public int money;

    // Start is called before the first frame update
    void Start()
    {
        // CheckFlags runs first so the fields read by DataLogic and the price rules hold stored
        // values. highlightedObject must be assigned before CheckRotations and CheckScales,
        // because both dereference it at their end; an empty AllPurchasables makes the index 0
        // read throw.
        CheckFlags();
        RepositionObjects();
        highlightedObject = AllPurchasables[0];
        CheckRotations();
        CheckScales();

        mainCam = Camera.main;

        // Captured after layout so every slide target is measured from the row's starting local
        // position; curIndex 0 maps back to exactly this point.
        awakePos = purchaseSingleObj.localPosition;
    }

    void OnEnable()
    {
        // OnEnable runs before Start and again on every re-enable, so the balance is refreshed
        // whenever the object becomes active; PlayerPrefs.GetInt returns 0 for a key never
        // written, so a new player starts with 0 coins.
        CoinsText.text = PlayerPrefs.GetInt("Coins_Tot").ToString();
        money = PlayerPrefs.GetInt("Coins_Tot");
    }

    /// <summary>
    /// Advances one item unless already on the last array slot, then starts a slide from the row's
    /// current local position, so pressing again mid-slide continues from where the row is instead
    /// of jumping to the old target first.
    /// </summary>
    void StartLerpingRight()
    {
        if(curIndex<AllPurchasables.Length-1)
        {
            curIndex++;
            DoRTLerp = true;
            // Time.time is the same clock FixedUpdate reads, so the fraction there is measured
            // from this moment.
            _timeStartedLerping = Time.time;
            _startPosition = purchaseSingleObj.localPosition;
            // Target is awakePos shifted along x by gaping * 0.91 * curIndex and along z by gaping
            // * 0.42 * curIndex; with gaping 6 and curIndex 2 that is x + 10.92 and z + 5.04, with
            // y unchanged.
            _endPosition = new Vector3(awakePos.x+gaping*0.91f*curIndex,awakePos.y,awakePos.z+gaping*0.42f*curIndex);
            Debug.Log("Reaching for localPos = "+_endPosition);
        }
    }

    /// <summary>
    /// Mirror of StartLerpingRight: it stops at index 0, otherwise lowers the index and recomputes
    /// the target from the new index with the same formula.
    /// </summary>
    void StartLerpingLeft()
    {
        if(curIndex>0)
        {
            curIndex--;
            DoLTLerp = true;
            _timeStartedLerping = Time.time;
            _startPosition = purchaseSingleObj.localPosition;
            _endPosition = new Vector3(awakePos.x+gaping*0.91f*curIndex,awakePos.y,awakePos.z+gaping*0.42f*curIndex);
            Debug.Log("Reaching for localPos = "+_endPosition);
        }
    }

    /// <summary>
    /// Moves the row on physics ticks while either flag is set, using time elapsed since the slide
    /// began rather than adding small steps, so the slide length does not depend on the tick rate.
    /// </summary>
    void FixedUpdate()
    {
        if(DoRTLerp||DoLTLerp)
        {
            float timeSinceStarted = Time.time - _timeStartedLerping;
            float percentageComplete = timeSinceStarted / timeTakenDuringLerp;
            // Vector3.Lerp clamps its fraction to 0..1, so a tick that lands past the duration
            // places the row exactly on _endPosition instead of overshooting.
            purchaseSingleObj.transform.localPosition = Vector3.Lerp(_startPosition, _endPosition, percentageComplete);

            // Both flags clear together, so a right slide started while a left one was running
            // ends at the same moment.
            if(percentageComplete>=1.0f)
            {
                DoRTLerp = false;
                DoLTLerp = false;
            }
        }
    }

    /// <summary>
    /// Drag state for one mouse press. Both positions stay set across frames until the next press,
    /// so calledOnce keeps one release from stepping more than one item.
    /// </summary>
    bool calledOnce = false;
    Vector3 initMousePos = Vector3.zero;
    Vector3 finalMousePos = Vector3.zero;

    // Update is called once per frame
    void Update()
    {
        // Debug rays only draw gizmos in the editor views and have no effect on play.
        Debug.DrawRay(purchaseSingleObj.position, purchaseSingleObj.right * 20, Color.blue);  
        // The ray starts at the camera position raised by yOffset; its direction comes from
        // Camera.main, while the origin uses mainCam.
        Vector3 rayOrigin = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y + yOffset,mainCam.transform.position.z);
        FromCam = new Ray(rayOrigin, Camera.main.transform.forward);
		Debug.DrawRay(FromCam.origin, FromCam.direction * 100.0f, Color.red);

		RaycastHit hit;
		if (Physics.Raycast(FromCam, out hit)) {

		    // Only colliders tagged Interact can become highlighted; a hit on anything else, or no
		    // hit, leaves the previous highlight in place.
		    if (hit.collider.tag == "Interact") {
		        // Rotation and scale reset only when the hit object changes, so the spinning item
		        // is not snapped back to zero rotation every frame.
		        if(highlightedObject!=hit.collider.gameObject)
                {
                    highlightedObject = hit.collider.gameObject;
                    CheckRotations();
                    CheckScales();
                }
			}
		}

        // A and D step left and right through the same bound checks a drag uses.
        if(Input.GetKeyDown(KeyCode.A))
        {
            StartLerpingLeft();
        }

        if(Input.GetKeyDown(KeyCode.D))
        {
            StartLerpingRight();
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }

        // A press starts a new drag: final is zeroed so the test below waits for the release
        // before acting.
        if(Input.GetMouseButtonDown(0))
        {
            finalMousePos = Vector3.zero;
            initMousePos = Input.mousePosition;
            calledOnce = false;
        }

        if(Input.GetMouseButtonUp(0))
        {
            finalMousePos = Input.mousePosition;
        }

        // Zero vectors mean unset here, so a press or release exactly at the screen origin counts
        // as no drag.
        if(initMousePos!=Vector3.zero && finalMousePos!=Vector3.zero)
        {
            // Dragging leftward by more than 3 pixels moves to the next item: press at x 400 and
            // release at x 300 gives 100 > 3, so StartLerpingRight runs once. Dragging rightward
            // by more than 3 goes back an item, and a drag of 3 pixels or less does nothing.
            if(initMousePos.x - finalMousePos.x > 3.0f && (!calledOnce))
            {
                StartLerpingRight();
                calledOnce = true;
            }

            if(initMousePos.x - finalMousePos.x < -3.0f && (!calledOnce))
            {
                StartLerpingLeft();
                calledOnce = true;
            }
        }

        // F2 resets every stored upgrade and unlock to 0; the coin balance stays as it is.
        if(Input.GetKeyDown(KeyCode.F2))
        {
            ClearAllPurchasing();
            Debug.Log("You deleted all your purchasing");
        }

        // Called every frame, so the panels follow index changes and purchases without any
        // explicit refresh call.
        DataLogic();
        
    }

    /// <summary>
    /// Places items along the parent's local x axis at multiples of gaping and sets y and z to
    /// zero; the item at array index i ends at x = i * gaping.
    /// </summary>
    void RepositionObjects()
    {
        int Counter = 0;

        foreach (GameObject pfb in AllPurchasables)
        {
            pfb.transform.localPosition = new Vector3(Counter,0,0);
            Counter = Counter + gaping; 
        }
    }

    /// <summary>
    /// Turns off the Rotate component and zeros world rotation on every item, then enables Rotate
    /// only on highlightedObject; each item needs a Rotate component, or GetComponent returns null
    /// and the call throws.
    /// </summary>
    void CheckRotations()
    {
        foreach (GameObject pfb in AllPurchasables)
        {
            pfb.GetComponent<Rotate>().enabled = false;
            pfb.transform.eulerAngles = Vector3.zero;
        }

        highlightedObject.GetComponent<Rotate>().enabled = true;
    }

    /// <summary>
    /// Sets every item to scale 1.5 and then the highlighted one to 3, so the previous highlight
    /// shrinks back when the ray moves to another item.
    /// </summary>
    void CheckScales()
    {
        foreach (GameObject pfb in AllPurchasables)
        {
            pfb.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
        }

        highlightedObject.transform.localScale = new Vector3(3f,3f,3f);
    }

    /// <summary>
    /// Reloads all upgrade amounts and unlock flags from PlayerPrefs; missing keys read as 0, so a
    /// fresh install has no upgrades and everything locked. These keys must match the ones
    /// ActualPurchasing and ClearAllPurchasing write, or a purchase will not show after a reload.
    /// </summary>
    void CheckFlags()
    {
        jetpackUpgradedAmt  = PlayerPrefs.GetInt("Jetpack_F");
        shieldUpgradedAmt  = PlayerPrefs.GetInt("Shield_T");
        quadamageUpgradedAmt  = PlayerPrefs.GetInt("Quad_Dam");
        superSpeedUpgAmt  = PlayerPrefs.GetInt("SupSpee_U");
        damageUpgAmt  = PlayerPrefs.GetInt("Damage_B");
        powerUpAmt = PlayerPrefs.GetInt("Power_Up");

        Unlocked_Swarm = IntToBool(PlayerPrefs.GetInt("Swarm_UL"));
        Unlocked_Havoc = IntToBool(PlayerPrefs.GetInt("Havoc_UL"));
        Unlocked_Shock = IntToBool(PlayerPrefs.GetInt("Shock_UL"));
        Unlocked_Night = IntToBool(PlayerPrefs.GetInt("Night_UL"));
        Unlocked_Justi = IntToBool(PlayerPrefs.GetInt("Justi_UL"));
        Unlocked_Reven = IntToBool(PlayerPrefs.GetInt("Reven_UL"));
        Unlocked_Mobst = IntToBool(PlayerPrefs.GetInt("Mobst_UL"));
        Unlocked_SuperMan = IntToBool(PlayerPrefs.GetInt("Super_UL"));
        Unlocked_Hulk = IntToBool(PlayerPrefs.GetInt("Hulk_UL"));
        Unlocked_DS = IntToBool(PlayerPrefs.GetInt("DarkS_UL"));
        Unlocked_Thanos = IntToBool(PlayerPrefs.GetInt("Thano_UL"));
        Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Flash_UL"));
        Unlocked_WonderGirl = IntToBool(PlayerPrefs.GetInt("Wonder_UL"));
        Unlocked_RedPool = IntToBool(PlayerPrefs.GetInt("DP_UL"));
        Unlocked_WhiteWidow = IntToBool(PlayerPrefs.GetInt("BW_UL"));
        Unlocked_SpiderDude = IntToBool(PlayerPrefs.GetInt("Spidey_UL"));   // Spiderdude
        Unlocked_Bahu = IntToBool(PlayerPrefs.GetInt("Bahu_UL"));   // Bahubali
        Unlocked_Bhalla = IntToBool(PlayerPrefs.GetInt("Bhal_UL"));   // Bhallaladeva
        Unlocked_Gabbar = IntToBool(PlayerPrefs.GetInt("Gabba_UL"));   // Gabbar
        Unlocked_Loki = IntToBool(PlayerPrefs.GetInt("Loki_UL"));   // Loki
        Unlocked_Bolverine = IntToBool(PlayerPrefs.GetInt("Wolve_UL"));   // wolverine
        Unlocked_Fakti = IntToBool(PlayerPrefs.GetInt("Shakti_UL"));   // Faktiman
        Unlocked_Krishna = IntToBool(PlayerPrefs.GetInt("Krish_UL"));   // Krishna
        Unlocked_GTwo = IntToBool(PlayerPrefs.GetInt("GOne_UL"));   // GTwo
        Unlocked_RaTwo = IntToBool(PlayerPrefs.GetInt("RaOne_UL"));   // RaTwo
    }

    /// <summary>
    /// Fills the shop panels for curIndex. Indexes 0 to 5 are upgrades whose level, current value,
    /// next value and price are computed from the stored amount; 6 to 12 are weapons with fixed
    /// stats; 13 to 30 are characters with only a description and a price. Each branch picks its
    /// wording by asking CheckPurchaseButtonDisability whether the item can still be bought.
    /// </summary>
    void DataLogic()
    {
        // The stats panel covers upgrades and weapons up to 12; from 13 the character description
        // panel replaces it.
        if(curIndex<=12)
        {
            br_Panel.SetActive(true);
            heroDesc.SetActive(false);
        }
        else if(curIndex>=13)
        {
            br_Panel.SetActive(false);
            heroDesc.SetActive(true);
        }

        if(curIndex == 0)
        {
            if(CheckPurchaseButtonDisability())
            {
                CurrentLevel.text = "Current Level:";
                TitleText.text = "Upgrade Jetpack";
                // Level is the amount divided by the step, plus one, prefixed with 0: amount 20
                // gives "03", and the cap of 50 gives "06".
                LevelText.text ="0"+ (((jetpackUpgradedAmt/10 )+ 1).ToString());
                DescriptionText.text = "Upgrade your jetpack to fly longer, Its Fly Time!";
                Text_Mod.text = "Current Fuel For Flight: ";
                Text_Mod2.text = "Upgraded Fuel For Flight: ";
                // Current fuel is 30 plus the amount, and the upgraded figure is the value after
                // one more purchase: amount 20 shows 50 and 60, with price 1000 * 3 = 3000 to
                // match ReturnPrice for index 0. The upgraded figure is current plus 10 only while
                // the amount is a multiple of 10, which ActualPurchasing keeps by adding exactly
                // 10.
                currentValue.text = ((30 + jetpackUpgradedAmt).ToString());
                upgradedVal.text = ((30 + ((10*(jetpackUpgradedAmt/10 + 1)))).ToString());
                prizeText.text = ((1000*(jetpackUpgradedAmt/10 + 1)).ToString())+ "c";
                buyButtonLabel.text = "Upgrade";
            }
            else
            {
                CurrentLevel.text = "Current Level:";
                 // At the cap of 50 the current value reads 30 + 50 = 80, and the price label is a
                 // fixed 0000c.
                 TitleText.text = "Jetpack At Max";
                LevelText.text ="0"+ (((jetpackUpgradedAmt/10 )+ 1).ToString());
                DescriptionText.text = "With Max Upgraded Jetpack you can fly for 80s!";
                Text_Mod.text = "Current Fuel For Flight: ";
                Text_Mod2.text = string.Empty;
                currentValue.text = ((30 + jetpackUpgradedAmt).ToString());
                upgradedVal.text = string.Empty;
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "At Max";
            }
            
        }
        if(curIndex == 1)
        {
            if(CheckPurchaseButtonDisability())
            {
                CurrentLevel.text = "Current Level:";
                 TitleText.text = "Upgrade Shield";
                // Shield uses step 5 and cap 25: amount 10 shows level 03, 30 now, 35 next, price
                // 3000; at 25 it shows 45.
                LevelText.text ="0"+ (((shieldUpgradedAmt/5 )+ 1).ToString());
                DescriptionText.text = "Upgrade your shield power up, to protect yourself longer!";
                Text_Mod.text = "Current Time For Shield: ";
                Text_Mod2.text = "Upgraded Time For Shield: ";
                currentValue.text = ((20 + shieldUpgradedAmt).ToString());
                upgradedVal.text = ((20 + ((5*(shieldUpgradedAmt/5 + 1)))).ToString());
                prizeText.text = ((1000*(shieldUpgradedAmt/5 + 1)).ToString())+ "c";
                buyButtonLabel.text = "Upgrade";
            }
            else
            {
                CurrentLevel.text = "Current Level:";
                TitleText.text = "Shield At Max";
                LevelText.text ="0"+ (((shieldUpgradedAmt/5 )+ 1).ToString());
                DescriptionText.text = "With Max Upgraded Shield stays for 45s!";
                Text_Mod.text = "Current Time For Shield: ";
                Text_Mod2.text = string.Empty;
                currentValue.text = ((20 + shieldUpgradedAmt).ToString());
                upgradedVal.text = string.Empty;
                prizeText.text = "0000"+ "c";
                buyButtonLabel.text = "At Max";
            }
        }
        if(curIndex == 2)
        {
            if(CheckPurchaseButtonDisability())
            {
                CurrentLevel.text = "Current Level:";
                 TitleText.text = "Upgrade 4x Damage";
                // 4x damage uses step 2 and cap 10: amount 4 shows level 03, 24 now, 26 next,
                // price 3000; at 10 it shows 30.
                LevelText.text ="0"+ (((quadamageUpgradedAmt/2 )+ 1).ToString());
                DescriptionText.text = "Crush your enemies when you do quadruple damage for longer times!";
                Text_Mod.text = "Current Time For 4xDamage: ";
                Text_Mod2.text = "Upgraded Time For 4xDamage: ";
                currentValue.text = ((20 + quadamageUpgradedAmt).ToString());
                upgradedVal.text = ((20 + ((2*(quadamageUpgradedAmt/2 + 1)))).ToString());
                prizeText.text = ((1000*(quadamageUpgradedAmt/2 + 1)).ToString())+ "c";
                buyButtonLabel.text = "Upgrade";
            }
            else
            {
                CurrentLevel.text = "Current Level:";
                 TitleText.text = "4x Damage At Max";
                LevelText.text ="0"+ (((quadamageUpgradedAmt/2 )+ 1).ToString());
                DescriptionText.text = "With Max 4x Damage, its Annihilation Time!";
                Text_Mod.text = "Current Time For 4xDamage: ";
                Text_Mod2.text = string.Empty;
                currentValue.text = ((20 + quadamageUpgradedAmt).ToString());
                upgradedVal.text = string.Empty;
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "At Max";
            }
        }
        if(curIndex == 3)
        {
            if(CheckPurchaseButtonDisability())
            {
                CurrentLevel.text = "Current Level:";
                 TitleText.text = "Upgrade Super Speed";
                // Super speed uses step 5, cap 25 and a 1200 base price: amount 10 shows 30 now,
                // 35 next, price 3600; at 25 it shows 45.
                LevelText.text ="0"+ (((superSpeedUpgAmt/5 )+ 1).ToString());
                DescriptionText.text = "Upgrade your Super Speed power up to run faster for longer time!";
                Text_Mod.text = "Current Time For Super Speed: ";
                Text_Mod2.text = "Upgraded Time For Super Speed: ";
                currentValue.text = ((20 + superSpeedUpgAmt).ToString());
                upgradedVal.text = ((20 + ((5*(superSpeedUpgAmt/5 + 1)))).ToString());
                prizeText.text = ((1200*(superSpeedUpgAmt/5 + 1)).ToString())+ "c";
                buyButtonLabel.text = "Upgrade";
            }
            else
            {
                CurrentLevel.text = "Current Level:";
                 TitleText.text = "SuperSpeed At Max";
                LevelText.text ="0"+ (((superSpeedUpgAmt/5 )+ 1).ToString());
                DescriptionText.text = "Now you can run faster for 45 seconds!";
                Text_Mod.text = "Current Time For Super Speed: ";
                Text_Mod2.text = string.Empty;
                currentValue.text = ((20 + superSpeedUpgAmt).ToString());
                upgradedVal.text = string.Empty;
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "At Max";
            }
        }
        if(curIndex == 4)
        {
            if(CheckPurchaseButtonDisability())
            {
                CurrentLevel.text = "Current Level:";
                 TitleText.text = "Upgrade Damage";
                // Base damage uses step 2, cap 10 and base value 10: amount 6 shows 16 now, 18
                // next, price 1500 * 4 = 6000; at 10 it reads 20.
                LevelText.text ="0"+ (((damageUpgAmt/2 )+ 1).ToString());
                DescriptionText.text = "Kill your enemies faster by upgrading the base damage you do!";
                Text_Mod.text = "Current Base Damage (Average): ";
                Text_Mod2.text = "Upgraded Base Damage (Average): ";
                currentValue.text = ((10 + damageUpgAmt).ToString());
                upgradedVal.text = ((10 + ((2*(damageUpgAmt/2 + 1)))).ToString());
                prizeText.text = ((1500*(damageUpgAmt/2 + 1)).ToString())+ "c";
                buyButtonLabel.text = "Upgrade";
            }
            else
            {
                CurrentLevel.text = "Current Level:";
                 TitleText.text = "Base Damage At Max";
                LevelText.text ="0"+ (((damageUpgAmt/2 )+ 1).ToString());
                DescriptionText.text = "Now your average damage with guns is 20!";
                Text_Mod.text = "Current Base Damage (Average): ";
                Text_Mod2.text = string.Empty;
                currentValue.text = ((10 + damageUpgAmt).ToString());
                upgradedVal.text = string.Empty;
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "At Max";
            }
        }
        if(curIndex == 5)
        {
            if(CheckPurchaseButtonDisability())
            {
                CurrentLevel.text = "Current Level:";
                 TitleText.text = "Upgrade PowerUps";
                // Power-ups use step 2, cap 10, base value 10 and 4000 per tier: amount 4 shows 14
                // now, 16 next, price 12000.
                LevelText.text ="0"+ (((powerUpAmt/2 )+ 1).ToString());
                DescriptionText.text = "Kill more enemies by carrying more powerUps than them !";
                Text_Mod.text = "Current Number of PowerUps: ";
                Text_Mod2.text = "Upgraded Number of PowerUps: ";
                currentValue.text = ((10 + powerUpAmt).ToString());
                upgradedVal.text = ((10 + ((2*(powerUpAmt/2 + 1)))).ToString());
                prizeText.text = ((4000*(powerUpAmt/2 + 1)).ToString())+ "c";
                buyButtonLabel.text = "Upgrade";
            }
            else
            {
                CurrentLevel.text = "Current Level:";
                 TitleText.text = "PowerUps At Max";
                LevelText.text ="0"+ (((powerUpAmt/2 )+ 1).ToString());
                DescriptionText.text = "Now you can throw upto 20 powerups!";
                Text_Mod.text = "Current Number of PowerUps: ";
                Text_Mod2.text = string.Empty;
                currentValue.text = ((10 + powerUpAmt).ToString());
                upgradedVal.text = string.Empty;
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "At Max";
            }
        }
        // From here to 12 the level and value labels hold weapon damage range, range and fire
        // rate; these prices are text only, so changing one also means changing ReturnPrice.
        if(curIndex == 6)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Swarm";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("14-22");
                DescriptionText.text = "Start your game with Swarm to get an advantage over others !";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("60");
                upgradedVal.text = ("Med");
                prizeText.text = ("3000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("14-22");
                DescriptionText.text = "Lets Hit Someone In The Face With The Shotgun!";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("100");
                upgradedVal.text = ("Low");
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 7)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Havoc";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("8-12");
                DescriptionText.text = "There is nothing better than being born with a SMG!";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("60");
                upgradedVal.text = ("High");
                prizeText.text = ("3500")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("8-12");
                DescriptionText.text = "Its fun when you have a SMG when you spawn!";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("60");
                upgradedVal.text = ("High");
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 8)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Shocker";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("13-16");
                DescriptionText.text = "This little monster will shock others! Literally";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("100");
                upgradedVal.text = ("High");
                prizeText.text = ("5000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("13-16");
                DescriptionText.text = "Zap Zap Zap... ! Its a lot of fun, is'nt it?";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("100");
                upgradedVal.text = ("High");
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 9)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy NightFall";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("30-35");
                DescriptionText.text = "People are sured to get afraid when they see you with this!";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("150");
                upgradedVal.text = ("Low");
                prizeText.text = ("8000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("30-35");
                DescriptionText.text = "The Best Sniper In The Game, and its all yours!";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("150");
                upgradedVal.text = ("Low");
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 10)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Justifier";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("9-15");
                DescriptionText.text = "A very high rate of fire, with moderate range!";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("80");
                upgradedVal.text = ("High");
                prizeText.text = ("5000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("9-15");
                DescriptionText.text = "You will justify your opponents with this one!";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("80");
                upgradedVal.text = ("High");
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 11)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Revenant";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("8-10");
                DescriptionText.text = "The only assault rifle of game, it has highest rate of firing!";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("60");
                upgradedVal.text = ("Best");
                prizeText.text = ("7000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("8-10");
                DescriptionText.text = "This Rifle will ensure happiness to its users!";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("60");
                upgradedVal.text = ("Best");
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 12)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Mobster";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("16-20");
                DescriptionText.text = "Its a flame-thrower, what do you expect from your opponents?";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("30");
                upgradedVal.text = ("Best");
                prizeText.text = ("10000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                CurrentLevel.text = "Damage of Gun: ";
                LevelText.text = ("16-20");
                DescriptionText.text = "BURN BABY BURN!";
                Text_Mod.text = "Range Of Gun:";
                Text_Mod2.text = "Rate Of Fire:";
                currentValue.text = ("30");
                upgradedVal.text = ("Best");
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        // Character entries from 13 set only the title, heroDescText, price and button label.
        if(curIndex == 13)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy WonderGirl";
                DescriptionText.text = string.Empty;
                heroDescText.text = "WonderGirl does not need jetpacks to fly, She can fly even without jetpacks!";
                prizeText.text = ("5000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                DescriptionText.text = string.Empty;
                heroDescText.text = "You Already purchased WonderGirl!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 14)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy SuperDude";
                heroDescText.text = "SuperDude can fly even without jetpack and can shoot lasers to kill opponents instantly";
                prizeText.text = ("10000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased SuperDude!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 15)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Bulk";
                heroDescText.text = "Bulk deals triple damage normally and deals 6x damage on picking 4x damage!";
                prizeText.text = ("15000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Bulk! Go Crush Them!!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 16)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy DarkSider";
                heroDescText.text = "Darksider deals triple damage normally and deals 8x damage on picking 4x damage!";
                prizeText.text = ("20000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased DarkSider!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 17)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Phanos";
                heroDescText.text = "Phanos deals quadruple damage normally and deals 8x damage on picking 4x damage!";
                prizeText.text = ("25000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Phanos!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 18)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Slash";
                heroDescText.text = "Slash can run almost 3 times faster than others and even more faster on picking superSpeed!";
                prizeText.text = ("20000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Slash!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 19)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy RedPool";
                heroDescText.text = "RedPool has double throwable super powers than others. Happy Hunting!";
                prizeText.text = ("18000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased RedPool!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 20)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy WhiteWidow";
                heroDescText.text = "White Widow has a shield which can be activated for 30 seconds.";
                prizeText.text = ("22000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased WhiteWidow!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 21)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy SpiderDude";
                heroDescText.text = "Spiderdude throws a web which can kill opponents instantly.";
                prizeText.text = ("2500")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased SpiderDude!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 22)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Bahu";
                heroDescText.text = "Bahu Throws his mace, which can kill opponents in a single shot!";
                prizeText.text = ("2500")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Bahu!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 23)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Bhalla";
                heroDescText.text = "Does triple damage, compared to others, So it kills faster!";
                prizeText.text = ("20000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Bhalla!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 24)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Gabbar";
                heroDescText.text = "Throws a Grenade, which can kill opponents in a single shot!";
                prizeText.text = ("2500")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Gabbar!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 25)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Loki";
                heroDescText.text = "Throws a Grenade, which can kill opponents in a single shot!";
                prizeText.text = ("2500")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Loki!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 26)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Bolverine";
                heroDescText.text = "Throws his claws, which can kill opponents in a single shot!";
                prizeText.text = ("3000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Bolverine!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 27)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Faktiman";
                heroDescText.text = "Can Fly Without Jetpack! So, unlimited flying!";
                prizeText.text = ("9000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Faktiman!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 28)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Krishna";
                heroDescText.text = "Krishna can run faster than others! Slower than Flash though.";
                prizeText.text = ("18000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Krishna!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 29)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy G-Two";
                heroDescText.text = "G-Two is arch enemy of Ra-Two and can throw blue energy balls.";
                prizeText.text = ("3000")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased G-Two!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }
        if(curIndex == 30)
        {
            if(CheckPurchaseButtonDisability())
            {
                TitleText.text = "Buy Ra-Two";
                heroDescText.text = "Ra-Two is arch enemy of G-Two and can throw red energy balls.";
                prizeText.text = ("2500")+ "c";
                buyButtonLabel.text = "Purchase";
            }
            else
            {
                TitleText.text = "Sold Out!";
                heroDescText.text = "You Already purchased Ra-Two!";
                prizeText.text = ("0000")+ "c";
                buyButtonLabel.text = "Sold";
            }
        }

    }

    /// <summary>
    /// Picks which dialog to open for the selected item and spends nothing: a confirmation if
    /// affordable and still available, a warning if maxed or owned, or a no-money notice. The
    /// balance test runs first, so an item whose ReturnPrice exceeds money gets the coin notice
    /// even when maxed or owned.
    /// </summary>
    public void Purchase()
    {
        if(money>=ReturnPrice())
        {
           // Indexes 0 to 5 are tiered upgrades, so their unavailable message speaks of max level;
           // 6 to 30 are single purchases. An index above 30 that passes the balance test opens no
           // dialog.
           if(curIndex<=5)
            {
                if(CheckPurchaseButtonDisability())
                {
                    ShowConfirmationDialogue("Are you sure you want to upgrade "+ CurrentIndexProperty()+ " ?");
                }
                else
                {
                    ShowWarningDialogue("You have upgraded "+ CurrentIndexProperty() + " to the max!");
                }
            }
            else if(curIndex > 5 && curIndex<=30)
            {
                if(CheckPurchaseButtonDisability())
                {
                    ShowConfirmationDialogue("Are you sure you want to buy "+ CurrentIndexProperty()+" ?");
                }
                else
                {
                    ShowWarningDialogue("You already have made this purchase.");
                }
            }
        } //Money enough to buy?
        else
        {
            ShowNoMoneyDialogue("You Don't have enough coins to buy that!");
        }
    }

    /// <summary>
    /// Shows the panel with Yes visible and the other button labelled NO, restoring the layout that
    /// the warning and no-money dialogs change.
    /// </summary>
    void ShowConfirmationDialogue(string msg)
    {
       Text t = confirmationDialogue.transform.Find("Mod_Text").GetComponent<Text>();
       t.text = msg;
       confirmationDialogue.SetActive(true);
       Button b = confirmationDialogue.transform.Find("Yes").GetComponent<Button>();
       b.gameObject.SetActive(true);
       Transform delYes = confirmationDialogue.transform.Find("No");
       delYes.GetChild(0).GetComponent<Text>().text = "NO";
    }

    /// <summary>
    /// Hides Yes and relabels the remaining button OK, so the dialog can only be dismissed.
    /// </summary>
    void ShowWarningDialogue(string msg)
    {
        Text t = confirmationDialogue.transform.Find("Mod_Text").GetComponent<Text>();
        t.text = msg;
        confirmationDialogue.SetActive(true);
        Button b = confirmationDialogue.transform.Find("Yes").GetComponent<Button>();
        b.gameObject.SetActive(false);
        Transform delNo = confirmationDialogue.transform.Find("No");
        delNo.GetChild(0).GetComponent<Text>().text = "OK";
    }

    /// <summary>
    /// Produces the same layout as ShowWarningDialogue: Yes hidden and the other button labelled
    /// OK.
    /// </summary>
    void ShowNoMoneyDialogue(string msg)
    {
        Text t = confirmationDialogue.transform.Find("Mod_Text").GetComponent<Text>();
        t.text = msg;
        confirmationDialogue.SetActive(true);
        Button b = confirmationDialogue.transform.Find("Yes").GetComponent<Button>();
        b.gameObject.SetActive(false);
        Transform delNo = confirmationDialogue.transform.Find("No");
        delNo.GetChild(0).GetComponent<Text>().text = "OK";
    }

    /// <summary>
    /// Hides the shared panel without resetting its text or buttons; the next Show call sets those.
    /// </summary>
    public void HideConfirmationDialogue()
    {
        confirmationDialogue.SetActive(false);
    }

    /// <summary>
    /// Display name for each index, used in Purchase's messages; indexes outside 0 to 30 give an
    /// empty string.
    /// </summary>
    string CurrentIndexProperty()
    {
        switch(curIndex)
        {
            case 0:
                return "Jetpack Fuel";
            case 1:
                return "Shield Time";
            case 2:
                return "4xDamage Time";
            case 3:
                return "SuperSpeed Time";
            case 4:
                return "Base Damage";
            case 5:
                return "PowerUp Limit";
            case 6:
                return "Swarm";
            case 7:
                return "Havoc";
            case 8:
                return "Shocker";
            case 9:
                return "NightFall";
            case 10:
                return "Justifier";
            case 11:
                return "Revenant";
            case 12:
                return "Mobster";
            case 13:
                return "WonderGirl";
            case 14:
                return "SuperDude";
            case 15:
                return "Bulk";
            case 16:
                return "DarkSider";
            case 17:
                return "Phanos";
            case 18:
                return "Slash";
            case 19:
                return "RedPool";
            case 20:
                return "WhiteWidow";
            case 21:
                return "SpiderDude";
            case 22:
                return "Bahu";
            case 23:
                return "Bhalla";
            case 24:
                return "Gabbar";
            case 25:
                return "Loki";
            case 26:
                return "Bolverine";
            case 27:
                return "Faktiman";
            case 28:
                return "Krishna";
            case 29:
                return "G-Two";
            case 30:
                return "Ra-Two";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Spends coins and records the purchase for curIndex, without rechecking the balance or
    /// availability; those tests happen only in Purchase. The price is read before the amount
    /// changes, so the player pays the current tier: jetpack at 20 costs 3000 and then becomes 30.
    /// </summary>
    public void ActualPurchasing()
    {
        money = money - ReturnPrice();
        // The balance is saved, then the label is read back from PlayerPrefs, so the displayed
        // number matches storage.
        PlayerPrefs.SetInt("Coins_Tot",money);
        CoinsText.text = PlayerPrefs.GetInt("Coins_Tot").ToString();

        switch (curIndex)
        {
            case 0:
                // Each upgrade adds exactly its step (10, 5, 2, 5, 2, 2), keeping amounts on the
                // multiples that DataLogic's level and next-value formulas use; the field is then
                // reloaded from the stored value.
                PlayerPrefs.SetInt("Jetpack_F",(jetpackUpgradedAmt+10));
                jetpackUpgradedAmt  = PlayerPrefs.GetInt("Jetpack_F");
                break;
            case 1:
                PlayerPrefs.SetInt("Shield_T",(shieldUpgradedAmt+5));
                shieldUpgradedAmt  = PlayerPrefs.GetInt("Shield_T");
                break;
            case 2:
                PlayerPrefs.SetInt("Quad_Dam",(quadamageUpgradedAmt+2));
                quadamageUpgradedAmt  = PlayerPrefs.GetInt("Quad_Dam");
                break;
            case 3:
                PlayerPrefs.SetInt("SupSpee_U",(superSpeedUpgAmt+5));
                superSpeedUpgAmt  = PlayerPrefs.GetInt("SupSpee_U");
                break;
            case 4:
                PlayerPrefs.SetInt("Damage_B",(damageUpgAmt+2));
                damageUpgAmt  = PlayerPrefs.GetInt("Damage_B");
                break;
            case 5:
                PlayerPrefs.SetInt("Power_Up",(powerUpAmt+2));
                powerUpAmt  = PlayerPrefs.GetInt("Power_Up");
                break;
            case 6:
                // Unlocks store 1; the CheckFlags call after each one reloads every upgrade and
                // unlock field from PlayerPrefs, so all of them match storage when the case ends.
                PlayerPrefs.SetInt("Swarm_UL",(1));
                Unlocked_Swarm = IntToBool(PlayerPrefs.GetInt("Swarm_UL"));
                CheckFlags();
                break;
            case 7:
                PlayerPrefs.SetInt("Havoc_UL",(1));
                Unlocked_Havoc = IntToBool(PlayerPrefs.GetInt("Havoc_UL"));
                CheckFlags();
                break;
            case 8:
                PlayerPrefs.SetInt("Shock_UL",(1));
                Unlocked_Shock = IntToBool(PlayerPrefs.GetInt("Shock_UL"));
                CheckFlags();
                break;
            case 9:
                PlayerPrefs.SetInt("Night_UL",(1));
                Unlocked_Night = IntToBool(PlayerPrefs.GetInt("Night_UL"));
                CheckFlags();
                break;
            case 10:
                PlayerPrefs.SetInt("Justi_UL",(1));
                Unlocked_Justi = IntToBool(PlayerPrefs.GetInt("Justi_UL"));
                CheckFlags();
                break;
            case 11:
                PlayerPrefs.SetInt("Reven_UL",(1));
                Unlocked_Reven = IntToBool(PlayerPrefs.GetInt("Reven_UL"));
                CheckFlags();
                break;
            case 12:
                PlayerPrefs.SetInt("Mobst_UL",(1));
                Unlocked_Mobst = IntToBool(PlayerPrefs.GetInt("Mobst_UL"));
                CheckFlags();
                break;
            case 13:
                PlayerPrefs.SetInt("Wonder_UL",(1));
                Unlocked_SuperMan = IntToBool(PlayerPrefs.GetInt("Super_UL"));
                CheckFlags();
                break;
            case 14:
                PlayerPrefs.SetInt("Super_UL",(1));
                Unlocked_SuperMan = IntToBool(PlayerPrefs.GetInt("Super_UL"));
                CheckFlags();
                break;
            case 15:
                PlayerPrefs.SetInt("Hulk_UL",(1));
                Unlocked_Hulk = IntToBool(PlayerPrefs.GetInt("Hulk_UL"));
                CheckFlags();
                break;
            case 16:
                PlayerPrefs.SetInt("DarkS_UL",(1));
                Unlocked_DS = IntToBool(PlayerPrefs.GetInt("DarkS_UL"));
                CheckFlags();
                break;
            case 17:
                PlayerPrefs.SetInt("Thano_UL",(1));
                Unlocked_Thanos = IntToBool(PlayerPrefs.GetInt("Thano_UL"));
                CheckFlags();
                break;
            case 18:
                PlayerPrefs.SetInt("Flash_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Flash_UL"));
                CheckFlags();
                break;  
            case 19:
                PlayerPrefs.SetInt("DP_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("DP_UL"));
                CheckFlags();
                break;
            case 20:
                PlayerPrefs.SetInt("BW_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("BW_UL"));
                CheckFlags();
                break;
            case 21:
                PlayerPrefs.SetInt("Spidey_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Spidey_UL"));
                CheckFlags();
                break;
            case 22:
                PlayerPrefs.SetInt("Bahu_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Bahu_UL"));
                CheckFlags();
                break;
            case 23:
                PlayerPrefs.SetInt("Bhal_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Bhal_UL"));
                CheckFlags();
                break;
            case 24:
                PlayerPrefs.SetInt("Gabba_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Gabba_UL"));
                CheckFlags();
                break;
            case 25:
                PlayerPrefs.SetInt("Loki_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Loki_UL"));
                CheckFlags();
                break;
            case 26:
                PlayerPrefs.SetInt("Wolve_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Wolve_UL"));
                CheckFlags();
                break;
            case 27:
                PlayerPrefs.SetInt("Shakti_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Shakti_UL"));
                CheckFlags();
                break;
            case 28:
                PlayerPrefs.SetInt("Krish_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Krish_UL"));
                CheckFlags();
                break;
            case 29:
                PlayerPrefs.SetInt("GOne_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("GOne_UL"));
                CheckFlags();
                break;
            case 30:
                PlayerPrefs.SetInt("RaOne_UL",(1));
                Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("RaOne_UL"));
                CheckFlags();
                break;
        }
    }

    /// <summary>
    /// Any nonzero stored value counts as unlocked; only 0, including the default for a missing
    /// key, counts as locked.
    /// </summary>
    bool IntToBool(int i)
    {
        if(i==0)
        {
            return false;
        }
        else{return true;}
    }

    /// <summary>
    /// Writes 0 to every upgrade and unlock key, then reloads the fields; the closing CheckFlags
    /// call refreshes the whole set, including flags not reloaded just above it. Coins_Tot is left
    /// unchanged.
    /// </summary>
    void ClearAllPurchasing()
    {
        PlayerPrefs.SetInt("Jetpack_F",(0));
        PlayerPrefs.SetInt("Shield_T",(0));
        PlayerPrefs.SetInt("Quad_Dam",(0));
        PlayerPrefs.SetInt("SupSpee_U",(0));
        PlayerPrefs.SetInt("Damage_B",(0));
        PlayerPrefs.SetInt("Power_Up",(0));
        PlayerPrefs.SetInt("Swarm_UL",(0));
        PlayerPrefs.SetInt("Havoc_UL",(0));
        PlayerPrefs.SetInt("Shock_UL",(0));
        PlayerPrefs.SetInt("Night_UL",(0));
        PlayerPrefs.SetInt("Justi_UL",(0));
        PlayerPrefs.SetInt("Reven_UL",(0));
        PlayerPrefs.SetInt("Mobst_UL",(0));
        PlayerPrefs.SetInt("Super_UL",(0));
        PlayerPrefs.SetInt("Hulk_UL",(0));
        PlayerPrefs.SetInt("DarkS_UL",(0));
        PlayerPrefs.SetInt("Thano_UL",(0));
        PlayerPrefs.SetInt("Flash_UL",(0));
        PlayerPrefs.SetInt("Wonder_UL",(0));
        PlayerPrefs.SetInt("DP_UL",(0));
        PlayerPrefs.SetInt("BW_UL",(0));
        PlayerPrefs.SetInt("Spidey_UL",(0));
        PlayerPrefs.SetInt("Bahu_UL",(0));
        PlayerPrefs.SetInt("Bhal_UL",(0));
        PlayerPrefs.SetInt("Gabba_UL",(0));
        PlayerPrefs.SetInt("Loki_UL",(0));
        PlayerPrefs.SetInt("Wolve_UL",(0));
        PlayerPrefs.SetInt("Shakti_UL",(0));
        PlayerPrefs.SetInt("Krish_UL",(0));
        PlayerPrefs.SetInt("GOne_UL",(0));
        PlayerPrefs.SetInt("RaOne_UL",(0));

        jetpackUpgradedAmt  = PlayerPrefs.GetInt("Jetpack_F");
        shieldUpgradedAmt  = PlayerPrefs.GetInt("Shield_T");
        quadamageUpgradedAmt  = PlayerPrefs.GetInt("Quad_Dam");
        superSpeedUpgAmt  = PlayerPrefs.GetInt("SupSpee_U");
        damageUpgAmt  = PlayerPrefs.GetInt("Damage_B");
        powerUpAmt = PlayerPrefs.GetInt("Power_Up");

        Unlocked_Swarm = IntToBool(PlayerPrefs.GetInt("Swarm_UL"));
        Unlocked_Havoc = IntToBool(PlayerPrefs.GetInt("Havoc_UL"));
        Unlocked_Shock = IntToBool(PlayerPrefs.GetInt("Shock_UL"));
        Unlocked_Night = IntToBool(PlayerPrefs.GetInt("Night_UL"));
        Unlocked_Justi = IntToBool(PlayerPrefs.GetInt("Justi_UL"));
        Unlocked_Reven = IntToBool(PlayerPrefs.GetInt("Reven_UL"));
        Unlocked_Mobst = IntToBool(PlayerPrefs.GetInt("Mobst_UL"));
        Unlocked_SuperMan = IntToBool(PlayerPrefs.GetInt("Super_UL"));
        Unlocked_Hulk = IntToBool(PlayerPrefs.GetInt("Hulk_UL"));
        Unlocked_DS = IntToBool(PlayerPrefs.GetInt("DarkS_UL"));
        Unlocked_Thanos = IntToBool(PlayerPrefs.GetInt("Thano_UL"));
        Unlocked_Flash = IntToBool(PlayerPrefs.GetInt("Flash_UL"));
        Unlocked_WonderGirl = IntToBool(PlayerPrefs.GetInt("Wonder_UL"));
        Unlocked_RedPool = IntToBool(PlayerPrefs.GetInt("DP_UL"));
        Unlocked_WhiteWidow = IntToBool(PlayerPrefs.GetInt("BW_UL"));
        CheckFlags();
    }

    /// <summary>
    /// Returns true when the item at curIndex can still be bought: an upgrade amount below its cap
    /// (50, 25, 10, 25, 10, 10 for indexes 0 to 5) or an unlock flag still false. DataLogic and
    /// Purchase both branch on it.
    /// </summary>
    bool CheckPurchaseButtonDisability()
    {
        if(curIndex == 0)
        {
            // Cap 50 with step 10 allows five purchases, at amounts 0, 10, 20, 30 and 40.
            if(jetpackUpgradedAmt<50)
            {
                return true;
            }
            else{return false;}
        }
        else if(curIndex == 1)
        {
            // Every upgrade cap is five steps: 25 / 5 for shield and speed, 10 / 2 for 4x damage,
            // base damage and power-ups.
            if(shieldUpgradedAmt<25)
            {
                return true;
            }
            else{return false;}
        }
        else if(curIndex == 2)
        {
            if(quadamageUpgradedAmt<10)
            {
                return true;
            }
            else{return false;}
        }
        else if(curIndex == 3)
        {
            if(superSpeedUpgAmt<25)
            {
                return true;
            }
            else{return false;}
        }
        else if(curIndex == 4)
        {
            if(damageUpgAmt<10)
            {
                return true;
            }
            else{return false;}
        }
        else if(curIndex == 5)
        {
            if(powerUpAmt<10)
            {
                return true;
            }
            else{return false;}
        }
        else if(curIndex == 6)
        {
            if(Unlocked_Swarm==false){return true;} else return false;
        }
        else if(curIndex == 7)
        {
            if(Unlocked_Havoc==false){return true;} else return false;
        }
        else if(curIndex == 8)
        {
            if(Unlocked_Shock==false){return true;} else return false;
        }
        else if(curIndex == 9)
        {
            if(Unlocked_Night==false){return true;} else return false;
        }
        else if(curIndex == 10)
        {
            if(Unlocked_Justi==false){return true;} else return false;
        }
        else if(curIndex == 11)
        {
            if(Unlocked_Reven==false){return true;} else return false;
        }
        else if(curIndex == 12)
        {
            if(Unlocked_Mobst==false){return true;} else return false;
        }
        else if(curIndex == 13)
        {
            // Index 13 reads Unlocked_WonderGirl, which CheckFlags loads from Wonder_UL, the key
            // ActualPurchasing writes for index 13.
            if(Unlocked_WonderGirl==false){return true;} else return false;
        }
        else if(curIndex == 14)
        {
            if(Unlocked_SuperMan==false){return true;} else return false;
        }
        else if(curIndex == 15)
        {
            if(Unlocked_Hulk==false){return true;} else return false;
        }
        else if(curIndex == 16)
        {
            if(Unlocked_DS==false){return true;} else return false;
        }
        else if(curIndex == 17)
        {
            if(Unlocked_Thanos==false){return true;} else return false;
        }
        else if(curIndex == 18)
        {
            if(Unlocked_Flash==false){return true;} else return false;
        }
        else if(curIndex == 19)
        {
            if(Unlocked_RedPool==false){return true;} else return false;
        }
         else if(curIndex == 20)
        {
            if(Unlocked_WhiteWidow==false){return true;} else return false;
        }
        else if(curIndex == 21)
        {
            if(Unlocked_SpiderDude==false){return true;} else return false;
        }
        else if(curIndex == 22)
        {
            if(Unlocked_Bahu==false){return true;} else return false;
        }
        else if(curIndex == 23)
        {
            if(Unlocked_Bhalla==false){return true;} else return false;
        }
        else if(curIndex == 24)
        {
            if(Unlocked_Gabbar==false){return true;} else return false;
        }
        else if(curIndex == 25)
        {
            if(Unlocked_Loki==false){return true;} else return false;
        }
        else if(curIndex == 26)
        {
            if(Unlocked_Bolverine==false){return true;} else return false;
        }
        else if(curIndex == 27)
        {
            if(Unlocked_Fakti==false){return true;} else return false;
        }
        else if(curIndex == 28)
        {
            if(Unlocked_Krishna==false){return true;} else return false;
        }
        else if(curIndex == 29)
        {
            if(Unlocked_GTwo==false){return true;} else return false;
        }
        else if(curIndex == 30)
        {
            if(Unlocked_RaTwo==false){return true;} else return false;
        }
        else{return !Unlocked_WhiteWidow;}
    }

    /// <summary>
    /// Tiered upgrades multiply a base price by the tier (amount / step + 1); all other indexes
    /// have fixed prices. These numbers must match the prizeText strings in DataLogic, which are
    /// written separately. For a maxed upgrade this still returns the next-tier figure, and that
    /// figure is what Purchase compares with money.
    /// </summary>
    int ReturnPrice()
    {
        if(curIndex == 0)
        {
            // Amount 40 gives 1000 * 5 = 5000, the last purchasable jetpack tier.
            return 1000*(jetpackUpgradedAmt/10 + 1);
        }
        else if(curIndex == 1)
        {
            return 1000*(shieldUpgradedAmt/5 + 1);
        }
        else if(curIndex == 2)
        {
            return 1000*(quadamageUpgradedAmt/2 + 1);
        }
        else if(curIndex == 3)
        {
            return 1200*(superSpeedUpgAmt/5 + 1);
        }
        else if(curIndex == 4)
        {
            return 1500*(damageUpgAmt/2 + 1);
        }
        else if(curIndex == 5)
        {
            // Amount 8 gives 4000 * 5 = 20000, the last purchasable power-up tier.
            return 4000*(powerUpAmt/2 + 1);
        }
        else if(curIndex == 6)
        {
            // Weapons and characters from here on have one fixed price each.
            return 3000;
        }
        else if(curIndex == 7)
        {
            return 3500;
        }
        else if(curIndex == 8)
        {
            return 5000;
        }
        else if(curIndex == 9)
        {
            return 8000;
        }
        else if(curIndex == 10)
        {
            return 5000;
        }
        else if(curIndex == 11)
        {
            return 7000;
        }
        else if(curIndex == 12)
        {
            return 10000;
        }
        else if(curIndex == 13)
        {
            return 5000;
        }
        else if(curIndex == 14)
        {
            return 10000;
        }
        else if(curIndex == 15)
        {
            return 15000;
        }
        else if(curIndex == 16)
        {
            return 20000;
        }
        else if(curIndex == 17)
        {
            return 25000;
        }
        else if(curIndex == 18)
        {
            return 20000;
        }
        else if(curIndex == 19)
        {
            return 18000;
        }
        else if(curIndex == 20)
        {
            return 22000;
        }
        else if(curIndex == 21)
        {
            return 2500;
        }
        else if(curIndex == 22)
        {
            return 2500;
        }
        else if(curIndex == 23)
        {
            return 20000;
        }
        else if(curIndex == 24)
        {
            return 2500;
        }
        else if(curIndex == 25)
        {
            return 2500;
        }
        else if(curIndex == 26)
        {
            return 3000;
        }
        else if(curIndex == 27)
        {
            return 9000;
        }
        else if(curIndex == 28)
        {
            return 18000;
        }
        else if(curIndex == 29)
        {
            return 3000;
        }
        else if(curIndex == 30)
        {
            return 2500;
        }
        else{return 20000;}
    }

    /// <summary>
    /// Loads the named scene in place of this one; the name must be in the build's scene list.
    /// Escape in Update calls this too.
    /// </summary>
    public void GoBack()
    {
        SceneManager.LoadScene("Start_Main");
    }

    /// <summary>
    /// Loads the coin store scene; when this shop scene is loaded again, a new instance's OnEnable
    /// reads the balance afresh.
    /// </summary>
    public void OpenCoinStore()
    {
        SceneManager.LoadScene("Coin_Store");
    }
}
