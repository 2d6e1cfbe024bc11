/// <summary>
/// Saved under "GameMode" as 0 and 1.
/// </summary>
public enum GameMode
{
	Arcade,
	Simulator
}
