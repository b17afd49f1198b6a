/*
 * Plays one-shot sound effects through the current instance's source. Clips are loaded from
 * Resources by name and cached in a static dictionary. The player follows the camera's x position.
 * When sound is off, Play and PlayClip return at once, so Play's missing-clip exception is also
 * skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer inst;
    public AudioSource source;
    private static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    protected void Awake()
    {
        inst = this;
    }

    void Update()
    {
        inst = this;
        // Keeps the source at the camera's x, with y and z at zero.
        transform.position = new Vector3(CameraSystem.pos.x, 0, 0);
    }

    public static void PlayClip(AudioClip clip)
    {
        if (!Settings.Sound)
            return;
        var volume = 1f;
        if (clip != null)
            inst.source.PlayOneShot(clip, volume);
    }

    public static void Play(string name)
    {
        if (!Settings.Sound)
            return;
        var volume = 1f;
        var clip = GetClipNamed(name);
        if (clip != null)
            inst.source.PlayOneShot(clip, volume);
        else
            throw new Exception("Sound clip named " + name + " was not found.");
    }

    /// <summary>
    /// The name is looked up only when the event's action runs.
    /// </summary>
    public static ScriptEvent ScriptPlay(string name)
    {
        return ScriptEvent.Do(() => Play(name));
    }

    public static AudioClip GetClipNamed(string name)
    {
        // If it's already loaded, just return it!
        if (clips.ContainsKey(name))
            return clips[name];
        // Attempt to load it from the Resources folder.
        var clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
        // A failed load is not cached, so each later request tries Resources again.
        if (clip != null)
            clips[name] = clip;
        return clip;
    }
}
