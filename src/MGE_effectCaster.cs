/*
 * Mouse-driven effect viewer. Each frame it raycasts from the main camera through the cursor,
 * moves moveThis to the hit point with the hit object's rotation, and aims this object at it.
 * Holding the left button spawns the selected muzzle, impact and cartridge effects. Keys w/s, e/d
 * and r/f cycle the three effect lists forward and back, and update their GUIText labels.
 */
using UnityEngine;

[System.Serializable]
public class MGE_effectCaster : MonoBehaviour
{
	public GameObject moveThis;
	private RaycastHit hit;
	private float cooldown;
	private float changeCooldown;
	private float rndNr;
	public GameObject muzzleEffectPlace;
	public GameObject cartridgeEffectPlace;
	public GameObject[] muzzleEffect;
	public GUIText guiMuzzleFireText;
	private int muzzleEffectSelected = 0;
	public GameObject[] cartridgeEffect;
	public GUIText guiCartridgeEffectText;
	private int cartridgeEffectSelected = 0;
	public GameObject[] impactEffect;
	public GUIText guiImpactEffectText;
	private int impactEffectSelected = 0;


	void Start () 
	{
		// Starts at index 0 of each list, so every effect array needs at least one entry.
		guiMuzzleFireText.text = muzzleEffect[muzzleEffectSelected].name; 
		guiImpactEffectText.text = impactEffect[impactEffectSelected].name; 
		guiCartridgeEffectText.text = cartridgeEffect[cartridgeEffectSelected].name; 
	}
	void Update () 
	{
		// Both timers count down by frame time and may go slightly negative; actions fire once
		// they are at or below zero.
		if(cooldown > 0)
		cooldown -= Time.deltaTime;
		if(changeCooldown > 0)
		changeCooldown -= Time.deltaTime;
		var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// On a miss moveThis stays at its last hit point, so impacts keep spawning there.
		if (Physics.Raycast(ray, out hit)) 
		{
		moveThis.transform.position = hit.point;
		moveThis.transform.rotation = hit.collider.gameObject.transform.rotation;
		transform.LookAt(moveThis.transform);
		}
		
		if(Input.GetMouseButton(0) && cooldown <= 0)
		{
		GameObject MuzzleFire = Instantiate(muzzleEffect[muzzleEffectSelected],muzzleEffectPlace.transform.position,muzzleEffectPlace.transform.rotation) as GameObject;
		// The muzzle flash is parented so it follows the muzzle point; impact and cartridge
		// effects stay unparented.
		MuzzleFire.transform.parent = muzzleEffectPlace.transform;
		Instantiate(impactEffect[impactEffectSelected],moveThis.transform.position,moveThis.transform.rotation);
		Instantiate(cartridgeEffect[cartridgeEffectSelected],cartridgeEffectPlace.transform.position,cartridgeEffectPlace.transform.rotation);
		// Adding rather than assigning keeps the overshoot, so -0.01 becomes 0.29 and the average
		// rate holds at one shot per 0.3 seconds.
		cooldown += 0.3f;
		}
		
				// Each change sets a 0.1 second lock, so if several change keys are pressed in one
				// frame only the first in this order applies.
				if(Input.GetKeyDown("w") && changeCooldown <= 0)
			{
				muzzleEffectSelected += 1;
				// Stepping past the last index wraps to 0; the matching backward key wraps below 0
				// to the last entry.
				if(muzzleEffectSelected > muzzleEffect.Length - 1)
				muzzleEffectSelected = 0;
				guiMuzzleFireText.text = muzzleEffect[muzzleEffectSelected].name; 
				changeCooldown = 0.1f;
			}
				if(Input.GetKeyDown("s") && changeCooldown <= 0)
			{
				muzzleEffectSelected -= 1;
				if(muzzleEffectSelected < 0)
				muzzleEffectSelected = muzzleEffect.Length - 1;
				guiMuzzleFireText.text = muzzleEffect[muzzleEffectSelected].name; 
				changeCooldown = 0.1f;
			}
				if(Input.GetKeyDown("e") && changeCooldown <= 0)
			{
				impactEffectSelected += 1;
				if(impactEffectSelected > impactEffect.Length - 1)
				impactEffectSelected = 0;
				guiImpactEffectText.text = impactEffect[impactEffectSelected].name; 
				changeCooldown = 0.1f;
			}
				if(Input.GetKeyDown("d") && changeCooldown <= 0)
			{
				impactEffectSelected -= 1;
				if(impactEffectSelected < 0)
				impactEffectSelected = impactEffect.Length - 1;
				guiImpactEffectText.text = impactEffect[impactEffectSelected].name; 
				changeCooldown = 0.1f;
			}

				if(Input.GetKeyDown("r") && changeCooldown <= 0)
			{
				cartridgeEffectSelected += 1;
				if(cartridgeEffectSelected > cartridgeEffect.Length - 1)
				cartridgeEffectSelected = 0;
				guiCartridgeEffectText.text = cartridgeEffect[cartridgeEffectSelected].name; 
				changeCooldown = 0.1f;
			}
				if(Input.GetKeyDown("f") && changeCooldown <= 0)
			{
				cartridgeEffectSelected -= 1;
				if(cartridgeEffectSelected < 0)
				cartridgeEffectSelected = cartridgeEffect.Length - 1;
				guiCartridgeEffectText.text = cartridgeEffect[cartridgeEffectSelected].name; 
				changeCooldown = 0.1f;
			}
	}
}
