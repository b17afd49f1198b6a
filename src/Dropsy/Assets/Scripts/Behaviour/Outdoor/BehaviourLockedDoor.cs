/*
 * Handles a locked door: a click queues the door-locked sound and a 0.5 wait, then has Dropsy
 * shrug. Any other event or item returns Unhandled.
 */
using UnityEngine;

public class BehaviourLockedDoor : MonoBehaviour, IHandleEvents {

	AnimationManager manager;
	Walker walker;

	void Start ()
	{
		manager = GetComponentInChildren<AnimationManager>();
		walker = GetComponentInChildren<Walker>();
	}
	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Click")
			{
				Director.Enqueue(
					SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/skyscraper sounds/door-locked")
					, 0.5
				);
				Player.Dropsy.EnqueueShrug();
			}
			else
				return EventResponse.Unhandled;
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
