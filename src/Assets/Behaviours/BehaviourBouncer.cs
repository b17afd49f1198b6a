/*
 * Handles the bouncer's reactions when Dropsy arrives. A click plays one of two lines, chosen by
 * Flags.HuggedBouncer. A hug queues his hug animation, then a closeup, then sets that flag, which
 * changes the line on later clicks.
 */
using UnityEngine; 

public class BehaviourBouncer : MonoBehaviour, IHandleEvents {
  AnimationManager manager;
  Transform closeup;

  void Start() {
    manager = GetComponent<AnimationManager>();
    closeup = transform.FindChild("Closeup");
  }

  void Update () {
  }
  
  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive") {
      if (action == "Click"){
        Talk(); 
      } else if (action == "Hug"){
        Director.Enqueue(
          ScriptEvent.Do(delegate {
            manager.PlayCustom("Hug");
          }),
          0.8f,
          ScriptEvent.Do(delegate {
            // The closeup's animation is passed CloseupWindow.Close as its callback, so the window
            // shown on the next line is closed through that animation rather than by a separate
            // step.
            closeup.GetComponent<AnimationController>().Play("Fisting", CloseupWindow.Close);
            CloseupWindow.Show(closeup);
          }),
          1f,
          ScriptEvent.Do(delegate {
            Flags.HuggedBouncer = true;
          }));
      }
      // Every Arrive is reported as handled, including actions other than Click and Hug, which do
      // nothing.
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }
  
  void Talk() {
    Director.Enqueue(Dialogue2.ScriptPlay(Flags.HuggedBouncer ? "Like Dropsy" : "Busy", gameObject));
  }
}
