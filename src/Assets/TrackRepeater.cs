/*
 * Wraps an AudioSource to cycle through a playlist with fades. Each Update moves the volume down
 * while fading, stopping the source at 0, or up toward 1 otherwise. When the source is idle and
 * FadeOut is not set, Update plays the next clip in tracks. SetTracks swaps the playlist only when
 * it really changes, and fades out a current clip that isn't in the new set. Play and Loop start
 * one clip directly.
 */
using System.Linq;
using UnityEngine;

public class TrackRepeater
{
    public AudioClip[] tracks;
    public AudioSource source;
    public bool FadeOut;
    public float pad;

    public TrackRepeater(AudioSource source)
    {
        this.source = source;
    }

    int index = -1;
    float padtime;

    public AudioClip Current { get { return source == null ? null : source.clip; } }

    bool fade;
    float vol;

    public void Update()
    {
        if (FadeOut)
            fade = true;
        if (fade)
        {
            // From full volume, a fade-out takes 0.25 seconds. The fade-in below takes 1 second.
            vol -= Time.deltaTime * 4;
            if (vol <= 0)
            {
                vol = 0;
                fade = false;
                // Stopping makes isPlaying false, so, unless FadeOut is set, the block below
                // starts the next clip on the same frame.
                source.Stop();
            }
        }
        else if (vol < 1)
            vol += Time.deltaTime;
        else
            vol = 1;
        source.volume = vol;

        if (!FadeOut && !source.isPlaying && tracks != null && tracks.Length > 0)
        {
            // The index wraps: with three tracks, 2 becomes 3 and then resets to 0.
            index++;
            if (index >= tracks.Length)
                index = 0;
            if (tracks.Length > index)
                source.clip = tracks[index];
            else if (tracks.Length == 0)
                source.clip = null;
            if (source.clip != null)
                source.Play();
            fade = false;
            padtime = 0;
        }
    }

    public void Play(AudioClip clip)
    {
        source.clip = clip;
        source.loop = false;
        source.Play();
        fade = false;
    }

    public void Loop(AudioClip clip)
    {
        source.clip = clip;
        source.loop = true;
        source.Play();
        fade = false;
    }

    public void Stop()
    {
        source.clip = null;
        source.loop = false;
        source.Stop();
    }

    /// <summary>
    /// Ends a looping clip so that the playlist takes over again on the next Update.
    /// </summary>
    public void Resume()
    {
        if (source.loop)
        {
            source.Stop();
            source.loop = false;
        }
        fade = false;
    }

    public void SetTracks(AudioClip[] set)
    {
        if (set == null)
            return;
        // Restarts when there is no playlist yet, when the new set is empty, when any new clip
        // name is missing from the old set, or when the current clip is not in the new set.
        var shouldRestart =
            tracks == null ||
            set.Length == 0 ||
            set.Any(a => !tracks.Any(b => b.name == a.name)) ||
            !set.Contains(source.clip);
        if (!shouldRestart)
            return;

        // Say A is playing from [A, B] and the new set is [A, C]. A is found at index 0 and not
        // faded, so C plays after A ends. For a new set [C, D], the index stays -1 and A fades
        // out, so the next clip is C.
        index = -1;
        if (source.clip != null)
            for (int i = 0; i < set.Length; i++)
                if (set[i].name == source.clip.name)
                    index = i;
        if (index < 0 || set.Length == 0 || !set.Contains(source.clip))
            fade = true;
	    tracks = set;
    }
}
