/*
 * Marks the lab robots as switched off when the player arrives at this object with a click; other
 * events return Unhandled.
 */
using UnityEngine;

public class BehaviourRobotsComp : MonoBehaviour, IHandleEvents {

  void Start () {
  }

  public EventResponse HandleEvent (string type, string action) {
    if (type == "Arrive") {
      if (action == "Click") {
        Flags.RobotsOff = true;
      } else {
        return EventResponse.Unhandled;
      }
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }

  void ToggleRobots () {
    Flags.RobotsOff = true;
  }
}
