/*
 * Drives a generator whose on/off state lives in Flags.GeneratorIsOn. On scene start it either
 * removes the fiddling shaman, or plays a one-time cutscene where the generator starts and the
 * shaman walks off. Every frame the generator's animation, the lit cabin sprite and the hum audio
 * are set from the flag. Clicking the running generator turns it off.
 */
using System;
using UnityEngine;
 
public class BehaviourGenerator : MonoBehaviour, IHandleEvents
{
    private Clickable clickable;
    private AnimationController controller;
    private GameObject shaman;
    private SpriteRenderer cabin;
    private GameObject proximityfx;
    private AudioSource audioSource;
    
    private void Awake ()
    {
        // The shaman and the lit cabin are found by name in Awake, so Start can use them; both
        // objects must exist in the scene.
        clickable = GetComponent<Clickable>();
        controller = gameObject.GetComponentInChildren<AnimationController>();
        shaman = GameObject.Find("Fiddling Shaman");
        cabin = GameObject.Find("Lit Cabin").GetComponent<SpriteRenderer>();
        audioSource = GetComponent<AudioSource>();
    }
    
    private void Start ()
    {
        // The cutscene is skipped when the generator is already on or the player came from the
        // cabin scene; the shaman is removed in either case.
        if (Flags.GeneratorIsOn || RoomProperties.PreviousSceneName == "Red Clay Island Cabin"){
            Destroy(shaman);
            return;
        }
        Flags.HasSeenGenerator = true;
        Flags.ShamanIsScared = false;
        CameraSystem.ActiveInCutscene = false;
        Walker shamanWalker = shaman.GetComponent<Walker>();
        AnimationManager shamanManager = shaman.GetComponent<AnimationManager>();
        Director.Enqueue(
            ScriptEvent.Do( delegate(){
                CameraSystem.SnapTo (shaman.transform.position);
            } ),
            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/generator-start"),
            1,
            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/generator-start"),
            1,
            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/generator-start"),
            0.5,
            ScriptEvent.Do( delegate(){
                // The flag goes on after the third start sound, so Update turns on the animation,
                // cabin light and audio at that point in the cutscene.
                Flags.GeneratorIsOn = true;
            } ),
            0.5,
            shamanWalker.ScriptWalkTo(-182, -48, Directions.None),
            ScriptEvent.Do( delegate(){
                Destroy (shaman);
                CameraSystem.Follow(Player.Dropsy.transform);
            } )
            );
    }
    
    private void Update ()
    {
        // Every visual and audio state follows the flag on each frame, so turning the generator
        // off in HandleEvent shows on the next frame with no extra work.
        controller.Play(Flags.GeneratorIsOn ? "On" : "Off");
        cabin.enabled = Flags.GeneratorIsOn;
        audioSource.enabled = Flags.GeneratorIsOn;
    }

    public EventResponse HandleEvent (string type, string action)
    {
        // The generator can only be switched off while it runs and while Dropsy lacks the first
        // picture half; otherwise the event is passed on as Unhandled.
        if (type == "Arrive" && action == "Click" && Flags.GeneratorIsOn &&
        !Flags.DropsyHasPictureHalf1){
            Flags.GeneratorIsOn = false;
            SoundPlayer.Play("Audio/Sounds/new sounds/misc new sounds/generator-off");
            return EventResponse.Handled;
        }
        else
        return EventResponse.Unhandled;
    }
}
