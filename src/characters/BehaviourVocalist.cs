/*
 * Runs the band vocalist's reactions to clicks, hugs and the business card. Her lines follow the
 * story flags, and handing over the card starts the same gig sequence as the drummer's. A hug
 * succeeds only once the band has a job.
 */
using System;
using UnityEngine;

/// <summary>
/// Provides behaviour to the vocalist character
/// </summary>
public class BehaviourVocalist
: MonoBehaviour, IHandleEvents
{
    private AnimationManager manager;
    /// <summary>
    /// Initialisation
    /// </summary>
    private void Start ()
    {
        manager = gameObject.GetComponent<AnimationManager>();
    }
    public EventResponse HandleEvent (string type, string action)
    {
        if (type != "Arrive") return EventResponse.Unhandled;
        if (action == "Click") {
            Talk();
        }
        else
        if (action=="Hug"){
            Hug();
        }
        else
        if (action=="Business Card" && !Flags.BandHasJob) {
            // Starts the shared static gig sequence with the vocalist as the speaker.
            BehaviourDrummer.BandGetsGig(gameObject);
        }
        else
        return EventResponse.Unhandled;
        return EventResponse.Handled;
    }
    private void Talk ()
    {
        Director.Enqueue(
            Dialogue2.ScriptPlay(
                Flags.BandHasJob ? "Rock On" : 
                    (Flags.DropsyCheckedEngine && 
                        !Flags.DropsyTalkedToDrummer) ?
                        "See Drummer" :
                            "Help Get Job",
                gameObject
            )
        );
    }
    
    private void TalkToDrummerAboutGig () {
    }
    
    private void Hug ()
    {
        if (Flags.BandHasJob) Director.Enqueue(ScriptEvent.Do (delegate() {
            Player.Dropsy.manager.PlayCustom("Hug Success Side", 
                delegate() {
                // HuggedVocalist is set from the callback passed with Dropsy's hug animation.
                Flags.HuggedVocalist = true;
            }
            );
                manager.PlayCustom ("Hug");
            }
            )
        );
        else {
            Director.Enqueue(ScriptEvent.Do( delegate() {
                                // Before the gig, both characters play the failed-hug animations
                                // and no flag changes.
                                Player.Dropsy.manager.PlayCustom("Hug Stumble");
                manager.PlayCustom ("Hug Refuse");
            })
            );
        }
    }
}
