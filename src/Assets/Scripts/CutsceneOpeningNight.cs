/*
 * Runs the opening-night circus act, in which Dropsy rises on a podium, the covers slide down and
 * three elevators raise the other mutants one at a time. Start finds the scene objects; if opening
 * night has not happened it deactivates the three mutants, and if the act has been skipped it
 * stops the music and sets the elevators at their start heights. Update calls Play while the act
 * is not done, and Play marks it done first so it runs once. The Raise and MoveCovers methods are
 * per-frame steps that report true once their target is reached, and the queue waits on each in
 * turn.
 */
using UnityEngine;

public class CutsceneOpeningNight : MonoBehaviour
{
	Transform elevatorEughh, elevatorBirdy, elevatorMousy;
	Transform podium;
	Transform coverEughh, coverBirdy, coverMousy;

	AnimationController controller;
	GameObject podiumdropsy;

	void Start()
	{
		GameObject uiCamera = GameObject.Find("UI Camera");

		elevatorEughh = GameObject.Find("Elevator Eughh").transform;
		elevatorBirdy = GameObject.Find("Elevator Birdy").transform;
		elevatorMousy = GameObject.Find("Elevator Mousy").transform;
		podium = GameObject.Find("Podium").transform;

		coverEughh = GameObject.Find("Cover Eughh").transform;
		coverBirdy = GameObject.Find("Cover Birdy").transform;
		coverMousy = GameObject.Find("Cover Mousy").transform;

		controller = GetComponent<AnimationController>();

		podiumdropsy = GameObject.Find("Dropsy On Podium");
		// skipped opening night, remove extra mutants and throw away cutscene
		if (!Flags.OpeningNight)
		{	
			GameObject.Find("Mutant Eughh").SetActive(false);
			GameObject.Find("Mutant Birdy").SetActive(false);
			GameObject.Find("Mutant Mousy").SetActive(false);
		}
		else if (!Flags.DoneCircusAct)
		{ 
			// skipped past part of cutscene into night, set up as if you've already arrived
			MusicPlayer.StopMusic();

			// Each elevator here starts exactly 200 units below its target in its Raise method, so
			// at 30 units per second each rise takes about 6.7 seconds.
			elevatorEughh.position = new Vector3(-93, -265, 15);
			elevatorBirdy.position = new Vector3(39, -253, 20);
			elevatorMousy.position = new Vector3(95, -275, 15);
		}
	}

	void Update() 	
	{
		if (!Flags.OpeningNight)
		{
			// Runs every frame while opening night has not happened, looking the obstacle up by
			// name each time.
			GameObject.Find("Obstacle").GetComponent<PolyNavObstacle>().enabled = false;
		}
		
		if (Flags.OpeningNight && !Flags.DoneCircusAct)
		{
			Play();	
		}
	}

	bool RaiseDropsy()
	{
		Vector3 p = podium.position;
		// Rises at 16 units per second until y reaches -44; a step that crosses -44 is kept for
		// that frame, and the next call clamps to -44, so true comes one frame after crossing (for
		// example -44.1 moves to about -43.83 and returns false, then snaps to -44).
		p.y = p.y < -44f ? p.y + Time.deltaTime * 16f : -44f;
		podium.position = p;

		return p.y == -44;
	}

	bool MoveCovers()
	{
		Vector3 e = coverEughh.position, b = coverBirdy.position, m = coverMousy.position;

		// Each cover falls at 40 units per second until it is at or below its threshold, then is
		// set straight to a lower resting height, for example the Eughh cover goes from just under
		// -85 to -95.
		e.y = e.y > -85f ? e.y - Time.deltaTime * 40f: -95f;
		b.y = b.y > -73f ? b.y - Time.deltaTime * 40f: -90f;
		m.y = m.y > -95f ? m.y - Time.deltaTime * 40f: -105f;

		coverEughh.position = e;
		coverBirdy.position = b;
		coverMousy.position = m;

		// True only when all three covers sit at their resting heights, so the queue keeps waiting
		// until the slowest one settles.
		return e.y == -95f && b.y == -90f && m.y == -105f;
	}

	bool RaiseEughh()
	{
		Vector3 p = elevatorEughh.position;
		// Same clamp as RaiseDropsy at 30 units per second; RaiseBirdy and RaiseMousy differ only
		// in their target heights.
		p.y = p.y < -65f ? p.y + Time.deltaTime * 30f : -65f;
		elevatorEughh.position = p;

		return p.y == -65;
	}

	bool RaiseBirdy()
	{
		Vector3 p = elevatorBirdy.position;
		p.y = p.y < -53f ? p.y + Time.deltaTime * 30f : -53f;
		elevatorBirdy.position = p;

		return p.y == -53;
	}

	bool RaiseMousy()
	{
		Vector3 p = elevatorMousy.position;
		p.y = p.y < -75f ? p.y + Time.deltaTime * 30f : -75f;
		elevatorMousy.position = p;

		return p.y == -75;
	}

	void Play()
	{
		Flags.DoneCircusAct = true;
		CameraSystem.Follow(Player.Dropsy.transform);

		Director.Enqueue
		(
			Player.Dropsy.walker.ScriptWalkTo(-280, -68, Directions.None),
			1,

			Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft),
			1.5,

			Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
			1.5,

			Player.Dropsy.walker.ScriptWalkTo(0, -60, Directions.None),
			1.5,

			Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
			1.5,

			Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
			1.5,

			Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight),
			0.1,

			ScriptEvent.Do(()=> 
				{
					// Swaps the walking Dropsy for the podium sprite, which the following steps
					// animate while he faces each mutant.
					podiumdropsy.GetComponent<SpriteRenderer>().enabled = true;
					Player.Dropsy.spriteRenderer.enabled = false;
					Player.Dropsy.walker.TurnTo(Directions.Down);
				}),
			
			1.5,
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/finalsounds-skyscraper-lab-tube-rising"),
			ScriptEvent.WaitFor(RaiseDropsy),

			1.5,
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-tram-send"),
			ScriptEvent.WaitFor(MoveCovers),

			2,
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/tram-rumble-buzz"),
			ScriptEvent.WaitFor(RaiseEughh),

			0.1,
			ScriptEvent.Do(()=> { podiumdropsy.GetComponent<AnimationController>().FaceLeft(); }),
			ScriptEvent.Do(Dropsy.SoundScared),
			podiumdropsy.GetComponent<AnimationController>().ScriptPlay("Surprised At Eughh"),

			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/tram-rumble-buzz"),
			ScriptEvent.WaitFor(RaiseBirdy),

			0.1,
			ScriptEvent.Do(()=> { podiumdropsy.GetComponent<AnimationController>().FaceRight(); }),
			ScriptEvent.Do(Dropsy.SoundScared),
			podiumdropsy.GetComponent<AnimationController>().ScriptPlay("Surprised At Birdy"),

			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/tram-rumble-buzz"),
			ScriptEvent.WaitFor(RaiseMousy),

			0.1,
			ScriptEvent.Do(Dropsy.SoundScared),
			podiumdropsy.GetComponent<AnimationController>().ScriptPlay("Surprised At Mousy"),

			0.9,

			ScriptEvent.Do(() => 
				{		
					// Sets the police chase flag and jumps the clock to night before loading the
					// circus video scene.
					Flags.PoliceChase = true;
					Clock.SkipForwardTo(TimeOfDay.Night);
					SceneBridge.ChangeToScene("Video Circus");
				})
		);
	}
}
