/*
 * Exercise manual saves into numbered slots, the autosave written when leaving by an exit, and the
 * slot menu for an empty slot, all starting from BigTop Outside. The tests change state after
 * saving and expect loading to undo it. Each assertion after Load therefore compares against a
 * value captured before the save.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	static Play InBigTopOutside()
	{
		var play = new Play();
		play.Run("wait 10", "click Play", "wait 11", "click Exit to BigTop Outside", "wait 40");
		return play;
	}

	/// <summary>
	/// Saving into File 2 is expected to show its date under Timestamp1 and not Timestamp0, so the
	/// argument here is one less than the menu's file number.
	/// </summary>
	static bool SlotShowsDate(int slot) { return GameObject.Find("Timestamp" + slot).transform.GetChild(0).GetComponent<SpriteRenderer>().enabled; }

	[Fact]
	public void AGameSavedInASlotLoadsBackItsStateRoomAndPlaces()
	{
		using (var play = InBigTopOutside())
		{
			play.Run("click 100 60", "wait 3");
			var saved = Player.Dropsy.transform.position;
			play.Run("click BtnEughh");
			Assert.Equal(Player.Eughh, Player.Current);
			play.Run("click BtnSettings", "click File", "click File 2", "click Save", "click Confirm", "wait 0.5");
			Assert.True(File.Exists("Save/game2.sav"));
			Assert.Equal(320, Storage.LoadScreenshot("game2.png").texture.width);
			Assert.True(SlotShowsDate(1));
			Assert.False(SlotShowsDate(0));

			Flags.Set("Changed After Save", true);
			play.Run("click BtnDropsy");
			Flags.DadGoneToWork = Flags.DropsyHasDirtySock = true;
			int hours = Clock.TotalHours;
			play.Run("click Exit to Bigtop Living Area", "wait 12");
			Assert.Equal("Bigtop Living Area", Application.loadedLevelName);
			// Leaving by an exit costs one hour, which the later load must take back.
			Assert.Equal(hours + 1, Clock.TotalHours);

			play.Run("click BtnSettings", "click File", "click File 2", "click Load", "click Confirm", "wait 1");
			Assert.Equal("BigTop Outside", Application.loadedLevelName);
			Assert.False(Flags.Get("Changed After Save"));
			Assert.Equal(hours, Clock.TotalHours);
			Assert.Equal(saved, Player.Dropsy.transform.position);
			Assert.Equal(Player.Eughh, Player.Current);
			Assert.Equal("Eughh", Cursor.CursorAction);
		}
	}

	[Fact]
	public void LeavingByAnExitAutosavesAndContinueLoadsItOnTheNextStart()
	{
		using (var play = InBigTopOutside())
		{
			play.Run("click Exit to Bigtop Living Area");
			Assert.True(File.Exists("Save/auto.sav"));
			Flags.PoliceChase = true;
			// With PoliceChase set, leaving by an exit must not write a new autosave. The file is
			// deleted first so that its absence proves this.
			File.Delete("Save/auto.sav");
			play.Run("wait 12", "click Exit to BigTop Outside", "wait 1");
			Assert.False(File.Exists("Save/auto.sav"));
			Flags.PoliceChase = false;
			play.Run("click Exit to Bigtop Living Area", "wait 1");

			// Starting the host again inside the same Play begins a new launch, and Play is then
			// expected to resume the autosave.
			play.Host.Start();
			play.Run("wait 10", "click Play", "wait 2");
			Assert.Equal("BigTop Outside", Application.loadedLevelName);
			Assert.True(Flags.MetDad);
			Assert.Equal(Player.Dropsy, Player.Current);
		}
	}

	[Fact]
	public void AnEmptySlotOffersNoLoad()
	{
		using (var play = InBigTopOutside())
		{
			play.Run("click BtnSettings", "click File", "click File 3");
			Assert.Null(GameObject.Find("Load"));
			Assert.Null(GameObject.Find("Screenshot").GetComponent<SpriteRenderer>().sprite);
		}
	}
}
