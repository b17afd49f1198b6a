/*
 * Lets Dropsy hug the fridge: on an Arrive with Hug he turns right, plays the hug, and
 * HuggedFridge is set in the animation callback. Other events are left unhandled.
 */
using UnityEngine;


public class BehaviourHuggableFridge : MonoBehaviour, IHandleEvents {
  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive" && action == "Hug") {
      Director.Enqueue(
        Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
        Player.Dropsy.manager.ScriptedPlayCustom("Hug Success Side", () => {
          Flags.HuggedFridge = true;
        })
      );
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }
}
