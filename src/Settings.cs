/*
 * Static store for options, plane stats, mission state and the selected mode, kept through
 * PlayerPrefs. Load and Save move the options to and from fixed keys. StartMission resets the
 * per-mission counters that DestroyPlane increments. EndMission adds those counters to the saved
 * totals, writes the score and stars for the current mission and advances MissionIndex. The plane
 * stat arrays are 0-based per plane.
 */
using UnityEngine;

public class Settings:MonoBehaviour 
{	
	//Game Options
	[System.NonSerialized]
	public static bool mode3D = true;
	[System.NonSerialized]
	public static int controls = 1;				//0-mouse 1-keys 2-accelerometer
	[System.NonSerialized]
	public static float accSensitivity = 3.0f;	//0-slowest 5-faster
	[System.NonSerialized]
	public static bool clouds = true;
	[System.NonSerialized]
	public static float volume = 1.0f;

	//Plane params
	[System.NonSerialized]
	public static int[] HP = 						{3, 4, 5, 6, 7};
	[System.NonSerialized]
	public static int[] speed = 					{7, 6, 5, 4, 3};
	[System.NonSerialized]
	public static int[] turn = 						{5, 6, 7, 3, 4};
	[System.NonSerialized]
	public static int[] damage = 					{5, 4, 3, 7, 6};
	
	#region in game
	//in mission
	[System.NonSerialized]
	public static int score;		
	[System.NonSerialized]
	public static int[] destroyed;
	[System.NonSerialized]
	public static bool pause = false;
	[System.NonSerialized]
	public static bool showLite = true;
	#endregion
	
	#region hangar
	[System.NonSerialized]
	public static GameMode gameMode = GameMode.Arcade;  //arcade, simulator
	[System.NonSerialized]
	public static int planeIndex;
	#endregion

	public static void Load()
	{
		volume = ReadF("SettingsVolume", 1.0f);
		clouds = ReadB("SettingsClouds", true);
		controls = ReadI("SettingsControls", 1);
		accSensitivity = ReadF("SettingsAccSens", 3.0f);
		
		// Load is the only place here that applies volume to the AudioListener; Save only stores
		// it.
		AudioListener.volume = volume;
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("SettingsClouds", clouds ? 1 : 0);
		PlayerPrefs.SetInt("SettingsControls", controls);
		PlayerPrefs.SetFloat("SettingsVolume", volume);
		PlayerPrefs.SetFloat("SettingsAccSens", accSensitivity);
		PlayerPrefs.Save();
	}
	
	public static bool UseAccelerometer()
	{
		return true;
	}
	
	//return default if key is not exist
	public static int ReadI(string a, int defVal)
	{
		if(!PlayerPrefs.HasKey(a))
			return defVal;
	
		return PlayerPrefs.GetInt(a);
	}
	
	public static float ReadF(string a, float defVal)
	{
		if(!PlayerPrefs.HasKey(a))
			return defVal;
	
		return PlayerPrefs.GetFloat(a);
	}
	
	public static bool ReadB(string a, bool defVal)
	{
		if(!PlayerPrefs.HasKey(a))
			return defVal;
	
		// Any stored value above zero counts as true, which matches Save's 1/0 encoding.
		return PlayerPrefs.GetInt(a) > 0;
	}
	
	public static void SetMusic(bool isOn)
	{
		PlayerPrefs.SetInt("Music", (isOn ? 1 : 0));
		PlayerPrefs.Save();
	}
	
	public static bool GetMusic()
	{
		// Music defaults to on when the key is missing.
		return PlayerPrefs.GetInt("Music", 1) == 1;
	}
	
	[System.NonSerialized]
	static private bool soundCache = true; //caused filesystem errors
	[System.NonSerialized]
	static private bool soundCacheSet = false;
	
	public static void SetSound(bool isOn)
	{
		PlayerPrefs.SetInt("Sound", (isOn ? 1 : 0));
		PlayerPrefs.Save();
		
		soundCache = isOn;
		soundCacheSet = true;
	}
	
	public static bool GetSound()
	{
		// PlayerPrefs is read only on the first call. Later calls return the cache, which SetSound
		// updates together with storage.
		if(!soundCacheSet)
		{
			soundCacheSet = true;
			soundCache = PlayerPrefs.GetInt("Sound", 1) == 1;
		}
		
		return soundCache;
	}
	
	public static int GetPlayerPlaneHP()
	{
		return HP[planeIndex];
	}
	
	public static void StartMission()
	{
		score = 0;
		// Ten slots, one per plane type, matching the ten DestroyedPlane keys that ScoreTable
		// reads.
		destroyed = new int[10];
		   			
   		for(int i = 0; i < destroyed.Length; i ++)
   			destroyed[i] = 0;
	}
	
	public static bool DestroyPlane(int i)
	{
		// StartMission must run first, because destroyed stays null until then; i must be in 0 to
		// 9.
		destroyed[i] ++;
		
		bool result = false; 
		if (gameMode == GameMode.Simulator) {
			if (!result) {
				// In simulator mode the simulator achievement gets progress first. The general
				// kill achievement gets progress only when that call returned false. The result is
				// true if either call returned true.
				result = AchievementManager.Instance().ApplyProgress("ach_id09_simulator80defeat", 1);
			}
		}
		
		bool extraEventAchievement = false;
		if(!result) {
			extraEventAchievement = AchievementManager.Instance().ApplyProgress("ach_id10_1000defeat", 1);
		}
		result = result || extraEventAchievement;
		return result;
	}
	
	public static void EndMission ()
	{
		//check progress
		int a = 0;
		// MissionIndex defaults to 0, and that mission's score is overwritten, not added to.
		if(PlayerPrefs.HasKey("MissionIndex"))
			a = PlayerPrefs.GetInt("MissionIndex");
			
		PlayerPrefs.SetInt("MissionScore" + a, score);
			
		for(int i = 0; i < destroyed.Length; i ++)
		{
			int n = 0;
			if(PlayerPrefs.HasKey("DestroyedPlane" + i))
				n = PlayerPrefs.GetInt("DestroyedPlane" + i);
			
			// Kill totals accumulate across missions: this mission's kills are added to the stored
			// count for each type.
			PlayerPrefs.SetInt("DestroyedPlane" + i, destroyed[i] + n);
		}
		
		// Because the index advances here, StarBarAnimated reads MissionIndex minus one to find
		// this mission's stars.
		PlayerPrefs.SetInt("MissionIndex", a + 1);
		ProgressManager.SetStars(a, PlanesManager.stars, gameMode);
		PlayerPrefs.Save();
	}
}
