using System;
using System.IO;
using System.Linq;
using DropsyExample;
using UnityEngine;

// Runs the game as the example host joins it, in a fresh folder of its own (the saves go to ./Save).
public class Play : IDisposable
{
	public readonly Host Host = new Host(new StringWriter());
	readonly string previous = Directory.GetCurrentDirectory();
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "dropsy-" + Guid.NewGuid().ToString("N"));

	public Play(bool start = true)
	{
		Directory.CreateDirectory(Folder);
		Directory.SetCurrentDirectory(Folder);
		if (start) Host.Start();
	}

	public string Log { get { return string.Join("\n", Engine.Log); } }
	public bool Logged(string line) { return Engine.Log.Contains(line); }

	public void Run(params string[] commands)
	{
		foreach (var c in commands) Host.Run(c);
	}

	/// <summary>Runs frames until the condition holds; false if it did not within the seconds given.</summary>
	public bool Until(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds; t += Host.Frame)
		{
			if (condition()) return true;
			Engine.Step(Host.Frame);
		}
		return condition();
	}

	public void Dispose()
	{
		Directory.SetCurrentDirectory(previous);
		Directory.Delete(Folder, true);
	}
}
