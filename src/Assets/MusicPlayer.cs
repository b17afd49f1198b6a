/*
 * Runs one persistent audio player across scene loads and drives three TrackRepeaters each frame:
 * one for music and two for ambience layers. Static methods route every request to the surviving
 * instance in inst. When Settings.Music is off, all three sources are stopped and no repeater is
 * updated. The static FadeOut is copied into every repeater on each frame. PlayRoomTracks picks
 * the playlists from Tracks.current, and picks the ambience sets by the Clock's time of day.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public static bool FadeOut;

    private static MusicPlayer inst;

    public AudioSource musicSource;
    public AudioSource ambience1Source;
    public AudioSource ambience2Source;

    private TrackRepeater music;
    private TrackRepeater ambience1;
    private TrackRepeater ambience2;
    
    void Awake()
    {
        // Multiple music players? Destroy the extra ones.
        if (FindObjectsOfType<MusicPlayer>().Length > 1)
        {
            // The duplicate destroys itself, so the first instance keeps its sources and whatever
            // is already playing.
            Destroy(gameObject);
            return;
        }
        inst = this;
        DontDestroyOnLoad(gameObject);
        music = new TrackRepeater(musicSource) { pad = 10f };
        ambience1 = new TrackRepeater(ambience1Source);
        ambience2 = new TrackRepeater(ambience2Source);
    }

    void Update()
    {
        // inst is set again each frame from the one instance that is still running.
        inst = this;

        // Returning here also freezes the repeaters' fade volumes until music is turned back on.
        if (!Settings.Music)
        {
            if (musicSource.isPlaying)
                musicSource.Stop();
            if (ambience1Source.isPlaying)
                ambience1Source.Stop();
            if (ambience2Source.isPlaying)
                ambience2Source.Stop();
            return;
        }
        
        music.FadeOut = ambience1.FadeOut = ambience2.FadeOut = FadeOut;
        music.Update();
        ambience1.Update();
        ambience2.Update();
    }

    public static void PlayMusic(AudioClip clip)
    {
        inst.music.Play(clip);
    }

    public static void StopMusic()
    {
        inst.music.Stop();
        // An empty playlist keeps TrackRepeater.Update from starting another track, because it
        // needs tracks.Length > 0.
        inst.music.tracks = new AudioClip[0];
    }

    public static void LoopMusic(AudioClip clip)
    {
        inst.music.Loop(clip);
    }

    public static void PlayTracks(AudioClip[] music, AudioClip[] ambience1, AudioClip[] ambience2)
    {
        inst.music.SetTracks(music);
        inst.ambience1.SetTracks(ambience1);
        inst.ambience2.SetTracks(ambience2);
    }

    public static void PlayRoomTracks()
    {
        // In this scene, while both flags allow it, the single ominous track replaces the room's
        // own music.
        if (Application.loadedLevelName.ToLower() == "bigtop living area" && Flags.DadSickInside && !Flags.FinalTrainingComplete)
        {
            inst.music.SetTracks(new AudioClip[] { Resources.Load<AudioClip>("Audio/Music/home-ominous") });
        }
        else if (Tracks.current != null)
        {
            inst.music.SetTracks(Tracks.current.Music);
        }
        // Any time of day other than these four passes null, and SetTracks ignores null, so the
        // current ambience keeps playing.
        inst.ambience1.SetTracks(
            Clock.CurrentTime == TimeOfDay.Dawn ? Tracks.current.Ambience1Dawn :
            Clock.CurrentTime == TimeOfDay.Day ? Tracks.current.Ambience1Day :
            Clock.CurrentTime == TimeOfDay.Dusk ? Tracks.current.Ambience1Dusk :
            Clock.CurrentTime == TimeOfDay.Night ? Tracks.current.Ambience1Night :
            null
        );
        inst.ambience2.SetTracks(
            Clock.CurrentTime == TimeOfDay.Dawn ? Tracks.current.Ambience2Dawn :
            Clock.CurrentTime == TimeOfDay.Day ? Tracks.current.Ambience2Day :
            Clock.CurrentTime == TimeOfDay.Dusk ? Tracks.current.Ambience2Dusk :
            Clock.CurrentTime == TimeOfDay.Night ? Tracks.current.Ambience2Night :
            null
        );
    }
}
