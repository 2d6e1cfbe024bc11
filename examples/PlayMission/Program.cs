// The start: does the engine's part for one mission and no more. It registers the prefabs the mission
// loads, builds the missionTemplate scene, holds the fire button, runs frames at 50 per second and
// prints what the game's own classes did.
using System;
using UnityEngine;

/// <summary>
/// A static entry point that plays one mission headless and prints the result and the saved values.
/// </summary>
public static class Program
{
	/// <summary>
	/// Everything the mission needs is in place before LoadLevel: the prefabs, the builder
	/// registered under the missionTemplate name, and the saved MissionIndex.
	/// </summary>
	public static void Main()
	{
		RegisterPrefabs();
		EngineHost.Scene("missionTemplate", BuildMissionScene);
		PlayerPrefs.SetInt("MissionIndex", 1);
		Application.LoadLevel("missionTemplate");
		// Button 0 is pressed once and never released for the rest of the run.
		EngineHost.MouseButton(0, true);

		// Each frame the steering is renewed first, then the end screens are looked for; ended is
		// false when neither appears within 60 seconds, which the result line calls a minute.
		bool ended = EngineHost.RunUntil(() => { SteerAtEnemy(); return Screen("MissionCompleteScreen") || Screen("MissionFailedScreen"); }, 60);
		// A lost mission shows the failed screen instead, so won is false on a loss and also when
		// nothing ended.
		bool won = Screen("MissionCompleteScreen");
		Console.WriteLine();
		Console.WriteLine("Result: " + (!ended ? "no result within a minute" : won ? "mission won" : "mission lost, " + PlanesManager.instance.defeatReason));
		Console.WriteLine("Mission time: " + PlanesManager.instance.GetTimeAsString() + ", stars: " + PlanesManager.stars + ", score: " + Settings.score);
		Console.WriteLine("Saved: MissionIndex = " + PlayerPrefs.GetInt("MissionIndex") + ", MissionScore1 = " + PlayerPrefs.GetInt("MissionScore1")
			+ ", star_a_1 = " + PlayerPrefs.GetInt("star_a_1"));
		// Only DestroyedPlane0 to DestroyedPlane9 are checked, and zero counts are not printed.
		for (int i = 0; i < 10; i++)
			if (PlayerPrefs.GetInt("DestroyedPlane" + i) > 0)
				Console.WriteLine("Saved: DestroyedPlane" + i + " = " + PlayerPrefs.GetInt("DestroyedPlane" + i));
	}

	/// <summary>Holds the turn and pull keys toward a computer plane, as a player would.</summary>
	public static void SteerAtEnemy()
	{
		Transform player = GameObject.Find("Player").transform;
		AIPilot enemy = (AIPilot)UnityEngine.Object.FindObjectOfType(typeof(AIPilot));
		// With no computer plane left, the axes keep whatever values were last set.
		if (!enemy)
			return;
		Vector3 dir = (enemy.transform.position - player.position).normalized;
		// A target behind (negative dot) gets a full turn to one side. Otherwise the y of the
		// cross product, tripled, grows with the angle off the heading: a target 20 degrees off
		// gives about 0.34 times 3, near 1.03, which is clamped to full.
		float turn = Vector3.Dot(player.forward, dir) < 0 ? 1 : Vector3.Cross(player.forward, dir).y * 3;
		EngineHost.Axis("Horizontal", Mathf.Clamp(turn, -1, 1));
		// This is positive when the nose points higher than the line to the enemy: with forward.y
		// 0.2 and dir.y 0.1 the axis is 0.3.
		EngineHost.Axis("Vertical", Mathf.Clamp((player.forward.y - dir.y) * 3, -1, 1));
	}

	static bool Screen(string name)
	{
		// Engine.Clone names each instance after its source with (Clone) added, so an end screen
		// is found once it has been instantiated.
		return GameObject.Find(name + "(Clone)") != null;
	}

