/*
 * On an arrive-click, this fades the screen out and plays fart and flush sounds with waits between
 * them. It then turns Dropsy down-right and fades back in. Other events are left unhandled.
 */
using UnityEngine;

public class BehaviourBathroomToilet : MonoBehaviour, IHandleEvents {
	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive" && action == "Click")
		{
			Director.Enqueue(ScreenFader.ScriptFadeOut(), 2.5,
			ScriptEvent.Do(() => {Dropsy.SoundFart();}),
			2,
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/finalsounds-toilet-flush"),
			3,
			ScriptEvent.Do(() => {Dropsy.SoundDelighted(); Player.Dropsy.walker.SetDirection(Directions.DownRight);}),
			2,
			ScreenFader.ScriptFadeIn());
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
