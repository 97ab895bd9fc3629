/*
 * Runs a bot as a mood state machine (idle, patroling, collecting, alert, attacking, dead) and
 * exposes the result as public flags such as canMove, canShoot and mustJump. Each Update picks
 * which team tag counts as enemies, runs the branch for the current mood, and then refreshes
 * perception: collectibles, nearby and visible enemies, stuck and fall checks, dodging and
 * obstacle rays. Mood branches therefore act on perception from the previous frame. Most mood
 * changes go through SetMoodTo, which clears the once-per-mood flags, but KillMe and the enemy
 * searches assign myMood directly. Death starts a coroutine that credits the killer, waits four
 * seconds and restores the bot at its start position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Enemy_AI : MonoBehaviour
{
    public string myName = "Bot";
    /// <summary>
    /// myMood is the only state the Update branches test. OnEnable and RespawnMe set it to idle,
    /// KillMe sets it to dead, and FindNearestEnemy, MayDetectEnemy and FindDetecetedEnemy can set
    /// patroling or alert without going through SetMoodTo.
    /// </summary>
    [SerializeField]enum typeOfMoods : int {idle,patroling,collecting,alert,attacking,rage,dead}; [SerializeField]typeOfMoods myMood;
    /// <summary>
    /// myDifficulty picks the distances and timers in DetectValuesBasedOnDifficulty, the patrol
    /// reload in ResetPatrolTime and the coin bonus in RespawnMe.
    /// </summary>
    public enum typesOfDifficuties { easy, med, hard }; public typesOfDifficuties myDifficulty;
    public Achievement_Manager am;
    
    //OTHER COLLECTIBLES NEARBY
    [SerializeField] float idleTime,patrolTime,attackCoolTime;
    /// <summary>
    /// Collecting starts only within pickUpDistance, but FindNearestCollectible tracks pickups out
    /// to 1.2 times that distance. On easy a pickup 8 units away is tracked (limit 8.4) but does
    /// not trigger collecting (limit 7).
    /// </summary>
    [SerializeField] float pickUpDistance;public Transform nearestCollectible;
    /// <summary>
    /// Filled once in OnEnable, so only collectibles that exist at that moment are ever checked.
    /// </summary>
    Collectible_Script[] allCollectibles;

    //ENEMIES NEARBY
    GameObject[] allEnemies;[SerializeField] float alertDistance,detectDistance;[SerializeField] Transform nearbyEnemy,detectedEnemy;
    [SerializeField] float idletimer;
    /// <summary>
    /// minDistanceFromPlayer is overwritten in OnEnable. attackTimer counts down after a target is
    /// lost, and lookHereThereTime counts down to the next random glance.
    /// </summary>
    [SerializeField] float minDistanceFromPlayer = 10f; [SerializeField] float attackTimer; float lookHereThereTime;
    public bool canMove = true;
    public bool mustJump;    

    /// <summary>
    /// Each flag makes the one-time setup of its mood run only once per entry into that mood.
    /// ResetAllTimersExcept clears them when another mood is entered.
    /// </summary>
    bool calledOnceInIdle, calledOnceInCollecting, calledOnceInAttacking, calledOnceInDeath;

    /// <summary>
    /// currentObjInFront is set at the very end of Update, so FindDetecetedEnemy compares against
    /// the object seen in the previous frame.
    /// </summary>
    Ray vision;public GameObject currentObjInFront;

    public Transform player;public bool canShoot;
    /// <summary>
    /// tooLongTimer is the 2-second sampling window of isStuckTooLong. tooooLongTimer is the
    /// 10-second countdown before a stuck bot is teleported home.
    /// </summary>
    public string myEnemyTag = string.Empty;[SerializeField] float tooLongTimer = 2;float tooooLongTimer = 10;
    /// <summary>
    /// Moving 2 units or less during one 2-second window counts as stuck.
    /// </summary>
    bool tooLongFlag;float tooLongThreshold = 2f;
    /// <summary>
    /// myStartPos is captured on enable and used for respawning, for falling out of the world and
    /// for the stuck teleport.
    /// </summary>
    Vector3 myStartPos, initPos, finalPos;
    public bool stuckForLong, stuckForTooooLong;
    public Text notify;

    //FOR OBSTACLE DETECTION
    Ray obstacleDetectionG, obstacleDetectionH; [Tooltip("For Obstacle Detection")] public Transform footer, header;

    /// <summary>
    /// Both are cleared and refilled by CheckObstacles every frame.
    /// </summary>
    public GameObject objectnearFoot, objectNearHead;

    void Start() { DetectValuesBasedOnDifficulty(); }

    /// <summary>
    /// OnEnable resets the mood and caches the references it needs. GameObject.Find returns null
    /// when no object named Notification_Text exists, so the GetComponent call after it would then
    /// throw.
    /// </summary>
    void OnEnable()
    {
        myMood = typeOfMoods.idle;
        DetectValuesBasedOnDifficulty();
        allCollectibles = FindObjectsOfType<Collectible_Script>();
        myStartPos = transform.position;
        notify = GameObject.Find("Notification_Text").GetComponent<Text>();
        am = FindObjectOfType<Achievement_Manager>();
        myRB = GetComponent<Rigidbody>();
        // The int overload of Random.Range excludes its upper bound, so the result is a whole
        // number from 9 to 13.
        minDistanceFromPlayer = Random.Range(9, 14);
    }

    // Update is called once per frame
    void Update()
    {
        //FIND THE ENEMIES
        if (againstAll)
        {
            // againstAll takes priority over the bot's own tag. With it set, the bot hunts
            // PlayerTeam even when it is tagged PlayerTeam itself.
            allEnemies = GameObject.FindGameObjectsWithTag("PlayerTeam");
            myEnemyTag = "PlayerTeam";
        }
        else if (tag == "PlayerTeam")
        {
            allEnemies = GameObject.FindGameObjectsWithTag("EnemyTeam");
            myEnemyTag = "EnemyTeam";
        }
        else if (tag == "EnemyTeam")
        {
            allEnemies = GameObject.FindGameObjectsWithTag("PlayerTeam");
            myEnemyTag = "PlayerTeam";
        }

        //MOODS
        if (myMood == typeOfMoods.idle) //IDLING
        {
            canMove = false;
            canShoot = false;
            mustJump = false;
            // Zeroes pitch and roll so that the bot stands upright again after the attacking
            // branch tilted it with LookAt.
            if (transform.localEulerAngles.x != 0)
            {
                transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
            }

            // Timers here follow one pattern: count down, clamp to zero, then act on exactly zero.
            // The clamp makes the equality test reliable. For example, 0.3 left minus a 0.5
            // deltaTime gives -0.2, which becomes 0, so LookHereThere runs and sets a new 0.4 to
            // 1.4 second wait.
            if (lookHereThereTime>0)
            {
                lookHereThereTime -= Time.deltaTime;
            }

            if (lookHereThereTime <= 0)
            {
                lookHereThereTime = 0;
            }

            if (lookHereThereTime == 0)
            {
                LookHereThere();
            }


            if (!calledOnceInIdle)
            {
                // The int overload gives a whole number of seconds from 3 to 14. The roll happens
                // once per entry into idle, because SetMoodTo clears calledOnceInIdle when the bot
                // leaves idle.
                idleTime = Random.Range(3, 15);
                idletimer = idleTime; calledOnceInIdle = true;
            }

            if (idletimer > 0 && calledOnceInIdle)
            {
                idletimer -= Time.deltaTime;
            }
            if (idletimer < 0 && calledOnceInIdle)
            {
                idletimer = 0;
            }

            if (idletimer == 0 && calledOnceInIdle)
            {
                SetMoodTo(typeOfMoods.patroling);
            }

            // The checks run in this order, and each SetMoodTo overwrites the last, so within one
            // frame attacking beats alert, alert beats collecting, and collecting beats the end of
            // idling.
            if (nearestCollectible != null && Vector3.Distance(transform.position, nearestCollectible.position) <= pickUpDistance)
            {
                SetMoodTo(typeOfMoods.collecting);
            }

            if (nearbyEnemy != null)
            {
                SetMoodTo(typeOfMoods.alert);
            }

            if (detectedEnemy != null)
            {
                SetMoodTo(typeOfMoods.attacking);
            }
        }
        else if (myMood == typeOfMoods.patroling) //PATROLLING
        {
            canMove = true;
            canShoot = false;

            if (transform.localEulerAngles.x != 0)
            {
                transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
            }

            if (lookHereThereTime > 0)
            {
                lookHereThereTime -= Time.deltaTime;
            }

            if (lookHereThereTime <= 0)
            {
                lookHereThereTime = 0;
            }

            if (lookHereThereTime == 0)
            {
                LookHereThere();
            }

            // isStuckTooLong runs in every mood, so this flag can already be set when the bot
            // stood still in idle, and a fresh patrol may then begin with this turn.
            // Random.Range(90, 181) turns the bot 90 to 180 degrees.
            if (stuckForLong)
            {
                float angle = Random.Range(90, 180+1);
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y-angle, transform.localEulerAngles.z);
                stuckForLong = false;
                tooLongTimer = 2;
            }

            // Entering patroling does not reload patrolTime; entering the other moods does. Once
            // patrolTime reaches 0, every frame has a 1 in 2 chance of going idle, so the bot
            // leaves patrol within a few frames.
            if (patrolTime>=0)
            {
                patrolTime -= Time.deltaTime;
            }


            if (patrolTime <= 0)
            {
                patrolTime = 0;
            }

            if(patrolTime == 0)
            {
                int i = Random.Range(0, 2);
                if (i == 0)
                {
                    SetMoodTo(typeOfMoods.idle);
                }

            }



            if (nearestCollectible != null && Vector3.Distance(transform.position, nearestCollectible.position) <= pickUpDistance)
            {
                SetMoodTo(typeOfMoods.collecting);
            }

            if (nearbyEnemy != null)
            {
                SetMoodTo(typeOfMoods.alert);
            }

            if (detectedEnemy != null)
            {
                SetMoodTo(typeOfMoods.attacking);
            }

        }
        else if (myMood == typeOfMoods.collecting) //COLLECT
        {
            canMove = true;
            canShoot = false;
            mustJump = false;
            if (!calledOnceInCollecting)
            {
                // The bot turns toward the pickup once on entry and then keeps that heading while
                // canMove is true.
                transform.LookAt(nearestCollectible);
                calledOnceInCollecting = true;
            }

            // FindNearestCollectible clears nearestCollectible once no enabled pickup is in range,
            // which includes a pickup whose collider was disabled after it was collected.
            if (nearestCollectible == null)
            {
                int i = Random.Range(0, 2);
                if (i == 0)
                {
                    SetMoodTo(typeOfMoods.idle);
                }
                else
                {
                    SetMoodTo(typeOfMoods.patroling);
                }

            }

            if (nearbyEnemy != null)
            {
                SetMoodTo(typeOfMoods.alert);
            }

            if (detectedEnemy != null)
            {
                SetMoodTo(typeOfMoods.attacking);
            }
        }
        else if (myMood == typeOfMoods.alert)
        {
            if (nearbyEnemy != null)
            {
                // The ray does not depend on facing. If the first collider it hits is the nearby
                // enemy itself, that enemy becomes detectedEnemy, and the check further down
                // switches to attacking in the same frame. The raycast has no length limit;
                // detectDistance only sets the length of the debug line.
                Ray ray = new Ray(transform.position,nearbyEnemy.position-transform.position);
                Debug.DrawRay(ray.origin, ray.direction * detectDistance, Color.red);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject == nearbyEnemy.gameObject)
                    {
                        detectedEnemy = nearbyEnemy;
                    }
                    else
                    {
                        if (lookHereThereTime > 0)
                        {
                            lookHereThereTime -= Time.deltaTime;
                        }

                        if (lookHereThereTime <= 0)
                        {
                            lookHereThereTime = 0;
                        }

                        if (lookHereThereTime == 0)
                        {
                            LookHereThere();
                        }
                    }
                }
                


            }


            canMove = true;
            canShoot = false;
            

            // Losing the nearby enemy sends the bot at random to idle or to patroling.
            if (nearbyEnemy == null)
            {
                int i = Random.Range(0, 2);
                if (i == 0)
                {
                    SetMoodTo(typeOfMoods.idle);
                }
                else
                {
                    SetMoodTo(typeOfMoods.patroling);
                }

            }

            if (detectedEnemy != null)
            {
                SetMoodTo(typeOfMoods.attacking);
            }

        }
        else if (myMood == typeOfMoods.attacking)
        {
            //LOOK FOR TARGET IN VISION
            if (detectedEnemy == null)
            {
                // After the target is lost, the bot waits attackCoolTime and then patrols. The
                // timer loads only once per stay in attacking, so a target that is seen and lost
                // again does not restart it. On hard this gives 5 seconds.
                canShoot = false;

                if (!calledOnceInAttacking)
                {
                    attackTimer = attackCoolTime; calledOnceInAttacking = true;
                }
                if (attackTimer > 0)
                {
                    attackTimer -= Time.deltaTime;
                }
                if (attackTimer <= 0)
                {
                    attackTimer = 0;
                }
                if (attackTimer == 0)
                {
                    SetMoodTo(typeOfMoods.patroling);
                }

                
            }
            else
            {
                // LookAt also tilts the bot toward the target's height. The idle and patrol
                // branches later zero that pitch.
                transform.LookAt(detectedEnemy);
                canShoot = true;

                mustJump = false;

                // The bot closes in but stops at its random stand-off range. With
                // minDistanceFromPlayer 11, a target 15 units away makes it move, and one 8 units
                // away makes it stand and shoot.
                if (Vector3.Distance(transform.position, detectedEnemy.position) > minDistanceFromPlayer)
                {
                    canMove = true;
                }
                else
                {
                    canMove = false;
                }
            }
            

        }
        else if (myMood == typeOfMoods.dead)
        {
            // These lines run every frame while the bot is dead. Only the RespawnMe coroutine is
            // guarded, so it starts once per death.
            canMove = false;
            canShoot = false;
            GetComponent<Enemy_Shooting>().myHand.SetActive(false);
            GetComponent<CapsuleCollider>().enabled = false;
            GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<Enemy_Animation>().PlayDeathAnimation();
            if (!calledOnceInDeath)
            {
                StartCoroutine(RespawnMe());
                calledOnceInDeath = true;
            }
        }


        // Perception runs after the mood branch, so the next frame acts on these results.
        // FindDetecetedEnemy only fills detectedEnemy when MayDetectEnemy left it null.
        FindNearestCollectible();
        FindNearestEnemy();
        MayDetectEnemy();
        FindDetecetedEnemy();
        isStuckTooLong();
        CheckIfIFall();
        FindMyPlayer();
        TryDodgeSuperPowers();
        CheckObstacles();


        // The timer is reloaded on every frame except those where the bot is both flagged stuck
        // and allowed to move. A teleport therefore needs about 10 seconds of that state without a
        // break.
        if (!stuckForTooooLong || !canMove) //IF YOU ARE NOT STUCK WHILE TRYING TO MOVE...
        {
            //RESET TIMER...
            tooooLongTimer = 10;
            
        }

        if (tooooLongTimer>0)
        {
            tooooLongTimer -= Time.deltaTime;
        }

        if(tooooLongTimer<=0)
        {
            tooooLongTimer = 0;
        }

        if (tooooLongTimer == 0 && stuckForTooooLong)
        {
            //If you remain stuck, teleport to your starting position
            transform.position = myStartPos;
            stuckForTooooLong = false;
        }

    
        //FOR EXTERNAL
        vision = new Ray(transform.position, transform.forward * detectDistance);
        RaycastHit hitInfo;
        if (Physics.Raycast(vision,out hitInfo))
        {
            if (hitInfo.collider != null)
            {
                currentObjInFront = hitInfo.collider.gameObject;
            }
        }
        Debug.DrawRay(vision.origin, vision.direction * detectDistance, Color.black);
        
    }

    /// <summary>
    /// Returns true when the requested mood may replace the current one. Idle may replace patroling
    /// or collecting; patroling may replace idle, collecting or alert; collecting may replace
    /// patroling or idle. Any other requested mood gives false; for example, asking for collecting
    /// while alert returns false.
    /// </summary>
    bool CheckOverRidingOfMoods(typeOfMoods tom)
    {

        switch (tom)
        {
            case typeOfMoods.idle: //IDLING
                if (myMood == typeOfMoods.patroling || myMood == typeOfMoods.collecting)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case typeOfMoods.patroling: //PATROLLING
                if (myMood == typeOfMoods.idle || myMood == typeOfMoods.collecting || myMood == typeOfMoods.alert)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case typeOfMoods.collecting: //COLLECT
                if (myMood == typeOfMoods.patroling || myMood == typeOfMoods.idle)
                {
                    return true;
                }
                else
                {
                    return false;
                }
        }

        return false;

        

    }

    /// <summary>
    /// Every mood change made here also runs the flag and patrol-time resets. Direct assignments to
    /// myMood skip them.
    /// </summary>
    void SetMoodTo(typeOfMoods tom)
    {
        myMood = tom;
        ResetAllTimersExcept(myMood);
    }

    /// <summary>
    /// Harder bots must come closer to notice pickups (7, 6 or 4 units), notice enemies farther
    /// away, patrol for less time and wait longer after losing a target. The patrolTime values must
    /// match ResetPatrolTime.
    /// </summary>
    void DetectValuesBasedOnDifficulty()
    {
        switch(myDifficulty)
        {
            case typesOfDifficuties.easy:
                pickUpDistance = 7f;
                alertDistance = 20;
                detectDistance = 50;
                patrolTime = 10;
                attackCoolTime = 3;
                break;
            case typesOfDifficuties.med:
                pickUpDistance = 6f;
                alertDistance = 20;
                detectDistance = 50;
                patrolTime = 9;
                attackCoolTime = 4;
                break;
            case typesOfDifficuties.hard:
                pickUpDistance = 4f;
                alertDistance = 25;
                detectDistance = 60;
                patrolTime = 8;
                attackCoolTime = 5;
                break;
        }
    }

    /// <summary>
    /// Returns the first enabled pickup in array order within 1.2 times pickUpDistance, not the
    /// closest one. When none qualifies, the result is null. With an empty array the loop never
    /// runs and the old value stays. Every collectible needs a BoxCollider, whose enabled state
    /// marks it as available.
    /// </summary>
    void FindNearestCollectible()
    {

        foreach (Collectible_Script var in allCollectibles)
        {
            if (var.GetComponent<BoxCollider>().enabled && Vector3.Distance(transform.position,var.transform.position) <= pickUpDistance*1.2f)
            {
                nearestCollectible = var.transform;
                break;
            }
            nearestCollectible = null;
        }

    }

    /// <summary>
    /// Only the first enemy in array order within alertDistance counts. A living one becomes
    /// nearbyEnemy. A dead one clears nearbyEnemy and forces patroling, even during an attack and
    /// even when a living enemy is further down the array. When no enemy is in range, nearbyEnemy
    /// ends up null.
    /// </summary>
    void FindNearestEnemy()
    {
        foreach (GameObject var in allEnemies)
        {
            if (Vector3.Distance(transform.position, var.transform.position) <= alertDistance)
            {

                // An object named Player_Offline is checked through Player_Offline_Health, and any
                // other enemy through Enemy_Health. Each object needs the matching component.
                if (var.name == "Player_Offline")
                {
                    if(var.GetComponent<Player_Offline_Health>().isDead)
                    {
                        nearbyEnemy = null;
                        if (myMood != typeOfMoods.dead) myMood = typeOfMoods.patroling; break;
                    }
                    else if(!var.GetComponent<Player_Offline_Health>().isDead)
                    {
                        nearbyEnemy = var.transform;
                    }
                    
                }
                else if (var.name != "Player_Offline")
                {
                    if (var.GetComponent<Enemy_Health>().health == 0)
                    {
                        nearbyEnemy = null;
                        if (myMood != typeOfMoods.dead) myMood = typeOfMoods.patroling; break;
                    }
                    else if (var.GetComponent<Enemy_Health>().health != 0)
                    {
                        nearbyEnemy = var.transform;
                    }
                }

                break;

                
               
            }        
            
            nearbyEnemy = null;

        }
    }

    /// <summary>
    /// Only enemies within detectDistance and in front are tested, each with an unlimited raycast.
    /// A clear hit on a living enemy sets detectedEnemy and stops the loop. A clear hit on a dead
    /// one clears it and forces alert. A blocked ray clears it and moves to the next enemy. When no
    /// enemy is in range and in front, detectedEnemy keeps its previous value.
    /// </summary>
    void MayDetectEnemy()
    {
        
        foreach (GameObject var in allEnemies)
        {
            if (Vector3.Distance(transform.position, var.transform.position) <= detectDistance && isTargetInFront(var.transform))
            {
                GameObject target = var;

                //RAYCAST TO CHECK OBSTRUCTIONS
                Ray ray = new Ray(transform.position, target.transform.position - transform.position);
                Debug.DrawRay(ray.origin, ray.direction * detectDistance, Color.red);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // The hit must be on the enemy's own GameObject, so a collider on a child
                    // object does not count as a clear view.
                    if (hit.collider.gameObject == target)
                    {
                        if (target.name == "Player_Offline")
                        {
                            if (target.GetComponent<Player_Offline_Health>().isDead)
                            {
                                detectedEnemy = null;
                                if (myMood != typeOfMoods.dead) myMood = typeOfMoods.alert; break;
                            }
                            else if (!target.GetComponent<Player_Offline_Health>().isDead)
                            {
                                detectedEnemy = target.transform;break;
                            }
                        }
                        else if (target.name != "Player_Offline")
                        {
                            if (target.GetComponent<Enemy_Health>().health == 0)
                            {
                                detectedEnemy = null;
                                if (myMood != typeOfMoods.dead) myMood = typeOfMoods.alert; break;
                            }
                            else if (target.GetComponent<Enemy_Health>().health != 0)
                            {                               
                                detectedEnemy = target.transform;break;
                            }
                        }

                    }
                    else
                    {
                        detectedEnemy = null;
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Runs only when detectedEnemy is still null. It uses the forward ray's object from the
    /// previous frame instead of casting a new ray, and the first enemy that is in range, in front
    /// and hit by that ray decides the result.
    /// </summary>
    void FindDetecetedEnemy()
    {
        if (detectedEnemy == null)
        {
            foreach (GameObject var in allEnemies)
            {
                if (Vector3.Distance(transform.position, var.transform.position) <= detectDistance && isTargetInFront(var.transform) && currentObjInFront == var)
                {


                    if (var.name == "Player_Offline")
                    {
                        if (var.GetComponent<Player_Offline_Health>().isDead)
                        {
                            detectedEnemy = null;
                            if (myMood != typeOfMoods.dead) myMood = typeOfMoods.alert; break;
                        }
                        else if (!var.GetComponent<Player_Offline_Health>().isDead)
                        {
                            detectedEnemy = var.transform;
                        }
                    }
                    else if (var.name != "Player_Offline")
                    {
                        if (var.GetComponent<Enemy_Health>().health == 0)
                        {
                            detectedEnemy = null;
                            if (myMood != typeOfMoods.dead) myMood = typeOfMoods.alert; break;
                        }
                        else if (var.GetComponent<Enemy_Health>().health != 0)
                        {
                            detectedEnemy = var.transform;
                        }
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// A positive dot product means the target lies within 90 degrees of forward. A target exactly
    /// to the side gives 0 and counts as not in front.
    /// </summary>
    bool isTargetInFront(Transform target)
    {
        Vector3 dirToTarget = (target.position - transform.position).normalized;
        if (Vector3.Dot(dirToTarget, transform.forward) > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Turns the bot by a random amount of up to 11 degrees to the left or right of its current
    /// yaw, then schedules the next glance in 0.4 to 1.4 seconds.
    /// </summary>
    void LookHereThere()
    {

        //LookLeft or Right
        int chooseLOrR = Random.Range(0, 2);
        float dir = 0;
        if (chooseLOrR == 0)
        {
            dir = 1;
        }
        else if (chooseLOrR == 1)
        {
            dir = -1;
        }
        float angle = Random.Range(transform.localEulerAngles.y  ,transform.localEulerAngles.y+ 11*dir);
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, angle, transform.localEulerAngles.z);
        

        lookHereThereTime = Random.Range(0.4f,1.4f);
    
    }

    //For Stuck too Long
    
    void isStuckTooLong()
    {
        // Records the position at the start of each 2-second window. When the window ends, it
        // compares that position with the current one and sets or clears both stuck flags
        // together.
        if (!tooLongFlag)
        {
            initPos = transform.position;
            tooLongFlag = true;
        }
        if (tooLongTimer > 0)
        {
            tooLongTimer -= Time.deltaTime;
        }

        if (tooLongTimer <= 0)
        {
            tooLongTimer = 0;
        }
        if (tooLongTimer == 0)
        {
            finalPos = transform.position;
            float distanceMoved = Vector3.Distance(initPos, finalPos);
            if (distanceMoved <=tooLongThreshold)
            {
                stuckForLong = true;stuckForTooooLong = true;
            }
            else
            {
                stuckForLong = false;
                stuckForTooooLong = false;
            }
            tooLongFlag = false;
            tooLongTimer = 2;
        }
    
        
    }

    //For Resetting Timers
    void ResetAllTimersExcept(typeOfMoods tom)
    {

        // Clears the once-flags of the other moods and reloads patrolTime. Each case leaves the
        // flag of the mood being entered as it is. Entering patroling keeps the patrol time that
        // is left, and entering dead keeps calledOnceInDeath, so RespawnMe is not started twice.
        switch (tom)
        {
            case typeOfMoods.idle: //IDLING

                ResetPatrolTime();
                calledOnceInCollecting = false;
                calledOnceInAttacking = false;
                calledOnceInDeath = false;
                break;

            case typeOfMoods.patroling: //PATROLLING
                calledOnceInIdle = false;
                calledOnceInCollecting = false;
                calledOnceInAttacking = false;
                calledOnceInDeath = false;
                break;

            case typeOfMoods.collecting: //COLLECT
                calledOnceInIdle = false;
                ResetPatrolTime();
                calledOnceInAttacking = false;
                calledOnceInDeath = false;
                break;

            case typeOfMoods.alert:

                calledOnceInIdle = false;
                calledOnceInCollecting = false;
                ResetPatrolTime();
                calledOnceInAttacking = false;
                calledOnceInDeath = false;
                break;

            case typeOfMoods.attacking:
                calledOnceInIdle = false;
                calledOnceInCollecting = false;
                ResetPatrolTime();
                calledOnceInDeath = false;

                break;
            case typeOfMoods.dead:
                calledOnceInIdle = false;
                ResetPatrolTime();
                calledOnceInCollecting = false;
                calledOnceInAttacking = false;
                break;
        }
    }

    /// <summary>
    /// Uses the same per-difficulty values as DetectValuesBasedOnDifficulty.
    /// </summary>
    void ResetPatrolTime()
    {

        switch (myDifficulty)
        {
            case typesOfDifficuties.easy:
                patrolTime = 10;
                break;
            case typesOfDifficuties.med:
                patrolTime = 9;
                break;
            case typesOfDifficuties.hard:
                patrolTime = 8;
                break;
        }
    }


    public float GetDetectDistance()
    {
        return detectDistance;
    }

    public Transform GetDetectedEnemy()
    {
        return detectedEnemy;
    }

    /// <summary>
    /// Sets the mood directly, without SetMoodTo. The dead branch in the next Update disables the
    /// bot and starts RespawnMe once.
    /// </summary>
    public void KillMe()
    {
        myMood = typeOfMoods.dead;
    }

    IEnumerator RespawnMe()
    {
        // lastShooter must be set by Enemy_Health before death. A killer named Player_Offline
        // needs Player_Offline_Score, and any other killer needs Enemy_Score and Enemy_AI.
        GameObject killer = GetComponent<Enemy_Health>().lastShooter;       

        if (killer.name == "Player_Offline")
        {
            killer.GetComponent<Player_Offline_Score>().noOfKills += 1;


            // Within this method the streak steps single, double, triple and back to single. The
            // second kill awards DOUBLE KILL (+20) and the third awards TRIPLE KILL (+30). For
            // example, a first kill on a hard bot with status singleKill gives first blood +10
            // plus hard +10, so 20 coins, and the status becomes doubleKill.
            if (am.status == Achievement_Manager.killStates.singleKill)
            {
                am.ChangeStateTo(Achievement_Manager.killStates.doubleKill);

            }
            else if (am.status == Achievement_Manager.killStates.doubleKill)
            {
                am.ChangeStateTo(Achievement_Manager.killStates.tripleKill);
                am.GiveAchievement("DOUBLE KILL");
                killer.GetComponent<Player_Offline_Score>().coinsEarned += 20;
            }
            else if (am.status == Achievement_Manager.killStates.tripleKill)
            {
                am.ChangeStateTo(Achievement_Manager.killStates.singleKill);
                am.GiveAchievement("TRIPLE KILL");
                killer.GetComponent<Player_Offline_Score>().coinsEarned += 30;
            }

            if(am.noOneHasKilled)
            {
                am.GiveAchievement("FIRST BLOOD");
                killer.GetComponent<Player_Offline_Score>().coinsEarned += 10;
                am.noOneHasKilled = false;
            }

            if(myDifficulty == typesOfDifficuties.easy)
            {
                killer.GetComponent<Player_Offline_Score>().coinsEarned += 1;
            }
            if(myDifficulty == typesOfDifficuties.med)
            {
                killer.GetComponent<Player_Offline_Score>().coinsEarned += 4;
            }
            if(myDifficulty == typesOfDifficuties.hard)
            {
                killer.GetComponent<Player_Offline_Score>().coinsEarned += 10;
            }


            notify.text = "You Killed " + name;

        }
        else
        {
            killer.GetComponent<Enemy_Score>().noOfKills += 1;

            // A bot kill also ends the first-blood chance, so the player can no longer earn it.
            am.noOneHasKilled = false;

            // name is the GameObject name, not myName.
            notify.text = GetComponent<Enemy_Health>().lastShooter.GetComponent<Enemy_AI>().name + " Killed " + name;
        }
        

       
        GetComponent<Enemy_Score>().noOfDeaths += 1;
        
        // After 4 seconds the bot is restored: full health, hand, collider and physics back on,
        // mood idle, targets cleared and position reset. Clearing calledOnceInDeath lets the next
        // death start a new coroutine.
        yield return new WaitForSeconds(4);
        canMove = true;canShoot = true;GetComponent<Enemy_Animation>().StopBeingDead();
        calledOnceInDeath = false;
        GetComponent<Enemy_Health>().health = 100;
        GetComponent<Enemy_Shooting>().myHand.SetActive(true);
        GetComponent<CapsuleCollider>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
        myMood = typeOfMoods.idle;
        detectedEnemy = null;nearbyEnemy = null;
        transform.position = myStartPos;
    }

    void CheckIfIFall()
    {
        // A bot below y = -30 is treated as fallen out of the level and put back at its start
        // position.
        if (transform.position.y < -30)
        {
            transform.position = myStartPos;
        }
    }

    void FindMyPlayer()
    {
        // The player's transform is looked up lazily and cached. A Player_Offline_Movement must
        // exist in the scene, or pom is null.
        if (player == null)
        {
            Player_Offline_Movement pom = FindObjectOfType<Player_Offline_Movement>();
            player = pom.transform;
        }
    }

    /// <summary>
    /// While no power is incoming, leftOrRight is rerolled every frame. When one arrives, the last
    /// roll is kept for the whole dodge.
    /// </summary>
    public DetectPowers dp;Rigidbody myRB;int leftOrRight = 1;
    public bool againstAll;
    void TryDodgeSuperPowers()
    {
        if (dp.superPComing)
        {
            // Steps sideways at Enemy_Movement speed on top of any other movement. It runs in
            // every mood, because it is called outside the mood branches.
            myRB.MovePosition(transform.position + transform.right * GetComponent<Enemy_Movement>().speed * Time.deltaTime * leftOrRight);
            
        }
        else if (!dp.superPComing)
        {
            int i = Random.Range(0, 2);
            if (i == 0)
            {
                leftOrRight = 1;
            }
            else if (i == 1)
            {
                leftOrRight = -1;
            }
        }
        

    }

    /// <summary>
    /// Two 4-unit forward rays, one from the feet and one from the head. A jump is requested only
    /// when both are blocked, the bot is neither dead nor attacking, and it has jetpack fuel.
    /// mustJump is only set here; the idle, collecting and attacking branches clear it.
    /// </summary>
    void CheckObstacles()
    {
        obstacleDetectionG = new Ray(footer.position, transform.forward);
        obstacleDetectionH = new Ray(header.position, transform.forward);

        Debug.DrawRay(obstacleDetectionG.origin, obstacleDetectionG.direction * 4, Color.blue);
        Debug.DrawRay(obstacleDetectionH.origin, obstacleDetectionH.direction * 4, Color.green);

        objectnearFoot = null; objectNearHead = null;
        RaycastHit hitG;
        if (Physics.Raycast(obstacleDetectionG, out hitG,4))
        {
            objectnearFoot = hitG.collider.gameObject;

        }

        RaycastHit hitH;
        if (Physics.Raycast(obstacleDetectionH, out hitH,4))
        {
            objectNearHead = hitH.collider.gameObject;

        }

        if (objectnearFoot != null && objectNearHead != null && myMood != typeOfMoods.dead && myMood != typeOfMoods.attacking && GetComponent<Enemy_Ability>().jetpackFuel > 0)
        {
            mustJump = true;
        }
    }


}
