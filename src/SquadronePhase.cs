/// <summary>
/// Four states a squadron can be in, from unspawned to waiting.
/// </summary>
public enum SquadronePhase
{
	NotSpawned,
	Spawned,
	Destroyed,
	Waiting
}
