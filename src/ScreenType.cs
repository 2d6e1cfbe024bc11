/// <summary>
/// Seven kinds of screen, from mission results to achievements.
/// </summary>
public enum ScreenType
{
	MissionComplete,
	MissionFailed,
	MissionObjectives,
	AllyDown,
	EnemyDown,
	NextWave,
	Achievement
}
