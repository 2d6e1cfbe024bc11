/*
 * Shows a text message and destroys its whole object after the given number of seconds.
 */
using UnityEngine;
[System.Serializable]
public class QuickMessageWindow : MonoBehaviour
{

	public TextMesh _text;

	public QuickMessageWindow()
	{
	}
	
	public virtual void  SetText( string txt, float time )
	{
		_text.text = txt;
		Destroy(this.gameObject, time);
	}
	
	public virtual void Main()
	{
	}
}
