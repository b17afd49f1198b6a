using UnityEngine;

// Where the way is blocked: arriving there, the character says no. Switched off, it lets the way be.
public class BlockedReaction : MonoBehaviour, IHandleEvents {

	public EventResponse HandleEvent (string type, string action) {
		if (!enabled || type != "Arrive") {
			return EventResponse.Unhandled;
		}
		Player.Current.EnqueueNo();
		return EventResponse.Handled;
	}
}
