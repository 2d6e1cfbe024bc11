using UnityEngine;

/// <summary>
/// Credits logo fade in.
/// </summary>
public class CreditsLogoFadeIn : MonoBehaviour {
	
	/// <summary>
	/// The progress.
	/// </summary>
	public float progress = 0;

	/// <summary>
	/// The fade time.
	/// </summary>
	public float fadeTime = 1.0f;

	/// <summary>
	/// The next scene time.
	/// </summary>
	public float nextSceneTime = 1.8f;

	/// <summary>
	/// The logo.
	/// </summary>
	public Renderer logo;

	/// <summary>
	/// The text.
	/// </summary>
	public TextMesh text;

	/// <summary>
	/// The color.
	/// </summary>
	public Color color = Color.white;

	// Update is called once per frame
	public void Update ()
	{
		progress += Time.deltaTime;

		// Alpha reaches 1 after fadeTime; once progress passes nextSceneTime the hangar load
		// starts.
		color.a = Mathf.Min(progress / fadeTime, 1f);

		logo.material.color = color;
		text.color = color;

		// This runs every frame after the threshold, so the load coroutine is started repeatedly.
		if(progress > nextSceneTime) StartCoroutine(SceneLoader.Load("hangar", 0));
	}
}
