using UnityEngine;
using Xunit;

/// <summary>
/// J3, J4 and the rules they rest on: the stick's height band and falling, healing and ground
/// crashes, ammo and reload, AI fire and damage by mode, hit colliders and collisions.
/// </summary>
public class FlightAndGunTests : EngineTest
{
	static Airplane Player(float y)
	{
		GameObject go = Make("Player", typeof(Airplane), typeof(FlashScreen));
		go.transform.position = new Vector3(0, y, 0);
		Airplane plane = go.GetComponent<Airplane>();
		plane.playerCraft = true;
		return plane;
	}

	// A debris prefab: one wing piece under its parts manager.
	static GameObject Debris()
	{
		GameObject parts = EngineHost.Prefab("Parts");
		GameObject wing = EngineHost.Child(parts, "Wing");
		wing.AddComponent<Part>();
		parts.AddComponent<PartsManager>().part = new[] { wing };
		return parts;
	}

	[Fact]
	public void J3_PlayerFliesByThrottleAndStick()
	{
		Settings.mode3D = false;
		Airplane plane = Player(200);
		GameObject go = plane.gameObject;
		plane.aileronL = EngineHost.Child(go, "AileronL").transform;
		plane.rudder = EngineHost.Child(go, "Rudder").transform;
		Transform prop = EngineHost.Child(go, "Prop").transform;
		prop.gameObject.AddComponent<Smiglo>();
		go.AddComponent<AudioSource>();
		go.AddComponent<EngineSound>();
		Make("Limits", typeof(PlayerElevationCntrol)).GetComponent<PlayerElevationCntrol>().max = 300;
		FlightCamera2D view = Make("View", typeof(FlightCamera2D)).GetComponent<FlightCamera2D>();
		view.plane = go.transform;
		Camera gui = Make("GUI", typeof(Camera)).GetComponent<Camera>();
		gui.orthographic = true;
		Throttle throttle = Make("Throttle", typeof(Throttle)).GetComponent<Throttle>();
		throttle.airplane = plane;
		throttle.guiCamera = gui;
		throttle.pointer = EngineHost.Child(throttle.gameObject, "Pointer");
		Animation pilot = EngineHost.Child(go, "Pilot").AddComponent<Animation>();
		pilot.gameObject.AddComponent<AnimatePilot>();

		EngineHost.Run(1);
		Assert.Equal(300, plane.maxHeight);
		// 55 km/h at full throttle for a second
		Assert.Equal(15.28f, go.transform.position.z, 2);
		Assert.Equal(1.4f, go.audio.pitch, 3);
		Assert.Equal(240, prop.localEulerAngles.z, 0);

		EngineHost.Mouse(new Vector3(640, 360, 0));
		throttle.SendMessage("OnMouseDrag");
		Assert.Equal(0.65f, plane.manualSpeed, 3);
		Assert.Equal(0.5f, pilot["pilot"].time);
		// Holding the left key banks and turns left, and the pilot leans with the stick.
		EngineHost.Axis("Horizontal", -1);
		EngineHost.Run(1);
		Assert.True(go.audio.pitch < 1.4f);
		Assert.Equal(1, pilot["pilot"].time);
		Assert.Equal(50, go.transform.localEulerAngles.z, 0);
		Assert.Equal(45, plane.aileronL.localEulerAngles.x, 0);
		Assert.Equal(45, plane.rudder.localEulerAngles.y, 0);
		Assert.True(go.transform.forward.x < -0.5f);
		Assert.Equal(348.6f, view.transform.localEulerAngles.z, 1);
		Assert.Empty(EngineHost.errors);
	}

	// Each control turns right for input to the right and climbs for pulling back, and only the
	// chosen one is read; a higher tilt sensitivity turns faster.
	[Fact]
	public void Controls_TurnRightAndClimbByTheChosenInput()
	{
		Assert.True(Turn(0, () => EngineHost.Mouse(new Vector3(960, 180, 0))) > 0);
		Assert.True(Turn(1, () => { EngineHost.Axis("Horizontal", 1); EngineHost.Axis("Vertical", -1); }) > 0);
		float slow = Turn(2, () => Tilt(2));
		Assert.True(Turn(2, () => Tilt(4)) > slow && slow > 0);
	}

	static void Tilt(float sensitivity)
	{
		Settings.accSensitivity = sensitivity;
		EngineHost.Acceleration(new Vector3(0.1f, -0.1f, 0));
	}

	// The heading's x after half a second of the given input, the other inputs pointing left and
	// down; the plane climbs.
	static float Turn(int controls, System.Action input)
	{
		Restart();
		Settings.controls = controls;
		EngineHost.Mouse(new Vector3(0, 720, 0));
		EngineHost.Acceleration(new Vector3(-0.1f, 0.1f, 0));
		input();
		Airplane plane = Player(200);
		EngineHost.Run(0.5f);
		Assert.True(plane.transform.forward.y > 0);
		return plane.transform.forward.x;
	}

