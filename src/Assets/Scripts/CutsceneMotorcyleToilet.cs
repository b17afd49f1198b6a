/*
 * Plays the scene where the sick dad leaves a portable toilet and rides off with Dropsy. Start
 * swaps the dad's walk, talk and idle animations for the sick set. Update calls Play once, guarded
 * by the flag Play sets first. Play places everyone, hides the dad while he is inside, queues a
 * cough, his exit, a line of dialogue and both characters walking to the motorcycle, then hides
 * all three riders, moves the motorcycle off to the left and loads the desert road.
 */
using UnityEngine;

public class CutsceneMotorcyleToilet : MonoBehaviour
{
	GameObject dad;
	SpriteRenderer dadRenderer;
	Walker dadWalker;
	AnimationManager dadManager;
	Transform motorcycle;

	void Start()
	{
		motorcycle = GameObject.Find("Motorcycle").transform;
		dad = GameObject.Find("Dad");
		dadRenderer = dad.GetComponentInChildren<SpriteRenderer>();
		dadWalker = dad.GetComponent<Walker>();
		dadManager = dad.GetComponent<AnimationManager>();	

		dadManager.WalkingAnimation = "Work Sick Walk";
		dadManager.TalkingAnimation = "Work Sick Talk";
		dadManager.IdleAnimation = "Work Sick Idle";	
	}

	void Update()
	{
		if (Flags.DadGoneToWorkAgain && !Flags.DadHasUsedToilet)
		{
			Play();
		}
	}

	void Play()
	{
		Flags.DadHasUsedToilet = true;

		Player.Dropsy.transform.position = new Vector3(-15, 125, 0);
		Player.Eughh.transform.position = new Vector3(78, 144, 0);
		Player.Dropsy.walker.Stop();

		dad.transform.position = new Vector3(60, 149, 0);
		dadWalker.SetDirection(Directions.Left);
		dadRenderer.enabled = false;

		// The walk targets queued below are computed from this position when Play runs, so the dad
		// heads for (-80, 126) and Dropsy for (30, 126).
		motorcycle.transform.position = new Vector3(-40, 131, 0);

		CameraSystem.SnapTo(new Vector3(0, 500, 0)); 

		Director.Enqueue
		(
			0.1f,

			ScreenFader.ScriptFadeIn(),


			2f,
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dadcough-inportapotty"),

			3f,

			ScriptEvent.Do(() =>
			{
				// The dad's sprite reappears only now, as the exit animation starts; the step
				// waits until his custom animation has stopped.
				dadRenderer.enabled = true;
				dadManager.controller.flipped = true;
				dadManager.PlayCustom("Exit Potty");
			})
			.Until(dadManager.NotPlayingCustom),

			0.5f,
			Dialogue2.ScriptPlay("Sick", dad),

			0.5f,
			dadWalker.ScriptWalkTo(motorcycle.transform.position + new Vector3(-40,-5,0)),

			0.1f,
			Player.Dropsy.walker.ScriptWalkTo(motorcycle.transform.position + new Vector3(70,-5,0), Directions.Up),

			ScriptEvent.Do(() =>
				{
					Player.Dropsy.GetComponentInChildren<SpriteRenderer>().enabled = false;
					Player.Eughh.GetComponentInChildren<SpriteRenderer>().enabled = false;
					dadRenderer.enabled = false;

					SoundPlayer.Play("Audio/Sounds/World SFX/motorcycle");
					motorcycle.transform.GetComponentInChildren<AnimationController>().Play("Dad Dropsy Work Start");
				}),

			0.5f,
			ScriptEvent.Repeat(() => 
				{
					// Moving at 100 units per second from -40, the motorcycle passes -300 after
					// about 2.6 seconds.
					motorcycle.transform.position +=  new Vector3(-100 * Time.deltaTime, 0, 0);
				}).Until(() => {	return motorcycle.transform.position.x < -300; }),

			ScriptEvent.Do(() => 
			{
				SceneBridge.ChangeToScene("Desert Road");	
			})
		);
	}
}
