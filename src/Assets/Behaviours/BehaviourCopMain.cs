/*
 * A cop who arrests the bootlegger when given Retro Game 1. The arrest is one long queued scene:
 * the hand-over, his ponder, his dialogue, a fade out and in, then the flag, the game removed from
 * the inventory, and Dropsy's dance. BootleggerArrested drives the rest of the file. Update keeps
 * the cop on happy animations, talking and hugging turn friendly, and the game is no longer taken.
 */
using UnityEngine;
using System; 

public class BehaviourCopMain : MonoBehaviour, IHandleEvents {
  Walker walker;
  AnimationManager manager;
  public Sprite GiveGame;
  
  // Use this for initialization
  void Start () {
    walker = gameObject.GetComponent<Walker>();
    manager = gameObject.GetComponent<AnimationManager>();
  }

  void Update () {
    if (Flags.BootleggerArrested){    
      manager.TalkingAnimation = "Talk Happy";
      manager.IdleAnimation = "Idle Happy";
    }
  }
  
  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive") {
      // After the arrest, Retro Game 1 matches no branch and returns Unhandled.
      if (action == "Retro Game 1" && !Flags.BootleggerArrested){  
        ArrestBootlegger();
      } else  if (action == "Click") {
          Talk();
      } else  if (action == "Hug") {
          Hug();
      } else {
        return EventResponse.Unhandled;
      }
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }
  
  void ArrestBootlegger() {
    // This is set at once so that his lines during the arrest use the happy talk. Before the flag
    // is set, Update does not hold it there.
    manager.TalkingAnimation = "Talk Happy";
    Director.Enqueue(
      ScriptEvent.Do(Player.Dropsy.GiveItem, "Retro Game 1").Until(() => Player.Dropsy.manager.NotPlayingCustom()),
      0.1f,
      ScriptEvent.Do(delegate { manager.PlayCustom("Ponder"); }).Until(manager.NotPlayingCustom),
      ScriptEvent.Do(delegate { Dialogue2.Find("Arrest Bootlegger", gameObject).Play(); }),
      7f,
      ScreenFader.ScriptFadeOut(),
      3f,
      ScreenFader.ScriptFadeIn(),
      1f,
      ScriptEvent.Do(delegate { Dialogue2.Find("Like Dropsy", gameObject).Play(); }),
      3f,
      ScriptEvent.Do(delegate {
         // The flag and the inventory change come only near the end of the scene, after the
         // dialogue and the fade.
         Flags.BootleggerArrested = true;
         Inventory.Remove("Retro Game 1");
        SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
      }),
      1f,
       ScriptEvent.Do(delegate {
         Player.Dropsy.manager.PlayCustom("Dance");
        Dropsy.SoundDelighted();
      }),
      2f
    );
  }
  
  void Talk(){
    Director.Enqueue(Dialogue2.ScriptPlay(Flags.BootleggerArrested ? "Like Dropsy" : "Yell At Dropsy", gameObject));
  }
  
  void Hug(){
    if (Flags.BootleggerArrested){
      Director.Enqueue(ScriptEvent.Do(delegate {
            // HuggedCop is set in the callback of Dropsy's hug animation, not when the hug starts.
            Player.Dropsy.manager.PlayCustom("Hug Success Side", () => Flags.HuggedCop = true);
            manager.PlayCustom("Hug");
      }));
    } else {
      Director.Enqueue(Dialogue2.ScriptPlay("Yell At Dropsy", gameObject));
    }
  }
}
