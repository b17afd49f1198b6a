/*
 * Runs the drummer's reactions when the player arrives at him with a click, a hug or an item,
 * choosing each response from global story flags. Each reaction is queued on the Director as a
 * timed script of dialogue, animation, fades and flag changes. BandGetsGig is static and takes the
 * band member as a parameter, so the vocalist's behaviour starts the same gig sequence. The branch
 * order in HandleEvent decides which story stage wins when several flags are set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Provides behaviour to the drummer character
/// </summary>
public class BehaviourDrummer
: MonoBehaviour, IHandleEvents
{
    /// <summary>
    /// Cached in Start from components on the same GameObject, so HandleEvent and its helpers need
    /// Start to have run first.
    /// </summary>
    private Walker walker;
    private AnimationManager manager;
    /// <summary>
    /// Initialisation
    /// </summary>
    private void Start ()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
    }
    public EventResponse HandleEvent (string type, string action)
    {
        if (type != "Arrive") return EventResponse.Unhandled;
        // Branches are tested top to bottom. A click after the band has a job repairs the boat
        // once; after DrummerFixedEngine is set, the same click falls through to the plain click
        // branch and Talk plays "Rock On". A Business Card offered once the band has a job matches
        // no branch and is reported Unhandled.
        if (action == "Click" && Flags.BandHasJob && !Flags.DrummerFixedEngine) {
            FixBoat();
        }
        else
        if (action == "Business Card" && !Flags.BandHasJob) {
            BandGetsGig(gameObject);
        }
        else
        if (action == "Click" && !Flags.BandHasJob && Flags.DropsyCheckedEngine) {
            HelpGetGig();
        }
        else
        if (action == "Click" && !Flags.BandHasJob && !Flags.DropsyCheckedEngine) {
            Talk();
        }
        else
        if (action == "Click") {
            Talk();
        }
        else
        if (action=="Hug") {
            Hug();
        }
        else
        return EventResponse.Unhandled;
        return EventResponse.Handled;
    }
    private void Talk ()
    {
        // The chosen line depends only on BandHasJob: "Rock On" once the gig is won, "Busy"
        // before.
        Director.Enqueue(
            Dialogue2.ScriptPlay(
                Flags.BandHasJob ? "Rock On" : "Busy",
                gameObject
            )
        );
    }
    private void Hug ()
    {
        if (Flags.BandHasJob) Director.Enqueue(
            ScriptEvent.Do( delegate() {
                Player.Dropsy.manager.PlayCustom ("Shake Hand Low");
                manager.PlayCustom ("Hug");
            } )
        );
        else Director.Enqueue(
            Dialogue2.ScriptPlay(
                "Busy",
                gameObject
            )
        );
    }
    private void HelpGetGig ()
    {
        Director.Enqueue(
            Dialogue2.ScriptPlay("Get Gig", gameObject)
        );
        // The flag is set as soon as the dialogue is queued, not when it finishes; the vocalist
        // reads it to stop sending Dropsy to the drummer.
        Flags.DropsyTalkedToDrummer = true;
    }

    public static void BandGetsGig (GameObject bandMember)
    {
        // The card leaves the inventory immediately, before the queued hand-over animation plays.
        Inventory.Remove("Business Card");
        Director.Enqueue(
            Player.Dropsy.ScriptGiveItem("Business Card"),
            0.5,
            Dialogue2.ScriptPlay("Lets Rock", bandMember),
            1.0,
            ScreenFader.ScriptFadeOut(),
            2.0,
            ScriptEvent.Do( delegate() {
                // BandHasJob flips only after the fade-out, so the band's dialogue and fade play
                // under the old story state. The clock then jumps to night and the scene change is
                // requested.
                Flags.BandHasJob = true;
                Clock.SkipForwardTo(TimeOfDay.Night);
                SceneBridge.ChangeToScene("City Record Store");
            } ),
            1.0,
            ScriptEvent.Do( delegate() {
                // Runs one step after the scene change is requested and places Dropsy in the
                // record-store layout facing up before the fade-in.
                Player.Dropsy.transform.position = new Vector3(-15, -45, 0);
                Player.Dropsy.walker.SetDirection(Directions.Up);
            } ),
            1.0,
            ScreenFader.ScriptFadeIn()
        );
    }
    
    private void FixBoat ()
    {
        // The local copy is what the delayed delegates below capture and use to start and stop the
        // repair animation.
        AnimationManager drumAnim = manager;
        Director.Enqueue(
            Dialogue2.ScriptPlay("Fix Boat", gameObject),
            2.5f,
            ScreenFader.ScriptFadeOut(),
            2f,
            ScreenFader.ScriptFadeIn(),
            ScriptEvent.Do( delegate () {
                // Inside the first fade, the drummer and Dropsy are moved beside the engine and
                // the camera is snapped, so the repair appears without a visible cut.
                drumAnim.PlayCustom ("Fix Boat");
                transform.position = new Vector3(-497, -50, 0);
                Player.Dropsy.transform.position = new Vector3(-570,-74,0);
                Player.Dropsy.walker.SetDirection(Directions.Right);
                CameraSystem.SnapTo(Player.Dropsy.transform.position);
            } ),
            SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/fixcrap"),
            5f,
            ScreenFader.ScriptFadeOut(),
            2f,
            ScreenFader.ScriptFadeIn(),
            ScriptEvent.Do( delegate () {
                // Inside the second fade, the repair animation is stopped, time skips to night,
                // both characters move to their new spots and DrummerFixedEngine is set, which
                // stops HandleEvent from starting the repair again.
                drumAnim.StopCustom();
                Clock.SkipForwardTo(TimeOfDay.Night);
                transform.position = new Vector3(309,-64,0);
                Player.Dropsy.transform.position = new Vector3(254, -71, 0);
                Player.Dropsy.walker.SetDirection(Directions.Right);
                CameraSystem.SnapTo(Player.Dropsy.transform.position);
                Flags.DrummerFixedEngine = true;
            } ),
            Dialogue2.ScriptPlay("Fix Boat", gameObject),
            ScriptEvent.Do( delegate () {
                Player.Dropsy.manager.PlayCustom (
                    "Shake Hand Low", delegate() {
                    // HuggedDrummer is set only from the callback passed with Dropsy's "Shake Hand
                    // Low" animation, not when the hug is queued.
                    Flags.HuggedDrummer = true;
                }
                    );
                manager.PlayCustom ("Hug");
            } )
        );
    }
}
