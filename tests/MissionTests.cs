/*
 * Drives whole missions through the engine host and checks how they end. Each test calls
 * LoadMission, whose optional callback edits the mission data or its Resources prefabs before
 * anything spawns. It then advances time with Frame, Run or RunUntil. It asserts on
 * PlanesManager.instance, the static PlanesManager.stars, screens found by their "(Clone)" names
 * and the PlayerPrefs keys a won mission writes. Restart is called before a test loads a second
 * mission, as in J2, the Eliminate test and LastTargetsShotDown.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// J1, J2 and the mission rules they rest on: mission types, star limits and squadron waves.
/// </summary>
public class MissionTests : EngineTest
{
	/// <summary>Takes the squadron's spawn-helpers flag, which no game script receives yet.</summary>
	class HelpersProbe : MonoBehaviour
	{
		/// <summary>
		/// Set only through SetSpawnHelpers, which nothing in this class calls, so a true value
		/// shows that the call reached the spawned plane by its method name.
		/// </summary>
		public bool spawnHelpers;
		void SetSpawnHelpers(bool on) { spawnHelpers = on; }
	}

	[Fact]
	public void J1_MissionIsWonByShootingEveryTargetDown()
	{
		// The probe goes onto the Resources fighter prefab inside the callback, before the
		// squadron spawns, so every spawned fighter carries one for the check in the loop below.
		LoadMission(1, m =>
		{
			m.squadron[0].spawnHelpersWhenDie = true;
			((GameObject)Resources.Load("Enemies/Fighter")).AddComponent<HelpersProbe>();
		});
		squadronClass squadron = PlanesManager.instance.squadron[0];
		Assert.Equal(SquadronePhase.Spawned, squadron.state);
		foreach (GameObject plane in squadron.plane)
		{
			Assert.Equal("Plane", plane.tag);
			Assert.True(plane.GetComponent<HelpersProbe>().spawnHelpers);
			Assert.Equal(2, ((Targetable)plane.GetComponent(typeof(Targetable))).GetParty());
		}
		QuickMessageWindow message = (QuickMessageWindow)Object.FindObjectOfType(typeof(QuickMessageWindow));
		Assert.Equal("Enemy scouts are over the front. Shoot down both planes.", message._text.text);

		// The left button stays down for the whole run so the player keeps firing; SteerAtEnemy
		// runs inside the predicate once per frame, for up to 20 s.
		EngineHost.MouseButton(0, true);
		Assert.True(EngineHost.RunUntil(() => { Program.SteerAtEnemy(); return GameObject.Find("MissionCompleteScreen(Clone)") != null; }, 20));
		Assert.Equal(3, PlanesManager.stars);
		// Winning mission 1 moves MissionIndex on to 2 and stores score and kill count under keys
		// ending in the mission number.
		Assert.Equal(2, PlayerPrefs.GetInt("MissionIndex"));
		Assert.Equal(200, PlayerPrefs.GetInt("MissionScore1"));
		Assert.Equal(2, PlayerPrefs.GetInt("DestroyedPlane1"));
		Assert.Equal(3, ProgressManager.GetStars(1, GameMode.Arcade));
	}

	[Fact]
	public void J2_LosingAllProtectedPlanesFailsTheMissionAndLightsItsLabel()
	{
		GameObject failed = (GameObject)null;
		LoadMission(1, m =>
		{
			m.missionType = MissionType.Protect;
			m.protectType = ProtectType.Bombers;
			// The added party-1 fighter is the only protected plane, so destroying it below loses
			// all of them.
			m.squadron = new[] { m.squadron[0], new squadronClass { protect = true, party = 1, prefabName = "Fighter", pos = new Vector3(300, 200, 0) } };
			failed = (GameObject)Resources.Load("MissionFailedScreen");
			DefeatLabel label = (DefeatLabel)failed.AddComponent(typeof(DefeatLabel));
			// All six labels start inactive, and GameObject.Find only returns active objects, so
			// finding Label3 and not Label0 shows the failure screen switched on only the label
			// for its reason.
			label.labels = new GameObject[6];
			for (int i = 0; i < 6; i++)
				label.labels[i] = EngineHost.Child(failed, "Label" + i);
			foreach (GameObject l in label.labels)
				l.SetActive(false);
		});
		Assert.True(((Targetable)PlanesManager.instance.squadron[1].plane[0].GetComponent(typeof(Targetable))).GetQuest());
		Object.Destroy(PlanesManager.instance.squadron[1].plane[0]);
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("MissionFailedScreen(Clone)") != null, 5));
		// One more frame after the screen appears lets its DefeatLabel act before the labels are
		// checked.
		EngineHost.Frame();
		Assert.Equal(DefeatReason.AllyDestroyed, PlanesManager.instance.defeatReason);
		Assert.NotNull(GameObject.Find("Label3"));
		Assert.Null(GameObject.Find("Label0"));
		Assert.True(Settings.pause);
		Assert.False(PlayerPrefs.HasKey("MissionScore1"));

		// Killed in the frame in which the last target is counted gone: lost, and not won as well.
		int frames = 0;
		// The first run counts the frames between destroying the targets and PlanesToDestroy
		// reaching zero. The second run repeats the same start, steps one frame fewer and then
		// kills the player, so the death and the removal of the last target fall in one frame.
		// Example: if the count hits zero after 3 frames, the second run steps 2 frames before HP
		// goes to -1.
		LastTargetsShotDown();
		while (PlanesManager.instance.PlanesToDestroy() > 0)
		{
			EngineHost.Frame();
			frames++;
		}
		LastTargetsShotDown();
		for (int i = 1; i < frames; i++)
			EngineHost.Frame();
		((Airplane)GameObject.Find("Player").GetComponent(typeof(Airplane))).HP = -1;
		EngineHost.Run(5);
		Assert.Equal(DefeatReason.Killed, PlanesManager.instance.defeatReason);
		Assert.NotNull(GameObject.Find("MissionFailedScreen(Clone)"));
		Assert.Null(GameObject.Find("MissionCompleteScreen(Clone)"));
		Assert.False(PlayerPrefs.HasKey("MissionScore1"));
	}

	/// <summary>
	/// Object.Destroy takes effect at the end of the frame, so callers must step frames before the
	/// count of planes to destroy drops.
	/// </summary>
	static void LastTargetsShotDown()
	{
		Restart();
		LoadMission();
		foreach (GameObject plane in PlanesManager.instance.squadron[0].plane)
			Object.Destroy(plane);
	}

	[Fact]
	public void Killed_InThreeDGoesBackToHangarThroughTheLoadingScene()
	{
		LoadMission();
		// The 3D flag is set after loading, so only the defeat path sees it; a bit over one second
		// after death the game is in the loading scene bound for the hangar.
		Settings.mode3D = true;
		((Airplane)GameObject.Find("Player").GetComponent(typeof(Airplane))).HP = -1;
		EngineHost.Run(1.1f);
		Assert.Equal(DefeatReason.Killed, PlanesManager.instance.defeatReason);
		Assert.Equal("hangar", SceneLoader.sceneToLoad);
		Assert.Equal("loading", Application.loadedLevelName);
	}

	[Fact]
	public void Eliminate_CountsDownAndNeedsOneKillBeforeTimeOut()
	{
		// With a one-second limit and no kill, the mission fails with TimeOut by 1.5 s.
		LoadMission(1, m => { m.missionType = MissionType.Eliminate; m.time = 1; });
		Assert.True(((Targetable)PlanesManager.instance.squadron[0].plane[0].GetComponent(typeof(Targetable))).GetQuest());
		EngineHost.Run(1.5f);
		Assert.NotNull(GameObject.Find("MissionFailedScreen(Clone)"));
		Assert.Equal(DefeatReason.TimeOut, PlanesManager.instance.defeatReason);

		Restart();
		LoadMission(1, m => { m.missionType = MissionType.Eliminate; m.time = 3; });
		// One kill with 3 s on the clock: the timer runs down to 0, checked to one decimal, and
		// the mission still counts as won, so MissionIndex moves on to 2.
		Object.Destroy(PlanesManager.instance.squadron[0].plane[0]);
		EngineHost.Run(3.1f);
		Assert.Equal(0, PlanesManager.instance.time, 1);
		Assert.Equal(2, PlayerPrefs.GetInt("MissionIndex"));
	}

	[Fact]
	public void Squadron_SpawnsItsWavesInTurnAndHiddenOnesNever()
	{
		LoadMission(1, m =>
		{
			// One plane per wave, two waves, one second of delay: before anything spawns
			// PlanesToDestroy already counts 2, one for each wave.
			m.squadron[0].num = 1;
			m.squadron[0].numWaves = 2;
			m.squadron[0].delay = 1;
			// The hidden squadron is set Destroyed at load and adds nothing to the count.
			m.squadron = new[] { m.squadron[0], new squadronClass { hide = true, destroy = true, prefabName = "Fighter" } };
		});
		squadronClass waves = PlanesManager.instance.squadron[0];
		Assert.Equal(SquadronePhase.Destroyed, PlanesManager.instance.squadron[1].state);
		Assert.Equal(2, PlanesManager.instance.PlanesToDestroy());
		EngineHost.Run(1);
		Assert.Equal(SquadronePhase.Spawned, waves.state);
		Assert.Equal(2, PlanesManager.instance.PlanesToDestroy());
		// Once the first wave's plane is gone, the squadron drops back to NotSpawned and spawns
		// the second wave about a second later, leaving 1 plane to destroy.
		Object.Destroy(waves.plane[0]);
		EngineHost.Run(2);
		Assert.Equal(SquadronePhase.NotSpawned, waves.state);
		EngineHost.Run(1);
		Assert.Equal(SquadronePhase.Spawned, waves.state);
		Assert.NotNull(waves.plane[0]);
		Assert.Equal(1, PlanesManager.instance.PlanesToDestroy());
	}

	[Fact]
	public void Stars_FollowTheMissionTypeOrTheMissionsOwnObject()
	{
		LoadMission();
		PlanesManager manager = PlanesManager.instance;
		// Time 70 falls between the first two limits, 60 and 90, and gives 2 stars; under
		// Eliminate the limits 30, 60 and 90 also give 2.
		manager.starTimes = new float[] { 60, 90, 120 };
		manager.time = 70;
		manager.CalculateStars();
		Assert.Equal(2, PlanesManager.stars);
		manager.missionType = MissionType.Eliminate;
		manager.starTimes = new float[] { 30, 60, 90 };
		manager.CalculateStars();
		Assert.Equal(2, PlanesManager.stars);

		GameObject bomber = Make("Bomber", typeof(Airplane), typeof(AIPilot), typeof(MissionBomber));
		bomber.transform.position = new Vector3(0, 200, 0);
		EngineHost.Frame();
		((Airplane)bomber.GetComponent(typeof(Airplane))).HP = 40;
		// MissionIndex 3 makes the stars come from the MissionBomber, which at 40 HP gives 1 star;
		// MissionIndex 19 does the same for the MissionZeppelin with two of its four parts
		// destroyed.
		PlayerPrefs.SetInt("MissionIndex", 3);
		manager.CalculateStars();
		Assert.Equal(1, PlanesManager.stars);

		Zeppelin zeppelin = (Zeppelin)Make("Zeppelin", typeof(Zeppelin), typeof(MissionZeppelin)).GetComponent(typeof(Zeppelin));
		zeppelin.parts = new[] { new GameObject("a"), new GameObject("b"), new GameObject("c"), new GameObject("d") };
		Object.Destroy(zeppelin.parts[0]);
		Object.Destroy(zeppelin.parts[1]);
		EngineHost.Frame();
		PlayerPrefs.SetInt("MissionIndex", 19);
		manager.CalculateStars();
		Assert.Equal(1, PlanesManager.stars);
	}

	[Fact]
	public void Turret_IsDestroyedByAPlayersMissileNotByItsOwnSide()
	{
		Program.RegisterPrefabs();
		GameObject[] turrets = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject turret = turrets[i] = Make("Turret" + i, typeof(AICannon), typeof(BoxCollider));
			turret.tag = "Plane";
			// Each missile spawns 20 units straight in front of its turret; only the party-1
			// missile, from the player's side, destroys its turret.
			turret.transform.position = new Vector3(i * 100, 0, 20);
			AICannon cannon = (AICannon)turret.GetComponent(typeof(AICannon));
			// Body and barrel are the turret's own transform, so no child objects are needed.
			cannon.body = cannon.barrel = turret.transform;
			GameObject shot = (GameObject)Object.Instantiate(Resources.Load("Missile"), new Vector3(i * 100, 0, 0), Quaternion.identity);
			((Missile)shot.GetComponent(typeof(Missile))).party = 1 + i;
		}
		EngineHost.Run(0.5f);
		Assert.True(turrets[0] == null);
		Assert.False(turrets[1] == null);
		Assert.Empty(EngineHost.errors);
	}
}
