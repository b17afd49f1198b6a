/*
 * Runs the starship scene: Start places Dropsy stunned at the entrance after a fade-in and moves
 * the clock to day. Update moves the elevator pad into place once Dropsy passes x = 510 and, when
 * he is past x = 320 and below y = 0, queues a ride that carries him up the shaft.
 */
using UnityEngine;

public class CutsceneStarship : MonoBehaviour
{
	PolyNavObstacle shaftObstacle;
	Transform elevatorPad;

	void Start()
	{
		shaftObstacle = GameObject.Find("Shaft Obstacle").GetComponent<PolyNavObstacle>();
		elevatorPad = GameObject.Find("Elevator Pad").transform;
		
		Player.Dropsy.transform.position = new Vector3(-112, -64, 0);
		Player.Dropsy.walker.SetDirection(Directions.Right);

		CameraSystem.Follow(Player.Dropsy.transform);

		Director.Enqueue(
			ScreenFader.ScriptFadeIn(),
			Player.Dropsy.manager.ScriptedPlayCustom("Stunned"),
			1
			);

		Clock.SkipForwardTo(TimeOfDay.Day);
	}

	bool stepped;

	void Update()
	{
		if (Player.Dropsy.transform.position.x > 510 && !stepped)
		{
			elevatorPad.transform.position = new Vector3(533, -75, 1);

			stepped = true;
		}

		if (Player.Dropsy.transform.position.x > 320)
		{
			// The ride is queued only while Director.BlockControl is false; after it Dropsy is at
			// y = 411, so the y < 0 check stops it from being queued again.
			if (Player.Dropsy.transform.position.y < 0 && !Director.BlockControl)
			{
				Director.Enqueue
				(
					Player.Dropsy.walker.ScriptWalkTo(530, -50f),
					2,

					ScriptEvent.Do(() =>
					{
						// The shaft obstacle is off during the ride so navigation does not fight
						// the scripted position, and it comes back on at the top.
						shaftObstacle.enabled = false;
						Player.Dropsy.transform.position = new Vector3(530, -50f, 0);
					})
					.ThenRepeat(() =>
						{
							// The pad rises 50 units per second with Dropsy held 25 above it; from
							// -75 to 386 that is about 9.2 seconds.
							elevatorPad.position = new Vector3(533, elevatorPad.position.y + Time.deltaTime * 50, 1);
							Player.Dropsy.transform.position = new Vector3(530, elevatorPad.position.y + 25, 0);

							if (elevatorPad.position.y > 50)
								Player.Dropsy.walker.TurnTo(Directions.Up);
						})
						.Until(() => { return elevatorPad.position.y >= 386; })
						.Finally(() =>
						{
							shaftObstacle.enabled = true;
							// Snaps pad and Dropsy to their exact end heights, since the last
							// frame can overshoot 386.
							elevatorPad.position = new Vector3(533, 386, 1);
							Player.Dropsy.transform.position = new Vector3(530, 411, 0);
						})
				);
			}
		}
	}
}
