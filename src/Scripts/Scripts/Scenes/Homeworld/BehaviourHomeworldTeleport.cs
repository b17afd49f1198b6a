/*
 * While control is free, raises screen fuzz as Dropsy nears this object. Arriving queues the
 * teleport sound, a fuzz ramp, a white fade and a switch to the Homeworld scene.
 */
using UnityEngine;

public class BehaviourHomeworldTeleport : MonoBehaviour, IHandleEvents
{
	private void Update ()
	{
		if (!Director.BlockControl)
		{
			float distance = Vector2.Distance(new Vector2(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y),
										      new Vector2(transform.position.x, transform.position.y));
			// Intensity is 1 minus distance/200, floored at 0; e.g. 0 away gives 1, 100 gives 0.5,
			// and 200 or more gives 0.
			float fuzz = distance / 200;
			if (fuzz > 1)
				fuzz = 1;
			RenderSettings.FuzzerIntensity = 1 - fuzz;
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			Director.Enqueue(
				SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/endgame opening night sounds/endgame-teleport"),
				ScriptEvent.WaitFor(() => (RenderSettings.FuzzerIntensity += Time.deltaTime * 10) >= 10).Finally(() => RenderSettings.FuzzerIntensity = 10),
				ScriptEvent.Do(() =>
				{
					ScreenFader.FadesToWhite = true;
					ScreenFader.fadingOut = true;
				}),
				3,
				ScriptEvent.Do(() => SceneBridge.ChangeToScene("Homeworld")),
				6,
				ScreenFader.ScriptFadeIn()
			);
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
