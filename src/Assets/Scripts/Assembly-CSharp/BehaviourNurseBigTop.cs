/*
 * A nurse who answers a click with the "Cure Your Dad" dialogue and a hug with a shared hug
 * animation, setting HuggedNurse in Dropsy's animation callback. Other Arrive actions and other
 * event types return Unhandled.
 */
using UnityEngine;


public class BehaviourNurseBigTop : MonoBehaviour, IHandleEvents {
  AnimationManager manager;

  void Start() {
    manager = gameObject.GetComponent<AnimationManager>();
  }

  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive") {
      if (action == "Click") {
        Talk();
      } else if (action == "Hug") {
        Hug();
      } else {
        return EventResponse.Unhandled;
      }
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }

  void Talk() {
    Director.Enqueue(
      Dialogue2.ScriptPlay("Cure Your Dad", gameObject)
    );
  }

  /// <summary>
  /// Unlike the dad and fridge hugs, Dropsy is not turned to face the nurse first.
  /// </summary>
  void Hug() {
    Director.Enqueue(
      ScriptEvent.Do(() => {
        Player.Dropsy.manager.PlayCustom("Hug Success Side", () => {
          Flags.HuggedNurse = true;
        });
        manager.PlayCustom("Hug");
      })
    );
  }
}
