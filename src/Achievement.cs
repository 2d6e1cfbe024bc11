using UnityEngine;

[System.Serializable]
public class Achievement : System.IComparable
{
	public string id; 
	public int progress;
	public int complete = 1;
	public string label;
	public string googleId;
	
	public const string ach_id_unlockplane = "ach_id00_unlockplane";
	public const string ach_id_unlockallplanes = "ach_id01_unlockallplanes";
	public const string ach_id_completemission = "ach_id02_completemission";
	public const string ach_id_complete10missions = "ach_id03_complete10missions";
	public const string ach_id_complete20missions = "ach_id04_complete20missions";
	public const string ach_id_arcade15stars = "ach_id05_arcade15stars";
	public const string ach_id_acradeallstars = "ach_id06_acradeallstars";
	public const string ach_id_simulation15stars = "ach_id07_simulation15stars";
	public const string ach_id_simulationallstars = "ach_id08_simulationallstars";
	public const string ach_id_simulator80defeat = "ach_id09_simulator80defeat";
	public const string ach_id_1000defeat = "ach_id10_1000defeat";
	public const string ach_id_2hours = "ach_id11_2hours";
	
	// - google only ones -
	public const string ach_id_grade_1 = "ach_id_grade_1";
	public const string ach_id_grade_2 = "ach_id_grade_2";
	public const string ach_id_grade_3 = "ach_id_grade_3";
	public const string ach_id_grade_4 = "ach_id_grade_4";
	public const string ach_id_grade_5 = "ach_id_grade_5";
	public const string ach_g_grade = "ach_id_grade_";
	// ---
	
	public Achievement(string _id, int _complete, string _label, string _googleId) {
		id = _id;
		complete = _complete;
		label = _label;
		googleId = _googleId;
		progress = PlayerPrefs.GetInt(_id, 0);
	}
	
	public virtual bool SetProgress(int val) {
		var wasNotComplete = false;
		if (val > progress) {
			wasNotComplete = progress < complete;
			progress = val;
			PlayerPrefs.SetInt(id, val);
			PlayerPrefs.Save();
			ApplyGoogle();
			return wasNotComplete && (progress >= complete); // if was not complete, but now is complete - return true
		}
		return false;
	}

	public virtual bool ApplyProgress(int val) {
		bool wasNotComplete = progress < complete;
		progress += val;
		PlayerPrefs.SetInt(id, progress);
		PlayerPrefs.Save();
		ApplyGoogle();
		return wasNotComplete && (progress >= complete); // if was not complete, but now is complete - return true
	}
	
	public virtual int CompareTo(object obj) {
		Achievement self = obj as Achievement;
		return id.CompareTo(self.id);
	}
	
	public virtual bool IsCompleted() {
		return (progress >= complete);
	}
	
	public virtual void Reset() {
		progress = 0;
		PlayerPrefs.SetInt(id, 0);
		PlayerPrefs.Save();
	}
	
	public virtual void ApplyGoogle() {
		if (IsCompleted()) {
			#if !UNITY_ANDROID
				MyStoreKitEventListener.UnlockAchievement(googleId);
			#else
				MyGPGS.Instance.UnlockAchievement(googleId);
			#endif
		}
	}
}
