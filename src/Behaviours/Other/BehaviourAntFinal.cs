/*
 * Scripts the ant in the final scene: arriving with a click makes Dropsy refuse, and arriving with
 * a hug plays the ending cutscene. Start looks up the ant, the starship and the camera point by
 * object name, so those objects must exist before Hug runs. Hug hands Director one timed sequence:
 * the ant shoots, the starship appears, the screen fades, the music changes and the game switches
 * to the Starship scene.
 */
using UnityEngine;

public class BehaviourAntFinal : MonoBehaviour, IHandleEvents {

    AnimationManager anim;
    Walker walker;
    Transform ant;
    Transform starship;
    Transform camerapoint;

    void Start() {
        this.anim = GetComponent<AnimationManager>();
        this.walker = GetComponent<Walker>();
        this.ant = GameObject.Find("Ant").transform;
        this.starship = GameObject.Find("Starship").transform;
        this.camerapoint = GameObject.Find("Camera Point").transform;
    }

    // Don't actually use it
    void Update() {
    }

    /// <summary>
    /// Only Arrive events with Click or Hug count as handled; any other action, or any other event
    /// type, returns Unhandled.
    /// </summary>
    public EventResponse HandleEvent(string type, string action) {
        if (type == "Arrive") {
            if (action == "Click") {
                Player.Dropsy.EnqueueNo();
            } else if (action == "Hug") {
                Hug();
            } else {
                return EventResponse.Unhandled;
            }
            return EventResponse.Handled;
        }
        return EventResponse.Unhandled;
    }

    // HUG
    void Hug() {
        CameraSystem.Follow(camerapoint);

        // The numbers between the steps space them out in order, for example 6 between raising the
        // gun and the shot, then 7.5 before the wind.
        Director.Enqueue(
            ScriptEvent.Do(()=>{
                ant.GetComponent<AnimationManager>().PlayCustom("Raise Gun");
            }),
            6f,
            ScriptEvent.Do(()=>{
                SoundPlayer.Play("Audio/Sounds/new sounds/gunshot");
                ant.GetComponent<AnimationManager>().PlayCustom("Shoot");
                // The fall sound goes in as the Shot animation's callback rather than being played
                // here, so it follows that animation and not the gunshot.
                Player.Dropsy.GetComponent<AnimationManager>().PlayCustom(
                    "Shot",
                    null,
                    21,
                    ()=> {
                        SoundPlayer.Play("Audio/Sounds/new sounds/misc new sounds/dad-fall");
                    });
            }),
            7.5f,
            ScriptEvent.Do(()=>{
                starship.position = new Vector3(380,200);
                SoundPlayer.Play("Audio/Ambience/homeworld-strongwind-ambience");
                ant.GetComponent<AnimationManager>().PlayCustom("Wind");
            }),
            7,
            ScriptEvent.Do(()=>{
                SoundPlayer.Play("Audio/Sounds/new sounds/endgame opening night sounds/endgame-spaceship");
                // Set before the ScriptFadeOut that follows, so that fade goes to white.
                ScreenFader.FadesToWhite = true;
            }),
            4.5,
            ScreenFader.ScriptFadeOut(),
            1.0,
            ScriptEvent.Do(()=>{
                // Starship is looked up by name again here, not through the cached field. This
                // runs after the first fade-out, and SetOff comes before a second ScriptFadeOut.
                DestroyObject(GameObject.Find("Starship"));
                Player.Dropsy.GetComponentInChildren<SpriteRenderer>().enabled = false;
                ScreenFader.SetOff();
            }),
            4,
            ScreenFader.ScriptFadeOut(),
            5,
            ScriptEvent.Do(()=>{
                // The room's music list is replaced by a single clip before PlayRoomTracks and the
                // scene change; the final ScriptFadeIn is queued after them.
                Tracks.current.Music = new AudioClip[] {
                    Resources.Load<AudioClip>("Audio/Music/WAV/Endgame-Ascension")
                };
                MusicPlayer.PlayRoomTracks();
                SceneBridge.ChangeToScene("Starship");
            }),
            5,
            ScreenFader.ScriptFadeIn()
         );
    }
    
    
}
