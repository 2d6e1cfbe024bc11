/// <summary>
/// Index into GlobalAudio.audioSources.
/// </summary>
public enum SOUND_ID
{
	MENU_BUTTON,
	ALERT_1,
	ALERT_2,
	MISSION_COMPLETE,
	MISSION_FAILED
}
