/*
 * Drives the menu, achievement and audio components through the EngineHost simulation, then checks
 * what each one leaves behind: screen visibility, head and player positions, stored achievement
 * progress, label text and which AudioSource is playing. Small static helpers build the scene
 * pieces. Each test then advances time with EngineHost.Frame, Run or RunUntil before it asserts.
 * Sounds puts five non-looping sources on a GlobalAudio object, and the tests expect index 0 to
 * start on a click and SOUND_ID.ALERT_2 to sound on the menu's first frame. Settings and
 * PlayerPrefs are static, so tests set the values they depend on before the first frame.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// J12 menu navigation, J13 achievements, J14 music and sound.
/// </summary>
public class MenuAchievementAudioTests : EngineTest
{
	/// <summary>
	/// Creates a fresh active GameObject with the given name and returns only the component, so
	/// callers reach the object through its gameObject.
	/// </summary>
	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// A clip of length 1 named after the object gives Play something to run; loop decides whether
	/// the source keeps playing after the clip ends.
	/// </summary>
	static AudioSource Source(GameObject go, bool loop)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = new AudioClip(go.name, 1);
		a.loop = loop;
		return a;
	}

	/// <summary>
	/// Returns the very array GlobalAudio holds, so a test can check by index which sound
	/// GlobalAudio started.
	/// </summary>
	static AudioSource[] Sounds()
	{
		GlobalAudio g = Add<GlobalAudio>("GlobalAudio");
		g.audioSources = new AudioSource[5];
		for (int i = 0; i < 5; i++) g.audioSources[i] = Source(g.gameObject, false);
		return g.audioSources;
	}

	/// <summary>
	/// The page components write their output into a TextMesh on the same object, which tests read
	/// back through GetComponent&lt;TextMesh&gt;.
	/// </summary>
	static T Page<T>() where T : Component
	{
		return Add<TextMesh>("Page").gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Used where a screen or popup must start hidden, so a test can see a component switch it on.
	/// </summary>
	static GameObject Off(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void J12_MenuClicksSwitchScreensAndTheHeadGlidesToTheChosenSpot()
	{
		// Mode settings are fixed before the first frame runs the components' Start.
		Settings.mode3D = false;
		PlayerPrefs.SetInt("GameMode", 0);
		AudioSource[] sounds = Sounds();
		PlayerPositionsInMenu menu = Add<PlayerPositionsInMenu>("Menu");
		menu.head = new GameObject("Head").transform;
		menu.positions = new Transform[4];
		// Spot i sits at x = 10 * i, so spot 1 is at 10 and spot 3 at 30.
		for (int i = 0; i < 4; i++)
			(menu.positions[i] = new GameObject("Spot").transform).position = new Vector3(10 * i, 0, 0);
		// ArrowsA starts visible and ArrowsB hidden; the arrow should hide A at once and show B
		// only when the glide ends.
		GameObject arrowsA = new GameObject("ArrowsA"), arrowsB = Off("ArrowsB");
		menu.arrowScreens = new[] { arrowsA, arrowsB };
		PlayerPositionArrow arrow = Add<PlayerPositionArrow>("Arrow");
		arrow.playerPosition = menu;
		arrow.targetPosition = menu.positions[1];
		arrow.targetScreen = arrowsB;
		ChangeScreen change = Add<ChangeScreen>("Change");
		change.Screen1 = new GameObject("Screen1");
		change.Screen2 = Off("Screen2");
		change.ArrowToHide = arrowsA;
		change.ArrowToShow = Off("Back");
		GameObject note = Make("Note", typeof(DeactiveOnClick));
		Add<OpenURLOnClick>("Link").url = "http://example.com/";
		EngineHost.Frame();
		// No lite screen wanted yet: the head jumps to the last spot once.
		Assert.Equal(menu.positions[3].position, menu.head.position);
		Assert.False(Settings.showLite);
		// The first frame sounds the alert but not the click at index 0.
		Assert.True(sounds[(int)SOUND_ID.ALERT_2].isPlaying && !sounds[0].isPlaying);

		// The click plays sound 0 and hides the current arrow screen at once, while the target
		// screen stays hidden during the move.
		arrow.SendMessage("OnMouseDown");
		Assert.True(sounds[0].isPlaying);
		Assert.False(arrowsA.activeSelf);
		EngineHost.Run(1);
		Assert.False(arrowsB.activeSelf);
		// One second in, the head lies strictly between its start at x = 30 and spot 1 at x = 10,
		// so the move is gradual, not a jump.
		Assert.InRange(menu.head.position.x, 11, 29);
		// After seven seconds the head has settled within 0.1 of x = 10, and only then is arrowsB
		// shown.
		EngineHost.Run(6);
		Assert.True(arrowsB.activeSelf);
		Assert.InRange(menu.head.position.x, 10, 10.1f);

		// ArrowsA is switched back on so the ChangeScreen click can be seen to hide it as
		// ArrowToHide.
		arrowsA.SetActive(true);
		change.SendMessage("OnMouseDown");
		Assert.False(change.Screen1.activeSelf || arrowsA.activeSelf);
		Assert.True(change.Screen2.activeSelf && change.ArrowToShow.activeSelf);
		note.SendMessage("OnMouseDown");
		Assert.False(note.activeSelf);
		// The host records each opened URL, and exactly one is expected here.
		GameObject.Find("Link").SendMessage("OnMouseDown");
		Assert.Equal(new[] { "http://example.com/" }, EngineHost.openedURLs);
		Assert.Empty(EngineHost.errors);
	}

	/// <summary>
	/// Adds FadeInOut beside PlayerPositionInMenu, wires the player and both spots, then runs one
	/// frame so Start has already placed the player when the caller asserts.
	/// </summary>
	static void Rig(Transform player, GameObject cal, GameObject spot)
	{
		PlayerPositionInMenu rig = Make("Rig", typeof(FadeInOut), typeof(PlayerPositionInMenu)).GetComponent<PlayerPositionInMenu>();
		rig.player = player;
		rig.posCal = cal;
		rig.posMenu = spot;
		EngineHost.Frame();
	}

	[Fact]
	public void J12_GazeButtonTakesThe3DPlayerFromCalibrationToTheMenu()
	{
		Transform player = new GameObject("Player").transform;
		// The head holds the stereo cameras; the player looks at the button ahead of calibration.
		Transform head = EngineHost.Child(player.gameObject, "Head").transform;
		GameObject eye = EngineHost.Child(head.gameObject, "CameraL");
		eye.tag = "MainCamera";
		eye.AddComponent<Camera>();
		eye.transform.localPosition = new Vector3(-0.03f, 0, 0);
		GameObject cal = new GameObject("Cal"), spot = new GameObject("Spot");
		// The calibration spot is at x = 5 and the menu spot 50 ahead on z, so the button at (5,
		// 0, 10) lies straight ahead of a player standing on the calibration spot.
		cal.transform.position = new Vector3(5, 0, 0);
		spot.transform.position = new Vector3(0, 0, 50);
		Button button = Add<Button>("Gaze");
		button.transform.position = new Vector3(5, 0, 10);
		button.gameObject.AddComponent<BoxCollider>();
		button.circularProgress = EngineHost.Child(button.gameObject, "Disc").AddComponent<UI_CircularProgressJS>();
		button.circularProgress.gameObject.AddComponent<MeshRenderer>();
		// When its fill completes, the button should send StartMenu to the object named Rig.
		button.objectName = "Rig";
		button.command = "StartMenu";
		Rig(player, cal, spot);
		Assert.Equal(cal.transform.position, player.position);
		// Start moves the player onto the calibration spot and hides both spot objects.
		Assert.False(cal.activeSelf || spot.activeSelf);

		// Looking away loses the fill.
		EngineHost.Run(0.6f);
		// After 0.6 s of gaze, _Cutoff has fallen to about 0.4 (one decimal), consistent with a
		// fill that runs from 1 to 0 in about a second.
		Assert.Equal(0.4f, button.circularProgress.renderer.material.GetFloat("_Cutoff"), 1);
		// A 30 degree turn aims the gaze off the button, and one frame resets _Cutoff to 1.
		head.localEulerAngles = new Vector3(0, 30, 0);
		EngineHost.Frame();
		Assert.Equal(1, button.circularProgress.renderer.material.GetFloat("_Cutoff"));
		head.localEulerAngles = Vector3.zero;
		// A new 0.9 s gaze is still short of a full fill, so the player has not moved.
		EngineHost.Run(0.9f);
		Assert.Equal(cal.transform.position, player.position);
		// The extra 0.12 s, 1.02 s in all, completes the fill and starts the fade.
		EngineHost.Run(0.12f);
		// A second request during the fade is ignored.
		GameObject.Find("Rig").SendMessage("StartCallibration");
		// After the fade the player stands on the menu spot, calibration is stored and the button
		// no longer reports a hit.
		EngineHost.Run(0.4f);
		Assert.Equal(spot.transform.position, player.position);
		Assert.Equal(1, PlayerPrefs.GetInt("Callibrated3D"));
		Assert.False(button.isHit);

		// With Callibrated3D already saved, a new rig puts the player straight on the menu spot.
		player.position = Vector3.zero;
		Rig(player, cal, spot);
		Assert.Equal(spot.transform.position, player.position);
		Assert.Empty(EngineHost.errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void J12_ObjectsOfTheOtherModeGoAndTimersHideTheirObject(bool mode3D)
	{
		Settings.mode3D = mode3D;
		// Destroyed objects compare equal to null, so these checks show which marker objects the
		// current mode removed.
		GameObject in2D = Make("In2D", typeof(HideIn3D)), in3D = Make("In3D", typeof(HideIn2D));
		GameObject arrow = Make("Arrow", typeof(PlayerPositionArrow));
		DeactivateAfterTime timer = Add<DeactivateAfterTime>("Timer");
		timer.gameObject.AddComponent<MeshRenderer>();
		// When justRenderer is true the timer disables only the MeshRenderer; otherwise it
		// deactivates the whole object. Each Theory row exercises one of the two.
		timer.justRenderer = mode3D;
		EngineHost.Frame();
		Assert.Equal(mode3D, in2D == null);
		Assert.Equal(mode3D, in3D != null);
		Assert.Equal(mode3D, arrow == null);
		// At 4.9 s nothing is hidden yet. 0.2 s later, past five seconds, the chosen target is
		// off.
		EngineHost.Run(4.9f);
		Assert.True(timer.gameObject.activeSelf && timer.renderer.enabled);
		EngineHost.Run(0.2f);
		Assert.Equal(mode3D, timer.gameObject.activeSelf);
		Assert.Equal(!mode3D, timer.renderer.enabled);
	}

	[Fact]
	public void J13_CompletedAchievementIsUnlockedCountedAndItsPopupShowsOnce()
	{
		GameObject popup = Off("Popup");
		Add<AchievementChecker>("Checker").achievementPopup = popup;
		// One step completes this achievement, so ApplyProgress returns true and the unlock
		// reaches MyStoreKitEventListener under its store id.
		Assert.True(AchievementManager.Instance().ApplyProgress(Achievement.ach_id_unlockplane, 1));
		Assert.Equal(new[] { "ACHIEVEMENT_ID_00" }, MyStoreKitEventListener.unlocked);
		TextMesh count = Page<AchievementCountLabel>().GetComponent<TextMesh>();
		// The popup waits: still off at 0.4 s, on by 0.6 s.
		EngineHost.Run(0.4f);
		Assert.False(popup.activeSelf);
		EngineHost.Run(0.2f);
		Assert.True(popup.activeSelf);
		// One of 17 achievements is complete.
		Assert.Equal("1 / 17", count.text);

		// A second checker finds this completion already shown, so the popup stays off.
		popup.SetActive(false);
		Add<AchievementChecker>("Checker2").achievementPopup = popup;
		EngineHost.Run(1);
		Assert.False(popup.activeSelf);
	}

	[Fact]
	public void J13_ProgressOnlyRisesAddsUpReportsCompletionOnceAndIsSaved()
	{
		AchievementManager am = AchievementManager.Instance();
		string id = Achievement.ach_id_complete10missions;
		// Setting 5 then 3 keeps 5 because progress only rises, and ApplyProgress adds 4 to give
		// 9. The goal is not reached, so none of these returns true.
		Assert.False(am.SetProgress(id, 5));
		Assert.False(am.SetProgress(id, 3));
		Assert.False(am.ApplyProgress(id, 4));
		Assert.Equal(9, am.GetAchievement(id).progress);
		Assert.Empty(MyStoreKitEventListener.unlocked);
		// Show is true once after a completion and false otherwise, including before any
		// completion.
		Assert.False(am.Show());
		// Reaching 10 completes it and returns true. Later raises to 11 and 12 return false, so
		// the store sees a single unlock.
		Assert.True(am.SetProgress(id, 10));
		Assert.False(am.ApplyProgress(id, 1));
		Assert.False(am.SetProgress(id, 12));
		Assert.Equal(new[] { "ACHIEVEMENT_ID_03" }, MyStoreKitEventListener.unlocked);
		Assert.True(am.Show());
		Assert.False(am.Show());
		// A new AchievementManager reads back 12, so the value was saved and not only held by the
		// instance.
		Assert.Equal(12, new AchievementManager().GetAchievement(id).progress);
		// After a reset the same session counts from zero again.
		am.ResetAchievements();
		Assert.False(am.GetAchievement(id).IsCompleted());
		Assert.True(am.SetProgress(id, 10));
	}

	/// <summary>
	/// Child 0 is the Pointer and child 1 holds the count TextMesh; the test reads them by those
	/// indexes.
	/// </summary>
	static Transform Entry(string id)
	{
		GameObject go = new GameObject(id);
		EngineHost.Child(go, "Pointer");
		EngineHost.Child(go, "AchievementContentCount").AddComponent<TextMesh>();
		go.AddComponent<AchievementObject>().achievementId = id;
		return go.transform;
	}

	[Fact]
	public void J13_PagesListLabelsAndCountsMarkingCompletedOnes()
	{
		AchievementManager am = AchievementManager.Instance();
		// The collector achievement is left at 2 of 4. The mission achievement gets 3, more than
		// its goal of 1.
		am.SetProgress(Achievement.ach_id_unlockallplanes, 2);
		am.SetProgress(Achievement.ach_id_completemission, 3);
		AchievementContent labels = Page<AchievementContent>();
		AchievementCountContent counts = Page<AchievementCountContent>();
		// The page covers first to last inclusive. First is the collector achievement, and the
		// next index holds the mission achievement.
		labels.first = counts.first = am.GetAchievements().IndexOf(am.GetAchievement(Achievement.ach_id_unlockallplanes));
		labels.last = counts.last = labels.first + 1;
		Transform done = Entry(Achievement.ach_id_completemission), todo = Entry(Achievement.ach_id_unlockallplanes);
		EngineHost.Frame();
		// Completed entries are wrapped in maroon colour tags, and counts are capped at the goal,
		// so progress 3 of 1 shows as 1/1.
		Assert.Equal("<b>• COLLECTOR</b>\n  unlock all planes.\n<color=maroon><b>• THE LEGEND BEGINS</b>\n  complete Mission 1 in any mode.\n</color>", labels.GetComponent<TextMesh>().text);
		Assert.Equal("2/4\n<color=maroon>1/1\n</color>", counts.GetComponent<TextMesh>().text);
		// A completed entry shows its pointer and hides its count, while an open one hides the
		// pointer and shows its progress.
		Assert.True(done.GetChild(0).gameObject.activeSelf);
		Assert.False(done.GetChild(1).gameObject.activeSelf || todo.GetChild(0).gameObject.activeSelf);
		Assert.Equal("2/4", todo.GetChild(1).GetComponent<TextMesh>().text);
	}

	[Fact]
	public void J13_PagesTakeTurnsAndClicksOpenTheAchievementsAndThePlanePopup()
	{
		GameObject b = Off("B");
		AchievementPage a = Add<AchievementPage>("A");
		a.otherPage = b;
		b.AddComponent<AchievementPage>().otherPage = a.gameObject;
		// A is active first, swaps with B after five seconds, and swaps back after five more.
		EngineHost.Run(4.9f);
		Assert.True(a.gameObject.activeSelf);
		EngineHost.Run(0.2f);
		Assert.False(a.gameObject.activeSelf);
		Assert.True(b.activeSelf);
		EngineHost.Run(5);
		Assert.True(a.gameObject.activeSelf);
		Assert.False(b.activeSelf);

		// The click calls MyGPGS once, counted by its shown field.
		Add<ShowAchievementsOnMouseDown>("Show").SendMessage("OnMouseDown");
		Assert.Equal(1, MyGPGS.Instance.shown);

		GameObject popup = Off("PlanePopup");
		ActivateWhenPlanePopup window = Add<ActivateWhenPlanePopup>("Window");
		window.planePopup = popup;
		// Disabling the window with unlockWindow unset leaves the popup off, while one enable and
		// disable with it set opens the popup. A second cycle then leaves it off, so one setting
		// of the flag shows the popup only once.
		window.gameObject.SetActive(false);
		Assert.False(popup.activeSelf);
		UnclockPlanes.unlockWindow = true;
		window.gameObject.SetActive(true);
		window.gameObject.SetActive(false);
		Assert.True(popup.activeSelf);
		popup.SetActive(false);
		window.gameObject.SetActive(true);
		window.gameObject.SetActive(false);
		Assert.False(popup.activeSelf);
	}

	[Fact]
	public void J14_ButtonsToggleSoundAndMusicAndMusicFadesIn()
	{
		// With music off at start, the sound pointer shows but the music pointer and both tracks
		// do not.
		Settings.SetMusic(false);
		AudioSource[] sounds = Sounds();
		PlayMusic music = Add<PlayMusic>("Music");
		music.audioSources = new[] { Source(music.gameObject, true), Source(music.gameObject, true) };
		SoundButton sound = Add<SoundButton>("SoundButton");
		sound.pointer = new GameObject("SoundOn");
		MusicButton button = Add<MusicButton>("MusicButton");
		button.pointer = new GameObject("MusicOn");
		EngineHost.Frame();
		Assert.True(sound.pointer.activeSelf);
		Assert.False(button.pointer.activeSelf);
		Assert.DoesNotContain(music.audioSources, s => s.isPlaying);

		// Switching music on plays the click, saves the setting and starts exactly one of the two
		// looping tracks.
		button.SendMessage("OnMouseDown");
		Assert.True(sounds[0].isPlaying);
		Assert.True(button.pointer.activeSelf && Settings.GetMusic());
		Assert.Single(music.audioSources, s => s.isPlaying);
		EngineHost.Run(0.98f);
		// Source 1 is about halfway at 0.98 s, so its fade-in from zero takes roughly two seconds.
		Assert.InRange(music.audioSources[1].volume, 0.49f, 0.51f);
		EngineHost.Run(2);
		Assert.Equal(1, music.audioSources[0].volume);

		// With sounds off the next click is silent. sounds[0] is stopped first so the earlier
		// click cannot make the check pass.
		sound.SendMessage("OnMouseDown");
		Assert.False(sound.pointer.activeSelf);
		sounds[0].Stop();
		button.SendMessage("OnMouseDown");
		Assert.False(sounds[0].isPlaying);
		Assert.DoesNotContain(music.audioSources, s => s.isPlaying);
		Assert.False(button.pointer.activeSelf || Settings.GetMusic());
	}

	[Fact]
	public void J14_TracksFollowEachOtherAndTheTurntableSpinsWhileMusicPlays()
	{
		AudioSource deck = Add<AudioSource>("Deck");
		// Two clips of length 3 are played in turn on one AudioSource, and Plyta's rotation is
		// measured on the same object.
		deck.gameObject.AddComponent<MusicManager>().clip = new[] { new AudioClip("a", 3), new AudioClip("b", 3) };
		deck.gameObject.AddComponent<Plyta>();
		EngineHost.Frame();
		Transform t = deck.transform;
		float y = t.localEulerAngles.y;
		EngineHost.Run(0.5f);
		// About 120 degrees in 0.5 s means 240 degrees per second while music plays.
		Assert.InRange(t.localEulerAngles.y - y, 119, 121);
		// At 3.1 s the first clip has ended and the deck is silent; by 4.1 s the next clip is
		// playing.
		EngineHost.Run(2.6f);
		Assert.False(deck.isPlaying);
		EngineHost.Run(1);
		Assert.True(deck.isPlaying);

		// MusicOnOff stops both playback and rotation, and three seconds later neither has
		// resumed. A second call starts the music again.
		deck.SendMessage("MusicOnOff");
		Assert.False(deck.isPlaying);
		y = t.localEulerAngles.y;
		EngineHost.Run(3);
		Assert.False(deck.isPlaying);
		Assert.Equal(y, t.localEulerAngles.y);
		deck.SendMessage("MusicOnOff");
		Assert.True(deck.isPlaying);
	}

	[Fact]
	public void J14_GunReloadEmptyAndEngineSoundsFollowThePlaneAndCannon()
	{
		// The prefab is changed before the mission spawns the player, so the spawned plane has
		// three rounds and both audio components.
		LoadMission(1, pm =>
		{
			GameObject p = (GameObject)Resources.Load("Player1");
			p.GetComponent<Cannon>().maxAmmo = 3;
			CannonAudio gun = p.AddComponent<CannonAudio>();
			gun.shootingAudio = Source(p, true);
			gun.realoadingAudio = Source(p, true);
			gun.emptyAmmoAudio = Source(p, false);
			EngineAudio engine = p.AddComponent<EngineAudio>();
			engine.engineAudio = Source(p, true);
			engine.downAudio = Source(p, true);
			engine.offAudio = Source(p, false);
		});
		GameObject player = LoadPlayer.playerGO;
		CannonAudio ca = player.GetComponent<CannonAudio>();
		EngineAudio ea = player.GetComponent<EngineAudio>();
		Airplane plane = player.GetComponent<Airplane>();
		// While the button is held, the shooting sound runs; with three rounds it gives way to the
		// reload and empty sounds 0.6 s later.
		EngineHost.MouseButton(0, true);
		EngineHost.Run(1.1f);
		Assert.True(ca.shootingAudio.isPlaying && ea.engineAudio.isPlaying);
		Assert.False(ca.realoadingAudio.isPlaying || ca.emptyAmmoAudio.isPlaying || ea.downAudio.isPlaying);
		EngineHost.Run(0.6f);
		Assert.False(ca.shootingAudio.isPlaying);
		Assert.True(ca.realoadingAudio.isPlaying && ca.emptyAmmoAudio.isPlaying);
		// By 3.3 s the reload is over, and firing resumes because the button is still held.
		EngineHost.Run(1.6f);
		Assert.True(ca.shootingAudio.isPlaying);
		Assert.False(ca.realoadingAudio.isPlaying);

		EngineHost.Axis("Vertical", 1);
		// Pause silences shooting and both engine loops, and unpausing brings back the engine and
		// the dive sound from the held Vertical input.
		Settings.pause = true;
		EngineHost.Frame();
		Assert.False(ca.shootingAudio.isPlaying || ea.engineAudio.isPlaying || ea.downAudio.isPlaying);
		Settings.pause = false;
		EngineHost.Frame();
		Assert.True(ea.engineAudio.isPlaying && ea.downAudio.isPlaying);

		// In Simulator a plane without speed loses its engine.
		Settings.gameMode = GameMode.Simulator;
		plane.manualSpeed = 0;
		EngineHost.Axis("Vertical", 0);
		// RunUntil allows up to five seconds for the engine to stop, and one more frame lets
		// EngineAudio switch to the off sound.
		Assert.True(EngineHost.RunUntil(() => !plane.IsEngineOn(), 5));
		EngineHost.Frame();
		Assert.True(ea.offAudio.isPlaying);
		Assert.False(ea.engineAudio.isPlaying);
	}

	[Fact]
	public void J14_TurningSoundsOffStopsLoopedEffectsButNotMusic()
	{
		AudioSource engine = Source(new GameObject("Engine"), true), music = Source(new GameObject("Music"), true);
		AudioSource shot = Source(new GameObject("Shot"), false);
		music.gameObject.tag = "Music";
		foreach (AudioSource a in new[] { engine, music, shot }) a.Play();
		// Off stops looping sources not tagged Music and leaves music and one-shot sounds alone.
		// On restarts the stopped loop but not a one-shot stopped by hand.
		PlanesManager.TurnAllSounds(false);
		Assert.False(engine.isPlaying);
		Assert.True(music.isPlaying && shot.isPlaying);
		shot.Stop();
		PlanesManager.TurnAllSounds(true);
		Assert.True(engine.isPlaying);
		Assert.False(shot.isPlaying);
	}
}
