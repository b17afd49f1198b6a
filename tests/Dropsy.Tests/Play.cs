using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DropsyExample;
using UnityEngine;
using Xunit;

// Runs the game as the example host joins it, in a fresh folder of its own (the saves go to ./Save).
public class Play : IDisposable
{
	/// <summary>
	/// The host writes to an in-memory writer rather than to the console.
	/// </summary>
	public readonly Host Host = new Host(new StringWriter());
	/// <summary>
	/// Restored in Dispose before Folder is deleted, because a current directory cannot be removed.
	/// </summary>
	readonly string previous = Directory.GetCurrentDirectory();
	/// <summary>
	/// "N" gives 32 hex digits with no dashes, so each Play gets a folder of its own.
	/// </summary>
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "dropsy-" + Guid.NewGuid().ToString("N"));

	public Play(bool start = true)
	{
		Directory.CreateDirectory(Folder);
		// Relative paths such as Save/auto.sav resolve against this folder.
		Directory.SetCurrentDirectory(Folder);
		// the game's statics as at launch, which an earlier test in this process may have changed
		Cursor.CursorAction = "Click";
		Clock.PauseTime = false;
		Toolbar.ForceHide = false;
		InventoryWindow.IsOpen = OptionsWindow.IsOpen = FileWindow.IsOpen = CloseupWindow.IsOpen = false;
		RoomProperties.CurrentSceneName = null;
		// Pass false when a save must be written first; Continue starts the host itself.
		if (start) Host.Start();
	}

	/// <summary>Writes Save/auto.sav as Storage writes it: every character in the room at (x, y) and these flags set,
	/// then starts the host and Continues from the title.</summary>
	public void Continue(string scene, float x, float y, string[] flags, List<string> inventory = null, Dictionary<string, string> strings = null, int hours = 5)
	{
		// The save is written before Host.Start so that the title offers Continue.
		Directory.CreateDirectory("Save");
		var atoms = new List<Atom> {
			new Atom("Date", DateTime.Now.ToString()),
			new Atom("Flags", Keys(flags).ToDictionary(f => f, f => true)),
			new Atom("Strings", strings ?? new Dictionary<string, string>()),
			new Atom("Numbers", new Dictionary<string, int>()),
			new Atom("Inventory", inventory ?? new List<string>()),
			new Atom("Time", hours),
			new Atom("Current Player", "Dropsy"),
			new Atom("PreviousSceneName", scene),
			new Atom("CurrentScene", scene),
			new Atom("BridgePointToUse", ""),
		};
		foreach (var p in new[] { "Dropsy", "Eughh", "Mousy", "Birdy" })
		{
			atoms.Add(new Atom(p + "Scene", scene));
			// The position is written as "x y 0"; for example, 880 and 40 become "880 40 0".
			atoms.Add(new Atom(p + "Position", x + " " + y + " 0"));
		}
		File.WriteAllText("Save/auto.sav", new Atom(atoms).AsString());
		Host.Start();
		// 10 seconds for the splash to reach the title, then Play, then 2 seconds for the room to
		// load.
		Run("wait 10", "click Play", "wait 2");
	}

	/// <summary>
	/// For example, Plus({"A"}, "B") gives {"A", "B"}.
	/// </summary>
	public static string[] Plus(string[] flags, params string[] more) { return flags.Concat(more).ToArray(); }

	/// <summary>A fresh start Continued from a saved game in the room, with these flags and items.</summary>
	public static Play At(string scene, float x, float y, string[] flags, params string[] items) { return At(scene, x, y, 12, flags, items); }
	/// <summary>
	/// The overload without hours uses 12.
	/// </summary>
	public static Play At(string scene, float x, float y, int hours, string[] flags, params string[] items)
	{
		var play = new Play(false);
		play.Continue(scene, x, y, flags, new List<string>(items), null, hours);
		return play;
	}

	/// <summary>The GameState keys of flags named by their Flags property (DadLeftJunkyard) or by their key.</summary>
	static string[] Keys(string[] flags)
	{
		// Cleared first so that keys left by an earlier test never reach this save.
		GameState.Flags.Clear();
		foreach (var name in flags)
		{
			var property = typeof(Flags).GetProperty(name);
			// Flags properties are static, hence the null target; the returned keys are whatever
			// GameState.Flags holds afterwards.
			if (property != null) property.SetValue(null, true);
			else GameState.Flags[name] = true;
		}
		return GameState.Flags.Keys.ToArray();
	}

	public string Log { get { return string.Join("\n", Engine.Log); } }
	public bool Logged(string line) { return Engine.Log.Contains(line); }

	/// <summary>Runs host commands; before a click on a named object of the room that lies off the screen, the current
	/// player walks toward it, as a player does, until it shows.</summary>
	public void Run(params string[] commands)
	{
		foreach (var c in commands)
		{
			// Only clicks on names match; coordinate clicks such as "click 160 170" do not.
			// Substring(6) drops "click ".
			if (System.Text.RegularExpressions.Regex.IsMatch(c, "^click [A-Za-z]")) Toward(c.Substring(6));
			Host.Run(c);
		}
	}

	void Toward(string name)
	{
		var go = GameObject.Find(name);
		// Unknown names, objects under a camera and rooms without Dropsy get no walk.
		if (go == null || go.transform.GetComponentInParent<Camera>() != null || Player.Dropsy == null) return;
		// At most 10 tries of 2 seconds each; after that the click goes ahead anyway.
		for (int i = 0; i < 10; i++)
		{
			var at = Host.ScreenOf(name).Value;
			// A point that OnScreen leaves unchanged is counted as already shown.
			if (Host.OnScreen(at) == at) return;
			var me = Camera.main.WorldToScreenPoint(Player.Current.transform.position);
			// Clicks 5 px inside the edge facing the object, 45 px below the player but never
			// under 5; for example, at.x = -40 gives x = 5.
			Host.Click(new Vector3(at.x < 0 ? 5 : at.x > Screen.width ? Screen.width - 5 : at.x, Math.Max(5, me.y - 45), 0));
			Host.Wait(2);
		}
	}

	/// <summary>Once the game lets the player act, picks the item from the inventory and uses it on the target.</summary>
	public void Use(string item, string target)
	{
		// The result is ignored, so after 60 seconds the clicks run even if control is still
		// blocked.
		Until(() => !Director.BlockControl, 60);
		Run("click BtnInventory", "wait 1.5", "click " + item, "click " + target);
	}

	/// <summary>Runs frames until the condition holds; false if it did not within the seconds given.</summary>
	public bool Until(Func<bool> condition, float seconds)
	{
		// Time advances in Host.Frame steps; the condition is checked once more after the time
		// runs out.
		for (float t = 0; t < seconds; t += Host.Frame)
		{
			if (condition()) return true;
			Engine.Step(Host.Frame);
		}
		return condition();
	}

	public void Dispose()
	{
		// Collected before the folder is deleted, and asserted only afterwards, so a failing test
		// still cleans up.
		var failures = Engine.Log.Where(l => l.StartsWith("exception")).ToList();
		Directory.SetCurrentDirectory(previous);
		Directory.Delete(Folder, true);
		// a script that throws in play fails the test that played it
		Assert.Empty(failures);
	}
}
