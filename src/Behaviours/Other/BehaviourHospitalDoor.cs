/*
 * Scripts the hospital door's reaction to a click. Once Dropsy has taken the job, he only turns
 * down and shrugs after a pause. Before that, the door animates open, plays the medicine-cost
 * dialogue, talks and closes, and then Dropsy turns and sighs.
 */
using UnityEngine;

public class BehaviourHospitalDoor: MonoBehaviour, IHandleEvents {

	Walker walker;
	AnimationManager manager;
	AnimationController controller;

	void Start () {
		this.walker = gameObject.GetComponent<Walker>();
		this.manager = gameObject.GetComponent<AnimationManager>();
		this.controller = gameObject.GetComponentInChildren<AnimationController>();
	}

	void Update() {
	}

	/// <summary>
	/// Only Arrive plus Click is handled; hugs and all other events return Unhandled.
	/// </summary>
	public EventResponse HandleEvent (string type, string action) {
		if (type == "Arrive") {
			if (action == "Click") {
				Talk();
			}
			else {
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	void Talk() {
		if (Flags.DropsyHasTakenJob) {
			Director.Enqueue(
				2.0,
				Player.Dropsy.walker.ScriptTurnTo(Directions.Down),
				Player.Dropsy.manager.ScriptedPlayCustom("Shrug")
			);
		}
		else {
			Director.Enqueue(
				this.controller.PlayAnimationToEnd("Open"),
				ScriptEvent.Do(() => {
					// The dialogue starts between the Open and Talk animations, so it begins as
					// the door finishes opening.
					Dialogue2.Play("Medicine Costs Bub", gameObject);
				}),
				this.controller.PlayAnimationToEnd("Talk"),
				this.controller.PlayAnimationToEnd("Close"),
				Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft),
				ScriptEvent.Do(() => {
					Player.Dropsy.manager.PlayCustom("Sad Sigh");
					Dropsy.SoundSad();
				})
			);
		}
	}
}
