/*
 * Checks inventory handling in the alley: picking items up, giving an item to someone who wants
 * it, a shrug when nobody does, using an item on Dropsy himself, and paging. InTheAlley continues
 * a saved game with the alley flags and the given items and waits for control. Each test then
 * works the toolbar and the inventory window through Play.Run clicks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	/// <summary>
	/// These names contain spaces, so no Flags property can match them; Play's Keys stores them as
	/// raw GameState keys.
	/// </summary>
	static readonly string[] Alley = { "First Time Waking Up", "Mouse Has Stolen Sandwich" };

	static Play InTheAlley(params string[] items)
	{
		var play = new Play(false);
		play.Continue("City Alley", 200, -80, Alley, items.ToList());
		// The result is not checked here; if control never returns, the test fails later on its
		// own asserts.
		play.Until(() => !Director.BlockControl, 10);
		return play;
	}

	[Fact]
	public void APickUpGoesIntoTheInventoryAndTheToolbarOpensForIt()
	{
		using (var play = InTheAlley())
		{
			play.Run("click Fallen Tomato");
			Assert.True(play.Until(() => Inventory.Has("Tomato"), 5));
			Assert.True(Flags.Get("DropsyHasAlleyTomato"));
			Assert.Null(GameObject.Find("Fallen Tomato"));
			// The toolbar slides down below y 92 so that the new item can be shown.
			Assert.True(play.Until(() => Toolbar.inst.transform.localPosition.y < 92, 3));
		}
	}

	[Fact]
	public void AnItemPickedFromTheInventoryIsGivenToWhoWantsIt()
	{
		using (var play = InTheAlley("Sandwich"))
		{
			play.Run("click BtnInventory", "wait 1.5");
			Assert.True(InventoryWindow.IsOpen);
			play.Run("click Sandwich");
			// Picking an item turns the cursor into that item and closes the window.
			Assert.Equal("Sandwich", Cursor.CursorAction);
			Assert.False(InventoryWindow.IsOpen);
			play.Run("click Homeless Lady");
			Assert.True(play.Until(() => Flags.HomelessLadyHasEaten, 30));
			Assert.False(Inventory.Has("Sandwich"));
			Assert.True(Flags.HuggedHomelessLady);
		}
	}

	[Fact]
	public void AnItemNobodyWantsGetsAShrugAndIsKept()
	{
		using (var play = InTheAlley("Garlic"))
		{
			play.Run("click BtnInventory", "wait 1.5", "click Garlic", "click Trash Can");
			Assert.True(play.Until(() => Player.Dropsy.manager.customAnimationName == "Shrug", 5));
			Assert.True(Inventory.Has("Garlic"));
			play.Until(() => !Director.BlockControl, 10);
			// A right click anywhere drops the held item and puts the cursor back to Click.
			play.Run("click BtnInventory", "wait 1.5", "click Garlic", "rclick 100 100");
			Assert.Equal("Click", Cursor.CursorAction);
		}
	}

	[Fact]
	public void TheBirdMaskIsUsedOnDropsyHimself()
	{
		using (var play = InTheAlley("Bird Mask"))
		{
			play.Run("click BtnInventory", "wait 1.5", "click Bird Mask", "click Dropsy");
			Assert.True(play.Until(() => Player.Dropsy.IsWearingBirdMask, 4));
			Assert.True(play.Until(() => !Player.Dropsy.IsWearingBirdMask, 10));
		}
	}

	[Fact]
	public void PagesHoldTwentyFourItemsAndNextComesBackAfterTheLast()
	{
		// 48 items make two full pages of 24. Slot 0 is parked at x -1000 while its page is
		// hidden, and the second Next wraps around to page one, which brings it back.
		using (var play = InTheAlley(DropsyExample.Interface.Items.Take(48).ToArray()))
		{
			var first = GameObject.Find("Item Container").transform.GetChild(0);
			play.Run("click BtnInventory", "wait 1.5");
			Assert.NotEqual(-1000, first.localPosition.x);
			play.Run("click Next Page Button");
			Assert.Equal(-1000, first.localPosition.x);
			play.Run("click Next Page Button");
			Assert.NotEqual(-1000, first.localPosition.x);
		}
	}
}
