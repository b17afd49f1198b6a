/*
 * Plays an ordered list of Phrase components one after another. Update polls the current phrase
 * and moves to the next once that phrase is no longer playing. After the last phrase, it clears
 * IsPlaying, fires a "Dialogue Finished" event carrying its name, and resets the index. Starting
 * any phrase stops every other Dialogue2 on the same object, so only one of them plays at a time.
 * The static Find looks up a dialogue by name. When no dialogue has that name, it wraps a matching
 * child Phrase in a newly added one-phrase Dialogue2.
 */
using UnityEngine;
using System;

public class Dialogue2 : MonoBehaviour, IHandleEvents {
	public bool BlocksControl;
	public Phrase[] phrases;

	int currentPhrase;
	float scaleStep;
	float activeTimer;

	System.Action finished;

	public string name = string.Empty;
	public string onEvent = string.Empty;
	public string withAction = string.Empty;

	public bool IsPlaying { get; private set; }

	/// <summary>
	/// An index past the end is allowed here, because PlayCurrentPhrase handles it as the end of
	/// the sequence.
	/// </summary>
	void Update () {
		if (IsPlaying && !phrases[currentPhrase].IsPlaying) {
			currentPhrase ++;
			PlayCurrentPhrase ();
		}
	}

	/// <summary>
	/// Matches when onEvent is "Any" or equals type, and withAction is empty or equals action. For
	/// example, onEvent "Arrive" with an empty withAction reacts to every Arrive. Playback is
	/// queued on Director rather than started directly.
	/// </summary>
	public EventResponse HandleEvent (string type, string action) {
		if ((onEvent == "Any" || onEvent == type) &&
			(String.IsNullOrEmpty(withAction) || withAction == action)) {
			
			Director.Enqueue (ScriptEvent
				.Do(Play)
				.Until(() => { return !IsPlaying; }));
			
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	public void Play () {
		currentPhrase = 0;
		PlayCurrentPhrase ();
	}

	/// <summary>
	/// Only the phrase at the current index is stopped. The index is reset to 0.
	/// </summary>
	public void Stop () {
		IsPlaying = false;
		phrases [currentPhrase].Stop ();
		currentPhrase = 0;
	}

	public bool IsFinished () {
		return !IsPlaying;
	}

	/// <summary>
	/// Other dialogues are stopped before every step, including the finished branch. An empty
	/// phrases array goes straight to finished and fires the event at once.
	/// </summary>
	private void PlayCurrentPhrase () {
		StopOtherDialogues();
		if (currentPhrase < phrases.Length) {
			IsPlaying = true;
			phrases [currentPhrase].Play ();
		}
		else { // finished
			IsPlaying = false;
			Clickable.FireEventOn (gameObject, "Dialogue Finished", name);
			
			if (finished != null) {
				finished();
			}
			
			currentPhrase = 0;
		}
	}

	/// <summary>
	/// The returned event ends once the whole sequence has finished or been stopped.
	/// </summary>
	public ScriptEvent ScriptPlay() {
		return new ScriptEvent() {
			StartAction = () => Play(),
			EndCondition = () => !IsPlaying
		};
	}

	private void StopOtherDialogues() {
		Dialogue2[] peers = gameObject.GetComponents<Dialogue2>();
		foreach (Dialogue2 testDialogue in peers) {
			if (testDialogue != this) {
				testDialogue.Stop();
			}
		}
	}

	public static Dialogue2 Find (string dialogueName, GameObject searchObject) {
		Dialogue2[] dialogues = searchObject.GetComponents<Dialogue2>();

		foreach (Dialogue2 dialogue in dialogues) {
			if (dialogue.name == dialogueName) {
				return dialogue;
			}
		}

		// The added component carries the name, so a later Find for the same name returns it from
		// the first loop instead of adding another.
		Phrase[] phrases = searchObject.GetComponentsInChildren<Phrase>();
		foreach (Phrase phrase in phrases) {
			if (phrase.name == dialogueName) {
				Dialogue2 pseudoDialogue = searchObject.AddComponent<Dialogue2>();
				pseudoDialogue.name = dialogueName;
				pseudoDialogue.phrases = new Phrase[] { phrase };
				return pseudoDialogue;
			}
		}

		return null;
	}

	/// <summary>
	/// Does nothing when neither a dialogue nor a phrase has that name.
	/// </summary>
	public static void Play (string name, GameObject search) {
		Dialogue2 dialogue = Find(name, search);
		if (dialogue != null) {
			dialogue.Play();
		}
	}

	public static ScriptEvent ScriptPlay (string dialogueName, GameObject searchObject) {
		Dialogue2 dialogue = Find(dialogueName, searchObject);
		// Returns null when nothing matches.
		return dialogue == null ? null : dialogue.ScriptPlay();
	}
}
