/*
 * Runs the squirrel, which cannot be clicked until its walker stops. A click plays its dialogue. A
 * hug hides the squirrel while Dropsy plays a combined hug animation, then shows it again.
 */
using UnityEngine;

public class BehaviourSquirrel: MonoBehaviour, IHandleEvents {

	Walker walker;
	AnimationManager manager;

	void Start () {
		this.walker = gameObject.GetComponent<Walker>();
		this.manager = gameObject.GetComponent<AnimationManager>();
		GetComponent<Clickable>().enabled = false;
	}

	void Update() {
		// Once enabled, Clickable is never turned off again here.
		if (this.walker.IsStopped()) {
			GetComponent<Clickable>().enabled = true;
		}
	}

	public EventResponse HandleEvent (string type, string action) {
		if (type == "Arrive") {
			if (action == "Click") {
				Talk();
			}
			else if (action == "Hug") {
				Hug();
			}
			else {
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	void Talk() {

		Director.Enqueue(
			ScriptEvent.Do(() => { 
				Dialogue2.Find("Work Hard Play Hard", gameObject).Play();
		}));
	}

	void Hug() {
		
		Director.Enqueue(
			ScriptEvent.Do(() => {
					// HuggedSquirrel is set only from the animation's callback. The squirrel's
					// sprite stays hidden for the 2.3 that follow, then comes back.
					Player.Dropsy.manager.PlayCustom("Hug Squirrel", () => { Flags.HuggedSquirrel = true; });
					GetComponentInChildren<SpriteRenderer>().enabled = false;
			}), 
			2.3f, 
			ScriptEvent.Do(() => { GetComponentInChildren<SpriteRenderer>().enabled = true; })
		);
	}
}
