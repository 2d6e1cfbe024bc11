/*
 * Draws markers for enemy Targetable objects from this camera, outside 3D mode. Idle refreshes the
 * target list once a second. On each repaint, OnGUI filters that list by visibility, party, range
 * and a nearest-target rule. It draws each marker at the target's screen spot or, when the target
 * is off-screen or behind, on the screen edge via ProjectToEdge. In Arcade mode, on-screen enemy
 * planes also get a pooled lead marker under the GUI camera.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
[System.Serializable]
public class RadarArrows : MonoBehaviour
{

	public Texture redMark;
	public Texture redMarkQuest;
	public Texture greenMark;
	public Texture greenMarkQuest;
	public Texture predictionMark;
	public float size;
	public float sizeS;
	public string tagToFind = "Plane";
	public bool hoverOnScreen = true;
	public float distanceAbove = 0;
	public float blindSpot = 0.5f;
	public float hoverAngle = 45;
	private float xCenter;
	private float yCenter;
	private float halfSize;
	private float halfSizeS;
	private float predictionSize;
	private float predictionSizeHalf;
	private float screenSlope;
	private Camera cam;
	private Camera guiCam;
	private Transform hidable;
	private Airplane myPlane;
	private float angle;
	private float cosA;
	private float sinA;
	private Targetable[] objects;
	/// <summary>
	/// Squared range in world units; Start sets it to 1000000, which is 1000 units.
	/// </summary>
	private float maxDistanceSqr = 4000000;
	/// <summary>
	/// Assumed missile speed used for the lead time in OnGUI.
	/// </summary>
	private readonly float missileSpeed = 500;
	private readonly float timeToShowNearest = 5.0f;
	/// <summary>
	/// Counts down while no enemy other than the held nearest is drawn; at zero the nearest search
	/// starts.
	/// </summary>
	private float timeToShowNearestLeft;
	/// <summary>
	/// Pool of lead markers, reused by index across repaints.
	/// </summary>
	private Array predictionObjects;
	private Targetable nearestPlane;
	private float minDistance = float.PositiveInfinity;

	public virtual void  Start()
	{
		if (Settings.mode3D || GameObject.Find("GUI") == null)
		{
			Destroy(this);
			return ;
		}

		// Screen.height / 10 is integer division before the float store. A 1080-pixel screen gives
		// size 108, halfSize 54 and sizeS 54.
		size = Screen.height / 10;
		sizeS = size / 2;
		halfSize = size / 2;
		halfSizeS = sizeS / 2;
		predictionSize = size / 10;
		predictionSizeHalf = predictionSize / 2;
		
		redMark = Resources.Load("RadarArrows/enemy") as Texture;
		redMarkQuest = Resources.Load("RadarArrows/enemy_target") as Texture;
		greenMark = Resources.Load("RadarArrows/ally") as Texture;
		greenMarkQuest = Resources.Load("RadarArrows/ally_target") as Texture;
		predictionMark = Resources.Load("RadarArrows/arrow_on_screen") as Texture;
		
		// With the default hoverAngle of 45 the angle is -135 degrees, so cosA and sinA are both
		// about -0.707. Together they set the direction that distanceAbove offsets along.
		angle = hoverAngle - 180;
		float a = angle * Mathf.Deg2Rad;
		cosA = Mathf.Cos(a);
		sinA = Mathf.Sin(a);
		maxDistanceSqr = 1000000;
		if (this.gameObject.GetComponent(typeof(Camera)))
			cam = (Camera) this.gameObject.GetComponent(typeof(Camera));
		else
		{
			Debug.Log("RadarArrows must be attach to a camera.");
			Destroy(this);
		}
		myPlane = (Airplane) GameObject.Find("Player").GetComponent(typeof(Airplane));
		guiCam = (Camera) GameObject.Find("GUI").GetComponent(typeof(Camera));
		// Lead markers are parented under this child of the GUI camera.
		hidable = guiCam.transform.FindChild("Hidable");
		predictionObjects = new Array();
		timeToShowNearestLeft = timeToShowNearest;
		// StartCoroutine runs Idle up to its first wait at once, so objects is filled before the
		// first OnGUI.
		StartCoroutine(Idle());
	}
	
	public virtual IEnumerator Idle()
	{
		while (true)
		{
			objects = (Targetable[]) UnityEngine.Object.FindObjectsOfType(typeof(Targetable));
			yield return new WaitForSeconds(1f);
		}
	}
	
	public virtual void  OnGUI()
	{
		if (Event.current.type == EventType.Repaint)
		{
			xCenter = cam.pixelWidth / 2;
			yCenter = cam.pixelHeight / 2;
			// The slope is taken in floats, so it keeps its fraction.
			screenSlope = (float)cam.pixelHeight / cam.pixelWidth;
			
			
			// Counts lead markers used in this repaint; pool entries from ix onward are hidden at
			// the end.
			int ix = 0;
			
			
			bool playNearest = false;
			if (!Settings.pause)
			{
				
				foreach(Targetable go in objects)
				{
					if (go == null) {
						continue;
					}
					
					if (!go.IsVisible())
					{
						continue;
					}
					
					// Party 1 is treated as ally and gets no marker.
					bool ally = go.GetParty() == 1;
					
					if(ally) {
						continue;
					}
					
					bool refresh = false;
					bool quest = go.GetQuest();
					// Squared distance to the player, compared against squared limits so no square
					// root is needed.
					float dist = Vector3.SqrMagnitude(LoadPlayer.playerGO.transform.position - go.transform.position);
					
					// The nearest-target search runs only after no marker has been drawn for
					// timeToShowNearest seconds; the chosen one's distance is taken anew each pass.
					if(!ally && timeToShowNearestLeft <= 0) {
						// Another target replaces the held nearest only when it is closer; refresh
						// marks that switch.
						if(nearestPlane == null || go == nearestPlane || dist < minDistance) {
							minDistance = dist;
							if(nearestPlane != go)
								refresh = true;
							nearestPlane = go;
						}
					}
					
					// A target is kept if it is a quest target, within range, just picked, or the
					// current nearest.
					if (!quest && dist > maxDistanceSqr && !refresh && go != nearestPlane)
					{
						continue;
					}
					Vector3 camRight = cam.transform.right * cosA + cam.transform.up * sinA;
					Vector3 target = go.transform.position + camRight * distanceAbove;
					Vector3 targetLocal = cam.WorldToViewportPoint(target);
					// Behind the camera, projection flips the point through the view centre;
					// mirroring x and y undoes that.
					if (targetLocal.z < 0)
					{
						targetLocal.x = 1 - targetLocal.x;
						targetLocal.y = 1 - targetLocal.y;
					}
					// A target behind the camera is drawn only outside the blind spot on both
					// axes. With blindSpot 0.5, x and y must each be below 0.25 or above 0.75.
					if (targetLocal.z > 0 || 
						(targetLocal.z < 0 && 
							(targetLocal.x > 0.5f + blindSpot/2 || targetLocal.x < 0.5f - blindSpot/2)
							&& (targetLocal.y < 0.5f - blindSpot/2 || targetLocal.y > 0.5f + blindSpot/2)))
					{
						Texture mark = null;
						if (ally)
							mark = (!quest?greenMark:greenMarkQuest);
						else
							mark = (!quest?redMark:redMarkQuest);
						
						
						
						float posx = targetLocal.x * cam.pixelWidth;
						// GUI y grows downward, so viewport y is flipped: y 0.25 on a 1080-pixel
						// view gives posy 810.
						float posy = cam.pixelHeight - targetLocal.y * cam.pixelHeight;
						if(ally && !quest)
							continue;
						
						if (targetLocal.z < 0 || posy < 0 || posy > cam.pixelHeight || posx < 0 || posx > cam.pixelWidth)
						{
							float posAngle = CalculateAngle(cam.pixelWidth / 2, cam.pixelHeight / 2, posx, posy);
							Vector2 v = ProjectToEdge(posx, posy);
							GUI.DrawTexture(new Rect(v.x - halfSize, v.y - halfSize, size, size), mark);
							
							if(nearestPlane != go && !ally) {
								playNearest = true;
							}
						}
						else
						{
							if (hoverOnScreen)
							{
								float distanceSquared = 0;
								float screenMiddleMarkOffset = 0;
								GUI.DrawTexture(new Rect(posx + screenMiddleMarkOffset - halfSize, posy - distanceSquared - halfSize, size, size), mark, ScaleMode.ScaleAndCrop, true);
								if(nearestPlane != go && !ally) {
									playNearest = true;
								}
								if(Settings.gameMode == GameMode.Arcade && !ally) {
									Airplane targetPlane = (Airplane) go.GetComponent(typeof(Airplane));
									if(targetPlane) {
										GameObject go2 = null;
										// When every pooled marker is used in this pass, one more
										// is created under Hidable; otherwise the next one is
										// reactivated.
										if(predictionObjects.length == ix) {
											go2 = Instantiate( Resources.Load("RadarArrows/RadarArrowPrediction")) as GameObject;
											predictionObjects.Add(go2);
											go2.transform.parent = hidable;
											go2.transform.localRotation = Quaternion.identity;
										} else {
											go2 = predictionObjects[ix] as GameObject;
											go2.SetActive(true);
										}
										
										float dist2 = Mathf.Sqrt(dist);
										// Lead time is half the travel time at missile speed plus
										// own speed. At 1000 units and own speed 100, that is
										// 1000/600*0.5, about 0.83 s. The target is then shifted
										// by the relative velocity times that time.
										float timeToReach = dist2 / (missileSpeed + myPlane.actualSpeed.magnitude)*0.5f;
										
										Vector3 target2 = go.transform.position + ((targetPlane.actualSpeed - myPlane.actualSpeed)*timeToReach);
										Vector3 crossTn=cam.WorldToScreenPoint(target2);
										// The lead point goes to screen space through this camera,
										// then into the GUI camera's world 20 units along its
										// forward.
										go2.transform.position = guiCam.ScreenToWorldPoint(crossTn) + guiCam.transform.forward*20;
										ix++;
									}
								}
							}
							
						}
					}
				}
				// Drawing any enemy other than the nearest resets the countdown; otherwise it runs
				// down by frame time.
				if(playNearest)
					timeToShowNearestLeft = timeToShowNearest;
				else
					timeToShowNearestLeft -= Time.deltaTime;
			}
			// Unused pool entries are hidden; while paused ix stays 0, so all of them are hidden.
			for(; ix < predictionObjects.length; ix++) {
				GameObject go2 = predictionObjects[ix] as GameObject;
				go2.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Angle in degrees from (x1,y1) to (x2,y2). Atan covers -90..90 and a negative x change adds
	/// 180, so a change of (-1,1) gives -45+180 = 135.
	/// </summary>
	public virtual float CalculateAngle( float x1, float y1, float x2, float y2 )
	{
		float xchange = x2 - x1;
		float ychange = y2 - y1;
		float atanvalue = Mathf.Atan((ychange) / (xchange));
		float inangle = atanvalue * 180 / Mathf.PI;
		if (xchange < 0)
		{
			inangle += 180;
		}
		return inangle;
	}
	
	/// <summary>
	/// Slides a pixel point along the ray from the screen centre to the edge, inset by halfSize so
	/// the marker stays fully inside.
	/// </summary>
	public virtual Vector2 ProjectToEdge( float x2, float y2 )
	{
		float px = x2 - cam.pixelWidth / 2;
		float py = y2 - cam.pixelHeight / 2;
		float a = py / px;
		Vector2 newVector = new Vector2(0, 0);
		float offset;
		// A ray steeper than the screen diagonal hits the top or bottom, otherwise a side. On
		// 1920x1080 with halfSize 54, point (2400,900) gives px 1440, py 360 and slope 0.25 <
		// 0.5625. So x = 1866 and y = 540 + 360*906/1440, about 766.
		if (a > screenSlope || a < -screenSlope)
		{
			if (py < 0)
			{
				newVector.y = halfSize;
				offset = (yCenter-halfSize)/py;
				offset *= -1;
			}
			else
			{
				offset = (yCenter-halfSize)/py;
				newVector.y = cam.pixelHeight - halfSize;
			}
			
			
			newVector.x = xCenter + px * offset;
		}
		else
		{
			
			if (px < 0)
			{
				newVector.x = halfSize;
				offset = (xCenter-halfSize)/px;
				offset *= -1;
			}
			else
			{
				newVector.x = cam.pixelWidth - halfSize;
				offset = (xCenter-halfSize)/px;
			}
			newVector.y = yCenter + py * offset;
		}
		return newVector;
	}
	
	public virtual void Main()
	{
	}
}
