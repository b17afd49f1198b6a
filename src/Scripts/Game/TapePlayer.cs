/*
 * Runs a cassette deck whose tape and play state are stored per scene in GameState and Flags,
 * keyed by the level name. Events from its buttons change that stored state. Update runs every
 * frame and again right after each handled event, showing the matching buttons and animation and
 * switching the music between the tape loop and the room tracks.
 */
using UnityEngine;
using System;

public class TapePlayer : MonoBehaviour, IHandleEvents {
	AnimationController controller;
	/// <summary>
	/// Whether this instance has started the tape music; Update compares it with the stored Playing
	/// flag each frame to detect a start or a stop.
	/// </summary>
	bool playing;

	GameObject TapeArea, PlayButton, StopButton, EjectButton;

	private string prefix { get { return Application.loadedLevelName + " Tape Player "; } }
	public string Tape { get { return GameState.GetString(prefix + "Tape"); } set { GameState.SetString(prefix + "Tape", value); } }
	public bool Playing { get { return Flags.Get(prefix + "Playing"); } set { Flags.Set(prefix + "Playing", value); } }
    public bool HasTape { get { return !string.IsNullOrEmpty(Tape); } }

	void Start() {
		TapeArea = transform.FindChild("Tape Area").gameObject;
		PlayButton = transform.FindChild("Play Button").gameObject;
		StopButton = transform.FindChild("Stop Button").gameObject;
		EjectButton = transform.FindChild("Eject Button").gameObject;

		controller = transform.GetComponent<AnimationController>();
	}
	
	void Update() {
		var hastape = HasTape;
		var pshouldplay = Playing;

		TapeArea.SetActive(!hastape);
		PlayButton.SetActive(hastape);
		StopButton.SetActive(hastape);
		EjectButton.SetActive(hastape);

		// disallow playback at Record Store during Wacky Tacky Smacky
		if (Flags.BandHasJob && Clock.CurrentTime == TimeOfDay.Night && Application.loadedLevelName.ToLower() == "city record store") {
			// Only the local copy is forced off, so the stored flag is kept and playback resumes
			// once the condition ends.
			pshouldplay = false;
		}
		if (pshouldplay && !playing) {
			playing = true;
			var deck = Resources.Load("Audio/Music/Cassettes/" + Tape, typeof(AudioClip)) as AudioClip;
			MusicPlayer.LoopMusic(deck);
		} else if (playing && !pshouldplay) {
			playing = false;
			MusicPlayer.PlayRoomTracks();
		}

		controller.Play(playing ? "Playing" : (hastape ? "Stopped" : "Ejected"));
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type == "Click" && string.IsNullOrEmpty(Tape)) {
			Insert(action);
		} else if (type == "Play") {
			Playing = true;
		} else if (type == "Stop") {
			Playing = false;
        } else if (type == "Eject") {
			Eject();
		} else {
			return EventResponse.Unhandled;
		}

		Update();
		return EventResponse.Handled;
	}

	void Insert(string tape) {
		// Only item names containing Cassette are accepted; the name is also used as the clip name
		// under Audio/Music/Cassettes.
		if (tape.Contains("Cassette")) {
			Inventory.Remove(tape);
			Tape = tape;
		}
	}

	void Eject() {
		if (string.IsNullOrEmpty(Tape)) return;
		
		Inventory.Add(Tape);
		Tape = string.Empty;
		Playing = false;

		if (playing) MusicPlayer.PlayRoomTracks();
	}
}
