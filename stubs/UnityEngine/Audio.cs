// Stand-in for Unity's audio: nothing is heard. Play and PlayOneShot write the clip's name to the log and
// keep isPlaying true for the clip's length.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		internal static readonly List<AudioSource> playing = new List<AudioSource>();
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool playOnAwake = true;
		float endsAt;
		bool isPlayingValue;

		public bool isPlaying { get { return isPlayingValue; } }
		public float time { get { return isPlayingValue && clip != null ? clip.length - (endsAt - Time.time) : 0; } }

		public void Play()
		{
			if (clip == null) return;
			Engine.Write("music: " + clip.name + (loop ? " (loop)" : "") + " on " + name);
			endsAt = Time.time + clip.length;
			isPlayingValue = true;
			if (!playing.Contains(this)) playing.Add(this);
		}

		public void Stop()
		{
			if (isPlayingValue && clip != null) Engine.Write("stopped: " + clip.name + " on " + name);
			isPlayingValue = false;
			playing.Remove(this);
		}


		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1); }
		/// <summary>
		/// Only writes the clip's name to the log and ignores volumeScale, where Unity plays the
		/// clip with its volume scaled by it.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			if (oneShot == null) return;
			Engine.Write("sound: " + oneShot.name);
		}

		internal static void Tick()
		{
			foreach (var s in playing.ToArray())
			{
				if (s == null) { playing.Remove(s); continue; }
				if (Time.time < s.endsAt) continue;
				if (s.loop && s.clip != null) s.endsAt = Time.time + s.clip.length;
				else { s.isPlayingValue = false; playing.Remove(s); }
			}
		}
	}
}
