/*
 * Controls a rare album that Birdy can knock down, and gets the shaman's behaviour to react when
 * Birdy is used without the shaman scared off. Once the shaman has been scared away, the album
 * falls and is marked as on the ground. If the brothers are reunited, the shaman gives the album
 * away instead; otherwise he sends Dropsy away.
 */
using System;
using UnityEngine;

public class BehaviourRareAlbum : MonoBehaviour, IHandleEvents
{
    AnimationController controller;
    BehaviourRCVShaman shaman;
    /// <summary>
    /// Initialisation
    /// </summary>
    private void Awake ()
    {
        controller = gameObject.GetComponentInChildren<AnimationController>();
        // The shaman object must be present when this Awake runs, since it is found by name here.
        shaman = GameObject.Find("Red Clay Shaman").
            GetComponent<BehaviourRCVShaman>();
        // With the generator on, the album is marked as not on the ground.
        if (Flags.GeneratorIsOn){
            Flags.AlbumIsOnGround = false;
        }
    }
    public EventResponse HandleEvent (string type, string action)
    {
        if (type != "Arrive") return EventResponse.Unhandled;
        if (action == "Birdy") {
            if (Flags.ShamanIsScared){
                CollectAlbum();
            }
            else 
                GetTold();
            return EventResponse.Handled;
        }
        return EventResponse.Unhandled;
    }
    private void CollectAlbum ()
    {
        Director.Enqueue(
            ScriptEvent.Do (delegate() {
                controller.Play("Fall");
            }).Until (controller.HasFinished),
            ScriptEvent.Do (delegate() {
                Flags.AlbumIsOnGround = true;
            })
        );
    }
    
    private void GetTold () {
        if (Flags.BrothersReunited){
            Director.Enqueue(
                shaman.GetComponent<Walker>().ScriptTurnTo(Directions.Left),
                Player.Dropsy.walker.ScriptWalkTo(-115, -60, Directions.Right),
                Dialogue2.ScriptPlay("Give Record Away", gameObject),
                ScriptEvent.Do (
                    delegate() {
                        Inventory.Add("Rare Album");
                        SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
                        Flags.DropsyHasRareAlbum = true;
                    }
                )
            );
        }
        else {
            // Without the reunion, the shaman's public go-away script is reused.
            shaman.TellDropsyToGoAway();
        }
    }
}
