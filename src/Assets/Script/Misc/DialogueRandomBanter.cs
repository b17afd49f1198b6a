/*
 * Plays a random Dialogue2 from options after a countdown, while nothing else is happening. The
 * countdown starts at StartingOffset and resets to 3 seconds after banter ends or is interrupted.
 */
using System.Linq;
using UnityEngine;

public class DialogueRandomBanter : MonoBehaviour {
	public Dialogue2[] options;
	Dialogue2 playing = null;
	Dialogue2[] peers;
	float timer = 0.0f;
	public float StartingOffset = 1f;


	public string EnabledByFlag;
	public string DisabledByFlag;

	void Awake () {
		peers = gameObject.GetComponents<Dialogue2> ();
		timer = StartingOffset;
	}
	
	void Update () {
		if ((!string.IsNullOrEmpty(EnabledByFlag) && !Flags.Get(EnabledByFlag))
			|| (!string.IsNullOrEmpty(DisabledByFlag) &&  Flags.Get(DisabledByFlag))) {
			return;
		}

		// A control block, any playing Dialogue, or a Dialogue2 other than this one's pick
		// interrupts the banter and stops it.
		if (Director.BlockControl
		   || gameObject.GetComponents<Dialogue>().Any(d => d.IsPlaying)
		   || gameObject.GetComponents<Dialogue2>().Any(d => d.IsPlaying && d != playing)) {
			Stop();
			return;
		}
		else if (playing == null) {
			timer -= Time.deltaTime;

			if (timer <= 0) {
				// peers is captured in Awake, so Dialogue2 components added later are not checked
				// here.
				if (!peers.Any(p => p.IsPlaying)) {
					PlayNew();
				}
			}
		}
		else if (playing.IsPlaying) {
			// The timer is held at 3 while banter plays, so the next one starts about 3 seconds
			// after this one ends.
			timer = 3.0f;
		}
		else {
			playing = null;
		}
	}

	private void PlayNew () {
		if (options.Length <= 0) {
			return;
		}
		playing = options[new System.Random().Next(options.Length)];
		playing.Play();
	}

	private void Stop () {
		if (!Director.BlockControl) {
			timer = 3.0f;
		}
		if (playing != null) {
			playing.Stop();
		}
		playing = null;
	}
}
