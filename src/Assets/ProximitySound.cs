/*
 * Keeps an AudioSource disabled at first, then from the fourth frame on switches it on or off to
 * match the music or sound setting.
 */
using UnityEngine;

public class ProximitySound : MonoBehaviour
{
    public AudioSource source;
    public bool itsMusic;
    private int ticks;

    protected void Awake()
    {
        if (source == null)
            source = GetComponent<AudioSource>();
        source.enabled = false;
    }

    // We're on a delay.
    protected void Update()
    {
        ticks++;
        // From then on the check runs every frame, so a change to the setting takes effect right
        // away.
        if (ticks > 3)
            source.enabled = itsMusic ? Settings.Music : Settings.Sound;
    }
}
