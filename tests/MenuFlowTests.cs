/*
 * Exercises the pause menu, end-of-mission buttons, hangar mission map, game-mode screens and
 * saved settings by building scenes on the EngineHost and advancing time. The tests then check
 * Settings, PlayerPrefs, Time.timeScale, SceneLoader.sceneToLoad and the loaded level name. Menu,
 * Stars, Button and Hangar assemble the shared scene parts. Hangar builds the map inside
 * EngineHost.Build, lets a caller's extra action add objects in the same build, and then runs one
 * Frame. MissionButton finds the mission buttons the map cloned from its prefab. Scene changes
 * pass through the loading scene after roughly a second of fade.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// J8 to J11: pause menu, leaving a finished mission, the hangar mission map, game mode and settings.
/// </summary>
public class MenuFlowTests : EngineTest
{
	/// <summary>
	/// Green marks the last unlocked mission button and this dark red the first locked one, as J10
	/// compares.
	/// </summary>
	static readonly Color green = new Color(0, 1, 0), red = new Color(0.5f, 0, 0);

	[Fact]
	public void J8_PauseFreezesTheMissionAndContinueResumesIt()
	{
		// The menu scene carries its own BackButton aimed at level 1, which the still-held Escape
		// key must not trigger.
		EngineHost.Scene("menu", () => new GameObject("Back").AddComponent<BackButton>().levelToLoad = 1);
		LoadMission();
		// The untagged loop stands for an effect and the Music-tagged one for music; pause should
		// stop only the effect.
		AudioSource engine = Looped("Untagged"), music = Looped("Music");
		GameObject menu = new GameObject("Menu"), pause = Make("Pause", typeof(NoteMenu));
		GameObject resume = Make("Resume", typeof(ContinueButton), typeof(FastForward), typeof(BackButton));
		menu.SetActive(false);
		pause.GetComponent<NoteMenu>().Menu = menu;
		resume.GetComponent<ContinueButton>().MenuToHide = menu;
		// The start position shows that the plane does not move while paused.
		Vector3 at = LoadPlayer.playerGO.transform.position;

		pause.SendMessage("OnMouseDown");
		// Half a second after the click the menu is up, time is frozen, the click sound plays, the
		// HUD's hidable part is hidden and only music keeps playing.
		EngineHost.Run(0.5f);
		Assert.True(menu.activeSelf && Settings.pause && GlobalAudio.instance.audioSources[0].isPlaying);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(at, LoadPlayer.playerGO.transform.position);
		Assert.True(music.isPlaying && !engine.isPlaying && !GUI2D.instance.hidable.activeSelf);

		resume.SendMessage("OnMouseDown");
		Assert.False(menu.activeSelf || Settings.pause);
		Assert.Equal(1, Time.timeScale);
		Assert.True(engine.isPlaying && GUI2D.instance.hidable.activeSelf);

		// Each new press of F toggles the time scale between 1 and 5, so press, release and press
		// again ends at 1.
		EngineHost.Key("F", true);
		EngineHost.Frame();
		Assert.Equal(5, Time.timeScale);
		EngineHost.Key("F", false);
		EngineHost.Frame();
		EngineHost.Key("F", true);
		EngineHost.Frame();
		Assert.Equal(1, Time.timeScale);

		// From a frozen game, Escape with levelToLoad not yet set quits and puts the time scale
		// back to 1. With levelToLoad 0, a new press loads the menu.
		Time.timeScale = 0;
		EngineHost.Key("Escape", true);
		EngineHost.Frame();
		Assert.True(EngineHost.quit);
		Assert.Equal(1, Time.timeScale);
		resume.GetComponent<BackButton>().levelToLoad = 0;
		EngineHost.Key("Escape", false);
		EngineHost.Frame();
		EngineHost.Key("Escape", true);
		EngineHost.Frame();
		Assert.Equal("menu", Application.loadedLevelName);
		// The key still held in the menu takes it no further back.
		EngineHost.Run(0.1f);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J9_StarsShowInTurnThenNextMissionLoadsThroughTheLoadingScene()
	{
		// The loading scene gets a LoadingScene so the test can follow the switch on to the
		// mission.
		EngineHost.Scene("loading", () => new GameObject("Loader").AddComponent<LoadingScene>());
		PlayerPrefs.SetInt("MissionIndex", 2);
		ProgressManager.SetStars(1, 2, GameMode.Arcade);
		Menu();
		StarBar bar = Stars(typeof(StarBarAnimated));
		// Stars appear one at a time: at 1.1 s only the first has the active material and the
		// second none, and by 3.1 s the second is active and the third inactive.
		EngineHost.Run(1.1f);
		Assert.Same(bar.materialActive, bar.stars[0].renderer.sharedMaterial);
		Assert.Null(bar.stars[1].renderer.sharedMaterial);
		EngineHost.Run(2);
		Assert.Same(bar.materialActive, bar.stars[1].renderer.sharedMaterial);
		Assert.Same(bar.materialInactive, bar.stars[2].renderer.sharedMaterial);

		// The first frame draws a textured overlay, then the loading scene arrives within 1.1 s
		// and missionTemplate within 3.2 s more.
		Make("Next", typeof(NextMissionButton2D)).SendMessage("OnMouseDown");
		EngineHost.Frame();
		Assert.NotNull(EngineHost.drawn.Find(d => d.texture != null));
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "loading", 1.1f));
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "missionTemplate", 3.2f));
		Assert.Empty(EngineHost.errors);
	}

	/// <summary>
	/// Next from mission 5 goes to the hangar, and retry on 20 reloads the mission scene. The menu
	/// button leads to the hangar, except from mission 20, where it goes to credits_hangar.
	/// </summary>
	[Theory]
	[InlineData(typeof(NextMissionButton2D), 5, "hangar")]
	[InlineData(typeof(RetryMissionButton2D), 20, "missionTemplate")]
	[InlineData(typeof(BackToMenuButton2D), 19, "hangar")]
	[InlineData(typeof(BackToMenuButton2D), 20, "credits_hangar")]
	public void J9_ButtonsPickTheSceneByMission(Type button, int mission, string scene)
	{
		PlayerPrefs.SetInt("MissionIndex", mission);
		Menu();
		// The menu button works from the paused game too.
		if (button == typeof(BackToMenuButton2D)) Time.timeScale = 0;
		Make("Button", button).SendMessage("OnMouseDown");
		// About a second of fade comes before the loading scene, which then holds the chosen scene
		// in SceneLoader.sceneToLoad.
		EngineHost.Run(1.02f);
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal(scene, SceneLoader.sceneToLoad);
	}

	[Fact]
	public void J10_ChoosingMissionAndPlaneOnTheMapStartsTheMission()
	{
		// The saved index 7 is past what the saved stars unlock, so Start pulls it back to 1. The
		// kill count stored under DestroyedPlane3 shows as 7 on the score table's fifth line.
		PlayerPrefs.SetInt("MissionIndex", 7);
		PlayerPrefs.SetInt("PlaneUnlocked1", 1);
		PlayerPrefs.SetInt("DestroyedPlane3", 7);
		// Two Arcade stars on mission 0 unlock a second mission, so missionsUnlocked is 2.
		ProgressManager.SetStars(0, 2, GameMode.Arcade);
		GameObject plane = null;
		GameObject[] info = { new GameObject("Info1"), new GameObject("Info2") };
		ScaleBar scale = null;
		ScoreTable table = null;
		MissionManager map = Hangar(false, () =>
		{
			plane = Button("SetPlaneIndex", 1);
			// With only PlaneUnlocked1 saved, Lock2 is removed and Lock3 stays.
			for (int n = 2; n < 4; n++) new GameObject("Lock" + n).AddComponent<LockPlane>().no = n;
			new GameObject("Details").AddComponent<AirplaneDetails>().planeInfo = info;
			scale = new GameObject("Speed").AddComponent<ScaleBar>();
			// For the starting plane, paramNum 2 gives the bar an x scale of 0.7.
			scale.paramNum = 2;
			table = Text("Kills").gameObject.AddComponent<ScoreTable>();
			table.textNum = Text("Numbers");
		});
		Assert.Equal(2, MissionManager.missionsUnlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("MissionIndex"));
		Assert.Equal("Mission 2", map.textName.text);
		Assert.Equal("Scout", map.textPlane.text);
		Assert.Equal(green, MissionButton(1).renderer.material.color);
		Assert.Equal(red, MissionButton(2).renderer.material.color);
		// Start also records achievement progress: one completed mission and two Arcade stars.
		Assert.Equal(1, PlayerPrefs.GetInt("ach_id02_completemission"));
		Assert.Equal(2, PlayerPrefs.GetInt("ach_id05_arcade15stars"));
		Assert.Null(GameObject.Find("Lock2"));
		Assert.NotNull(GameObject.Find("Lock3"));
		Assert.Equal(0.7f, scale.transform.localScale.x, 4);
		Assert.Equal("7", table.textNum.text.Split('\n')[4]);
		Assert.True(info[0].activeSelf && !info[1].activeSelf);

		// Button 0 selects the first mission, updating the index, name and description and setting
		// the star bar to two of three.
		MissionButton(0).SendMessage("OnMouseDown");
		Assert.Equal(0, PlayerPrefs.GetInt("MissionIndex"));
		Assert.Equal("Mission 1", map.textName.text);
		Assert.Equal("Learn to fly!\nShoot down the training targets.", map.textDescr.text);
		Assert.Same(map.starBar.materialActive, map.starBar.stars[1].renderer.sharedMaterial);
		Assert.Same(map.starBar.materialInactive, map.starBar.stars[2].renderer.sharedMaterial);
		// After a second the plane button (paramInt 1) picks plane 1; 0.2 s later the markers and
		// info panels have swapped.
		EngineHost.Run(1);
		plane.SendMessage("OnMouseDown");
		EngineHost.Run(0.2f);
		// The marker of the new plane takes the old one's place on mission 1.
		Assert.Equal(new Vector3(0, 0, 0.3f), map.pionki[1].transform.position);
		Assert.Equal(1, PlayerPrefs.GetInt("PlaneIndex"));
		Assert.Equal("Fighter", map.textPlane.text);
		Assert.True(map.pionki[1].activeSelf && !map.pionki[0].activeSelf);
		Assert.True(info[1].activeSelf && !info[0].activeSelf);

		// Starting from the first mission leads through loading to the tutorial scene.
		map.startButton.SendMessage("OnMouseDown");
		EngineHost.Run(1.02f);
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal("tutorial", SceneLoader.sceneToLoad);
		Assert.Empty(EngineHost.errors);
	}

	/// <summary>
	/// Each row gives saved star keys as name=value pairs, the mode and the expected count. For
	/// example, Arcade with star_a_1=1 unlocks 3, while Simulator ignores star_a_0=3 and unlocks
	/// only 1.
	/// </summary>
	[Theory]
	[InlineData(true, GameMode.Arcade, "", 20)]
	[InlineData(false, GameMode.Arcade, "", 1)]
	[InlineData(false, GameMode.Arcade, "star_a_0=0 star_a_1=1", 3)]
	[InlineData(false, GameMode.Simulator, "star_s_0=0 star_a_0=3", 1)]
	[InlineData(false, GameMode.Simulator, "star_s_0=1", 2)]
	[InlineData(false, GameMode.Arcade, "star_a_0=1 star_a_1=1 star_a_2=1 star_a_3=1 star_a_4=1", 5)]
	public void J10_MissionsUnlockByModeRules(bool all, GameMode mode, string stars, int unlocked)
	{
		foreach (string s in stars.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			PlayerPrefs.SetInt(s.Split('=')[0], int.Parse(s.Split('=')[1]));
		// Index 19 is at or past the last unlocked index in every row, so it is expected back as
		// unlocked - 1.
		PlayerPrefs.SetInt("MissionIndex", 19);
		Settings.gameMode = mode;
		Hangar(all);
		Assert.Equal(unlocked, MissionManager.missionsUnlocked);
		Assert.Equal(unlocked - 1, PlayerPrefs.GetInt("MissionIndex"));
		Assert.Equal(green, MissionButton(unlocked - 1).renderer.material.color);
		// The button after the last unlocked one is red unless all 20 are open.
		if (unlocked < 20) Assert.Equal(red, MissionButton(unlocked).renderer.material.color);
	}

	[Fact]
	public void J10_LockedPlaneIsNotSaved()
	{
		MissionManager map = Hangar();
		// Plane 1 is still locked, so choosing it leaves PlaneIndex at 0.
		map.SetPlaneIndex(1);
		Assert.Equal(0, PlayerPrefs.GetInt("PlaneIndex"));
		// Planes unlock in order: plane 3 is still locked after plane 4.
		PlayerPrefs.SetInt("PlaneUnlocked1", 1);
		PlayerPrefs.SetInt("PlaneUnlocked3", 1);
		map.SetPlaneIndex(1);
		// With both keys saved, plane 1 is accepted but plane 2 is not, so the index stays 1 and
		// marker 2 stays hidden.
		map.SetPlaneIndex(2);
		Assert.Equal(1, PlayerPrefs.GetInt("PlaneIndex"));
		Assert.Equal("Fighter", map.textPlane.text);
		Assert.False(map.pionki[2].activeSelf);
	}

	[Fact]
	public void J10_StarsAreKeptPerModeAndOnlyRaised()
	{
		// A saved 0 in Simulator still counts as completed, while mission 4 with nothing saved
		// does not. In Arcade, 2 then 1 leaves 2, and 3 replaces it.
		ProgressManager.SetStars(3, 0, GameMode.Simulator);
		ProgressManager.SetStars(3, 2, GameMode.Arcade);
		ProgressManager.SetStars(3, 1, GameMode.Arcade);
		Assert.Equal(2, ProgressManager.GetStars(3, GameMode.Arcade));
		ProgressManager.SetStars(3, 3, GameMode.Arcade);
		Assert.Equal(3, ProgressManager.GetStars(3, GameMode.Arcade));
		Assert.Equal(0, ProgressManager.GetStars(3, GameMode.Simulator));
		Assert.True(ProgressManager.IsMissionCompleted(3, GameMode.Simulator));
		Assert.False(ProgressManager.IsMissionCompleted(4, GameMode.Arcade));
	}

	[Fact]
	public void J11_ModeIsChosenOnFirstRunSwitchedInTheHangarAndSettingsApply()
	{
		// One Simulator star on mission 0 unlocks a second mission while the hangar runs in
		// Simulator mode, but only one after the switch to Arcade.
		ProgressManager.SetStars(0, 1, GameMode.Simulator);
		Menu();
		GameObject[] p = new GameObject[8];
		for (int i = 0; i < 8; i++) p[i] = new GameObject("Panel" + i);
		// Both mode buttons share p0 and p1 as descriptions and p2 and p3 as markers, and p4 to p7
		// are the confirm button's settings screens.
		GameObject[] b = { new GameObject("Arcade"), new GameObject("Simulator"), EngineHost.Child(new GameObject("Screens"), "Confirm") };
		EngineHost.Build(() =>
		{
			for (int i = 0; i < 2; i++)
			{
				StartScreenSetMode m = b[i].AddComponent<StartScreenSetMode>();
				m.arcade = b[0];
				m.simulator = b[1];
				m.arcadeDescription = p[0];
				m.simulatorDescription = p[1];
				m.arcadeActive = p[2];
				m.simulatorActive = p[3];
			}
			StartSettingsConfirmButton c = b[2].AddComponent<StartSettingsConfirmButton>();
			c.startSettingScreen = p[4];
			c.startSettingScreenLite = p[5];
			c.settingScreen = p[6];
			c.settingScreenLite = p[7];
		});
		EngineHost.Frame();
		// On first run Arcade shows as chosen, and of the four settings screens only
		// startSettingScreenLite survives.
		Assert.True(p[0].activeSelf && p[2].activeSelf && !p[1].activeSelf && !p[3].activeSelf);
		Assert.True(p[4] == null && p[5] != null && p[6] == null && p[7] == null);
		// Choosing Simulator swaps descriptions and markers, and confirming saves GameMode 1 and
		// heads for the hangar.
		b[1].SendMessage("OnMouseDown");
		Assert.True(p[1].activeSelf && p[3].activeSelf && !p[0].activeSelf && !p[2].activeSelf);
		b[2].SendMessage("OnMouseDown");
		EngineHost.Run(1.02f);
		Assert.Equal("hangar", SceneLoader.sceneToLoad);
		Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));

		Menu();
		GameObject[] m = { new GameObject("Arcade"), new GameObject("Simulator"), new GameObject("ArcadeOn"), new GameObject("SimulatorOn") };
		// SimulatorOn starts hidden, so the hangar's Start can be seen to show it for the saved
		// Simulator mode.
		m[3].SetActive(false);
		MissionManager map = Hangar(false, () =>
		{
			for (int i = 0; i < 2; i++)
			{
				SetMode s = m[i].AddComponent<SetMode>();
				s.arcade = m[0];
				s.simulator = m[1];
				s.arcadeActive = m[2];
				s.simulatorActive = m[3];
			}
		});
		Assert.Equal(2, MissionManager.missionsUnlocked);
		Assert.True(m[3].activeSelf && !m[2].activeSelf);
		m[0].GetComponent<SetMode>().starBar = map.starBar;
		// Switching to Arcade saves GameMode 0, recounts unlocked missions to 1 and swaps the
		// markers.
		m[0].SendMessage("OnMouseDown");
		Assert.Equal(GameMode.Arcade, Settings.gameMode);
		Assert.Equal(0, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal(1, MissionManager.missionsUnlocked);
		Assert.True(m[2].activeSelf && !m[3].activeSelf);

		// These calls store clouds off, volume 0.4, sensitivity 0.25 and, through ControlsT,
		// control scheme 2.
		MissionSettings options = new GameObject("Options").AddComponent<MissionSettings>();
		options.SetClouds(0);
		options.SetSound(0.4f);
		options.SetSensivity(0.25f);
		options.ControlsT();
		// The next run of the program reads the saved file.
		Restart();
		// Clearing PlayerPrefs' private static data field drops its in-memory copy, so the values
		// are read back from storage.
		typeof(PlayerPrefs).GetField("data", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		MissionSettings mission = new GameObject("Mission").AddComponent<MissionSettings>();
		mission.clouds = new GameObject("Clouds");
		// The mission's Start applies the reloaded values: listener volume, hidden clouds, input
		// sensitivity and controls.
		EngineHost.Frame();
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.False(mission.clouds.activeSelf);
		Assert.Equal(0.25f, mission.inputSensivity, 4);
		Assert.Equal(2, Settings.controls);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void J11_MissingSettingsReadAsDefaultsAndSavedZerosAsZero()
	{
		Settings.volume = Settings.accSensitivity = 0.5f;
		Settings.clouds = false;
		Settings.controls = 0;
		// With nothing saved, Load gives the defaults 1, true, 1 and 3, and music reads as on.
		Settings.Load();
		Assert.Equal((1f, true, 1, 3f), (Settings.volume, Settings.clouds, Settings.controls, Settings.accSensitivity));
		Assert.True(Settings.GetMusic());
		PlayerPrefs.SetInt("Music", 0);
		PlayerPrefs.SetInt("Sound", 0);
		Settings.volume = Settings.accSensitivity = 0;
		Settings.clouds = false;
		Settings.controls = 0;
		// Zeros saved explicitly load back as zeros, so a stored 0 is kept apart from a missing
		// key.
		Settings.Save();
		Settings.Load();
		Assert.Equal((0f, false, 0, 0f), (Settings.volume, Settings.clouds, Settings.controls, Settings.accSensitivity));
		Assert.False(Settings.GetMusic() || Settings.GetSound());
	}

	/// <summary>
	/// The object's tag lets pause tell music from effects. The source is already playing when
	/// returned.
	/// </summary>
	static AudioSource Looped(string tag)
	{
		GameObject go = new GameObject(tag) { tag = tag };
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = new AudioClip(tag, 1);
		a.loop = true;
		a.Play();
		return a;
	}

	/// <summary>
	/// Provides the GlobalAudio click sounds and the FadeInOut that the button tests wait on before
	/// a scene change.
	/// </summary>
	static void Menu()
	{
		Program.RegisterPrefabs();
		Object.Instantiate(Resources.Load("GlobalAudio"));
		new GameObject("Fade").AddComponent<FadeInOut>();
	}

	/// <summary>
	/// Stars start with no material and the two materials are distinct, so tests can see when and
	/// which one is assigned.
	/// </summary>
	static StarBar Stars(Type type)
	{
		StarBar bar = null;
		EngineHost.Build(() =>
		{
			bar = (StarBar)new GameObject("Stars").AddComponent(type);
			bar.stars = new GameObject[3];
			for (int i = 0; i < 3; i++)
				(bar.stars[i] = new GameObject("Star")).AddComponent<MeshRenderer>();
			bar.materialActive = new Material();
			bar.materialInactive = new Material();
		});
		return bar;
	}

	static TextMesh Text(string name)
	{
		return new GameObject(name).AddComponent<TextMesh>();
	}

	/// <summary>
	/// The button targets the object named Map with a command and int parameter and has a Label
	/// TextMesh child; Hangar also uses one as the map's button prefab.
	/// </summary>
	static GameObject Button(string command, int param)
	{
		GameObject b = new GameObject("Button");
		b.AddComponent<MeshRenderer>();
		EngineHost.Child(b, "Label").AddComponent<TextMesh>();
		UI_Button u = b.AddComponent<UI_Button>();
		u.objectName = "Map";
		u.command = command;
		u.paramInt = param;
		return b;
	}

	static UI_Button MissionButton(int i)
	{
		// The map's clones are named Button(Clone), which skips the prefab and other buttons named
		// Button; paramInt then picks the mission.
		return Array.Find((UI_Button[])Object.FindObjectsOfType(typeof(UI_Button)), b => b.name == "Button(Clone)" && b.paramInt == i);
	}

	/// <summary>The hangar's mission map, run through its Start: markers of missions 1-3 lie 0.4 apart.</summary>
	static MissionManager Hangar(bool all = false, Action extra = null)
	{
		MissionManager map = null;
		// The bar comes from its own build, so it exists before the map is wired to it.
		StarBar bar = Stars(typeof(StarBar));
		EngineHost.Build(() =>
		{
			GameObject go = new GameObject("Map");
			go.AddComponent<FadeInOut>();
			map = go.AddComponent<MissionManager>();
			map.activateAll = all;
			map.textName = Text("Name");
			map.textDescr = Text("Description");
			map.textPlane = Text("Plane");
			// The map clones this SetMission prefab once per mission, giving each clone its
			// mission in paramInt.
			map.buttonPrefab = Button("SetMission", 0);
			for (int i = 0; i < 3; i++)
			{
				(map.pionki[i] = new GameObject("Pionek" + i)).AddComponent<PionekMoveToPos>();
				// Mission spots are found by name, which puts mission 1's spot at (0, 0, 0.3).
				new GameObject("Map_Mission" + (i + 1) + "_prefab").transform.position = new Vector3(0.4f * i, 0, 0.3f);
			}
			map.pionek = map.pionki[0].transform;
			map.startButton = Button("StartMission", 0);
			map.startButton.SetActive(false);
			map.starBar = bar;
			map.unlockPlanes = go.AddComponent<UnclockPlanes>();
			// The caller's extra objects join the same build, ahead of the single Frame that runs
			// the map's Start.
			if (extra != null) extra();
		});
		EngineHost.Frame();
		return map;
	}
}
