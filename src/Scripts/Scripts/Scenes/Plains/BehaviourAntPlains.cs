/*
 * An ant on the plains whose behaviour depends on whether Dropsy had taken the job when the scene
 * started. It hides during a police chase, and after the job it only appears outside midday and
 * dusk. Clicks and hugs choose different dialogue or animations from that saved state.
 */
using UnityEngine;

public class BehaviourAntPlains : MonoBehaviour, IHandleEvents
{
	private AnimationManager manager;
	private Walker walker;
	private bool takejob;

	private void Start()
	{
		manager = this.GetComponentInChildren<AnimationManager>();
		walker = GetComponent<Walker>();
		// Read once at start; taking the job later in this scene does not change the ant until the
		// scene reloads.
		takejob = Flags.DropsyHasTakenJob;
		
		if(Flags.PoliceChase)
		{
			gameObject.SetActive(false);
		}
		else if (takejob)
		{
			gameObject.SetActive(Clock.CurrentTime != TimeOfDay.Midday && Clock.CurrentTime != TimeOfDay.Dusk);
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Click")
				Click();
			else if (action == "Hug")
				Hug();
			else
				return EventResponse.Unhandled;
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void Click ()
	{
		if (takejob) 
		{
			Director.Enqueue (
				Dialogue2.ScriptPlay("Like Clown", gameObject));
		} 
		else 
		{
			Director.Enqueue (
				Dialogue2.ScriptPlay("Talk About Snacks", gameObject)
			);
		}
	}
	
	private void Hug ()
	{
		if (takejob) 
		{
			// Both hug animations start together, and the queue then holds 2.5 before continuing.
			Director.Enqueue (
				ScriptEvent.Do (() =>
				                {
					Player.Dropsy.manager.PlayCustom("Hug Success Side");
					manager.PlayCustom("Hug");
					}),
				2.5
				);
			
		} 
		else 
		{
			Director.Enqueue (
				Dialogue2.ScriptPlay("Clowns Are Bad", gameObject),
				Player.Dropsy.walker.ScriptTurnTo(Directions.Down),
				0.1,
				Player.Dropsy.manager.ScriptedPlayCustom("Shrug"));
		}
	}
	
}
