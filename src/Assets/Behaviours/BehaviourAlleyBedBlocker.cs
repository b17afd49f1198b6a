/*
 * Reacts when Dropsy arrives at this object. The homeless lady's custom animation is stopped, then
 * Dropsy turns down-left, she says her line, a sad sound plays and Dropsy sighs.
 */
using UnityEngine;

public class BehaviourAlleyBedBlocker : MonoBehaviour, IHandleEvents {
  Walker walker;
  AnimationManager manager;
  GameObject homelesslady;
  
  void Start () {
    walker = gameObject.GetComponent<Walker>();
    manager = gameObject.GetComponent<AnimationManager>();
    homelesslady = GameObject.Find("Homeless Lady");
  }

  public EventResponse HandleEvent(string type, string action) {
    // This runs for every event type, before the type check, so her custom animation stops even
    // when Unhandled is returned.
    homelesslady.GetComponent<AnimationManager>().StopCustom();
    if (type == "Arrive") {
      Director.Enqueue(
          Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft),
          Dialogue2.ScriptPlay("No Dropsy", homelesslady),
          ScriptEvent.Do(Dropsy.SoundSad),
          Player.Dropsy.manager.ScriptedPlayCustom("Sad Sigh")
      );
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }
}
