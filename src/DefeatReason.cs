/// <summary>
/// Why a mission was lost; Program prints it after a loss.
/// </summary>
public enum DefeatReason
{
	Killed,
	TimeOut,
	AllyDestroyed
}
