/*
 * Lets Dropsy pick one flower from the patch: the first click plays a put-down animation and adds
 * Flower to the inventory, and later clicks make him refuse.
 */
using UnityEngine;

public class BehaviourFlowerPatch: MonoBehaviour, IHandleEvents {

	public EventResponse HandleEvent(string type, string action) {
		if (type == "Arrive" && action == "Click") {
		
			// DropsyHasFlower is set only inside the queued step, after the animation.
			if (!Flags.DropsyHasFlower) {
				Director.Enqueue(
					Player.Dropsy.manager.ScriptedPlayCustom("Put Down"),
					ScriptEvent.Do(() => {
							Inventory.Add("Flower");
							SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
							Flags.DropsyHasFlower = true;
					})
				);
			}
			else {
				Player.Dropsy.EnqueueNo();
			}

		}
		else {
			return EventResponse.Unhandled;
		}

		return EventResponse.Handled;
	}
}
