/*
 * Checks how planes and turrets pick and track targets and how the flight HUD and radar show them.
 * Squadrons loads an Eliminate mission with three quest enemies, a protected ally and a party-4
 * plane. Gun puts a Cannon firing the Missile prefab on any object. Overlays counts full-screen
 * draws. Radar registers the radar prefab and textures, and Marks turns each named drawn texture
 * into a "name@x,y" entry, so radar positions can be compared as one string. Results are read only
 * after EngineHost has stepped frames, and most tests end by checking that no errors were logged.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// J5 targets and turrets, J6 flight HUD, J7 radar arrows and look camera.
/// </summary>
public class TargetHudRadarTests : EngineTest
{
	// Eliminate: three enemies (destroy) at x 60, 0 and -60, an ally (protect) nearer the player, a party-4 plane aside.
	static PlanesManager Squadrons()
	{
		LoadMission(1, pm =>
		{
			pm.missionType = MissionType.Eliminate;
			// A limit of 100 s keeps the Eliminate timer from ending the mission while the tests
			// run.
			pm.time = 100;
			pm.squadron = new[]
			{
				new squadronClass { destroy = true, num = 3, prefabName = "Fighter", pos = new Vector3(60, 200, -300), spread = new Vector3(-60, 0, 0) },
				new squadronClass { protect = true, party = 1, prefabName = "Fighter", pos = new Vector3(0, 200, -400) },
				new squadronClass { party = 4, prefabName = "Fighter", pos = new Vector3(300, 200, -300) },
			};
		});
		return PlanesManager.instance;
	}

	static Cannon Gun(GameObject go, Transform barrel)
	{
		// Returned so callers can swap the projectile, set shootDelay or read pTarget and party.
		Cannon c = go.AddComponent<Cannon>();
		c.missile = (GameObject)Resources.Load("Missile");
		c.barrel = barrel;
		return c;
	}

	[Fact]
	public void J5_SquadronsKeepPartiesAndTurretsAimAtTheirTargets()
	{
		PlanesManager pm = Squadrons();
		GameObject[] enemy = pm.squadron[0].plane;
		Targetable ally = pm.squadron[1].plane[0].GetComponent<Targetable>();
		// The destroy squadron, given no party, comes out as party 2 and as quest targets; the
		// protect squadron is party 1 and no quest.
		foreach (GameObject e in enemy)
			Assert.True(e.GetComponent<Targetable>().GetParty() == 2 && e.GetComponent<Targetable>().GetQuest());
		Assert.Equal(1, ally.GetParty());
		Assert.False(ally.GetQuest());

		Settings.mode3D = true;
		GameObject turret = new GameObject("Turret");
		turret.transform.position = new Vector3(-200, 0, -500);
		AICannon ai = turret.AddComponent<AICannon>();
		ai.body = EngineHost.Child(turret, "Body").transform;
		ai.barrel = EngineHost.Child(ai.body.gameObject, "Barrel").transform;
		ai.rangeH = 20;
		Cannon gun = Gun(turret, ai.barrel);
		// Party 1 makes the turret take the party-2 enemies as its targets.
		ai.SetParty(1);
		// The head and the front gun's mount look 25 degrees left: enemy 2 is the most centred, about 10 degrees right.
		Transform head = new GameObject("Head").transform;
		head.position = new Vector3(0, 200, -500);
		head.eulerAngles = new Vector3(0, -25, 0);
		GameObject front = EngineHost.Child(head.gameObject, "Front");
		front.AddComponent<AICannonFront>();
		Cannon frontGun = Gun(front, front.transform);
		Transform pointer = new GameObject("Pointer").transform;
		pointer.gameObject.AddComponent<MissionTarget>().pHead = head;
		EngineHost.Frame();
		Assert.Equal(90, pointer.eulerAngles.x, 1);

		EngineHost.Run(4);
		Assert.Equal(enemy[2], gun.pTarget);
		// At the start enemy 2 lies 140 across and 200 ahead of the turret, about 35 degrees
		// right, so the asserted body yaw of 20 equals the rangeH value rather than the full
		// angle.
		Assert.Equal(20, ai.body.localEulerAngles.y, 1);
		// A dot product within 0.02 of zero between barrel.up and the direction to enemy 2 puts
		// the target in the barrel's pitch plane to within about one degree.
		Assert.InRange(Vector3.Dot(ai.barrel.up, (enemy[2].transform.position - ai.barrel.position).normalized), -0.02f, 0.02f);
		Assert.Equal(enemy[2], frontGun.pTarget);
		Assert.Equal(5, front.transform.localEulerAngles.y, 1);
		// A dot above 0.9999 means the pointer faces enemy 2 to within about 0.8 degrees.
		Assert.True(Vector3.Dot(pointer.forward, (enemy[2].transform.position - pointer.position).normalized) > 0.9999f);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J5_PilotsTurnOnTheOtherSideFireAndBreakAwayWhenFiredAt()
	{
		// An enemy beside the player and an ally far behind, both with guns; nobody falls.
		LoadMission(1, pm =>
		{
			GameObject fighter = (GameObject)Resources.Load("Enemies/Fighter");
			// HP 1000 on the prefab keeps the fighters alive through the shell hits; the Gun added
			// to the prefab is copied into each spawned fighter and fires Shell objects of speed
			// 100 and damage 10.
			fighter.GetComponent<Airplane>().HP = 1000;
			Missile shell = EngineHost.Prefab("Shell").AddComponent<Missile>();
			shell.speed = 100;
			shell.damage = 10;
			Gun(fighter, fighter.transform).missile = shell.gameObject;
			pm.squadron = new[]
			{
				new squadronClass { destroy = true, prefabName = "Fighter", pos = new Vector3(60, 200, -500) },
				new squadronClass { party = 1, prefabName = "Fighter", pos = new Vector3(60, 200, -900) },
			};
		});
		Airplane player = GameObject.Find("Player").GetComponent<Airplane>();
		GameObject enemy = PlanesManager.instance.squadron[0].plane[0], ally = PlanesManager.instance.squadron[1].plane[0];
		// 1 is nose on and below 0 is turned away; 0.9 is within about 26 degrees and 0.87 within
		// about 30.
		Func<float> facing = () => Vector3.Dot(enemy.transform.forward, (player.transform.position - enemy.transform.position).normalized);
		Assert.True(EngineHost.RunUntil(() => player.HP < 100, 5));
		Assert.True(facing() > 0.9f);
		Assert.Equal(1, ally.GetComponent<Cannon>().party);
		Assert.Equal(enemy, ally.GetComponent<Cannon>().pTarget);

		// Brought up behind the enemy a second later, the ally, its gun now firing once every 5 s,
		// fires; the enemy breaks away and climbs, and once the ally is gone it turns back, banked,
		// onto the player behind and below it.
		EngineHost.Run(1);
		// The ally goes 40 units behind the enemy and is turned the same way, so the enemy sits
		// straight ahead of its gun.
		ally.transform.position = enemy.transform.position - enemy.transform.forward * 40;
		ally.transform.rotation = enemy.transform.rotation;
		ally.GetComponent<Cannon>().shootDelay = 5;
		// A party-1 missile can only be the ally's shot; after it the enemy must turn away from
		// the player.
		Assert.True(EngineHost.RunUntil(() => Object.FindObjectsOfType(typeof(Missile)).Any(m => ((Missile)m).party == 1), 1));
		Assert.True(EngineHost.RunUntil(() => facing() < 0, 2));
		Object.Destroy(ally);
		// right.y above 0.7 means the wings are tilted by more than about 44 degrees, so the enemy
		// is banked while it turns back above the player.
		Assert.True(EngineHost.RunUntil(() => facing() < -0.5f && player.transform.position.y < enemy.transform.position.y && Mathf.Abs(enemy.transform.right.y) > 0.7f, 1));
		Assert.True(EngineHost.RunUntil(() => facing() > 0.87f, 3.5f));
		Assert.Equal(2, enemy.GetComponent<Cannon>().party);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J5_TargetQueriesPickByPartyAsDocumented()
	{
		PlanesManager pm = Squadrons();
		GameObject[] enemy = pm.squadron[0].plane;
		GameObject ally = pm.squadron[1].plane[0];
		// Party flags are bits: 1 the player's side, 2 the enemies, 4 the plane aside.
		Vector3 nearAlly = new Vector3(0, 200, -380), behind = new Vector3(0, 200, -600);
		// From nearAlly the ally is 20 away, enemy 1 is 80, enemies 0 and 2 are 100 each and the
		// party-4 plane is about 310. Mask 254 has every bit but 1, so the ally is skipped and
		// enemy 1 is nearest. Passing enemy 1 as the plane to skip leaves the tie between enemies
		// 0 and 2.
		Assert.Equal(enemy[1], pm.GetNearestPlane(null, nearAlly, 1e8f, 254));
		Assert.Contains(pm.GetNearestPlane(enemy[1], nearAlly, 1e8f, 254), new[] { enemy[0], enemy[2] });
		Assert.Null(pm.GetNearestPlane(null, nearAlly, 100, 254));
		// The first argument is the plane to skip: skipping the ally leaves no party-1 answer, and
		// the party-4 plane is not returned.
		Assert.Contains(pm.GetQuestPlane(null, 2), enemy);
		Assert.Equal(ally, pm.GetQuestPlane(null, 1));
		Assert.Null(pm.GetQuestPlane(ally, 1));
		Assert.Null(pm.GetQuestPlane(null, 4));
		// From behind, looking along +z with a dot limit of 0.9, about 26 degrees, the ally and
		// enemy 1 lie on the axis and the Best queries return them, while the plain query returns
		// the player and enemy 0.
		Assert.Equal(GameObject.Find("Player"), pm.GetPlaneInCone(behind, Vector3.forward, 0.9f, 1));
		Assert.Equal(ally, pm.GetBestPlaneInCone(behind, Vector3.forward, 0.9f, 1));
		Assert.Equal(enemy[0], pm.GetPlaneInCone(behind, Vector3.forward, 0.9f, 2));
		Assert.Equal(enemy[1], pm.GetBestPlaneInCone(behind, Vector3.forward, 0.9f, 2));
		Assert.Equal(enemy[1], pm.GetMissionTarget());
	}

	[Theory]
	[InlineData(-60, 300, 275, 315)]
	[InlineData(60, 60, 85, 20.57)] // 7 + |85 - 180| / 7
	public void J5_HeadAimedTurretStaysInItsArcs(float headX, float headY, float yaw, float pitch)
	{
		CannonPlayerControl c = new GameObject("Turret").AddComponent<CannonPlayerControl>();
		c.head = new GameObject("Head").transform;
		// The body starts at yaw 180 and gets 5 s to follow the head. In the first row a head at
		// pitch -60 and yaw 300 leaves the barrel at 315, that is -45, and the body at 275, so
		// both are held inside their arcs.
		c.head.eulerAngles = new Vector3(headX, headY, 0);
		c.body = EngineHost.Child(c.gameObject, "Body").transform;
		c.barrel = EngineHost.Child(c.body.gameObject, "Barrel").transform;
		c.body.localEulerAngles = new Vector3(0, 180, 0);
		EngineHost.Run(5);
		Assert.Equal(yaw, c.body.localEulerAngles.y, 1);
		Assert.Equal(pitch, c.barrel.localEulerAngles.x, 1);
	}

	static int Overlays()
	{
		// A draw whose rect matches the screen width and height counts as a full-screen overlay.
		return EngineHost.drawn.Count(d => d.rect.width == Screen.width && d.rect.height == Screen.height);
	}

	[Fact]
	public void J6_HudShowsPlaneGunAndMissionValues()
	{
		LoadMission(1, pm => pm.squadron[0].pos = new Vector3(500, 200, 0));
		GameObject player = GameObject.Find("Player");
		Airplane plane = player.GetComponent<Airplane>();
		Cannon gun = player.GetComponent<Cannon>();
		Assert.NotNull(Object.FindObjectOfType(typeof(QuickMessageWindow)));
		// Adds the listed components before T, so they are present when T is added.
		T Hud<T>(params Type[] with) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			foreach (Type t in with) go.AddComponent(t);
			return go.AddComponent<T>();
		}
		AmmoLabel ammo = null;
		AirplaneHP hp = null;
		SpeedMeter speed = null;
		ReloadDisc reload = null;
		ReloadIcon reloadIcon = null;
		AttackIcon attackIcon = null;
		GUITimeLabel time = null;
		MissionObjectives objectives = null;
		HUD hud = null;
		EngineHost.Build(() =>
		{
			ammo = Hud<AmmoLabel>(typeof(TextMesh));
			ammo.cannon = gun;
			ColorByAmmoText ammoColor = ammo.gameObject.AddComponent<ColorByAmmoText>();
			ammoColor.plane = gun;
			ammoColor.color2 = Color.green;
			hp = Hud<AirplaneHP>(typeof(MeshRenderer));
			hp.plane = plane;
			hp.color2 = Color.green;
			speed = Hud<SpeedMeter>();
			speed.airplane = plane;
			reload = Hud<ReloadDisc>(typeof(MeshRenderer), typeof(UI_CircularProgressJS));
			reload.cannon = gun;
			reload.progress = reload.GetComponent<UI_CircularProgressJS>();
			reloadIcon = Hud<ReloadIcon>(typeof(MeshRenderer));
			reloadIcon.guiCamera = GameObject.Find("GUI").camera;
			attackIcon = Hud<AttackIcon>(typeof(MeshRenderer));
			time = Hud<GUITimeLabel>(typeof(TextMesh));
			objectives = Hud<MissionObjectives>(typeof(TextMesh));
			Hud<FPS>();
			hud = Hud<HUD>(typeof(TextMesh));
		});

		// One second of held fire uses 2 of 60 rounds: the label reads 58 and its colour is 58/60
		// of the way to green.
		EngineHost.MouseButton(0, true);
		EngineHost.Run(1);
		TextMesh ammoText = ammo.GetComponent<TextMesh>();
		Assert.Equal("58", ammoText.text);
		Assert.Equal(Color.Lerp(new Color(), Color.green, 58 / 60f), ammoText.color);
		Assert.True(attackIcon.renderer.enabled);
		Assert.False(reloadIcon.renderer.enabled);
		// The needle turns -50 degrees per unit of speed percent; 360 is taken off because
		// eulerAngles reports a negative angle wrapped into 0 to 360.
		Assert.Equal(-50 * plane.GetSpeedPercent(), speed.transform.localEulerAngles.z - 360, 1);
		Assert.Contains(EngineHost.drawn, d => d.text == "50.00");
		Assert.Equal(1, Overlays());
		Assert.Equal(Camera.main.transform, hud.transform.parent);
		Assert.Equal("Controls: 1\nClouds: True\nVolume: 1", hud.GetComponent<TextMesh>().text);

		// Held reload: the disc shows the time left.
		EngineHost.MouseButton(0, false);
		// With the right button held, after 1 s there are 0.5 s of reload left and the disc cutoff
		// is 2/3, which is 1 s out of 1 + 0.5 s.
		EngineHost.MouseButton(1, true);
		EngineHost.Mouse(new Vector3(1000, 300, 0));
		EngineHost.Run(1);
		Assert.True(reloadIcon.renderer.enabled && !attackIcon.renderer.enabled);
		Assert.Equal(0.5f, gun.reloadTimeLeft, 2);
		Assert.Equal(2 / 3f, reload.renderer.material.GetFloat("_Cutoff"), 2);
		Assert.Equal(0, Overlays());
		Assert.Contains("Enemy scouts", objectives.GetComponent<TextMesh>().text);

		EngineHost.MouseButton(1, false);
		// A 40-point hit sets the HP colour 0.6 of the way to green and brings one full-screen
		// overlay for about a second; by then the quick message window is also gone.
		plane.Hit(40f);
		EngineHost.Frame();
		Assert.Equal(Color.Lerp(new Color(), Color.green, 0.6f), hp.renderer.material.color);
		Assert.Equal(1, Overlays());
		EngineHost.Run(1);
		Assert.Equal(0, Overlays());
		Assert.Null(Object.FindObjectOfType(typeof(QuickMessageWindow)));
		// Three one-second runs have passed, shown as 0:03.
		Assert.Equal("0:03", time.GetComponent<TextMesh>().text);
		Assert.Empty(EngineHost.errors);
	}

	static void Radar()
	{
		EngineHost.Prefab("RadarArrows/RadarArrowPrediction");
		foreach (string n in new[] { "enemy", "enemy_target" })
			EngineHost.Register("RadarArrows/" + n, new Texture { name = n });
	}

	static string Marks()
	{
		// Textures with an empty name are skipped, and positions are rounded so tiny float
		// differences don't change the string.
		return string.Join(" ", EngineHost.drawn.Where(d => d.texture.name != "").Select(d => d.texture.name + "@" + Math.Round(d.rect.x) + "," + Math.Round(d.rect.y)));
	}

	[Fact]
	public void J7_LookCameraIsDraggedAndRadarMarksEnemies()
	{
		// Enemies ahead of the camera but clear of the player's line of fire.
		LoadMission(1, pm => pm.squadron[0].pos = new Vector3(100, 200, -420));
		Radar();
		GameObject cam = GameObject.Find("Main Camera");
		cam.transform.position = new Vector3(100, 200, -600);
		// The head starts looking 8 degrees up; the viewer's head sensor goes in 2D.
		cam.transform.eulerAngles = new Vector3(-8, 0, 0);
		cam.AddComponent<OpenDiveSensor>();
		Camera2D look = cam.AddComponent<Camera2D>();
		look.pCamera = cam;
		look.pCameraR = new GameObject("R");
		look.pCameraL = new GameObject("L");
		// The first frame shows the 2D set-up: RadarArrows has been added, the head sensor removed
		// and the right eye's camera switched off.
		EngineHost.Frame();
		Assert.NotNull(cam.GetComponent<RadarArrows>());
		Assert.Null(cam.GetComponent<OpenDiveSensor>());
		Assert.False(look.pCameraR.activeSelf);
		Assert.Equal("enemy@604,412 enemy@604,412", Marks());
		Transform hidable = GameObject.Find("GUI").transform.FindChild("Hidable");
		Assert.Equal(2, hidable.childCount);
		Assert.True(hidable.GetChild(1).gameObject.activeSelf);

		// A drag across the whole screen height turns 50 degrees.
		EngineHost.MouseButton(0, true);
		EngineHost.Frame();
		// Moving the held mouse to x 720 turns the yaw from 0 to 50 and leaves the pitch at 352,
		// the starting -8.
		EngineHost.Mouse(new Vector3(720, 0, 0));
		EngineHost.Frame();
		Assert.Equal(50, cam.transform.eulerAngles.y, 1);
		Assert.Equal(352, cam.transform.eulerAngles.x, 1);
		Assert.Equal("enemy@0,395 enemy@0,395", Marks());
		Assert.False(hidable.GetChild(0).gameObject.activeSelf);
		// On Android the touches are used instead: a 1000-pixel vertical move lowers the pitch
		// reading from 352 to 301 and leaves the yaw at 50.
		EngineHost.SetPlatform(RuntimePlatform.Android);
		EngineHost.Touches(new Touch { position = new Vector2(1000, 0) });
		EngineHost.Frame();
		EngineHost.Touches(new Touch { position = new Vector2(1000, 1000), phase = TouchPhase.Moved });
		EngineHost.Frame();
		Assert.Equal(50, cam.transform.eulerAngles.y, 1);
		Assert.Equal(301, cam.transform.eulerAngles.x, 1);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J7_RadarMarksClampToTheEdgeAndFarOnesShowOnlyForQuests()
	{
		Settings.mode3D = false;
		Radar();
		// A bare player, a GUI camera with a Hidable child and a camera with RadarArrows are
		// enough here, without a loaded mission.
		LoadPlayer.playerGO = new GameObject("Player");
		EngineHost.Child(Make("GUI", typeof(Camera)), "Hidable");
		Make("Cam", typeof(Camera), typeof(RadarArrows));
		Vector3[] at = { new Vector3(100, 0, 10), new Vector3(0, 100, 10), new Vector3(100, 100, 10), new Vector3(-100, -50, 10), new Vector3(0, 0, 2000), new Vector3(300, 0, 2000), new Vector3(30, 10, -10) };
		for (int i = 0; i < at.Length; i++)
		{
			Targetable t = new GameObject("T").AddComponent<Targetable>();
			t.transform.position = at[i];
			t.SetQuest(i == 4);
		}
		EngineHost.Frame();
		// Off screen right, above, up-right, low left and behind up-right: on the edge, along the line
		// from the centre.
		// Of the two far ones only the quest target is marked.
		Assert.Equal("enemy@1208,324 enemy@604,0 enemy@928,0 enemy@0,626 enemy_target@604,324 enemy@1208,123", Marks());

		// With only far enemies left, after 5 s unmarked the nearest is marked, and the mark goes to
		// whichever is nearest now.
		Targetable far = null;
		foreach (Targetable t in Object.FindObjectsOfType(typeof(Targetable)))
			if (t.transform.position == at[5])
				far = t;
			else
				Object.Destroy(t.gameObject);
		// The kept target at (300, 0, 2000) is about 2022 away and the new one about 2121, so
		// after 6 s the kept one is marked, right of centre. Moved to z 3000 it is about 3015
		// away, and the mark moves left to the new one.
		new GameObject("T").AddComponent<Targetable>().transform.position = new Vector3(-300, 0, 2100);
		EngineHost.Run(6);
		Assert.Equal("enemy@698,324", Marks());
		far.transform.position = new Vector3(300, 0, 3000);
		EngineHost.Run(0.1f);
		Assert.Equal("enemy@515,324", Marks());
		Assert.Empty(EngineHost.errors);
	}
}
