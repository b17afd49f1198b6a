/*
 * Handles arrivals at the locked mine gate. A plain click plays a locked sound and a shrug. Using
 * the Gate Key removes it and queues the unlock sounds, setting the unlocked flag between them.
 */
using UnityEngine;

public class BehaviourMineGate : MonoBehaviour, IHandleEvents
{
	private AnimationManager manager;
	private Walker walker;

	private void Start()
	{
		manager = this.GetComponentInChildren<AnimationManager>();
		walker = this.GetComponentInChildren<Walker>();
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Click") 
			{
				Director.Enqueue(
					SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/skyscraper sounds/door-locked"),
					0.5);
				Player.Dropsy.EnqueueShrug();
			}
			else if (action == "Gate Key")
			{
				Inventory.Remove("Gate Key");
				Director.Enqueue(
					SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/unlock-with-metal-key"),
					0.3,
					ScriptEvent.Do(() => Flags.DropsyHasUnlockedGate = true),
					SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-gateopen"),
					1,
					SoundPlayer.ScriptPlay("Audio/Sounds/UISounds/incidental-discovery")
				);
			}
			else
				return EventResponse.Unhandled;
			// Reached only for Click or Gate Key; other actions return Unhandled above.
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
