/*
 * Fires missile prefabs from barrel, either on player input with a limited magazine or
 * automatically at pTarget. Shoot spawns the missile, stamps it with party, adds the airplane's
 * velocity, hands it the target, and plays muzzle flashes and the gun animations. Update gates
 * Shoot with the shootDelay countdown, and it freezes every timer while Settings.pause is set.
 * Touches on the right half of the screen fire, and left-half touches or the right mouse button
 * reload.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{
	public GameObject missile;
	public float shootDelay = 0.8f;
	public float fireAngleDot = 0.99f;
	public float shootDist = 100;
	public Transform barrel;
	public Transform pFire1, pFire2;
	public GameObject[] pAnimatedGun;
	public Airplane airplane;

	public bool shootAtTarget;
	public GameObject pTarget;
	private float timeToShoot = 0;
	private AudioSource audios;

	private GameObject firePrefab;
	
	public bool isControlledByPlayer = false;
	public int maxAmmo = 60, ammo;
	public readonly float reloadTime = 1.5f;
	public float reloadTimeLeft; 
	private bool autoreload = false;
	private float reloadCooldown = 3f, reloadCooldownLeft;
	private float timePaused;
	
	private bool mouseInput = false;

	public int party = 1;

	public void Start ()
	{
		audios = (AudioSource) GetComponent(typeof(AudioSource));

		// Capped at 200 and squared once, so Update can compare against SqrMagnitude without a
		// square root; 100 becomes 10000.
		shootDist = Mathf.Min(200, shootDist);
		shootDist *= shootDist;
		firePrefab = (GameObject)Resources.Load("muzzle");
		timeToShoot = 0;
		ammo = maxAmmo;
		reloadTimeLeft = reloadTime;

		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
			mouseInput = true;
	}
	
	public float GetAmmoPercent() {
		return (float) ammo / maxAmmo;
	}

	public void Shoot()
	{	
		
		Quaternion oldRot = new Quaternion();
		// The barrel is aimed only for the spawn and then restored, so the missile takes the aimed
		// rotation while the barrel keeps its pose.
		if(shootAtTarget) {
			oldRot = barrel.rotation;
			barrel.LookAt(pTarget.transform.position);
		}

		GameObject go = (GameObject)Instantiate(missile, barrel.position, barrel.rotation);

		if(shootAtTarget)
			barrel.rotation = oldRot;

		Missile miss = (Missile)go.GetComponent(typeof(Missile));
		miss.party = party;

		if(airplane)
		{
			Vector3 v = airplane.GetCurrentSpeedV();
			miss.AddSpeed(v);
		}
		if(pTarget)
		{
			go.SendMessage("SetTarget", pTarget);
			miss.SetTarget(pTarget);
		}

		if(pFire1)
		{
			GameObject go2 = (GameObject)Instantiate(firePrefab, pFire1.position, pFire1.rotation);
			go2.transform.parent = transform;
		}
		if(pFire2)
		{
			GameObject go2 = (GameObject)Instantiate(firePrefab, pFire2.position, pFire2.rotation);
			go2.transform.parent = transform;
		}

		if(pAnimatedGun.Length > 0)
		{
			for(int i = 0; i < pAnimatedGun.Length; i++)
			{
				pAnimatedGun[i].animation.Play();
			}
		}
	}
	public void SetTarget(GameObject t) 
	{
		pTarget = t;
	}
	public void Update ()
	{
		if(!Settings.pause) {

			timeToShoot -= Time.deltaTime;
			reloadCooldownLeft -= Time.deltaTime;
			
			if(isControlledByPlayer) 
			{
				// A reload runs either after the magazine empties (autoreload) or while reload
				// input is held on a partly used magazine, once the 3-second cooldown since the
				// last refill has passed; a 1.5-second countdown then refills it.
				if(autoreload || (IsReloading() && ammo < maxAmmo && reloadCooldownLeft <= 0))
				{
					reloadTimeLeft -= Time.deltaTime;
					if(reloadTimeLeft <= 0) {
						ammo = maxAmmo;
						reloadTimeLeft = reloadTime;
						autoreload = false;
						reloadCooldownLeft = reloadCooldown;
					}
				} 
				else 
				{
					// If manual reload is released before the countdown finishes, the countdown is
					// reset here, so a partial hold gives no progress.
					if(!autoreload) reloadTimeLeft = reloadTime;
					
					if(timeToShoot <= 0 && IsShooting() && ammo > 0) {
						ammo--;
						Shoot();
						timeToShoot = shootDelay;
						if(ammo <= 0) autoreload = true;
					}
				}
			} 
			else 
			{
				// Fires only inside the squared range and within the fireAngleDot cone; 0.99
				// allows about 8 degrees off the barrel axis. The target is sent Evasive first.
				if(timeToShoot <= 0 && pTarget && Vector3.SqrMagnitude(barrel.position - pTarget.transform.position) < shootDist && Vector3.Dot(Vector3.Normalize(pTarget.transform.position - barrel.position), barrel.forward) > fireAngleDot) {
					pTarget.SendMessage("Evasive", SendMessageOptions.DontRequireReceiver);
					Shoot();
					timeToShoot = shootDelay;
				}
			}
		}
	}
	
	public bool IsReloadingAudio() 
	{
		return (isControlledByPlayer && autoreload) || ammo < maxAmmo && IsReloading();
	}
	
	public bool IsShootingAudio() {
		return isControlledByPlayer && ammo > 0 && IsShooting() && !IsReloading();
	}
	
	public bool IsReloading() 
	{
		foreach(Touch t in Input.touches) {
			// A left-half touch counts as reload unless it lands on the throttle control.
			if(t.position.x < Screen.width/2 && !ReloadIcon.ThrottleTouched(t.position))
				return true;
		}
	
		return mouseInput && Input.GetMouseButton(1) && !ReloadIcon.ThrottleTouched(Input.mousePosition);
	}
	
	public bool IsShooting() {
		foreach(Touch t in Input.touches) {
			if(t.position.x > Screen.width/2)
				return true;
		}
		
		return mouseInput && Input.GetMouseButton(0);
	}
}
