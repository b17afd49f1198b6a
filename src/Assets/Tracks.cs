/*
 * Per-scene component that lists the music and the per-time-of-day ambience that
 * MusicPlayer.PlayRoomTracks reads through the static current. During the police chase, Awake
 * first replaces Music with an endgame set picked by scene. It then registers itself and makes
 * sure the Audio prefab exists. If PlayRandomTape is set, it swaps Music for a random cassette
 * from the inventory.
 */
using System;
using System.Linq;
using UnityEngine;

public class Tracks : MonoBehaviour
{
    public AudioClip[] Music;
    public AudioClip[] Ambience1Dawn;
    public AudioClip[] Ambience1Day;
    public AudioClip[] Ambience1Dusk;
    public AudioClip[] Ambience1Night;
    public AudioClip[] Ambience2Dawn;
    public AudioClip[] Ambience2Day;
    public AudioClip[] Ambience2Dusk;
    public AudioClip[] Ambience2Night;
    public static Tracks current;
    public bool PlayRandomTape;

    void Awake()
    {
        // Runs before current is set, so the endgame set overrides the music set in the Inspector,
        // and PlayRandomTape can still override it after.
        if (Flags.PoliceChase)
            EndgameTracks();

        current = this;

        // The clone is renamed to "Audio" so that the next scene's lookup finds it and doesn't
        // create another.
        if (GameObject.Find("Audio") == null)
        {
            var obj = Instantiate(Resources.Load("Prefabs/System/Audio")) as GameObject;
            obj.name = "Audio";
        }

        if (PlayRandomTape)
        {
            var tapes = Inventory.Contents.Where(i => i.Contains("Cassette")).ToArray();
            // With no cassettes, the scene's music is left as it is. The early return is safe
            // because this is the last step.
            if (tapes.Length <= 0)
                return;
            var tape = Util.Random(tapes);
            // The inventory item name is used as the resource path under Audio/Music/Cassettes.
            Music = new AudioClip[] { Resources.Load("Audio/Music/Cassettes/" + tape, typeof(AudioClip)) as AudioClip };
        }
    }

    private void EndgameTracks()
    {
        var area = Application.loadedLevelName.ToLower();
        if (area == "plains obelisks" || area == "plains south" || area == "homeworld")
        {
            // An empty array is passed to SetTracks, which fades out the current music and starts
            // nothing new.
            Music = new AudioClip[0];
        }
        else if (area == "starship" || area == "starship transporter")
        {
            Music = new AudioClip[]
            {
                Resources.Load<AudioClip>("Audio/Music/WAV/Endgame-Ascension"),
            };
        }
        else if (area == "credits")
        {
            Music = new AudioClip[]
            {
                Resources.Load<AudioClip>("Audio/Music/WAV/Credits"),
            };
        }
        else
        {
            Music = new AudioClip[]
            {
                Resources.Load<AudioClip>("Audio/Music/WAV/Endgame-1"),
                Resources.Load<AudioClip>("Audio/Music/WAV/Endgame-2"),
                Resources.Load<AudioClip>("Audio/Music/WAV/Endgame-3"),
            };
        }
    }
}