	[Theory]
	[InlineData(GameMode.Arcade, 600, 1, -1, 0)]
	[InlineData(GameMode.Arcade, 600, 1, 1, -1)]
	[InlineData(GameMode.Arcade, 30, 1, 1, 0)]
	[InlineData(GameMode.Arcade, 200, 0, -1, 1)]
	[InlineData(GameMode.Simulator, 600, 1, -1, 1)]
	[InlineData(GameMode.Simulator, 200, 0, -1, -1)]
	public void Stick_HoldsArcadeHeightBandAndDropsSlowSimulatorNose(GameMode mode, float y, float manual, float stickY, int climb)
	{
		Settings.gameMode = mode;
		Airplane plane = Player(y);
		plane.manualSpeed = manual;
		EngineHost.Run(3);
		EngineHost.Axis("Vertical", stickY);
		EngineHost.Run(0.5f);
		Assert.Equal(climb, System.Math.Sign(System.Math.Round(plane.transform.forward.y, 3)));
		// climbing costs speed, diving gains it
		Assert.Equal(-climb, System.Math.Sign(System.Math.Round(plane.actualSpeed.magnitude - 55 / 3.6f, 2)));
	}

	[Fact]
	public void Player_HealsAfterDelayAndCrashesBelow10()
	{
		Program.RegisterPrefabs();
		Airplane plane = Player(200);
		EngineHost.Frame();
		plane.Hit(60);
		ParticleSystem smoke = GameObject.Find("player_smoke(Clone)").GetComponentInChildren(typeof(ParticleSystem)) as ParticleSystem;
		EngineHost.Run(4.9f);
		Assert.Equal(40, plane.HP);
		EngineHost.Run(1);
		Assert.Equal(50.8f, plane.HP, 1);
		Assert.Equal(0, smoke.emissionRate);
		plane.partsPrefab = Debris();
		plane.transform.position = new Vector3(0, 9, 0);
		EngineHost.Frame();
		Assert.True(plane.HP < -9000);
		// A downed plane that stays low drops its debris once.
		EngineHost.Run(0.2f);
		Assert.Single(Object.FindObjectsOfType(typeof(PartsManager)));
		Assert.StartsWith("GroundExplosion", Object.FindObjectOfType(typeof(AudioSource)).name);
		Assert.True(plane);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J4_PlayerGunSmokesAndShootsDownEnemies()
	{
		LoadMission(1, m =>
		{
			Airplane enemy = ((GameObject)Resources.Load("Enemies/Fighter")).GetComponent<Airplane>();
			enemy.HP = 150;
			enemy.expl = EngineHost.Prefab("Explosion");
			enemy.partsPrefab = Debris();
			// The 2D plane carries its own GUI, which leaves the plane when it wakes.
			GameObject plane2D = (GameObject)Resources.Load("Player1");
			EngineHost.Register("Player1_2D", plane2D);
			GUI2D gui = EngineHost.Child(plane2D, "GUI2D").AddComponent<GUI2D>();
			gui.hidable = EngineHost.Child(gui.gameObject, "Hidable");
		});
		Assert.True(GUI2D.instance.name == "GUI2D" && GUI2D.instance.transform.parent == null);
		Assert.Equal(GUI2D.instance.transform, ((Component)Object.FindObjectOfType(typeof(QuickMessageWindow))).transform.parent);
		EngineHost.MouseButton(0, true);
		Assert.True(EngineHost.RunUntil(() => { Program.SteerAtEnemy(); return GameObject.Find("prt_smoke(Clone)") != null; }, 10));
		Assert.Equal(0, Settings.score);
		Assert.True(EngineHost.RunUntil(() => { Program.SteerAtEnemy(); return Settings.score > 0; }, 10));
		Assert.Equal(100, Settings.score);
		Assert.Equal(1, Settings.destroyed[1]);
		Assert.Single(Object.FindObjectsOfType(typeof(AIPilot)));
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// the debris spins, falls to the ground and goes
		Transform wing = GameObject.Find("Wing").transform;
		Vector3 turn = wing.eulerAngles;
		EngineHost.Frame();
		Assert.NotEqual(turn, wing.eulerAngles);
		Assert.True(EngineHost.RunUntil(() => wing == null, 10));
		Assert.True(GameObject.Find("Player").GetComponent<Cannon>().ammo < 60);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Gun_ReloadsAfterLastRoundAndWhenHeldAfterCooldown()
	{
		Program.RegisterPrefabs();
		Cannon gun = null;
		EngineHost.Build(() =>
		{
			ReloadIcon icon = new GameObject("GUI").AddComponent<ReloadIcon>();
			icon.guiCamera = icon.gameObject.AddComponent<Camera>();
			icon.gameObject.AddComponent<MeshRenderer>();
			gun = ((GameObject)Object.Instantiate(Resources.Load("Player1"), new Vector3(0, 200, 0), Quaternion.identity)).GetComponent<Cannon>();
			gun.maxAmmo = 3;
			gun.shootDelay = 0.1f;
		});
		EngineHost.Mouse(new Vector3(1000, 360, 0));
		// a full magazine is not reloaded
		EngineHost.MouseButton(1, true);
		EngineHost.Frame();
		Assert.Equal(1.5f, gun.reloadTimeLeft);
		EngineHost.MouseButton(1, false);
		EngineHost.MouseButton(0, true);
		EngineHost.Run(1);
		Assert.Equal(0, gun.ammo);
		Assert.Equal(3, Object.FindObjectsOfType(typeof(Missile)).Length);
		EngineHost.MouseButton(0, false);
		EngineHost.Run(0.8f);
		Assert.Equal(3, gun.ammo);
		// a touch on the right half fires
		EngineHost.Touches(new Touch { position = new Vector2(1000, 360) });
		EngineHost.Frame();
		EngineHost.Touches();
		Assert.Equal(2, gun.ammo);
		// the held reload waits for the 3 s cooldown after the last reload, and restarts when let go
		EngineHost.MouseButton(1, true);
		EngineHost.Run(2);
		Assert.Equal(2, gun.ammo);
		EngineHost.Run(2);
		EngineHost.MouseButton(1, false);
		EngineHost.Frame();
		EngineHost.MouseButton(1, true);
		EngineHost.Run(1);
		Assert.Equal(2, gun.ammo);
		EngineHost.Run(0.6f);
		Assert.Equal(3, gun.ammo);
		Assert.Empty(EngineHost.errors);
	}

	// An AI gun at height 100 aims along +z at a player plane (party 1, 400 HP); its shell
	// detonates within 6 units and deals 100 by mode and parties.
	[Theory]
	[InlineData(GameMode.Arcade, 2, 0, 50, true, 300)]
	[InlineData(GameMode.Arcade, 1, 0, 50, true, 400)]
	[InlineData(GameMode.Simulator, 1, 5, 50, true, 200)]
	[InlineData(GameMode.Arcade, 2, 10, 50, false, 400)]
	[InlineData(GameMode.Arcade, 2, 0, 120, false, 400)]
	public void AIGun_FiresInRangeAndConeAndDamagesByMode(GameMode mode, int party, float x, float z, bool fires, float hp)
	{
		Settings.gameMode = mode;
		Airplane target = Player(100);
		target.HP = 400;
		target.transform.position = new Vector3(x, 100, z);
		Missile shell = EngineHost.Prefab("Shell").AddComponent<Missile>();
		shell.speed = 100;
		Cannon gun = Make("Gun", typeof(Cannon)).GetComponent<Cannon>();
		gun.transform.position = Vector3.up * 100;
		gun.barrel = gun.transform;
		gun.missile = shell.gameObject;
		gun.party = party;
		gun.pTarget = target.gameObject;
		EngineHost.Frame();
		Assert.Equal(fires, Object.FindObjectOfType(typeof(Missile)) != null);
		EngineHost.Run(0.7f);
		Assert.Equal(hp, target.HP);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void Hits_ReachParentThroughHitColliderAndCollisionsCrashComputerPlanes()
	{
		LoadMission();
		Airplane player = GameObject.Find("Player").GetComponent<Airplane>();
		player.HP = 400;
		GameObject tail = EngineHost.Child(player.gameObject, "Tail");
		tail.tag = "Plane";
		tail.transform.localPosition = new Vector3(0, 30, 0);
		tail.AddComponent<BoxCollider>().size = Vector3.one * 8;
		HitCollider hits = tail.AddComponent<HitCollider>();
		hits.pParent = player.gameObject;
		hits.smoke = EngineHost.Prefab("Puff");
		Object.Instantiate(Resources.Load("Missile"), tail.transform.position + Vector3.forward * -10, Quaternion.identity);
		Object.Instantiate(Resources.Load("Missile"), tail.transform.position + Vector3.forward * -20, Quaternion.identity);
		GameObject[] planes = PlanesManager.instance.squadron[0].plane;
		planes[1].transform.position = planes[0].transform.position;
		EngineHost.Run(0.3f);
		Assert.Equal(200, player.HP);
		Assert.Single(Object.FindObjectsOfType(typeof(Transform)), t => t.name == "Puff(Clone)");
		Assert.True(planes[0] == null && planes[1] == null);
		Assert.Equal(0, Settings.score);
		Assert.Empty(EngineHost.errors);
	}
}
