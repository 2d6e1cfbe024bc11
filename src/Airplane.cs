/*
 * Flies one plane, player or AI, by moving and turning its transform directly on each physics
 * step. FixedUpdate reads controls for the player, then calls UpdateHP, UpdateStick and, when not
 * paused, UpdateFlight, which ends in UpdateWings. Damage arrives through Hit, which tracks HP,
 * smoke and scoring and calls Bum once HP drops below 1. Collisions and triggers call Bum
 * directly. The crashed flag makes Bum act once. Bum does not destroy the player's plane, which
 * UpdateHP then flies down.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Airplane : MonoBehaviour 
{

	public bool playerCraft;
	
	public Transform pPlane;
	
	public float maxSpeed;
	public float maxTurnSpeed;
	
	public int minHeight;
	public int maxHeight;
	
	public int type;
	public int points;
	
	public float climb;
	
	public float HP;
	
	public GameObject smoke;
	public GameObject hitExpl;

	public GameObject expl;
	
	public Transform aileronL;
	public Transform aileronR;
	public Transform rudder;
	public Transform rudder2;
	
	public GameObject partsPrefab;
	
	private GameObject mysmoke;
	
	/// <summary>
	/// Speed factor derived from pitch and throttle, recomputed in each UpdateFlight.
	/// </summary>
	private float speedPercent;
	
	/// <summary>
	/// stick is the smoothed copy of inputstick that flight and the control surfaces use.
	/// </summary>
	private Vector2 stick;
	private Vector2 inputstick;
	private Vector2 stickvel;
	
	private float trottle;
	
	private float maxHP;
	
	private float roll;
	
	/// <summary>
	/// Seconds left before the player regains HP. Each Hit resets the countdown to
	/// timeToReplenishHP.
	/// </summary>
	private float timeToReplenishHP;
	private float timeToReplenishHPLeft;
	
	/// <summary>
	/// Target speed factor; currentManualSpeed eases toward it at the rate manualSpeedChange.
	/// </summary>
	public float manualSpeed;
	private float currentManualSpeed;
	private float manualSpeedChange;
	private bool isFallingDown;
	
	public Vector3 actualSpeed;
	
	public GameObject collideParticle;
	
	/// <summary>
	/// 1 is the player's side; AI planes read their side from AIPilot.
	/// </summary>
	private int party;
	
	private float smokeEmission;
	private ParticleSystem smokeParticle;
	
	private float smokeEmission2;
	private ParticleSystem smokeParticle2;
	
	private bool crashed;
	
	private bool groundCrashed;
	
	public AudioSource[] hitAudio;
	
	/// <summary>
	/// Set only for the Hit call made through HitByPlayer, and cleared at the end of that call.
	/// </summary>
	private bool hitByPlayer;
	
	public Airplane() {
		maxSpeed = 55f;
		maxTurnSpeed = 90f;
		minHeight = 50;
		maxHeight = 500;
		type = 1;
		points = 100;
		climb = 5f;
		HP = 100f;
		speedPercent = 1f;
		stick = new Vector2(0, 0);
		inputstick = new Vector2(0, 0);
		stickvel = new Vector2(0, 0);
		trottle = 1f;
		maxHP = 100f;
		timeToReplenishHP = 5f;
		manualSpeed = 1f;
		currentManualSpeed = 1f;
		manualSpeedChange = 0.5f;
		actualSpeed = Vector3.zero;
		party = 2;
	}
	
	public virtual void Start() {
		if (!pPlane)
			pPlane = transform;
		// The inspector HP becomes the full value, so GetHPPercent and the half-HP smoke threshold
		// are relative to it.
		this.maxHP = this.HP;
		// Divides in place, so an inspector value of 55 becomes about 15.3 units per second of
		// movement.
		maxSpeed /= 3.6f;
		// Only the player counts flying time. Other planes need an AIPilot component to report
		// their side.
		if (playerCraft) {
			StartCoroutine(CalculateAchievement());
			party = 1;
		} else party = ((AIPilot)GetComponent(typeof(AIPilot))).GetParty();
	}
	
	public virtual Vector3 GetCurrentSpeedV() {
		return pPlane.forward * this.speedPercent * this.maxSpeed;
	}
	
	/// <summary>
	/// Calls GetManualSpeed, which advances its easing, so each call changes the value that later
	/// calls see.
	/// </summary>
	public virtual float GetSpeedPercent() {
		return speedPercent * GetManualSpeed();
	}
	
	public virtual float GetHPPercent() {
		return HP / this.maxHP;
	}
	
	public virtual void SetJoystick(Vector2 s) {
		// A stick.y below 0 climbs, so Arcade blocks climbing above maxHeight and diving below
		// minHeight.
		if (Settings.gameMode == GameMode.Arcade) {
			if (this.transform.position.y > maxHeight && s.y < 0)
				s.y = 0f;
			if (this.transform.position.y < minHeight && s.y > 0)
				s.y = 0f;
		} else {
    		// Outside Arcade, a manual speed under 0.3 cuts the engine and holds a steady 0.5
    		// dive.
    		this.isFallingDown = GetManualSpeed() < 0.3f;
    		if (isFallingDown)
    		    s.y = 0.5f;
		}
		inputstick = s;
	}
	
	public virtual void SetTrottle(float t) {
		// The target is clamped to the range 0.2 to 1 and approached gradually; a t of 0 heads for
		// 0.2.
		trottle = Mathf.Lerp(trottle, Mathf.Clamp(t, 0.2f, 1f), Time.deltaTime);
	}
	
	public virtual void Bum() {
		// The crashed flag makes the explosion, sound and screen happen once.
		if (crashed)
			return;
		crashed = true;
		GameObject myexpl;
		if (expl) {
			myexpl = (GameObject)Instantiate(expl, this.transform.position, Quaternion.identity);
			Destroy(myexpl, 5f);
		}
		// Only AI planes are destroyed; the player's object stays for the fall.
		if (!playerCraft)
			Destroy(gameObject);
		// Integer Random.Range excludes its maximum, so one of clips 1 to 3 is picked.
		if (Settings.GetSound())
			if (groundCrashed)
				Destroy(Instantiate(Resources.Load("Sound/GroundExplosion" + UnityEngine.Random.Range(1, 4)), this.transform.position, Quaternion.identity), 5f);
			else Destroy(Instantiate(Resources.Load("Sound/PlaneExplosion" + UnityEngine.Random.Range(1, 4)), this.transform.position, Quaternion.identity), 5f);
		PlanesManager planeManager = (PlanesManager)FindObjectOfType(typeof(PlanesManager));
		AIPilot ai = (AIPilot)this.gameObject.GetComponent(typeof(AIPilot));
		// The screen follows the AIPilot side: side 1 shows an ally down, any other side an enemy
		// down.
		if (ai != null)
			if (((AIPilot)this.gameObject.GetComponent(typeof(AIPilot))).GetParty() == 1) {
				GlobalAudio.instance.Play(SOUND_ID.ALERT_2);
				planeManager.DisplayScreen(ScreenType.AllyDown); 
			} else {
				GlobalAudio.instance.Play(SOUND_ID.ALERT_1);
				planeManager.DisplayScreen(ScreenType.EnemyDown);
			}
	}
	
	/// <summary>
	/// Adds one per second of flight to the two-hour achievement, and stops for good once HP falls
	/// below 1.
	/// </summary>
	public virtual IEnumerator CalculateAchievement() {
		while (true) {
			yield return new WaitForSeconds(1);
			if (HP < 1)
				yield break;
			if (AchievementManager.Instance().ApplyProgress("ach_id11_2hours", 1)) {
				PlanesManager planeManager = (PlanesManager)FindObjectOfType(typeof(PlanesManager));
				planeManager.DisplayScreen(ScreenType.Achievement);
			}
		}
	}
	
	public virtual void UpdateHP() {
		//crashed into the ground
		if (transform.position.y < 10) {
			// Runs on every step while below height 10. Bum's crashed check keeps the explosion
			// single, and groundCrashed selects the ground sound.
			groundCrashed = true;
			Hit(10000);
		}
		// Below 1 HP the plane steers itself at full throttle. While banked by more than 0.2 it
		// applies a light pull. Otherwise it pushes with 1 when level and 0 when pointing straight
		// down, and its x input equals the current bank.
		if (HP < 1) {
	       this.trottle = 1;
	       var angleOffset = Vector3.Dot(pPlane.right, Vector3.up);
	       if (Mathf.Abs(angleOffset) > 0.2f) {
	           inputstick.y = 0.1f;
	       } else {
	           inputstick.y = 1 - Vector3.Dot(pPlane.forward, -Vector3.up);
	       }
	       inputstick.x = Vector3.Dot(pPlane.right, Vector3.up);
		} else {
			// A smoking AI plane loses 5 HP per second and slows with it; for example, HP 40 gives
			// a throttle of 0.7.
			if (mysmoke && !playerCraft) {
				HP -= Time.deltaTime * 5;
				trottle = 0.5f + HP / 200f;
			}
			if (playerCraft)
				if (HP > 1 && HP < maxHP && timeToReplenishHPLeft <= 0) {
					HP += Time.fixedDeltaTime * (10 + HP / 20f) * (Settings.gameMode != GameMode.Simulator ? 1f : 0.5f);
					// The smoke is muted rather than removed, so Hit can restore its emission.
					if (mysmoke && HP > maxHP / 2) {
						smokeParticle.emissionRate = 0;
						if (smokeParticle2)
							smokeParticle2.emissionRate = 0;
					}
				}
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision) {
        if (HP <= 0)
			return;
		// Any collision destroys the plane while it still has HP.
		Bum();
		if (playerCraft) {
            gameObject.SendMessage("FlashRed", 0.5f);
            if (collideParticle != null) {
                collideParticle.SetActive(true);
            }
        }
	}
	
	public virtual void OnTriggerEnter(Collider collider) {
		if (HP <= 0)
			return;
		// Only other planes and debris count; all other triggers are ignored.
		if (collider.tag == "Plane" || collider.tag == "Parts")
			Bum();
	}
	
	/// <summary>
	/// The order matters. The read input reaches SetJoystick before UpdateHP can override it for a
	/// downed plane, and smoothing runs before flight uses stick. HP and the regeneration timer
	/// keep updating while paused.
	/// </summary>
	public virtual void FixedUpdate() {
		if (playerCraft && !Settings.pause)
			SetJoystick(ReadControls());
		UpdateHP();
		UpdateStick();
		timeToReplenishHPLeft -= Time.fixedDeltaTime;
		if (!Settings.pause)
			UpdateFlight();
	}
	
	public virtual void UpdateStick() {
		// Each step closes 5 × step of the gap; with a 0.02 s step that is 10%.
		stick.x = Mathf.Lerp(stick.x, inputstick.x, Time.fixedDeltaTime * 5);
		stick.y = Mathf.Lerp(stick.y, inputstick.y, Time.fixedDeltaTime * 5);
	}
	
	public virtual void UpdateWings() {
		// Ailerons deflect in opposite directions and rudders in the same direction, up to 45
		// degrees at full stick.
		int maxRot = 45;
		if (aileronL) {
			Vector3 angles = aileronL.localEulerAngles;
			angles.x = stick.x * maxRot;
			aileronL.localEulerAngles = angles;
		}
		if (aileronR) {
			Vector3 angles = aileronR.localEulerAngles;
			angles.x = stick.x * -maxRot;
			aileronR.localEulerAngles = angles;
		}
		if (rudder) {
			Vector3 angles = rudder.localEulerAngles;
			angles.y = stick.x * maxRot;
			rudder.localEulerAngles = angles;
		}
		if (rudder2) {
			Vector3 angles = rudder2.localEulerAngles;
			angles.y = stick.x * maxRot;
			rudder2.localEulerAngles = angles;
		}
		// Children such as AnimatePilot receive the stick through SetStick; objects without a
		// receiver are skipped.
		gameObject.BroadcastMessage("SetStick", stick.x, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The stick from the chosen controls (0-mouse 1-keys 2-accelerometer): right turns right (stick.x
	/// below 0) and pulling back climbs (stick.y below 0).
	/// </summary>
	public virtual Vector2 ReadControls() {
		Vector2 s;
		// The mouse position maps the screen to -1..1 on each axis, so the centre gives zero.
		if (Settings.controls == 0)
			s = new Vector2(Input.mousePosition.x * 2 / Screen.width - 1, Input.mousePosition.y * 2 / Screen.height - 1);
		else if (Settings.controls == 1)
			s = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		else
			s = new Vector2(Input.acceleration.x, Input.acceleration.y) * Settings.accSensitivity;
		// x is negated so input to the right becomes negative, and both axes are then clamped to
		// -1..1.
		return new Vector2(Mathf.Clamp(-s.x, -1, 1), Mathf.Clamp(s.y, -1, 1));
	}

	public virtual float GetManualSpeed() {
		// Eases toward manualSpeed on every call, not once per step.
		currentManualSpeed = Mathf.Lerp(currentManualSpeed, manualSpeed, Time.fixedDeltaTime * manualSpeedChange);
		return currentManualSpeed;
	}
	
	public virtual void UpdateFlight() {
		// The dot with up is the sine of pitch. Climbing straight up with climb 5 gives 0.6 ×
		// throttle. Diving straight down gives 2.5 × throttle.
		var angle = Vector3.Dot(Vector3.up, pPlane.forward);
		if (angle > 0)
			this.speedPercent = (1f - angle * 2 / climb) * trottle;
		else this.speedPercent = (1f - angle * 1.5f) * trottle;
		// While falling, manual speed is ignored and the full pitch-based speed applies.
		actualSpeed = (pPlane.forward * this.speedPercent * this.maxSpeed) * (isFallingDown ? 1f : GetManualSpeed());
		this.transform.position = this.transform.position + actualSpeed * Time.deltaTime;
		// At full stick the turn rate is maxTurnSpeed degrees per second.
		var rspeed = Time.deltaTime * maxTurnSpeed;
		if (playerCraft) {
			// The 1.2 × pitch term turns the nose down while climbing and up while diving, drawing
			// the plane toward level. Yaw turns about world up.
			angle = Vector3.Dot(pPlane.forward, Vector3.up) * 1.2f;
			pPlane.Rotate((stick.y + angle) * rspeed, 0, 0);
			pPlane.Rotate(0, -stick.x * rspeed, 0, Space.World);

			// The player's bank is set straight from the stick, reaching 50 degrees at full
			// deflection.
			var z = stick.x * 50;
			Vector3 euler = pPlane.localEulerAngles;
			euler.z = z;
			pPlane.localEulerAngles = euler;
		} else {
			angle = Vector3.Dot(pPlane.forward, Vector3.up) * 1.2f;
			pPlane.Rotate((stick.y + angle) * rspeed, 0, 0, Space.Self);
			pPlane.Rotate(0, -stick.x * rspeed, 0, Space.World);
			angle = Vector3.Dot(pPlane.right, Vector3.up);
			// AI roll builds up toward the stick and is reduced by the current bank.
			roll += (stick.x - angle) * rspeed * 2;
			var z = roll;
			Vector3 euler = pPlane.localEulerAngles;
			euler.z = z;
			pPlane.localEulerAngles = euler;
		}
		UpdateWings();
	}

	public virtual void HitByPlayer(Missile missile) {
		hitByPlayer = true;
		Hit(missile);
	}

	public virtual void Hit(float dam) {
		HP -= dam;
		// No hit sound plays once crashed; otherwise one source is picked at random from hitAudio.
		if (!crashed && hitAudio.Length > 0 && Settings.GetSound())
			hitAudio[UnityEngine.Random.Range(0, hitAudio.Length)].Play();
		// Below half HP the smoke is created once. Later hits turn its emission back up after
		// regeneration muted it.
		if (HP < maxHP / 2)
			if (!mysmoke) {
				mysmoke = (GameObject)Instantiate(Resources.Load(!playerCraft ? "prt_smoke" : "player_smoke"), pPlane.position, pPlane.rotation);
				mysmoke.transform.parent = pPlane;

				// Caches each particle system's starting rate for restoring later. The second
				// system exists only if the first child has children.
				smokeParticle = mysmoke.transform.GetChild(0).particleSystem;
				smokeEmission = smokeParticle.emissionRate;
				if (mysmoke.transform.GetChild(0).childCount > 0) {
					this.smokeParticle2 = mysmoke.transform.GetChild(0).GetChild(0).particleSystem;
					this.smokeEmission2 = this.smokeParticle2.emissionRate;
				}
			} else {
				smokeParticle.emissionRate = smokeEmission;
				if (smokeParticle2)
					smokeParticle2.emissionRate = smokeEmission2;
			}
		if (playerCraft) {
			gameObject.SendMessage("FlashRed", 0.5f);
			// Each hit restarts the wait before regeneration.
			timeToReplenishHPLeft = timeToReplenishHP;
		}
		// crashed prevents points and parts from being awarded twice.
		if (HP < 1 && !crashed) {
			if (hitByPlayer) {
				Settings.score += points;
				// When DestroyPlane returns true, the achievement screen is shown.
				if (Settings.DestroyPlane(type)) {
					PlanesManager planeManager = (PlanesManager)FindObjectOfType(typeof(PlanesManager));
					planeManager.DisplayScreen(ScreenType.Achievement);
				}
			}
			if (partsPrefab) {
				GameObject myparts = (GameObject)Instantiate(partsPrefab, this.pPlane.position, this.pPlane.rotation);
				// Debris starts with the plane's current velocity and takes over its smoke.
				myparts.SendMessage("SetSpeed", this.GetCurrentSpeedV());
				if (mysmoke)
					myparts.SendMessage("SetSmoke", mysmoke);
			}
			Bum();
		}
		hitByPlayer = false;
	}

	public virtual void Hit(Missile missile) {
		// Passes the damage, this plane's side and the missile's side to Missile.HitByMode.
		Hit(Missile.HitByMode(missile.damage, party, missile.party));
	}
	
	public virtual bool EngineAudio() {
		return IsEngineOn();
	}
	
	public virtual bool GoingDown() {
		// The forced falling input of exactly 0.5 does not count.
		return inputstick.y > 0.5f;
	}
	
	public virtual bool IsEngineOn() {
		// isFallingDown is only updated outside Arcade.
		return !isFallingDown;
	}
}
