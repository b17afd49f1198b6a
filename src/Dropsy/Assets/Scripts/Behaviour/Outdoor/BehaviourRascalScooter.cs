/*
 * Shows the scooter's Fixed or Broken animation from AttachedRascalTyre every frame. Giving it the
 * tyre sets that flag through Dropsy's put-down animation, followed by a dance and the
 * puzzle-solved sounds.
 */
using UnityEngine;

public class BehaviourRascalScooter : MonoBehaviour, IHandleEvents {

	AnimationManager manager;
	AnimationController controller;
	Walker walker;

	void Start () {
		manager = GetComponent<AnimationManager>();
		controller = GetComponentInChildren<AnimationController>();
		walker = GetComponent<Walker>();
	}

	void Update () {
		// Because this runs every frame, the scooter's look follows the flag as soon as the
		// put-down callback sets it.
		controller.Play(Flags.AttachedRascalTyre ? "Fixed" : "Broken");
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Rascal Tyre")
				AttachTyre();
			else
				return EventResponse.Unhandled;
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
	
	void AttachTyre()
	{
		Director.Enqueue(
			Player.Dropsy.manager.ScriptedPlayCustom(
				"Put Down",
				()=>{Flags.AttachedRascalTyre = true;}
				),
			ScriptEvent.Do(() => 
			{
				Player.Dropsy.manager.PlayCustom("Dance");
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
				Dropsy.SoundDelighted();
			})
			);
	}
	
}
