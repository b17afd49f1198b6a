/*
 * Runs the priestess's reactions to clicks, hugs, the second picture half and the six tome pages.
 * Handing over a page places it, removes it from the inventory and then checks six page flags;
 * when all are set, the tome counts as repaired. That repaired state then switches her hug from a
 * refusal to a successful hug. Her talking animation is shared state: the shaman line leaves it on
 * "Point", so Talk, Hug and GivePage reset it to "Talk" first.
 */
using System;
using UnityEngine;
/// <summary>
/// Provides behaviour to the character in Object Teenage Priestess
/// </summary>
public class BehaviourPriestess
: MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;
    
    /// <summary>
    /// Initialisation
    /// </summary>
    private void Start ()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
        // Makes sure one tome spread flag is set on first entry, so exactly one is active if none
        // were yet.
        if (!Flags.RedClayTomeSpread1 && !Flags.RedClayTomeSpread2 && !Flags.RedClayTomeSpread3){
            Flags.RedClayTomeSpread1 = true;
        }
    }

    /// <summary>
    /// Handles the reaction to the mouse click on the character
    /// </summary>
    public EventResponse HandleEvent (string type, string action)
    {
        if (type != "Arrive") return EventResponse.Unhandled;
        // The picture check comes before Click and the page checks; each "Tome Page N" action maps
        // to GivePage(N).
        if (action == "Picture Half 2"){
            TalkAboutShaman();
        }
        else
        if (action == "Click") {
            Talk();
        }
        else
        if (action=="Hug"){
            Hug();
        }
        else if (action=="Tome Page 1"){
            GivePage(1);
        }
        else if (action=="Tome Page 2"){
            GivePage(2);
        }
        else if (action=="Tome Page 3"){
            GivePage(3);
        }
        else if (action=="Tome Page 4"){
            GivePage(4);
        }
        else if (action=="Tome Page 5"){
            GivePage(5);
        }
        else if (action=="Tome Page 6"){
            GivePage(6);
        }
        else
        return EventResponse.Unhandled;
        return EventResponse.Handled;
    }
    
    
    private void TalkAboutShaman(){
        Director.Enqueue(
            Player.Dropsy.ScriptGiveItem("Picture Half 2"),
            Dialogue2.ScriptPlay("Shaman Is Wacko", gameObject),
        ScriptEvent.Do (
            delegate() {
                // Runs after the "Shaman Is Wacko" line and switches her talking pose to pointing
                // for the next line. It stays "Point" until another method resets it.
                manager.TalkingAnimation = "Point";
                Dialogue2.Play(
                    "Shaman On Island",
                    gameObject
                );
            }
        )
        );
    }
    
    private void GivePage(int number){
        manager.TalkingAnimation = "Talk";
        // For example, number 3 gives "Tome Page 3", sets the flag "Tome Page 3 Placed" and
        // removes that item before the hand-over plays.
        string itemname = "Tome Page "+number.ToString();
        Flags.Set(itemname + " Placed", true);
        Inventory.Remove(itemname);
        Director.Enqueue(
            ScriptEvent.Do (
            delegate() {
                // The hand-over step is held with Until until Dropsy's custom animation stops, so
                // the reply below waits for the give animation.
                Player.Dropsy.GiveItem (itemname);
            } )
            .Until (Player.Dropsy.manager.NotPlayingCustom),
            ScriptEvent.Do (
                delegate() {
                    // The reply is chosen when the step runs, not when the page is given: all six
                    // page flags set marks the tome repaired and plays "Happy"; any unset plays
                    // "Thank You".
                    if (Flags.RedClayTomePage1 && Flags.RedClayTomePage2 && Flags.RedClayTomePage3 && Flags.RedClayTomePage4 && Flags.RedClayTomePage5 && Flags.RedClayTomePage6){
                        Flags.RedClayTempleTomeRepaired = true;
                        Dialogue2.Play("Happy", gameObject);
                    }
                    else {
                        Dialogue2.Play("Thank You", gameObject);
                    }
                }
            )
        );
    }
    
    private void Talk ()
    {
        manager.TalkingAnimation = "Talk";
        if (Flags.RedClayTempleTomeRepaired){
            Director.Enqueue(
                Dialogue2.ScriptPlay("Default", gameObject)
            );
        }
        else {
            Director.Enqueue(
                Dialogue2.ScriptPlay(
                    "Default",
                    gameObject
                )
            );
        }
    }
    private void Hug ()
    {
        manager.TalkingAnimation = "Talk";
        if (Flags.RedClayTempleTomeRepaired){
            Director.Enqueue(
                ScriptEvent.Do (
                delegate() {
                    // Dropsy is walked into hugging position and turned right before the hug
                    // animations start half a second later.
                    Player.Dropsy.walker.WalkTo(167,-79, Directions.Up);
                    Player.Dropsy.walker.SetDirection(
                    Directions.Right);
                }),
                0.5f,
                ScriptEvent.Do (
                    delegate () {
                        Player.Dropsy.manager.PlayCustom (
                             "Hug Success Side", delegate() {
                             // HuggedPriestess is set from the callback passed with Dropsy's hug
                             // animation.
                             Flags.HuggedPriestess = true;
                        }
                        );
                        manager.PlayCustom ("Hug");
                    }
                )
            );
        }
        else {
            Director.Enqueue (
                Dialogue2.ScriptPlay(
                    "No Thank You",
                    gameObject
                ),
                Player.Dropsy.walker.ScriptTurnTo(
                    Directions.DownLeft,
                    delegate() {
                        // Runs when Dropsy's turn to face down-left is done, after the refusal
                        // line.
                        Player.Dropsy.manager.PlayCustom("Sad Sigh");
                        Dropsy.SoundSad();
                    }
                )
            );
        }
    }
}
