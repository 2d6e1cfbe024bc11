using UnityEngine;

/// <summary>
/// Credits fade in fade out.
/// </summary>
public class CreditsFadeInFadeOut : MonoBehaviour {

	/// <summary>
	/// The texts to fade in and out.
	/// </summary>
	public TextMeshGroup[] texts;

	/// <summary>
	/// The fade in time.
	/// </summary>
	public float fadeInTime = 1.0f;

	/// <summary>
	/// The display time.
	/// </summary>
	public float displayTime = 3.0f;

	/// <summary>
	/// The progress.
	/// </summary>
	public float progress = 0;

	/// <summary>
	/// The index of the text that is currently used.
	/// </summary>
	public int textIndex = 0;

	/// <summary>
	/// The color of the text
	/// </summary>
	public Color color = Color.white;

	public CreditsLogoFadeIn credistLogoFadeIn;

	/// <summary>
	/// The fade state.
	/// </summary>
	public FadeState fadeState = FadeState.FadeIn;

	// Use this for initialization
	public void Start ()
	{
		progress = fadeInTime;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// Fades each text in, holds it, fades it out, then moves on; after the last text it
		// enables the logo fade.
		if(textIndex < texts.Length)
		{
			progress -= Time.deltaTime;
			switch(fadeState)
			{
				case FadeState.FadeIn:
					color.a = 1 - progress / fadeInTime;
					if(progress <= 0)
					{
						fadeState = FadeState.Display;
						progress = displayTime;
					}
				break;

				case FadeState.Display:
					color.a = 1;
					if(progress <= 0)
					{
						fadeState = FadeState.FadeOut;
						progress = fadeInTime;
					}
				break;

				case FadeState.FadeOut:
					color.a = progress / fadeInTime;
					if(progress <= 0)
					{
						fadeState = FadeState.FadeIn;
						progress = fadeInTime;
						// The finished text gets its final alpha of about 0 before the index
						// advances.
						texts[textIndex].SetColor(color);
						textIndex++;
					}
				break;
			}

			if(textIndex < texts.Length)
				texts[textIndex].SetColor(color);
		}
		else
			credistLogoFadeIn.enabled = true;
	}
}
