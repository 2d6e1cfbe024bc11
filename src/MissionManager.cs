/*
 * Runs the mission-selection map. Start reads each mission's marker position from the scene,
 * restores the saved plane and mission from PlayerPrefs, then builds one button per mission
 * through UpdateMissions. UpdateMissions colours each button by IsMissionActive, counts the
 * unlocked ones into the static missionsUnlocked, reports achievement progress and clamps the
 * selected mission. SetMission and SetPlaneIndex save a choice, refresh the labels through Print,
 * and move or swap the plane marker through MovePlane and SetPionek. StartMission and StartHangar
 * fade out and load a scene, and the starting flag lets only the first such call through.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour
{
	[HideInInspector]
	public static MissionManager instance;
	[HideInInspector]
	public static int missionsUnlocked;
	
	public bool activateAll=true;
	public TextMesh textName, textDescr, textPlane;	
	public GameObject buttonPrefab;
	public Transform pionek;	
	public GameObject[] pionki = new GameObject[3];
	Vector3[] pos;
	public Color colorActive	= new Color(0, 1, 0);
	public Color colorInactive 	= new Color(0.5f, 0, 0);
	
	public GameObject startButton;
	public int missionCount = 20;
	public const int missionLiteCount = 5;
	
	int missionIndex;
	int planeIndex;
	
	Vector3 center;
	UI_Button[] buttons;
	
	public StarBar starBar;
	public UnclockPlanes unlockPlanes;
	

	void Awake()
	{
		instance = this;	
	}
	
	void Start()
	{
		GetComponent<FadeInOut>().FadeIn(2);
		textName.text = string.Empty;
		textDescr.text = string.Empty;
		textPlane.text = string.Empty;
		
		// pos must be filled before UpdateMissions, which places each button at pos[i].
		// GetMissionPosition destroys each marker, so the positions can only be read this once.
		pos = new Vector3[missionCount];
		buttons = new UI_Button[missionCount];
		for(int i=0; i<missionCount; i++)	
			pos[i] = GetMissionPosition(i);
		
		// The prefab's own position is kept in center and the prefab is pushed to z = -100. Clones
		// are still placed at pos[i].
		center = buttonPrefab.transform.position;
		buttonPrefab.transform.position = new Vector3(center.x, center.y, -100);

		
		if(PlayerPrefs.HasKey("PlaneIndex")) 	planeIndex = PlayerPrefs.GetInt("PlaneIndex");
		if(PlayerPrefs.HasKey("MissionIndex"))	missionIndex = PlayerPrefs.GetInt("MissionIndex");

		// Order matters here: planeIndex and missionIndex are loaded first, because SetMission
		// inside UpdateMissions calls Print and MovePlane, which read both.
		UpdateMissions(); 
		SetPlaneIndex(planeIndex);
		SetPionek(planeIndex);		
		MovePlane();
	}
	
	public void UpdateMissions()
	{
		// Reset on every call because UpdateMissions can run again. Buttons are created only when
		// their slot is still null.
		missionsUnlocked = 0;
		for(int i=0; i<missionCount; i++)		
		{
			if(buttons[i]==null)
			{
				GameObject b = Instantiate(buttonPrefab, pos[i], buttonPrefab.transform.rotation) as GameObject;		
				buttons[i] = (UI_Button)b.GetComponent(typeof(UI_Button));	
			}
			
			buttons[i].SetText(string.Empty+(i+1));
			
			if(IsMissionActive(i))	
			{
				buttons[i].SetColor(colorActive);	
				missionsUnlocked++;
			}
			else
				buttons[i].SetColor(colorInactive);
			
			buttons[i].paramInt	= i;
		}
		
		// With 4 missions unlocked and mission 19 not completed in the current mode, msg = 3. Once
		// mission 19 is completed, msg is 20. The same value goes to all three achievements.
		int msg = 0;
		if(ProgressManager.IsMissionCompleted(19, Settings.gameMode))
			msg = 20;
		else
			msg = MissionManager.missionsUnlocked-1;
		
		
		AchievementManager.Instance().SetProgress("ach_id02_completemission", msg);		
		AchievementManager.Instance().SetProgress("ach_id03_complete10missions", msg);
		AchievementManager.Instance().SetProgress("ach_id04_complete20missions", msg);
		
		if(missionsUnlocked>1)
			ShowIntersitial.showAd = true;
		
		
		// Keeps the saved selection within the unlocked range. For example, saved index 7 with 3
		// unlocked selects mission 2.
		if(missionIndex>missionsUnlocked-1)	SetMission(missionsUnlocked-1);
		else SetMission(missionIndex);		
		
		CalculateStars();
	}
	
	public void CalculateStars()
	{
		int arcadeStars = 0;
		int simulatorStars = 0;
		// Sums the stars of missions 0–19 in each mode, whatever missionCount is.
		for(int i=0; i<20; i++)
		{
			arcadeStars += ProgressManager.GetStars(i, GameMode.Arcade);
			simulatorStars += ProgressManager.GetStars(i, GameMode.Simulator);
		}
		
		AchievementManager.Instance().SetProgress("ach_id05_arcade15stars", arcadeStars);
		AchievementManager.Instance().SetProgress("ach_id06_acradeallstars", arcadeStars);
		AchievementManager.Instance().SetProgress("ach_id07_simulation15stars", simulatorStars);
		AchievementManager.Instance().SetProgress("ach_id08_simulationallstars", simulatorStars);		
	}
	public Vector3 GetMissionPosition(int i)
	{
		// Looks up the marker "Map_Mission{i+1}_prefab", returns its position and destroys it. A
		// missing marker yields Vector3.zero.
		GameObject obj = GameObject.Find("Map_Mission"+(i+1)+"_prefab");	
		if(obj==null) return Vector3.zero;
		Vector3 p = obj.transform.position;		
		Destroy(obj);
		return p;
	}
	
	public bool IsMissionActive(int i)
	{
		// activateAll unlocks everything, and mission 0 is always open. Missions 1–4 need the
		// previous mission: stars above 0 outside Arcade, completion in Arcade. Index 5 or higher
		// is never active.
		if(activateAll) return true;
		else if(i==0)	return true;		
		if(i < missionLiteCount) 
		{
			if(Settings.gameMode != GameMode.Arcade)
				return ProgressManager.GetStars(i-1, Settings.gameMode)>0;	
			else
				return ProgressManager.IsMissionCompleted(i-1, Settings.gameMode);							
		}
		return false;
	}
	
	
	
	public void SetPlaneIndex(int i)
	{
		// planeIndex and Settings.planeIndex change even for a locked plane. The choice is saved
		// and the marker swapped only when the plane is unlocked.
		planeIndex = i;
		Settings.planeIndex = i;	

		if(!IsPlaneLocked(i))
		{
			PlayerPrefs.SetInt("PlaneIndex", planeIndex);
			PlayerPrefs.Save();
			Print();
			SetPionek(i);
		}
	}
	
	public void SetPionek(int i)
	{
		// Activates pionki[i], moves it to the current marker's position and makes it the new
		// pionek. All other entries are hidden, so an index outside the array hides them all.
		for(int j=0; j<pionki.Length; j++)
		{
			if(j==i)
			{
				pionki[j].SetActive(true);	
				pionki[j].transform.position = pionek.position;
				pionek = pionki[j].transform;		
			}
			else
				pionki[j].SetActive(false);	
		}
	}
	
	public bool IsPlaneLocked(int i)
	{
		// A plane is locked when its index is at least unlockPlanes.count. For example, with count
		// 2, plane 2 is locked.
		return unlockPlanes.count <= i;
	}
	
	public void SetMission(int i)
	{
		// Inactive missions are ignored without saving or updating anything.
		if(!IsMissionActive(i)) return;
		missionIndex = i;
		PlayerPrefs.SetInt("MissionIndex", missionIndex);
		PlayerPrefs.Save();
		Print();
		MovePlane();
		
		startButton.SetActive(true);
		starBar.Refresh();
	}
	
	public void MovePlane()
	{
		// Falls back to the marker for planeIndex when pionek is unset. The marker is then sent
		// SetPos with the mission's position and turned to face it.
		if(!pionek)
			pionek = pionki[planeIndex].transform;
		
		pionek.gameObject.SetActive(true);
		pionek.gameObject.SendMessage("SetPos", pos[missionIndex]);
		pionek.LookAt(pos[missionIndex]);
	}
	
	public void Print()
	{		
		textName.text = Trl.Get("tMission"+(missionIndex+1));
		textDescr.text = LevelConfig.GetObjectives();
		textPlane.text = Trl.Get("tPlayerPlane"+(planeIndex+1));
	}
	
	bool starting;	
	public void StartMission()
	{
		if(starting) return;		
		Debug.Log("Player index "+planeIndex);
		
		starting = true;			
		GetComponent<FadeInOut>().FadeOut(1.1f);
		
		// Mission 0 loads the tutorial scene, and every other mission loads the shared template
		// scene.
		if(missionIndex==0)
			StartCoroutine(SceneLoader.Load("tutorial", 1f));
		else
			StartCoroutine(SceneLoader.Load("missionTemplate", 1f));
	}
	
	public void StartHangar()
	{
		if(starting) return;		
		starting = true;		
		
		GetComponent<FadeInOut>().FadeOut(1.1f);
		StartCoroutine(SceneLoader.Load("hangar", 1f));
	}
	
	public void StartWithPlane(int plane)
	{
		// Stores the plane only in PlayerPrefs. The planeIndex field and Settings.planeIndex are
		// left as they were.
		PlayerPrefs.SetInt("PlaneIndex", plane);
		StartMission();		
	}
}
