/*
 * When Eughh arrives, queues a sniff sound and the Pee animation. It then sets a flag named after
 * the current scene, for example "Marked Hydrant Park" in a scene named Park.
 */
using UnityEngine;
using System;

public class Hydrant : MonoBehaviour, IHandleEvents {

	public EventResponse HandleEvent (string type, string action) {
		if (type == "Arrive" && action == "Eughh") {
			Director.Enqueue(
				SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/companion sounds/eughh-sniff-pee"),
				Player.Eughh.manager.ScriptedPlayCustom("Pee"),
				ScriptEvent.Do(() => {
					Flags.Set("Marked Hydrant "+RoomProperties.CurrentSceneName, true);
				})
			);
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
