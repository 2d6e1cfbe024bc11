/*
 * Shows LevelConfig's objectives in this object's TextMesh. With idle set, it refreshes the text
 * every second after a one-second delay. Otherwise it prints once and destroys the object after
 * two seconds.
 */
using UnityEngine;
using System.Collections;

public class MissionObjectives : MonoBehaviour {
	
	PlanesManager script;
	int destroyMax;
	int protectMax;	
	public bool idle = true;
	
	void Start () 
	{	
		GameObject go = GameObject.Find("Scripts");
		if(go) script = (PlanesManager)go.GetComponent(typeof(PlanesManager));
		
		
		if(idle)
			StartCoroutine(Idle());
		else
		{
			Destroy(gameObject, 2);
			PrintObjectives();
		}
	}
	
	IEnumerator Idle()
	{
		yield return new WaitForSeconds(1);
		while(true)
		{
			PrintObjectives();
			yield return new WaitForSeconds(1);
		}
	}

	
		
	public void PrintObjectives()
	{
		GetComponent<TextMesh>().text = GetObjectives();
	}
	
	public string GetObjectives()
	{
		return LevelConfig.GetObjectives();
	}
}
