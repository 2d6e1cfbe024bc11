/*
 * Shows the label for PlanesManager's defeat reason: 0 for Killed, 1 for TimeOut, and for
 * AllyDestroyed 2 to 5 by protect type Bomber, Bombers, Ballon or Zeppelin. Any other value shows
 * no label.
 */
using UnityEngine;

public class DefeatLabel : MonoBehaviour {

	public GameObject[] labels;

	public void Start(){
		DefeatReason reason = PlanesManager.instance.defeatReason;

		if(reason == DefeatReason.Killed)
			labels[0].SetActive (true);
		else 
		if(reason == DefeatReason.TimeOut)
			labels[1].SetActive (true);
		else 
		if(reason == DefeatReason.AllyDestroyed)
	    {
			ProtectType type =PlanesManager.instance.protectType;
			if(type == ProtectType.Bomber)
				labels [2].SetActive (true);
			else 
			if(type == ProtectType.Bombers)
				labels [3].SetActive (true);
			else 
			if(type == ProtectType.Ballon)
				labels [4].SetActive (true);
			else 
			if(type == ProtectType.Zeppelin)
				labels [5].SetActive (true);
		}
	}
}
