/*
 * Covers getting around. It tests exits that lead back the way the party came, world-map travel by
 * clown car, switching the played character with the camera following, a walk that interrupts a
 * scripted path, and exits or obstacles limited to certain characters. CompanionTests in the same
 * file checks companion-only obstacles and Birdy's fly zone. Each test builds its own Play and
 * continues from a save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MovingTests
{
	/// <summary>
	/// Shared seed for tests that need the car, both companions and the City Main map; spaced names
	/// are stored as raw GameState keys.
	/// </summary>
	static readonly string[] CarAndFriends = { "First Time Waking Up", "Met Dad", "Eughh Available", "Mousy Available", "Dropsy Has Clown Car", "Map City Main", "Mouse Has Stolen Sandwich", "Mutant Bird Has Snack Cakes" };

	[Fact]
	public void ThePartyEntersAtTheExitThatLeadsBack()
	{
		using (var play = new Play(false))
		{
			play.Continue("BigTop Outside", 880, 40, CarAndFriends);
			// Four seconds is enough for the walk and the room change.
			play.Run("click Exit to City Main", "wait 4");
			Assert.Equal("City Main", Application.loadedLevelName);
			play.Run("click Exit to BigTop Outside", "wait 4");
			Assert.Equal("BigTop Outside", Application.loadedLevelName);
			// Coming back through the exit that leads to City Main puts Dropsy at x 880 again;
			// precision 0 compares the values rounded to whole units.
			Assert.Equal(880, Player.Dropsy.transform.position.x, 0);
			Assert.True(Player.Eughh.Enabled && Player.Mousy.Enabled);
			// Both companions come back with him and arrive within 100 units of Dropsy.
			Assert.True(Vector3.Distance(Player.Eughh.transform.position, Player.Dropsy.transform.position) < 100);
		}
	}

	[Fact]
	public void TheMapLightsVisitedRoomsAndTheClownCarDrivesThere()
	{
		using (var play = new Play(false))
		{
			// The "Car Location" string puts the clown car in City Main, so the map offers a drive
			// there.
			play.Continue("BigTop Outside", 600, 40, CarAndFriends, null, new System.Collections.Generic.Dictionary<string, string> { { "Car Location", "City Main" } });
			play.Run("click BtnMap", "wait 0.5");
			Assert.True(WorldMap.IsOpen);
			// City Main has been visited and its marker is enabled; the living area has not, so
			// its marker is disabled.
			Assert.False(GameObject.Find("City Main Marker").GetComponent<MapPoint>().Disabled);
			Assert.True(GameObject.Find("Bigtop Living Area Marker").GetComponent<MapPoint>().Disabled);
			// A right click closes the map.
			play.Run("rclick 160 90");
			Assert.False(WorldMap.IsOpen);
			play.Run("click BtnMap", "click City Main Marker", "wait 3");
			Assert.Equal("Car Trip", Application.loadedLevelName);
			// This waits out the car trip scene.
			play.Run("wait 33");
			Assert.Equal("City Main", Application.loadedLevelName);
			// Dropsy arrives standing on the car's WalkToPoint child, and he is still the played
			// character.
			Assert.Equal(GameObject.Find("Clown Car").transform.FindChild("WalkToPoint").position, Player.Dropsy.transform.position);
			Assert.Equal(Player.Dropsy, Player.Current);
		}
	}

	[Fact]
	public void EughhDigsAndMarksAndTheCameraFollowsWhoIsPlayed()
	{
		using (var play = new Play(false))
		{
			play.Continue("City Main", 500, 30, CarAndFriends);
			// BtnEughh switches the cursor to the Eughh action, so the following clicks on the
			// dirt and the hydrant are Eughh's.
			play.Run("click BtnEughh", "wait 1");
			Assert.Equal("Eughh", Cursor.CursorAction);
			play.Run("click Dirt Pile", "wait 6", "click Hydrant", "wait 6");
			Assert.True(Flags.Get("DugCityMainDirt"));
			Assert.True(Flags.Get("Marked Hydrant City Main"));
			Assert.True(play.Logged("sound: incedental-hugyay"));
			play.Run("click BtnDropsy", "wait 3");
			Assert.Equal(Player.Dropsy, Player.Current);
			// Switching back to Dropsy moves the camera to within 60 units of him.
			Assert.True(Mathf.Abs(CameraSystem.pos.x - Player.Dropsy.transform.position.x) < 60);
		}
	}

	[Fact]
	public void AWalkSentDuringAScriptedPathEndsWhereItWasSent()
	{
		using (var play = new Play(false))
		{
			play.Continue("City Main", 400, 40, new[] { "First Time Waking Up" });
			// A two-point scripted path is interrupted after half a second by WalkTo, so the last
			// order should win: Dropsy ends at x 300, not at 600.
			Player.Dropsy.walker.Follow(new[] { new Vector2(500, 40), new Vector2(600, 40) });
			play.Run("wait 0.5");
			Player.Dropsy.walker.WalkTo(300, 40);
			Assert.True(play.Until(Player.Dropsy.walker.IsStopped, 10));
			Assert.Equal(300, Player.Dropsy.transform.position.x, 0);
		}
	}

	[Fact]
	public void AnExitMadeForMousyRefusesDropsyAndTakesMousy()
	{
		using (var play = new Play(false))
		{
			play.Continue("City Alley", 200, -80, CarAndFriends.Concat(new[] { "Homeless Lady Has Eaten" }).ToArray());
			// Dropsy clicking the hole leaves him in the alley.
			play.Run("click MouseHole", "wait 4");
			Assert.Equal("City Alley", Application.loadedLevelName);
			play.Run("click BtnMousy", "click MouseHole", "wait 4");
			Assert.Equal("City Main", Application.loadedLevelName);
			Assert.Equal(Player.Mousy, Player.Current);
			// Only Mousy leaves, so Dropsy is disabled once the room changes.
			Assert.False(Player.Dropsy.Enabled);
		}
	}
}

public class CompanionTests
{
	[Fact]
	public void ACompanionObstacleBlocksOnlyTheCharactersItNames()
	{
		using (var play = new Play(false))
		{
			play.Continue("City Main", 400, 40, new[] { "First Time Waking Up", "Eughh Available", "Mousy Available" });
			// The same click point is tried first with Dropsy, who stays at y 40 because the
			// obstacle blocks him, and then with Mousy, who reaches y 170.
			play.Run("click 160 170", "wait 3");
			Assert.Equal(40, Player.Dropsy.transform.position.y, 0);
			play.Run("click BtnMousy", "click 160 170", "wait 3");
			Assert.Equal(170, Player.Mousy.transform.position.y, 0);
		}
	}

	[Fact]
	public void BirdyFliesInsideAFlyZone()
	{
		using (var play = new Play(false))
		{
			play.Continue("City Main", 700, 120, new[] { "First Time Waking Up", "Birdy Available" });
			// Birdy, placed at y 120 inside a fly zone, idles with the Walk animation.
			Assert.Equal("Walk", Player.Birdy.manager.IdleAnimation);
		}
	}
}
