/*
 * Eases the head transform toward targetPosition every frame with Lerp and Slerp at applySpeed, in
 * non-3D mode only. Arrow clicks change targetPosition and call SetArrowGroup. SetArrowGroup hides
 * every arrow screen and shows the chosen one after 1.5 seconds. A timed route from startPosition
 * runs only while afterInitialRoute is false.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PlayerPositionsInMenu : MonoBehaviour
{

	public Transform[] positions;
	public GameObject[] arrowScreens;
	
	public Transform head;
	public Transform targetPosition;
	public float applySpeed = 1.0f;
	private bool afterInitialRoute = true;
	
	public Transform startPosition;
	public float routeTime = 2.0f;
	private float routeTimeLeft;

	// Use this for initialization
	public virtual void  Start()
	{
		if(Settings.mode3D)
			Destroy(this);
		else
		{
			if (!PlayerPrefs.HasKey("GameMode") || Settings.showLite)
			{
				// With no saved GameMode, or when showLite is set, the head snaps to positions[3].
				// showLite is cleared below, so it forces this only once.
				targetPosition = positions[3];
				head.position = targetPosition.position;
				head.rotation = targetPosition.rotation;
			}
			else if (!afterInitialRoute)
			{
				head.position = startPosition.position;
				head.rotation = startPosition.rotation;
				routeTimeLeft = routeTime;
			}
			Settings.showLite = false;
		}
	}
	
	// Update is called once per frame
	public virtual void  Update()
	{
		if (afterInitialRoute) {
			// Each frame covers a fixed fraction of the remaining gap, so motion slows near the
			// target. With applySpeed 1 at 60 fps, that is about 1/60 per frame.
			head.position = Vector3.Lerp(head.position, targetPosition.position, Time.deltaTime * applySpeed);
			head.rotation = Quaternion.Slerp(head.rotation, targetPosition.rotation, Time.deltaTime * applySpeed);
		} else {
			routeTimeLeft -= Time.deltaTime;
			if(routeTimeLeft < 0)
				afterInitialRoute = true;
			// Position moves linearly along the route: with routeTime 2 and 0.5 s left, the factor
			// is (2-0.5)/2 = 0.75.
			head.position = Vector3.Lerp(startPosition.position, targetPosition.position, (routeTime-routeTimeLeft)/routeTime);
			head.rotation = Quaternion.Slerp(startPosition.rotation, targetPosition.rotation, routeTime - routeTimeLeft*2 + 1);
		}
	}
	
	public virtual IEnumerator SetArrowGroup( GameObject go )
	{
		foreach (GameObject item in arrowScreens)
			item.SetActive(false);
		yield return new WaitForSeconds(1.5f);
		go.SetActive(true);
	}
	
	public virtual void  Main()
	{
	}
}
