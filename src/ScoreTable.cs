/*
 * Builds two text columns from saved kill counts: plane names go in this object's TextMesh and
 * counts go in textNum, one row per plane type 0 to 9. A missing key counts as 0. The leading
 * blank line in the counts column lines up with the header.
 */
using UnityEngine;

public class ScoreTable:MonoBehaviour 
{
	public TextMesh textNum;
	private int planeTypes = 10;
	
	public void Start ()
	{ 
		TextMesh textField = (TextMesh) GetComponent(typeof(TextMesh));

		string s = Trl.Get("tKills") + "\n";
		string n = "\n";
		for(int i = 0; i < planeTypes; i ++)
		{
			int num = 0;
			if(PlayerPrefs.HasKey("DestroyedPlane" + i))
				  num = PlayerPrefs.GetInt("DestroyedPlane" + i);
			
			s += Trl.Get("tPlaneName" + i) + "\n";
			n += num + "\n";
		}
		
		textField.text = s;
		textNum.text = n;
	}
}
