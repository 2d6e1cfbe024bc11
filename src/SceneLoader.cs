/*
 * Load is a coroutine that stores the scene name in the static sceneToLoad, waits delay seconds
 * and then loads the "loading" scene. It does nothing while isActive is true.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader:MonoBehaviour 
{
	[System.NonSerialized]
	static public string sceneToLoad = string.Empty;
	[System.NonSerialized]
	private static bool isActive;

    static public IEnumerator Load(string s, float delay)
    {
    	if(isActive)
    		yield break;
    		
        sceneToLoad = s;
        yield return new WaitForSeconds(delay);
        Application.LoadLevel("loading");
    }
}
