/*
 * Plays the ant's opening-night greeting once. Start removes the ant unless it is opening night
 * and the greeting hasn't happened yet, and Update then enqueues the scripted scene.
 */
using UnityEngine;

public class BehaviourAntOutside : MonoBehaviour {

	Walker walker;
	AnimationManager manager;

	void Start ()
	{
		walker = GetComponent<Walker>();
		manager = GetComponent<AnimationManager>();
		
		// Update checks the same two flags, so the greeting can't start even in the frame before
		// this destroy takes effect.
		if(!Flags.OpeningNight || Flags.AntToldDropsyToPerform == true) Destroy(gameObject);
	}
	
	void Update()
	{
		if(Flags.OpeningNight == true && Flags.AntToldDropsyToPerform == false)
			TellDropsyToPerform();
	}
	
	void TellDropsyToPerform()
	{
		// The flag is set before enqueueing, so the next Update check fails and the sequence is
		// queued only once.
		Flags.AntToldDropsyToPerform = true;
		Flags.DropsyHasClownCar = false;
		Destroy(GameObject.Find("Clown Car"));
		manager.IdleAnimation = "Idle Happy";
		manager.TalkingAnimation = "Welcome";
		Director.Enqueue(
			Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight),
			1,
			Dialogue2.ScriptPlay("Today Is Opening Day", gameObject),
			1,
			ScriptEvent.Do(()=>{manager.TalkingAnimation = "Talk";}),
			Dialogue2.ScriptPlay("Get Your Shit Together", gameObject),
			1,
			walker.ScriptWalkTo(180, -140)
		);
	}

}
