using UnityEngine;

public class Zeppelin : MonoBehaviour
{
	public GameObject[] parts;

	/// <summary>
	/// The number of parts still standing.
	/// </summary>
	public int GetPartsLeft()
	{
		int left = 0;
		for (int i = 0; i < parts.Length; i++)
			if (parts[i])
				left++;
		return left;
	}
}
