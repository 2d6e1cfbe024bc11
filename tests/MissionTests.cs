using UnityEngine;
using Xunit;

/// <summary>
/// J1, J2 and the mission rules they rest on: mission types, star limits and squadron waves.
/// </summary>
public class MissionTests : EngineTest
{
	[Fact]
	public void J1_MissionIsWonByShootingEveryTargetDown()
	{
		LoadMission();
		squadronClass squadron = PlanesManager.instance.squadron[0];
		Assert.Equal(SquadronePhase.Spawned, squadron.state);
		foreach (GameObject plane in squadron.plane)
		{
			Assert.Equal("Plane", plane.tag);
			Assert.Equal(2, ((Targetable)plane.GetComponent(typeof(Targetable))).GetParty());
		}
		QuickMessageWindow message = (QuickMessageWindow)Object.FindObjectOfType(typeof(QuickMessageWindow));
		Assert.Equal("Enemy scouts are over the front. Shoot down both planes.", message._text.text);

		EngineHost.MouseButton(0, true);
		Assert.True(EngineHost.RunUntil(() => GameObject.Find("MissionCompleteScreen(Clone)") != null, 20));
		Assert.Equal(3, PlanesManager.stars);
		Assert.Equal(2, PlayerPrefs.GetInt("MissionIndex"));
		Assert.Equal(200, PlayerPrefs.GetInt("MissionScore1"));
		Assert.Equal(2, PlayerPrefs.GetInt("DestroyedPlane1"));
		Assert.Equal(3, ProgressManager.GetStars(1, GameMode.Arcade));
	}
}
