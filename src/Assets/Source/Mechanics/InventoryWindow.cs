/*
 * Shows owned items in pages of 24 on a 6-by-4 grid. The window opens by moving to the origin and
 * closes by moving off to the left. Open resets to the first page, lays the items out, then queues
 * a turn and a reach animation before the window appears. Next and Prev wrap around the pages and
 * lay the items out again. All state is static, so the window's Awake must run before any static
 * call.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class InventoryWindow : MonoBehaviour, IHandleEvents {
	private static int page;
	private static Transform window, container, suspenders;
	private static GameObject prevButton, nextButton;

	public static bool IsOpen = false;

	void Awake() {
		window = transform;
		container = window.FindChild("Item Container");
		suspenders = window.FindChild("Suspenders Overlay");
		prevButton = window.FindChild("Prev Page Button").gameObject;
		nextButton = window.FindChild("Next Page Button").gameObject;
	}
	public EventResponse HandleEvent(string type, string action) {
		if (type == "Close") {
			Close();
		}
		else if (type == "Next") {
			Next();
		}
		else if (type == "Prev") {
			Prev();
		}
		else {
			return EventResponse.Unhandled;
		}
		return EventResponse.Handled;
	}
	private void Next() {
		// Integer division gives the last page index: 25 items give (25-1)/24 = 1, so pages 0 and
		// 1; 0 items give -1/24 = 0.
		int maxpage = (Inventory.Contents.Count - 1) / 24;
		page++;
		if (page > maxpage) page = 0;
		Arrange();
	}

	private void Prev() {
		int maxpage = (Inventory.Contents.Count - 1) / 24;
		page--;
		if (page < 0) page = maxpage;
		Arrange();
	}

	private static void Arrange() {
		// Every child is first moved far off-screen, so only the items placed below remain
		// visible.
		foreach (Transform child in container) child.localPosition = new Vector3(-1000, -1000, -100);

		// Cassettes go last, and the other items keep the order Contents returns.
		var inv = Inventory.Contents.Where(n => !n.Contains("Cassette")).ToList();
		inv.AddRange(Inventory.Contents.Where(n => n.Contains("Cassette")));
		prevButton.SetActive (inv.Count > 24);
		nextButton.SetActive(inv.Count > 24);

		int col = 0, row = 0;
		// Starts at the page's first index and stops once a row count of 4 is reached. For
		// example, the item at column 5, row 3 is placed at (80, -40).
		for (int i = page * 24; i < inv.Count; i++) {
			var name = inv[i];
			if (string.IsNullOrEmpty(name)) continue;
			if (!Inventory.Has(name)) continue;
			var child = container.FindChild(name);
			if (child == null) {
				// Every owned item name must have a child object with the same name, or laying out
				// the page throws.
				throw new System.Exception("Inventory Container doesn't contain an object named " + name);
			}
			child.localPosition = new Vector3(-80 + col * 32, 56 - row * 32, -1f);
			col++;
			if (col >= 6) {
				col = 0;
				row++;
				if (row >= 4) break;
			}
		}
	}

    public static void Close() {
		IsOpen = false;
		window.localPosition = new Vector3(-640, 0, window.localPosition.z);
	}

	public static void Open() {
		page = 0;
		Arrange();
		Player.Dropsy.walker.Stop();
		// When the bird mask is worn, the reach-in-pants step is null, and the window appears only
		// in the last scripted step.
		Director.Enqueue(
			Player.Dropsy.walker.ScriptTurnTo(Directions.Down),
			Player.Dropsy.IsWearingBirdMask ? null : Player.Dropsy.manager.ScriptedPlayCustom("ReachInPants"),
			ScriptEvent.Do(() => {
        		FileWindow.Close();
        		OptionsWindow.Close();
        		IsOpen = true;
				suspenders.GetComponent<AnimationController>().Restart();
        		window.localPosition = new Vector3(0, 0, window.localPosition.z);
			}),
			0.01f
		);
	}
}
