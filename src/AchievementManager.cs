/*
 * Keeps one shared set of achievements, keyed by id, that game code reaches through Instance().
 * The constructor fills a Hashtable in LoadAchievements and then copies its values into a sorted
 * ArrayList, which listing, counting and reset walk. Progress calls go to the matching
 * achievement, and a true result is latched in showed until Show reads it. This lets the UI learn
 * of new completions once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AchievementManager
{
	/// <summary>
	/// Maps an id to its achievement; each key equals the first constructor argument of its entry.
	/// </summary>
	Hashtable achievements;
	/// <summary>
	/// Built once in the constructor from the table's values and then sorted.
	/// </summary>
	ArrayList list;
	/// <summary>
	/// Set by any progress call that returns true, and cleared only by Show.
	/// </summary>
	public bool showed;
	
	[NonSerialized]
	static AchievementManager instance;

	public AchievementManager()
	{
		// Must run first, because the list below is built from the table this fills.
		// ArrayList.Sort without a comparer relies on the entries' own IComparable ordering.
		LoadAchievements();

		list = new ArrayList(achievements.Values);
		list.Sort();
	}
	
	/// <summary>
	/// Creates the manager on the first call, so every caller shares one table and one showed flag.
	/// </summary>
	public static AchievementManager Instance() {
		if (instance == null)
			instance = new AchievementManager();
		return instance;
	}
	
	public virtual void LoadAchievements() {
		achievements = new Hashtable();

		// The table below has 17 distinct keys, so AchievementCount returns 17.
		achievements["ach_id00_unlockplane"] = new Achievement("ach_id00_unlockplane", 1, //Unlock Plane
			"<b>• ONE IS NOT ENOUGH</b>\n  unlock new plane.", "ACHIEVEMENT_ID_00");
		achievements["ach_id01_unlockallplanes"] = new Achievement("ach_id01_unlockallplanes", 4, //Unlock All Planes
			"<b>• COLLECTOR</b>\n  unlock all planes.", "ACHIEVEMENT_ID_01");
		achievements["ach_id02_completemission"] = new Achievement("ach_id02_completemission", 1, //Mission 1
			"<b>• THE LEGEND BEGINS</b>\n  complete Mission 1 in any mode.", "ACHIEVEMENT_ID_02");
		achievements["ach_id03_complete10missions"] = new Achievement("ach_id03_complete10missions", 10, //Mission 10
			"<b>• THIS WAR IS NOT OVER</b>\n  complete Mission 10 in any mode.", "ACHIEVEMENT_ID_03");
		achievements["ach_id04_complete20missions"] = new Achievement("ach_id04_complete20missions", 20, //Mission 20 
			"<b>• VICTORY!</b>\n  complete Mission 20 in any mode.", "ACHIEVEMENT_ID_04");
		achievements["ach_id05_arcade15stars"] = new Achievement("ach_id05_arcade15stars", 15, //15 ARCADE STARS
			"<b>• ONE DAY I'LL HAVE THEM ALL</b>\n  achieve 15 stars in Arcade Mode.", "ACHIEVEMENT_ID_05");
		achievements["ach_id06_acradeallstars"] = new Achievement("ach_id06_acradeallstars", 60, //ALL Arcade STARS
			"<b>• ARCADE ACHIEVER</b>\n  achieve all of the stars in Arcade Mode.", "ACHIEVEMENT_ID_06");
		achievements["ach_id07_simulation15stars"] = new Achievement("ach_id07_simulation15stars", 15, //15 Simulation STARS
			"<b>• NOT A BIG DEAL</b>\n  achieve 15 stars in Simulator Mode.", "ACHIEVEMENT_ID_07");
		achievements["ach_id08_simulationallstars"] = new Achievement("ach_id08_simulationallstars", 60, //ALL Simulation STARS
			"<b>• SIMULATOR ACHIEVER</b>\n  achieve all of the stars in Simulator Mode.", "ACHIEVEMENT_ID_08");
		achievements["ach_id09_simulator80defeat"] = new Achievement("ach_id09_simulator80defeat", 80, //80 Simulation Enemies defeated
			"<b>• RED BARON</b>\n  defeat 80 opponents in simulator mode.", "ACHIEVEMENT_ID_09");
		achievements["ach_id10_1000defeat"] = new Achievement("ach_id10_1000defeat", 1000, //1000 Enemies defeated
			"<b>• TRUE LEGEND</b>\n  defat 1000 opponents in any mode.", "ACHIEVEMENT_ID_10");
		// 7200 is two hours in seconds. The player's Airplane adds 1 to this entry for each second
		// it flies with at least 1 HP.
		achievements["ach_id11_2hours"] = new Achievement("ach_id11_2hours", 7200, //Play for 2 hours
			"<b>• WAR VETERAN</b>\n  rule in the skies for 2 hours of summary game time.", "ACHIEVEMENT_ID_11");
		achievements["ach_id_grade_1"] = new Achievement("ach_id_grade_1", 1,
			"<b>• Lieutenant</b>\n  rule in the skies for 2 hours of summary game time.", "ACHIEVEMENT_ID_12");
		achievements["ach_id_grade_2"] = new Achievement("ach_id_grade_2", 1,
			"<b>• Captain</b>\n  rule in the skies for 2 hours of summary game time.", "ACHIEVEMENT_ID_13");
		achievements["ach_id_grade_3"] = new Achievement("ach_id_grade_3", 1,
			"<b>• Major</b>\n  rule in the skies for 2 hours of summary game time.", "ACHIEVEMENT_ID_14");
		achievements["ach_id_grade_4"] = new Achievement("ach_id_grade_4", 1,
			"<b>• Colonel</b>\n  rule in the skies for 2 hours of summary game time.", "ACHIEVEMENT_ID_15");
		achievements["ach_id_grade_5"] = new Achievement("ach_id_grade_5", 1,
			"<b>• General of the Air Force</b>\n  rule in the skies for .", "ACHIEVEMENT_ID_16");
	}

	/// <summary>
	/// Passes val to the achievement's own SetProgress. The id must be a key in the table, because
	/// an unknown id gives a null achievement and this call then throws.
	/// </summary>
	public virtual bool SetProgress(string id, int val) {
        Achievement achievement = GetAchievement(id);
        bool result = achievement.SetProgress(val);

        // The OR keeps an earlier true pending until Show consumes it.
        showed = showed || result;
        return result;
    }

	/// <summary>
	/// Works like SetProgress but goes through the achievement's ApplyProgress. Airplane calls it
	/// with 1 per second and shows the achievement screen when it returns true.
	/// </summary>
	public virtual bool ApplyProgress(string id, int val) {
        Achievement achievement = GetAchievement(id);
        bool result = achievement.ApplyProgress(val);

        showed = showed || result;
        return result;
    }

	public virtual Achievement GetAchievement(string id) {
		// Hashtable returns null for a missing key, so an unknown id yields null rather than an
		// exception.
		return (Achievement)achievements[id];
	}

	public virtual ArrayList GetAchievements() {
		return list;
	}
	
	/// <summary>
	/// Walks the sorted list, so each entry is counted once.
	/// </summary>
	public virtual int CompletedCount()	{
		int num = 0;
		foreach (Achievement a in list) {
			if (a.IsCompleted()) num++;
		}
		return num;
	}
	
	public virtual int AchievementCount() {
		return list.Count;
	}
	
	/// <summary>
	/// Returns true at most once per batch. Two completions before the next call still produce a
	/// single true.
	/// </summary>
	public virtual bool Show() {
		if (showed) {
			showed = false;
			return true;
		}
		return false;
	}

    public virtual void ResetAchievements() {
		foreach (Achievement a in list) {
			a.Reset();
		}
	}
}
