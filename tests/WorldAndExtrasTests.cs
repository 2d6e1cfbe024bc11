/*
 * Exercises the scripts around the flying: level data and translations, render settings and
 * material swaps, the splash, image and credits scene chain, the interstitial ad, scenery
 * behaviours, an effect demo, free cameras and head-driven walking and flying. Most tests build
 * objects inside EngineHost.Build or Scene callbacks, step time and compare positions with Near.
 * The image tests write the same small PNG into streamingAssetsPath under the names their loaders
 * ask for.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// J15 to J21: level data and looks, splash and credits, ads, scenery, effect demo, free cameras, VR.
/// </summary>
public class WorldAndExtrasTests : EngineTest
{
	/// <summary>
	/// Vector2 arguments convert to Vector3 with z 0, so the same check serves texture offsets and
	/// scales.
	/// </summary>
	static void Near(Vector3 e, Vector3 a, float d = 0.01f)
	{
		Assert.True((e - a).magnitude < d, e + " vs " + a);
	}

	[Fact]
	public void J15_LevelsTextsEnvironmentNightAndTilesComeFromData()
	{
		Material night = new Material(), atlas = new Material();
		Material[] looks = { new Material(), new Material() };
		LevelConfigTest levels = null;
		RenderSettingsChanger env = null;
		MeshRenderer lamp = null, wall = null, roof = null;
		EngineHost.Build(() =>
		{
			levels = new GameObject("Levels").AddComponent<LevelConfigTest>();
			env = new GameObject("Env").AddComponent<RenderSettingsChanger>();
			// Set 0 keeps its defaults; Set(1), called after the first frame, applies the red fog,
			// green ambient light and density 0.01 and instantiates the Sky prefab.
			env.sets = new[] { new RenderSettingSet(), new RenderSettingSet { fogColor = Color.red, fogDensity = 0.01f, ambientLight = Color.green, skybox = EngineHost.Prefab("Sky") } };
			// With night on, the lamp takes the night material.
			new GameObject("Time").AddComponent<DayOrNight>().night = true;
			lamp = new GameObject("Lamp").AddComponent<MeshRenderer>();
			lamp.gameObject.AddComponent<ChangeMaterialIfNight>().mat = night;
			wall = new GameObject("Wall").AddComponent<MeshRenderer>();
			roof = new GameObject("Roof").AddComponent<MeshRenderer>();
			// ChangeMaterial gives wall and roof the same one of the two looks and then removes
			// itself from the wall.
			ChangeMaterial house = wall.gameObject.AddComponent<ChangeMaterial>();
			house.material = looks;
			house.mesh = new[] { wall, roof };
			MeshRenderer tile = new GameObject("Tile").AddComponent<MeshRenderer>();
			tile.sharedMaterial = atlas;
			MaterialOffset cell = tile.gameObject.AddComponent<MaterialOffset>();
			// Index 3 of a 2 by 2 grid is expected at offset (0.5, 0) with scale 0.5. Index 6 of a
			// 4 by 4 grid is expected on _AlphaTex at (0.5, 0.5) with scale 0.25. Both fit column
			// = index mod width and row = index div width, counted from the top.
			cell.tile = new Vector3(2, 2, 3);
			cell.aTile = new Vector3(4, 4, 6);
		});
		EngineHost.Frame();
		env.Set(1);

		Assert.Equal("mission2", levels.missions[1].name);
		Assert.StartsWith("Bring down the zeppelin.", levels.missions[19].desc);
		PlayerPrefs.SetInt("MissionIndex", 2);
		Assert.StartsWith("Intercept the enemy patrol.", LevelConfig.GetObjectives());
		Assert.Equal("Kills", Trl.Get("tKills"));
		Assert.True(RenderSettings.fogColor == Color.red && RenderSettings.ambientLight == Color.green && RenderSettings.fogDensity == 0.01f);
		Assert.NotNull(GameObject.Find("Sky(Clone)"));
		Assert.Same(night, lamp.sharedMaterial);
		Assert.Same(wall.sharedMaterial, roof.sharedMaterial);
		Assert.Contains(wall.sharedMaterial, looks);
		Assert.Null(wall.GetComponent<ChangeMaterial>());
		Near(new Vector2(0.5f, 0), atlas.GetTextureOffset("_MainTex"));
		Near(new Vector2(0.5f, 0.5f), atlas.GetTextureScale("_MainTex"));
		Near(new Vector2(0.5f, 0.5f), atlas.GetTextureOffset("_AlphaTex"));
		Near(new Vector2(0.25f, 0.25f), atlas.GetTextureScale("_AlphaTex"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J15_LevelLookupsThatMissGiveNullOrThrow()
	{
		// For index 20 GetLevel returns null and GetObjectives throws NullReferenceException,
		// which the test pins down; an unknown text key gives null.
		Assert.Null(LevelConfig.Instance().GetLevel(20));
		Assert.Null(Trl.Get("tNoSuchText"));
		PlayerPrefs.SetInt("MissionIndex", 20);
		Assert.Throws<NullReferenceException>(() => LevelConfig.GetObjectives());
	}

	// A 3x2 PNG image.
	static readonly byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR42mP4z8AAQQxwFgBB0gX7b/EWxwAAAABJRU5ErkJggg==");

	[Fact]
	public void J16_SplashImagesAndCreditsLeadToTheHangar()
	{
		Directory.CreateDirectory(Application.streamingAssetsPath);
		foreach (string f in new[] { "a.png", "b.png" })
			File.WriteAllBytes(Path.Combine(Application.streamingAssetsPath, f), png);
		Material ma = new Material(), mb = new Material();
		JPG_Load_to_material a = null, b = null;
		MeshRenderer photo = null;
		EngineHost.Scene("images", () =>
		{
			GameObject go = new GameObject("Images");
			a = go.AddComponent<JPG_Load_to_material>();
			a.fileName = "a.png";
			a.material = new[] { ma };
			b = go.AddComponent<JPG_Load_to_material>();
			b.fileName = "b.png";
			b.material = new[] { mb };
			JPG_WaitForAll wait = go.AddComponent<JPG_WaitForAll>();
			wait.loadings = new[] { a, b };
			wait.scene = "credits";
			photo = new GameObject("Photo").AddComponent<MeshRenderer>();
			// Asked for "A.PNG" while the file is a.png, the photo still gets the image, as its
			// 2-pixel height shows below.
			photo.gameObject.AddComponent<JPG_load_to_object>().fileName = "A.PNG";
		});
		CreditsFadeInFadeOut credits = null;
		CreditsLogoFadeIn logo = null;
		TextMesh[] lines = new TextMesh[2];
		EngineHost.Scene("credits", () =>
		{
			credits = new GameObject("Credits").AddComponent<CreditsFadeInFadeOut>();
			credits.texts = new TextMeshGroup[2];
			for (int i = 0; i < 2; i++)
			{
				credits.texts[i] = new GameObject("Text" + i).AddComponent<TextMeshGroup>();
				lines[i] = EngineHost.Child(credits.texts[i].gameObject, "Line").AddComponent<TextMesh>();
			}
			credits.displayTime = 1;
			credits.credistLogoFadeIn = logo = new GameObject("Logo").AddComponent<CreditsLogoFadeIn>();
			logo.enabled = false;
			logo.logo = logo.gameObject.AddComponent<MeshRenderer>();
			logo.text = logo.gameObject.AddComponent<TextMesh>();
		});
		GUITexture splash = null;
		EngineHost.Build(() =>
		{
			splash = new GameObject("Splash").AddComponent<GUITexture>();
			splashscreen s = splash.gameObject.AddComponent<splashscreen>();
			s.guiObject = splash;
			s.nextscene = "images";
		});

		// At 1.6 s the splash texture is half faded, and the images scene loads at about 3 s.
		EngineHost.Run(1.6f);
		Assert.Equal(0.5f, splash.color.a, 2);
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "images", 1.5f));
		Assert.InRange(Time.time, 2.95f, 3.1f);
		// The two loads run in turn: a finishes while b is still pending, and b finishes within
		// the next second.
		Assert.True(EngineHost.RunUntil(() => a.done, 1));
		Assert.False(b.done);
		Assert.Equal(3, ma.mainTexture.width);
		Assert.Equal(2, photo.material.mainTexture.height);
		Assert.True(EngineHost.RunUntil(() => b.done, 1));
		Assert.Equal(3, mb.mainTexture.width);
		float loaded = Time.time;
		// The credits scene follows about 3 s after the last image is done.
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "credits", 4));
		Assert.InRange(Time.time - loaded, 2.95f, 3.1f);

		// Half a second in, the first text is at half alpha; 3 s later it has faded out and the
		// second text is partly in.
		EngineHost.Run(0.5f);
		Assert.Equal(0.5f, lines[0].color.a, 1);
		EngineHost.Run(3);
		Assert.Equal(1, credits.textIndex);
		Assert.Equal(0f, lines[0].color.a, 1);
		Assert.InRange(lines[1].color.a, 0.3f, 0.6f);
		Assert.False(logo.enabled);
		// The logo script enables itself only after the texts; then the loading scene is entered
		// with the hangar next and the logo text fully opaque.
		Assert.True(EngineHost.RunUntil(() => logo.enabled, 3));
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "loading", 2));
		Assert.Equal("hangar", SceneLoader.sceneToLoad);
		Assert.Equal(1f, logo.text.color.a);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J16_ImageLoadCutOffByADestroyLeavesTheQueueFree()
	{
		Directory.CreateDirectory(Application.streamingAssetsPath);
		File.WriteAllBytes(Path.Combine(Application.streamingAssetsPath, "a.png"), png);
		GameObject cut = Make("Cut", typeof(MeshRenderer), typeof(JPG_load_to_object));
		cut.GetComponent<JPG_load_to_object>().fileName = "a.png";
		// One frame starts the first load before its object is destroyed; the second loader must
		// still finish within a second, so the cut-off load does not hold the queue.
		EngineHost.Frame();
		Object.Destroy(cut);
		GameObject next = Make("Next", typeof(MeshRenderer), typeof(JPG_load_to_object));
		next.GetComponent<JPG_load_to_object>().fileName = "a.png";
		Assert.True(EngineHost.RunUntil(() => next.renderer.enabled, 1));
		Assert.Equal(3, next.renderer.material.mainTexture.width);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void J17_InterstitialShowsOnceOnlyWhenAsked(bool showAd)
	{
		// showAd is static, so it is set before the component exists.
		ShowIntersitial.showAd = showAd;
		ShowIntersitial ad = Make("Ad", typeof(ShowIntersitial)).GetComponent<ShowIntersitial>();
		EngineHost.Run(0.1f);
		Assert.Equal(showAd ? 1 : 0, AdMobController.Instance.displayed);
		// Unity's == treats a destroyed object as null: the component is gone only when the ad was
		// shown.
		Assert.Equal(showAd, ad == null);
	}

	[Fact]
	public void J18_BattleSceneryEffectsLodCloudsAndRecentring()
	{
		GameObject player = null, near = null, far = null, shadow = null;
		Transform rig = null, other = null;
		ParticleEmitter cloud = null;
		EngineHost.Build(() =>
		{
			player = new GameObject("Player");
			LOD lod = new GameObject("Tower").AddComponent<LOD>();
			// The tower stands 300 from the player at the origin, which shows the far model; at
			// 150 away the near one shows, so the switch lies between those distances.
			lod.transform.position = new Vector3(0, 0, 300);
			lod.gk = new[] { near = EngineHost.Child(lod.gameObject, "Near"), far = EngineHost.Child(lod.gameObject, "Far") };
			shadow = new GameObject("Shadow");
			shadow.AddComponent<FollowPlayer>();
			ParticleController smoke = new GameObject("Smoke").AddComponent<ParticleController>();
			smoke.particle = EngineHost.Prefab("Puff");
			// Equal minimum and maximum make a puff every second; the first exists at 1.1 s and is
			// gone 2 s later.
			smoke.minTimeToSpawn = smoke.maxTimeToSpawn = 1;
			ResetPosition world = new GameObject("World").AddComponent<ResetPosition>();
			world.objects = new[] { rig = new GameObject("Rig").transform, other = new GameObject("Other").transform };
			// ResetPosition leaves the objects alone for the first 2.1 s. By 4.1 s both have moved
			// by the same (-500, 0, 500): the rig from (600, 5, -700) to (100, 5, -200) and the
			// other from the origin to (-500, 0, 500).
			rig.position = new Vector3(600, 5, -700);
			cloud = new GameObject("Cloud").AddComponent<ParticleEmitter>();
			cloud.transform.position = new Vector3(0, 30, 0);
			// The particle at height 45 gets a green value of 0.55 between the black and white
			// colours, while the one at the origin stays black.
			cloud.particles = new[] { new Particle { position = new Vector3(0, 45, 0) }, new Particle() };
			VolumetriccloudScript colours = cloud.gameObject.AddComponent<VolumetriccloudScript>();
			colours.CloudColor = Color.black;
			colours.CloudHighlight = Color.white;
		});

		EngineHost.Run(1.1f);
		Assert.True(far.activeSelf && !near.activeSelf);
		GameObject first = GameObject.Find("Puff(Clone)");
		Assert.NotNull(first);
		Assert.Equal(0.55f, cloud.particles[0].color.g, 3);
		Assert.True(cloud.particles[1].color == Color.black);
		player.transform.position = new Vector3(0, 0, 150);
		EngineHost.Run(1);
		Assert.True(near.activeSelf && !far.activeSelf);
		// The shadow ends at the player's new position.
		Near(player.transform.position, shadow.transform.position);
		EngineHost.Run(1);
		Assert.True(first == null);
		Assert.Equal(600, rig.position.x);
		EngineHost.Run(2);
		Near(new Vector3(100, 5, -200), rig.position);
		Near(new Vector3(-500, 0, 500), other.position);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J19_CasterAimsAtTheCursorHitFiresAndCyclesEffects()
	{
		GameObject[] muzzles = { EngineHost.Prefab("M0"), EngineHost.Prefab("M1"), EngineHost.Prefab("M2") };
		MGE_effectCaster caster = null;
		EngineHost.Build(() =>
		{
			GameObject cam = new GameObject("Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			Transform target = new GameObject("Target").AddComponent<BoxCollider>().transform;
			// The ray from the mouse meets the box's front face, at z 9.5 because a default
			// BoxCollider is 1 unit wide, and the aim object takes the box's 30-degree roll.
			target.position = new Vector3(0, 0, 10);
			target.rotation = Quaternion.Euler(0, 0, 30);
			caster = new GameObject("Gun").AddComponent<MGE_effectCaster>();
			caster.transform.position = new Vector3(2, 0, 0);
			caster.moveThis = new GameObject("Aim");
			caster.muzzleEffectPlace = new GameObject("Muzzle");
			caster.cartridgeEffectPlace = new GameObject("Ejector");
			caster.muzzleEffect = muzzles;
			caster.impactEffect = new[] { EngineHost.Prefab("Impact") };
			caster.cartridgeEffect = new[] { EngineHost.Prefab("Shell") };
			caster.guiMuzzleFireText = caster.gameObject.AddComponent<GUIText>();
			caster.guiImpactEffectText = caster.gameObject.AddComponent<GUIText>();
			caster.guiCartridgeEffectText = caster.gameObject.AddComponent<GUIText>();
		});
		EngineHost.Mouse(new Vector3(640, 360, 0));
		EngineHost.MouseButton(0, true);
		EngineHost.Run(1);

		Vector3 aim = caster.moveThis.transform.position;
		Near(new Vector3(0, 0, 9.5f), aim);
		Near(new Vector3(0, 0, 30), caster.moveThis.transform.eulerAngles);
		Near((aim - caster.transform.position).normalized, caster.transform.forward);
		// Held for one second at 0.3 s per shot.
		Assert.Equal(4, caster.muzzleEffectPlace.transform.childCount);
		Near(aim, GameObject.Find("Impact(Clone)").transform.position);
		Assert.NotNull(GameObject.Find("Shell(Clone)"));
		EngineHost.MouseButton(0, false);
		// s steps back from M0 round to M2. A w pressed in the frame s is released leaves M2, and
		// only after w is released and 0.1 s pass does w step forward from M2 round to M0.
		EngineHost.Key("s", true);
		EngineHost.Frame();
		Assert.Equal("M2", caster.guiMuzzleFireText.text);
		EngineHost.Key("s", false);
		EngineHost.Key("w", true);
		EngineHost.Frame();
		Assert.Equal("M2", caster.guiMuzzleFireText.text);
		EngineHost.Key("w", false);
		EngineHost.Run(0.1f);
		EngineHost.Key("w", true);
		EngineHost.Frame();
		Assert.Equal("M0", caster.guiMuzzleFireText.text);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J20_FreeCamerasFlyForwardAndMoveAndLookWithAxes()
	{
		GameObject fly = Make("Fly", typeof(CameraFlyScript));
		fly.transform.rotation = Quaternion.Euler(0, 90, 0);
		GameObject free = Make("Free", typeof(SimpleCameraMove));
		EngineHost.Axis("Horizontal", 1);
		EngineHost.Axis("Vertical", 0.5f);
		EngineHost.Run(1);
		// Turned to face +x, the fly camera moves 2 along x in one second; the free camera moves 5
		// units per second per full axis, giving (5, 0, 2.5).
		Near(new Vector3(2, 0, 0), fly.transform.position);
		Near(new Vector3(5, 0, 2.5f), free.transform.position);
		EngineHost.Axis("Horizontal", 0);
		EngineHost.Axis("Vertical", 0);
		EngineHost.Axis("Mouse X", 2);
		EngineHost.Axis("Mouse Y", 1);
		EngineHost.Run(0.2f);
		// Over 0.2 s, Mouse X 2 gives a yaw of 100 and Mouse Y 1 a pitch of 310, that is -50; both
		// fit 250 degrees per axis unit per second.
		Near(new Vector3(310, 100, 0), free.transform.eulerAngles, 0.05f);
	}

	[Fact]
	public void J21_PlayerWalksByKeysAutoWalksAndFliesWhereTheHeadLooks()
	{
		Transform head = new GameObject("Head").transform;
		// The head faces +x, so the walker driven by the Vertical axis goes along x and keeps z at
		// 0.
		head.rotation = Quaternion.Euler(0, 90, 0);
		GameObject walker = Make("Walker", typeof(CharacterMotor), typeof(MovePlayer));
		walker.GetComponent<MovePlayer>().pHead = head;
		GameObject auto = Make("Auto", typeof(CharacterMotor), typeof(MovePlayerAuto));
		Vector3 goal = new Vector3(3, 0, 4);
		auto.GetComponent<MovePlayerAuto>().MoveTo(new GameObject("Goal") { transform = { position = goal } });
		GameObject ship = Make("Ship", typeof(AudioSource), typeof(FlyPlayer));
		FlyPlayer fly = ship.GetComponent<FlyPlayer>();
		fly.constSpeed = 10;
		fly.pPlane = EngineHost.Child(ship, "Plane").transform;
		fly.pSpeedMeter = EngineHost.Child(ship, "Meter").transform;
		fly.pDirectionHorizontal = EngineHost.Child(ship, "Heading").transform;
		fly.pHead = new GameObject("VRHead").transform;
		// The head pitches up 20 degrees: the plane copies its forward, the speed drops to 1 - 0.9
		// × sin 20, about 0.69, and the ship climbs above 12 in 3 s.
		fly.pHead.rotation = Quaternion.Euler(-20, 0, 0);
		EngineHost.Axis("Vertical", 1);
		EngineHost.Run(3);

		Assert.True(walker.transform.position.x > 10);
		Assert.Equal(0, walker.transform.position.z, 3);
		Assert.True((goal - auto.transform.position).sqrMagnitude < 0.1f);
		Near(fly.pHead.forward, fly.pPlane.forward);
		Assert.Equal(1 - 0.9f * Mathf.Sin(20 * Mathf.Deg2Rad), fly.speed, 2);
		Assert.True(ship.transform.position.y > 12);

		Object.Destroy(walker);
		// In 2D, MovePlayer2D brings the new walker to about x 3 in half a second.
		Settings.mode3D = false;
		GameObject walker2D = Make("Walker2D", typeof(CharacterMotor), typeof(MovePlayer2D));
		walker2D.GetComponent<MovePlayer2D>().pHead = head;
		EngineHost.Run(0.5f);
		Near(new Vector3(3, 0, 0), walker2D.transform.position, 0.2f);
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData(0.5f, 0.3f, 0.1f, true)]
	[InlineData(0.5f, 0.3f, 0.3f, false)]
	[InlineData(0.2f, 0.2f, 0.1f, false)]
	[InlineData(0.9f, 0.3f, 0.1f, false)]
	public void J21_ShakeStartsAStepOnlyWhenUprightAndInTheBand(float x, float y, float z, bool walks)
	{
		GameObject walker = Make("Walker", typeof(CharacterMotor), typeof(MovePlayer));
		// The walker is its own head, so a step moves it along its own +z, and more than 0.5 there
		// counts as walking.
		walker.GetComponent<MovePlayer>().pHead = walker.transform;
		// Only (0.5, 0.3, 0.1) starts a step; raising z to 0.3, lowering x and y to 0.2 or raising
		// x to 0.9 stops it.
		EngineHost.Acceleration(new Vector3(x, y, z));
		EngineHost.Run(0.5f);
		Assert.Equal(walks, walker.transform.position.z > 0.5f);
	}

	[Fact]
	public void J21_RoomPlacesMonstersThatChaseHitAndRespawn()
	{
		GameObject addon = EngineHost.Prefab("Addon");
		string[] tags = { "SpawnMonster", "SpawnCollectable", "Untagged" };
		for (int i = 0; i < 3; i++)
		{
			// P0 to P2 sit at local (i, 0, 2) under the addon prefab, tagged for a monster, a
			// collectable and nothing.
			GameObject point = EngineHost.Child(addon, "P" + i);
			point.tag = tags[i];
			point.transform.localPosition = new Vector3(i, 0, 2);
		}
		GameObject bat = EngineHost.Prefab("Bat");
		bat.AddComponent<Monster>().expl = EngineHost.Prefab("Boom");
		Transform head = Make("head", typeof(FlashScreen)).transform;
		Room room = null;
		EngineHost.Build(() =>
		{
			room = new GameObject("Room").AddComponent<Room>();
			room.transform.position = new Vector3(10, 0, 0);
			// Chances of 100 make each tagged point spawn: the bat appears 0.3 above P0 at (10,
			// 0.3, 2) and the coin on P1 at (11, 0, 2).
			room.monsterChance = room.collectableChance = 100;
			room.Addons = new[] { addon };
			room.Monsters = new[] { bat };
			room.Collectables = new[] { EngineHost.Prefab("Coin") };
		});
		Transform monster = GameObject.Find("Bat(Clone)").transform;
		Assert.Equal(3, room.transform.childCount);
		Assert.Same(room.transform, monster.parent);
		Near(new Vector3(10, 0.3f, 2), monster.position);
		Near(new Vector3(11, 0, 2), GameObject.Find("Coin(Clone)").transform.position);

		EngineHost.Run(2);
		Assert.InRange(Vector3.Distance(head.position, monster.position), 67.5f, 68.5f);
		// A 49-point hit leaves the bat in place. Bringing the head within 0.5 of it moves it to y
		// -1000 on the next frame, spawns Boom and draws the flash.
		monster.GetComponent<Monster>().Hit(49);
		Assert.NotEqual(-1000, monster.position.y);
		head.position = monster.position + new Vector3(0.5f, 0, 0);
		EngineHost.Frame();
		float hit = Time.time;
		Assert.Equal(-1000, monster.position.y);
		Assert.NotNull(GameObject.Find("Boom(Clone)"));
		Assert.NotEmpty(EngineHost.drawn);
		// About 30 s later the bat returns at full scale, 70 from the head.
		Assert.True(EngineHost.RunUntil(() => monster.localScale == Vector3.one, 31));
		Assert.Equal(30, Time.time - hit, 0);
		Assert.Equal(70, Vector3.Distance(head.position, monster.position), 1);
		Assert.Empty(EngineHost.errors);
	}
}
