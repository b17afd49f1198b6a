/*
 * Check dialogue: Dad's two dialogues playing one after another with a speech bubble, skipping a
 * phrase by clicking, squirrel banter and a flag-gated default phrase, and the mirror closeup.
 * EventRecorder is attached to Dad to capture the Dialogue Finished events his dialogues send.
 * Most tests start through Continue in BigTop Outside with Dad already met.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventRecorder : MonoBehaviour, IHandleEvents
{
	public readonly List<string> Events = new List<string>();
	/// <summary>
	/// Each event is stored as type slash action and reported Unhandled, so the recorder only
	/// records and claims nothing.
	/// </summary>
	public EventResponse HandleEvent(string type, string action)
	{
		Events.Add(type + "/" + action);
		return EventResponse.Unhandled;
	}
}

public class TalkTests
{
	/// <summary>
	/// Continue takes flag names spelled with spaces, unlike the property names on Flags.
	/// </summary>
	static readonly string[] MetDad = { "First Time Waking Up", "Met Dad", "Hugged Dad" };

	static Play Outside()
	{
		var play = new Play(false);
		play.Continue("BigTop Outside", 400, 40, MetDad);
		return play;
	}

	[Fact]
	public void DadsDialoguesPlayInBubblesOneAfterAnotherWhileTheScriptWaits()
	{
		using (var play = Outside())
		{
			var dad = GameObject.Find("Dad");
			var recorder = dad.AddComponent<EventRecorder>();
			var present = Dialogue2.Find("Got A Present For Mom?", dad);
			var get = Dialogue2.Find("Get Your Present", dad);
			play.Run("click Dad");
			Assert.True(play.Until(() => present.IsPlaying, 3));
			play.Run("wait 0.5");
			Assert.StartsWith("Work Talk", dad.GetComponent<AnimationManager>().controller.Playing);
			var bubble = dad.transform.FindChild("Dialogue Icon").GetComponent<SpriteRenderer>();
			Assert.True(bubble.enabled);
			// The first phrase's text must sit inside the camera's view rectangle.
			Assert.True(Camera.main.ViewRect.Contains(present.phrases[0].transform.GetChild(0).position));
			Assert.Equal("talking1", bubble.sprite.name);
			Assert.False(get.IsPlaying);
			Assert.True(play.Until(() => get.IsPlaying, 6));
			// The first dialogue has finished by the time the second plays, so its event is
			// already recorded.
			Assert.Contains("Dialogue Finished/Got A Present For Mom?", recorder.Events);
			Assert.True(play.Until(() => !Director.BlockControl, 8));
			Assert.Contains("Dialogue Finished/Get Your Present", recorder.Events);
			play.Run("wait 1");
			Assert.False(bubble.enabled);
		}
	}

	[Fact]
	public void AClickSkipsASkippablePhraseOnlyWhileAScriptPlays()
	{
		using (var play = Outside())
		{
			var dad = GameObject.Find("Dad");
			var present = Dialogue2.Find("Got A Present For Mom?", dad);
			present.phrases[0].Unskippable = true;
			// Queued through the Director, the dialogue plays as a script, where a click may skip
			// a phrase. The same dialogue started with Play below ignores the click.
			Director.Enqueue(present.ScriptPlay());
			play.Run("wait 0.5", "click 10 10");
			Assert.True(present.IsPlaying);
			present.phrases[0].Unskippable = false;
			play.Run("click 10 10");
			Assert.False(present.IsPlaying);

			present.Play();
			play.Run("wait 0.5", "click 10 10");
			Assert.True(present.IsPlaying);
		}
	}

	[Fact]
	public void BanterAndADefaultPhraseShowByThemselvesAsTheirFlagsAllow()
	{
		using (var play = Outside())
		{
			var squirrel = GameObject.Find("Philosophy Squirrel");
			var banter = new[] { Dialogue2.Find("Ponder", squirrel), Dialogue2.Find("Nuts", squirrel) };
			Assert.True(play.Until(() => banter[0].IsPlaying || banter[1].IsPlaying, 3));
			var content = squirrel.transform.FindChild("Content").GetComponent<Phrase>();
			Assert.False(content.IsPlaying);
			Flags.HuggedSquirrel = true;
			Assert.True(play.Until(() => content.IsPlaying, 8));
			// The text may already be scaled up or may still be growing, so either check passes.
			Assert.True(content.transform.GetChild(0).localScale.x > 0 || play.Until(() => content.transform.GetChild(0).localScale.x > 0, 2));
		}
	}

	[Fact]
	public void TheMirrorShowsItsCloseupAndAClickElsewhereClosesIt()
	{
		using (var play = new Play(false))
		{
			play.Continue("Bigtop Living Area", 480, 60, new[] { "First Time Waking Up" });
			play.Run("click Bathroom Mirror");
			Assert.True(play.Until(() => CloseupWindow.IsOpen, 3));
			Assert.Equal("Goofy1", GameObject.Find("Mirror Closeup").GetComponent<AnimationController>().Playing);
			play.Run("click 10 30");
			Assert.False(CloseupWindow.IsOpen);
			Assert.Null(GameObject.Find("Mirror Closeup"));
		}
	}
}
