/*
 * Starts looping its song on the first Update only. The played flag prevents later frames from
 * restarting it.
 */
using UnityEngine;

public class PlayMusicLoop : MonoBehaviour {
	public AudioClip song;
	private bool played = false;
	void Update () {
		if (played) {
			return;
		}
		played = true;
		MusicPlayer.LoopMusic (song);
	}
}
