/// <summary>
/// Kind of mission; the example mission uses Destroy.
/// </summary>
public enum MissionType
{
	Destroy,
	Protect,
	Eliminate
}
