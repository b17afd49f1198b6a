/*
 * Plays one of two motorcycle rides across the city, picked each frame from story flags: the ride
 * to work once the dad has gone to work again, or the ride home after he leaves the junkyard. Each
 * ride sets its own flag before anything else, so Update starts it only once. It then hides the
 * four player characters, places the motorcycle, points the camera at it and queues a loop that
 * moves it until it passes a set x, starting a fade-out on the way and then changing scene.
 */
using UnityEngine;

public class CutsceneMotorcycleCityMain : MonoBehaviour
{
	Transform motorcycle;
	AnimationController motorcycleController;

	void Awake()
	{
		motorcycle = GameObject.Find("Motorcycle").transform;
		motorcycleController = motorcycle.GetComponentInChildren<AnimationController>();
	}

	void Start()
	{
	
	}

	void Update()
	{
		if (Flags.DadGoneToWorkAgain && !Flags.DadDrivenThroughCity)
		{
			DriveToWork();	
		}
		else if (Flags.DadLeftJunkyard && !Flags.DrivenBackThroughCity)
		{
			DriveHome();
		}
	}

	void DriveToWork()
	{
		Flags.DadDrivenThroughCity = true;
		Player.Dropsy.Enabled = false;
		Player.Eughh.Enabled = false;
		Player.Mousy.Enabled = false;
		Player.Birdy.Enabled = false;

		motorcycle.transform.position = new Vector3(-640, -64, 0);

		CameraSystem.SnapTo(motorcycle.transform.position);
		CameraSystem.Follow(motorcycle.transform);

		Director.Enqueue(
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/motorcycle-loop"),
			ScriptEvent.Repeat(() =>
			{
				// The base speed is 120 units per second, and past x = -100 another 55 is added,
				// giving 175; from -640 that is 4.5 seconds to reach -100 and about 2.9 more to
				// pass 400.
				motorcycle.transform.position += new Vector3(120 * Time.deltaTime, 0, 0);
				if (motorcycle.transform.position.x > -100)
					motorcycle.transform.position += new Vector3(55 * Time.deltaTime, 0, 0);
				if (motorcycle.transform.position.x > 260)
					ScreenFader.fadingOut = true;
			})
			.Until(() => { return motorcycle.transform.position.x > 400; })
			.Finally(() => { SceneBridge.ChangeToScene("Road North Potty"); })
		);
	}

	void DriveHome()
	{
		Flags.DrivenBackThroughCity = true;
		Player.Dropsy.Enabled = false;
		Player.Eughh.Enabled = false;
		Player.Mousy.Enabled = false;
		Player.Birdy.Enabled = false;

		motorcycle.transform.position = new Vector3(300, -64, 0);
		// Shifts the animated child 100 units right of the motorcycle root and flips it so the
		// ride home faces left.
		motorcycleController.transform.position += new Vector3(100, 0, 0);
		motorcycleController.Play("Dad Dropsy Start");
		motorcycleController.flipped = true;

		CameraSystem.SnapTo(motorcycle.transform.position + new Vector3(-150,0,0));
		CameraSystem.Follow(motorcycle.transform);

		Director.Enqueue(
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/motorcycle-loop"),
			ScriptEvent.Repeat(() =>
				{
					// Leftward speed is 125 units per second, rising to 200 past x = -50; from 300
					// that is 2.8 seconds to -50 and 2 more to pass -450.
					motorcycle.transform.position -=  new Vector3(125 * Time.deltaTime, 0, 0);
					if (motorcycle.transform.position.x < -50)
						motorcycle.transform.position -= new Vector3(75 * Time.deltaTime, 0, 0);
					if (motorcycle.transform.position.x < -200) 
						ScreenFader.fadingOut = true;
				})
				.Until(() => { return motorcycle.transform.position.x < -450; })
				.Finally(()=> { SceneBridge.ChangeToScene("BigTop Outside"); })
			,0.1,
			ScreenFader.ScriptFadeIn()
		);
	}
}
