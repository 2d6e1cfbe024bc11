using UnityEngine;

public class UnclockPlanes : MonoBehaviour
{
	[System.NonSerialized]
	public static bool unlockWindow;

	/// <summary>
	/// The number of planes available: the first plane, then each next one whose "PlaneUnlocked" key
	/// is saved (the key LockPlane reads).
	/// </summary>
	public int count
	{
		get
		{
			int n = 1;
			while (PlayerPrefs.HasKey("PlaneUnlocked" + n))
				n++;
			return n;
		}
	}
}
