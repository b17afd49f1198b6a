/*
 * Clicking the boat engine sets the checked-engine flag and closes the closeup. It then queues
 * Dropsy's put-down animation, the engine sound, a smoke puff and a shrug.
 */
using UnityEngine;

public class BehaviourBoatEngine : MonoBehaviour, IHandleEvents
{
	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Click")
				EngineBreak();
			// Any Arrive counts as handled, even actions other than Click that do nothing.
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void EngineBreak()
	{
		Flags.DropsyCheckedEngine = true;
		CloseupWindow.Close();
		Director.Enqueue(
			Player.Dropsy.GetComponent <AnimationManager>().ScriptedPlayCustom("Put Down"),
			SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/enginedies"),
			3f,
			ScriptEvent.Do(() =>
							{
								GameObject smoke = Instantiate(Resources.Load("Prefabs/Effects/Smoke Puff") as GameObject);
								smoke.transform.position = new Vector3(-472, -26, -10);
							}),
			2f,
			ScriptEvent.Do(() => Player.FireEvent("Shrug"))
		);
	}
}
