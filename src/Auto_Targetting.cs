/*
 * Each frame this rebuilds a list of tagged objects with their distance from this object and sorts
 * it nearest first. It then locks on to the nearest one if it is within gun range, nearly straight
 * ahead and visible by raycast. While locked it hides the crosshair, moves a lock-on image over
 * the target's screen position and scales the image by distance. Online, only the local player's
 * instance does this, and the UI objects come from UIManager; offline they must be assigned
 * beforehand. The range is read from the shooting component after the lock checks, so each frame
 * uses the range read on the previous frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Auto_Targetting : MonoBehaviour {
    public string targetTagName;

    /*We're going to make a struct where we can store a transform and 
		a float value of distance between us and the transform. We 
		can use this value to get the closest(according to distance) 
		transform from our total transform that we found */
    public struct targets {
		public Transform targetTransform;
		public float targetDist;
	}

    /// <summary>
    /// Rebuilt by FindAllTargets every frame and sorted ascending by targetDist, so index 0 is the
    /// nearest entry, with dead targets sorted after living ones.
    /// </summary>
    public List<targets> allTargets;
    public targets currentTransform;
    /// <summary>
    /// Holds the target while a lock holds and is set to null whenever SmartLockedTarger drops the
    /// lock.
    /// </summary>
    public Transform currentLockedTransform;
    /// <summary>
    /// Name of allTargets[0], left unchanged while isLocked is true and emptied when no tagged
    /// objects exist; the lock code checks it for empty before indexing the list.
    /// </summary>
    [SerializeField] string closestTarget;
    /// <summary>
    /// Overwritten each frame from the shooting component's gun range; dead targets are given 1.5
    /// times this value so they fall outside it.
    /// </summary>
    public float maxDistanceForTargetting;

    public bool offline;

    private string tempStr;
    public GameObject crosshair;
	public GameObject lockOnImg;
	public bool isLocked;
    public Camera myCamera;

    private void Start() {
        allTargets = new List<targets>();
        if(!offline) {
           // Only the local player's copy looks up the shared UI objects; other copies keep
           // whatever was assigned in the Inspector.
           if(GetComponent<Player_NetworkSetup>().isLocalPlayer) {
            crosshair = FindObjectOfType<UIManager>().crooshair;
            lockOnImg = FindObjectOfType<UIManager>().loi;
            } 
        }
    }

    void Update() {
		if(!offline) {
            //multiplayer stuff
            if(GetComponent<Player_NetworkSetup>().isLocalPlayer) {
                FindAllTargets();
                // Ascending sort by distance; entries at 12, 5 and 30 become 5, 12, 30, so
                // allTargets[0] is the one at 5. This must run before FindClosestTarget, which
                // reads index 0.
                allTargets.Sort(delegate(targets x, targets y) {
                    return x.targetDist.CompareTo(y.targetDist);
                });

                FindClosestTarget();

                SmartLockedTarger();

                // Read after locking, so this frame's checks use the range read last frame, or the
                // Inspector value on the first frame.
                maxDistanceForTargetting = GetComponent<Player_Shooting>().returnGunRange();
            }
        } else {
            //offline stuff
            FindAllTargets();
            allTargets.Sort(delegate(targets x, targets y) {
                return x.targetDist.CompareTo(y.targetDist);
            });
            FindClosestTarget();
            SmartLockedTarger();

            maxDistanceForTargetting = GetComponent<Player_Offline_Shooting>().returnGunRange();
        }
	}

    void FindAllTargets() {
        if(offline) {
            // Replaces the list rather than clearing it; either way it starts empty before the tag
            // search.
            if(allTargets.Count != 0) {
                allTargets = new List<targets>();
            }

            GameObject[] allGameObjectsWithTagName = GameObject.FindGameObjectsWithTag(targetTagName);
            
            foreach(GameObject t in allGameObjectsWithTagName) {
                // Objects with exactly this name are left out even when tagged; every other tagged
                // object must carry Enemy_Health.
                if(t.name != "Player_Offline") {
                    targets newTarget = new targets();

                    newTarget.targetTransform = t.transform;
                    if(newTarget.targetTransform.GetComponent<Enemy_Health>().health > 0) {
                        newTarget.targetDist = Vector3.Distance(transform.position, newTarget.targetTransform.position);
                    }
                    else {
                        // A dead target gets a distance beyond the range instead of being dropped,
                        // so it sorts after living ones and fails the range check; a range of 40
                        // gives 60.
                        newTarget.targetDist = maxDistanceForTargetting * 1.5f;
                    }
                    allTargets.Add(newTarget);
                }
            }
        } else {
            if(allTargets.Count != 0) {
                allTargets = new List<targets>();
            }

            GameObject[] allGameObjectsWithTagName = GameObject.FindGameObjectsWithTag(targetTagName);
            
            foreach(GameObject t in allGameObjectsWithTagName) {

                targets newTarget = new targets();

                newTarget.targetTransform = t.transform;
                // Online, every tagged object must carry Player_death_Status; dead players get the
                // same out-of-range distance.
                if(!newTarget.targetTransform.GetComponent<Player_death_Status>().isDead) {
                    newTarget.targetDist = Vector3.Distance(transform.position, newTarget.targetTransform.position);
                }
                else {
                    newTarget.targetDist = maxDistanceForTargetting * 1.5f;
                }

                allTargets.Add(newTarget);
            }
        }
    }

    void FindClosestTarget() {
        // While locked, the name is not replaced even if another target becomes nearest; the lock
        // code still reads allTargets[0] directly.
        if(allTargets.Count > 0 && !isLocked) {
            closestTarget = allTargets[0].targetTransform.name;
        }
        if(allTargets.Count == 0) closestTarget = string.Empty;
    }

    //Lock On and Locked On UI
	void LockClosestTarget() {
		// Locks on range alone and turns this object to face the target, with no angle or
		// line-of-sight test.
		if(closestTarget != string.Empty) {
			if(allTargets[0].targetDist <= maxDistanceForTargetting) {
				tempStr = closestTarget;

				Transform cTransform = allTargets[0].targetTransform;

                currentLockedTransform = cTransform;

				Debug.Log("Locked "+cTransform.name+"at distance = "+Vector3.Distance(transform.position, cTransform.position));

				transform.LookAt(cTransform);

                lockOnImg.SetActive(true);
                crosshair.SetActive(false);
                Vector3 screenPos = Camera.main.WorldToScreenPoint(cTransform.position);
                // Scale falls linearly with distance: distance 10 at range 40 gives 0.75, and a
                // target exactly at range gives 0.
                float scaleImage = 1 * (1 - (Vector3.Distance(transform.position,cTransform.position)/maxDistanceForTargetting));
                lockOnImg.transform.position = screenPos;
                lockOnImg.transform.localScale = new Vector3(scaleImage,scaleImage,1);
                isLocked = true;
			}
			else {
                lockOnImg.SetActive(false);
                crosshair.SetActive(true);
                isLocked = false;
			}
		}
		else {
            lockOnImg.SetActive(false);
            crosshair.SetActive(true);
            isLocked = false;
		}
	}
	/// <summary>
	/// Locks only when the nearest target is within range, within about 11.5 degrees of this
	/// object's forward direction, and the ray toward it first hits the target or a direct child of
	/// it; every failing branch clears the lock and restores the crosshair.
	/// </summary>
	void SmartLockedTarger() {
		if(closestTarget != string.Empty) {
			if(allTargets[0].targetDist <= maxDistanceForTargetting) {
				Transform cTransform = allTargets[0].targetTransform;
                Vector3 dirToTarget = (cTransform.position - transform.position).normalized;

                float dot = Vector3.Dot(transform.forward, dirToTarget);

                // Both vectors are unit length, so the dot is the cosine of the angle between
                // them; above 0.98 means under roughly 11.5 degrees.
                if(dot > 0.98f) {
                    Ray ourRay = new Ray();
                    ourRay.origin = transform.position;
                    ourRay.direction = dirToTarget;

                    Debug.DrawRay(ourRay.origin, dirToTarget * maxDistanceForTargetting, Color.magenta);

                    RaycastHit hitInfo;
                    // If the ray hits nothing within range, neither branch runs and the lock state
                    // from the previous frame is kept.
                    if(Physics.Raycast(ourRay, out hitInfo, maxDistanceForTargetting)) {
                        // Accepts the target's own collider or a collider whose immediate parent
                        // is the target; deeper children do not count.
                        if(hitInfo.collider.transform.parent == cTransform || hitInfo.collider.transform == cTransform) {
                            currentLockedTransform = cTransform;
                            
                            lockOnImg.SetActive(true);
                            crosshair.SetActive(false);
                            Vector3 screenPos = Camera.main.WorldToScreenPoint(cTransform.position);
                            float scaleImage = 1 * (1 - (Vector3.Distance(transform.position,cTransform.position)/maxDistanceForTargetting));
                            // Clamped so the image never shrinks below half size: distance 30 at
                            // range 40 gives 0.25, raised to 0.5.
                            if(scaleImage < 0.5f) {
                                scaleImage = 0.5f;
                            }
                            lockOnImg.transform.position = screenPos;
                            lockOnImg.transform.localScale = new Vector3(scaleImage, scaleImage,1);
                            isLocked = true;
                        }
                        else {
                            lockOnImg.SetActive(false);
                            crosshair.SetActive(true);
                            isLocked = false;
                            currentLockedTransform = null;
                        }
                    }
                } else {
                    lockOnImg.SetActive(false);
                    crosshair.SetActive(true);
                    isLocked = false;
                    currentLockedTransform = null;
                }
			}
			else {
                lockOnImg.SetActive(false);
                crosshair.SetActive(true);
                isLocked = false;
                currentLockedTransform = null;
			}
		}
		else {
            lockOnImg.SetActive(false);
            crosshair.SetActive(true);
            isLocked = false;
            currentLockedTransform = null;
		}
	}
}
