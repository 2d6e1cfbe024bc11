/// <summary>
/// Three stages of a fading display: in, shown, out.
/// </summary>
public enum FadeState
{
	FadeIn,
	Display,
	FadeOut
}
