/// <summary>
/// The two directions of a fade: In and Out.
/// </summary>
public enum Fade
{
	In,
	Out
}
