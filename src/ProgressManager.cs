/*
 * Stores per-level star counts in PlayerPrefs, with Arcade keys kept apart from every other game
 * mode. SetStars writes only on a first completion or a higher count. The key's presence alone
 * marks a level completed.
 */
using UnityEngine;
using System;
[System.Serializable]
public class ProgressManager : MonoBehaviour
{
	
	public ProgressManager()
	{
	}

	public static void  SetStars( int level, int stars, GameMode gameMode)
	{
		if (!IsMissionCompleted(level, gameMode) || stars> GetStars(level, gameMode))
		{
			PlayerPrefs.SetInt(("star_" + (gameMode != GameMode.Arcade?"s_":"a_") + level), stars);
			PlayerPrefs.Save();
		}
	}
	
	public static int GetStars( int level, GameMode gameMode )
	{
		return PlayerPrefs.GetInt(("star_" + (gameMode != GameMode.Arcade?"s_":"a_") + level), 0);
	}
	
	public static bool IsMissionCompleted( int level, GameMode gameMode )
	{
		return PlayerPrefs.HasKey(("star_" + (gameMode != GameMode.Arcade?"s_":"a_") + level));
	}
	
	public virtual void Main()
	{
	}
}
