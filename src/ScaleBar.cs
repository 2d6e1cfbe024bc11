/*
 * Sets a bar's X scale once to a plane stat divided by 10, then removes itself. paramNum picks the
 * stat and planeNum is 1-based. For example, paramNum 2 with planeNum 1 reads speed[0] = 7, giving
 * a scale of 0.7.
 */
using UnityEngine;

public class ScaleBar:MonoBehaviour 
{
	public int paramNum = 1;		//1-hp 2-speed 3-turn 4-damage
	public int planeNum = 1;		
	private float maxScale = 1.0f;
   	
   	public void Start()
   	{    
    	if(paramNum == 1)
    		maxScale = Settings.HP[planeNum - 1] / 10f;
    	else if(paramNum == 2)
    		maxScale = Settings.speed[planeNum - 1] / 10f;
    	else if(paramNum == 3)
    		maxScale = Settings.turn[planeNum - 1] / 10f;
    	else if(paramNum == 4)
    		maxScale = Settings.damage[planeNum - 1] / 10f;
    		
    	// A paramNum outside 1 to 4 leaves maxScale at 1.
    	transform.localScale = new Vector3(maxScale, 1f, 1f);
    	
    	//no need to do this more
    	Destroy(this);
   	}
}
