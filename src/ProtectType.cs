/// <summary>
/// Four kinds of object, from a single bomber to a zeppelin.
/// </summary>
public enum ProtectType
{
	Bomber,
	Bombers,
	Ballon,
	Zeppelin
}
