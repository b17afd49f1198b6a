/*
 * The Red Clay Foreman hands over the crystals once BrothersReunited is set. Before that, a click
 * gets a refusal line and Dropsy shrugs. Taking the crystals sets DropsyHasCrystals, and Start
 * then removes this object on later loads.
 */
using UnityEngine;

public class BehaviourForemanCrystals : MonoBehaviour, IHandleEvents {
  AnimationManager manager;
  Walker walker;

  void Start () {
    walker = gameObject.GetComponent<Walker>();
    manager = gameObject.GetComponent<AnimationManager>();
    if (Flags.DropsyHasCrystals) Destroy(gameObject);
  }

  public EventResponse HandleEvent(string type, string action) {
    // This reacts to the Click event type itself, not to Arrive. Both branches close any open
    // closeup first.
    if (type == "Click") {
      if (Flags.BrothersReunited) CollectCrystals(); else GetTold();
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }

  void CollectCrystals() {
    CloseupWindow.Close();
    Inventory.Add("Crystals", true, null);
    Flags.DropsyHasCrystals = true;
    Destroy(gameObject);
    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
    // The foreman is looked up by name, so his line can be queued after this object has been
    // destroyed.
    Director.Enqueue(
      Dialogue2.ScriptPlay("Like Dropsy", GameObject.Find("Red Clay Foreman"))
    );
  }

  void GetTold() {
    CloseupWindow.Close();
    Director.Enqueue(
      Dialogue2.ScriptPlay("No Thank You", GameObject.Find("Red Clay Foreman")),
      Player.Dropsy.walker.ScriptTurnTo(Directions.Down, delegate {
        Player.Dropsy.manager.PlayCustom("Shrug");
      })
    );
  }
}
