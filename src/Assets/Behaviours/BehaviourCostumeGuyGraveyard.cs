/*
 * A graveyard costume man whose mood follows DropsyHasGivenPendant. Update reapplies his happy or
 * plain animations every frame. Handing over the pendant sets the flag and unlocks hugging.
 * Birdy's Mom and Eughh each get a reaction line without changing any flag.
 */
using UnityEngine; 

public class BehaviourCostumeGuyGraveyard : MonoBehaviour, IHandleEvents {
  AnimationManager manager;

  void Start () {
    manager = GetComponent<AnimationManager>();
  }

  void Update () {
    if (Flags.DropsyHasGivenPendant){
      manager.IdleAnimation = "Idle Happy";
      manager.TalkingAnimation = "Talk Happy";
    } else {
      manager.IdleAnimation = "Idle";
      manager.TalkingAnimation = "Talk";
    }
  }
  
  public EventResponse HandleEvent(string type, string action) {
    if (type == "Arrive") {
      if (action == "Pendant") {
        Director.Enqueue(
          Player.Dropsy.ScriptGiveItem("Pendant"),
          ScriptEvent.Do(delegate {
            // The flag is set only after the give step, and the reaction line plays after the
            // pendant has left the inventory.
            Flags.DropsyHasGivenPendant = true;
            Inventory.Remove("Pendant");
          }),
          Dialogue2.ScriptPlay("My Pocketwatch?", gameObject)
        );
      } else if (action == "Hug" && Flags.DropsyHasGivenPendant) {
        Director.Enqueue(
          ScriptEvent.Do(delegate { manager.PlayCustom("Hug"); }),
          0.1f,
          ScriptEvent.Do(delegate { Player.Dropsy.GetComponent<AnimationManager>().PlayCustom("Hug Success Side"); }),
          1f,
	        ScriptEvent.Do(delegate { Flags.HuggedCostumeShopOwner = true; })
        );
      } else if (action == "Birdy's Mom") {
        Director.Enqueue(
          Player.Dropsy.ScriptGiveItem("Birdy's Mom"),
          Dialogue2.ScriptPlay("Reaction Birdy's Mom", gameObject)
        );
      } else if (action == "Eughh") {
        Director.Enqueue(Dialogue2.ScriptPlay("Reaction Eughh", gameObject));
      } else {
        return EventResponse.Unhandled;
      }
    
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }
}
