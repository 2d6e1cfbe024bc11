using UnityEngine;

/// <summary>
/// Something planes and turrets can aim at: keeps its party, its mission manager and whether it is a
/// quest target.
/// </summary>
public class Targetable : MonoBehaviour
{
	private int party = 2;
	private bool quest;
	protected PlanesManager manager;

	public void SetParty(int p)
	{
		party = p;
	}

	public int GetParty()
	{
		return party;
	}

	public void SetManager(PlanesManager m)
	{
		manager = m;
	}

	public void SetQuest(bool q)
	{
		quest = q;
	}

	public bool GetQuest()
	{
		return quest;
	}

	public bool IsVisible()
	{
		return enabled;
	}

	/// <summary>
	/// One of the parts that forward hits to this object (children with a HitCollider), at random, or
	/// this object when it has none.
	/// </summary>
	public GameObject GetRandomTargetable()
	{
		System.Collections.ArrayList parts = new System.Collections.ArrayList();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.GetComponent(typeof(HitCollider)))
				parts.Add(child.gameObject);
		}
		if (parts.Count == 0)
			return gameObject;
		return (GameObject)parts[Random.Range(0, parts.Count)];
	}
}
