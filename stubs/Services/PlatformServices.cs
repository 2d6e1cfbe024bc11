// Stand-ins for the platform game services the game reports achievements to: the Android games
// service (MyGPGS) and the iOS game centre (MyStoreKitEventListener). They reach no server; they keep
// what the game asked of them. Written for this project from the game's callers.
using System.Collections.Generic;

public class MyGPGS
{
	static MyGPGS instance;
	public readonly List<string> unlocked = new List<string>();
	public int shown;

	public static MyGPGS Instance { get { return instance ?? (instance = new MyGPGS()); } }

	public void UnlockAchievement(string id) { if (!unlocked.Contains(id)) unlocked.Add(id); }
	public void ShowAchievements() { shown++; }
}

public static class MyStoreKitEventListener
{
	public static readonly List<string> unlocked = new List<string>();

	public static void UnlockAchievement(string id) { if (!unlocked.Contains(id)) unlocked.Add(id); }
}
