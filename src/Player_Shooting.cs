/*
 * Shooting of the local networked player (enabled when the game begins). A shot that hits another
 * player sends the damage to the server through a command, which takes it off that player's
 * Player_Health. Super powers are thrown on the server and spawned for every client.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class Player_Shooting : NetworkBehaviour {

	/// <summary>
	/// Seconds between super powers; timer restarts from this value even when the character uses an
	/// ability instead of throwing.
	/// </summary>
	public float superPowerCoolDown = 1f;

	public Camera thisCam;
	public weapon_Switchin wep;
	GunScript currentWep;
	/// <summary>
	/// Its position and rotation are what the server spawns a power with.
	/// </summary>
	public Transform superPowerPos;
	public LayerMask DoCollisionsWith;

	Ray cameraToGameRay;
	RaycastHit hitOnClick;

	[SerializeField]
	int damage;
	[SerializeField]
	float range;

	public AudioSource aSo;
	ParticleSystem.EmissionModule fireEmission;
	ParticleSystem.EmissionModule trailEmission;

	public float zoomSpeed = 10f;
	/// <summary>
	/// Seconds between shots, taken from the gun's coolDownTime; tempTimer counts it down.
	/// </summary>
	float coolDown = 0f;
	float tempTimer;
	float timer;

	public int maxPowerUps;
	public int curPowerUps;
	public int damageMultiplier = 1;

	public bool isZoomed = false;
	public bool performContinousShooting;
	public bool autoTargettingEnabled;

	currentModel cMod;
	/// <summary>
	/// Power-ups are handed out once, in the first local Update, which runs after every Start, so
	/// cMod already holds the chosen character.
	/// </summary>
	bool calledOnce;

	//Awake runs on every copy, so the server's copy knows the model for thrown powers
	void Awake () {
		cMod = transform.Find ("Models").GetComponent<currentModel> ();
	}

	void Start () {
		RecalculateGunValues ();
		autoTargettingEnabled = GetComponent<Auto_Targetting> ().isActiveAndEnabled;
	}

	void Update () {
		if (!isLocalPlayer)
			return;

		if (!calledOnce) {
			// Character 7 gets 20 power-ups and the others 10, plus the stored Power_Up bonus: a
			// bonus of 3 gives 13.
			if (cMod.curIndex == 7) {
				maxPowerUps = 20 + PlayerPrefs.GetInt ("Power_Up");
			} else {
				maxPowerUps = 10 + PlayerPrefs.GetInt ("Power_Up");
			}
			curPowerUps = maxPowerUps;
			GetComponent<Player_Ability> ().ChangePowerUps ();
			calledOnce = true;
		}

		// tempTimer is clamped before it is decremented, so after it crosses zero it stays
		// negative for one frame before ShootDown's == 0 test passes; timer is clamped after its
		// decrement.
		if (tempTimer <= 0) tempTimer = 0;
		if (tempTimer > 0) tempTimer -= Time.deltaTime;
		if (timer > 0) timer -= Time.deltaTime;
		if (timer <= 0) timer = 0;

		Auto_Targetting at = GetComponent<Auto_Targetting> ();
		// The ray is rebuilt each frame before input: from the body towards a locked target,
		// otherwise along the camera's forward.
		if (autoTargettingEnabled && at.isLocked) {
			cameraToGameRay = new Ray (transform.position, (at.currentLockedTransform.position - transform.position).normalized);
		} else {
			cameraToGameRay = new Ray (thisCam.transform.position, thisCam.transform.forward);
		}

		//PC CONTROLS, NO TOUCH
		if (GetComponent<Player_Movement> ().touchControls == false) {
			if (Input.GetMouseButton (0)) {
				ShootDown ();
			}
			if (Input.GetKeyDown (KeyCode.E)) {
				SuperPower ();
			}
			if (Input.GetMouseButtonDown (1)) {
				ZoomIn ();
			}
		}

		if (performContinousShooting == true) {
			ShootDown ();
		}

		// At 60 fps with zoomSpeed 10, each frame closes a sixth of the gap, so 60 becomes 52.5 on
		// the way to 15.
		if (isZoomed == true) {
			if (currentWep.isZoomAvaialble) thisCam.fieldOfView = Mathf.Lerp (thisCam.fieldOfView, 15, Time.deltaTime * zoomSpeed);
		} else {
			thisCam.fieldOfView = Mathf.Lerp (thisCam.fieldOfView, 60, Time.deltaTime * zoomSpeed);
		}
	}

	public void SwitchWeapon () {
		RecalculateGunValues ();
		// ZoomIn toggles, so this turns zoom off for the new gun.
		if (isZoomed == true) ZoomIn ();
	}

	/// <summary>
	/// EmissionModule writes through to its particle system, so the new gun's effects stay off
	/// until a shot.
	/// </summary>
	void RecalculateGunValues () {
		currentWep = wep.currentGunStats;
		range = currentWep.range;
		aSo = currentWep.GetComponent<AudioSource> ();
		fireEmission = currentWep.fireParticles.emission;
		fireEmission.enabled = false;
		trailEmission = currentWep.bulletTrail.emission;
		trailEmission.enabled = false;
		coolDown = currentWep.coolDownTime;
	}

	public void ShootDown () {
		// The sound, flash and cooldown happen on a miss too; only another player's collider takes
		// damage.
		if (tempTimer == 0) {
			aSo.Play ();
			StartCoroutine (ShootFlash (currentWep.muzzleFlashTime));
			if (Physics.Raycast (cameraToGameRay, out hitOnClick, range, DoCollisionsWith)) {
				Player_Health target = hitOnClick.collider.GetComponent<Player_Health> ();
				if (target != null && target.gameObject != gameObject) {
					// Random.Range leaves out an int maximum, hence the + 1: min 10 and max 20
					// roll 10 to 20, and a multiplier of 2 gives 20 to 40.
					damage = Random.Range (currentWep.minDamage, currentWep.maxDamage + 1);
					CmdPlayerShot (target.gameObject, damage * damageMultiplier);
				}
			}
			tempTimer = coolDown;
		}
	}

	[Command]
	void CmdPlayerShot (GameObject target, int dmg) {
		target.GetComponent<Player_Health> ().DeductHealth (dmg, gameObject);
	}

	IEnumerator ShootFlash (float f) {
		fireEmission.enabled = true;
		trailEmission.enabled = true;
		yield return new WaitForSeconds (f);
		fireEmission.enabled = false;
		trailEmission.enabled = false;
	}

	public void ZoomIn () {
		isZoomed = !isZoomed;
	}

	public void SuperPower () {
		if (timer == 0 && curPowerUps > 0) {
			FireSuperPower ();
			timer = superPowerCoolDown;
		}
	}

	void FireSuperPower () {
		int i = cMod.curIndex;
		// These characters throw nothing and keep their power-ups; character 11 raises a Shield
		// instead.
		if (i == 3 || i == 8 || i == 11 || i == 12 || i == 13 || i == 14 || i == 17 || i == 21 || i == 22) {
			if (i == 11) {
				GetComponent<Player_Ability> ().ApplyAbility ("Shield");
			}
		} else {
			curPowerUps--;
			if (autoTargettingEnabled == true) {
				Auto_Targetting at = GetComponent<Auto_Targetting> ();
				if (at.isLocked) {
					superPowerPos.forward = (at.currentLockedTransform.position - transform.position).normalized;
				} else {
					superPowerPos.localEulerAngles = Vector3.zero;
				}
			}
			CmdFireSuperPower (superPowerPos.position, superPowerPos.rotation);
		}
	}

	[Command]
	void CmdFireSuperPower (Vector3 pos, Quaternion rot) {
		// The server copy's cMod picks the prefab; the thrower is recorded so the power ignores
		// it, and the power then flies at 50 units per second.
		GameObject obj = Instantiate (cMod.powers [cMod.curIndex], pos, rot);
		obj.GetComponent<superPowerScript> ().player = gameObject;
		obj.GetComponent<Rigidbody> ().velocity = obj.transform.forward * 50;
		NetworkServer.Spawn (obj);
	}

	public float returnGunRange () {
		return range;
	}
}