	public static void BuildMissionScene()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent(typeof(Camera));
		GameObject gui = new GameObject("GUI");
		gui.AddComponent(typeof(Camera));
		GUI2D gui2D = (GUI2D)gui.AddComponent(typeof(GUI2D));
		gui2D.hidable = EngineHost.Child(gui, "Hidable");
		RenderSettingsChanger environment = (RenderSettingsChanger)new GameObject("Environment").AddComponent(typeof(RenderSettingsChanger));
		environment.sets = new[] { new RenderSettingSet { fogColor = new Color(0.7f, 0.8f, 0.9f), fogDensity = 0.001f, ambientLight = Color.white } };
		((Force2DMode)new GameObject("Mode").AddComponent(typeof(Force2DMode))).mode3d = false;
		GameObject loader = new GameObject("Loader");
		loader.AddComponent(typeof(LoadMissionSettings));
		loader.AddComponent(typeof(LoadPlayer));
	}

	public static void RegisterPrefabs()
	{
		GameObject audio = EngineHost.Prefab("GlobalAudio");
		GlobalAudio globalAudio = (GlobalAudio)audio.AddComponent(typeof(GlobalAudio));
		// One AudioSource is added per SOUND_ID name, in enum order, so a SOUND_ID value cast to
		// int indexes audioSources. Each clip lasts 1 second, after which isPlaying turns false.
		string[] sounds = Enum.GetNames(typeof(SOUND_ID));
		globalAudio.audioSources = new AudioSource[sounds.Length];
		for (int i = 0; i < sounds.Length; i++)
		{
			globalAudio.audioSources[i] = (AudioSource)audio.AddComponent(typeof(AudioSource));
			globalAudio.audioSources[i].clip = new AudioClip(sounds[i], 1);
		}

		GameObject message = EngineHost.Prefab("QuickMessage");
		((QuickMessageWindow)message.AddComponent(typeof(QuickMessageWindow)))._text = (TextMesh)message.AddComponent(typeof(TextMesh));
		GameObject complete = EngineHost.Prefab("MissionCompleteScreen");
		complete.AddComponent(typeof(TextMesh));
		complete.AddComponent(typeof(MissionCompleteTimeLabel));
		EngineHost.Prefab("MissionFailedScreen").AddComponent(typeof(TextMesh));

		PlanesManager mission = (PlanesManager)EngineHost.Prefab("MissionSettings/Mission2").AddComponent(typeof(PlanesManager));
		mission.missionType = MissionType.Destroy;
		mission.starTimes = new float[] { 30, 45, 60 };
		mission.squadron = new[] { new squadronClass { destroy = true, num = 2, prefabName = "Fighter", pos = new Vector3(0, 200, -420), spread = new Vector3(0, 0, 40) } };

		GameObject missile = EngineHost.Prefab("Missile");
		Missile m = (Missile)missile.AddComponent(typeof(Missile));
		m.player = true;
		m.speed = 200;
		// This is a trigger box, so contact with it is sent as OnTriggerEnter rather than
		// OnCollisionEnter.
		Box(missile, new Vector3(0.5f, 0.5f, 2), true);

		GameObject player = EngineHost.Prefab("Player1");
		player.tag = "Player";
		Airplane plane = (Airplane)player.AddComponent(typeof(Airplane));
		plane.playerCraft = true;
		Cannon cannon = (Cannon)player.AddComponent(typeof(Cannon));
		cannon.isControlledByPlayer = true;
		cannon.missile = missile;
		cannon.airplane = plane;
		cannon.barrel = EngineHost.Child(player, "Barrel").transform;
		// The barrel sits 4 units ahead of the centre, 2 beyond the front face of the player's
		// 4-unit-long box.
		cannon.barrel.localPosition = new Vector3(0, 0, 4);
		player.AddComponent(typeof(FlashScreen));
		Box(player, new Vector3(4, 2, 4), false);

		GameObject enemy = EngineHost.Prefab("Enemies/Fighter");
		enemy.tag = "Plane";
		enemy.AddComponent(typeof(Airplane));
		enemy.AddComponent(typeof(AIPilot));
		// The enemy box is also a trigger, so even the player's solid box meets an enemy through
		// OnTriggerEnter; one trigger in a pair is enough.
		Box(enemy, new Vector3(8, 2, 6), true);

		EngineHost.Prefab("muzzle");
		foreach (string smoke in new[] { "prt_smoke", "player_smoke" })
			EngineHost.Child(EngineHost.Prefab(smoke), "Particles").AddComponent(typeof(ParticleSystem));
		for (int i = 1; i <= 3; i++)
		{
			EngineHost.Prefab("Sound/PlaneExplosion" + i).AddComponent(typeof(AudioSource));
			EngineHost.Prefab("Sound/GroundExplosion" + i).AddComponent(typeof(AudioSource));
		}
	}

	static void Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = (BoxCollider)go.AddComponent(typeof(BoxCollider));
		box.size = size;
		box.isTrigger = trigger;
	}
}
