/*
 * Starts the first dream sequence: the screen fader is switched off at Start, and on the first
 * frame the flag is set, the camera snapped and Dropsy walked and turned before a scare is queued.
 */
using UnityEngine;

public class CutsceneNightmare : MonoBehaviour
{
	void Start()
	{
		ScreenFader.SetOff();
	}

	// Update is called once per frame
	void Update()
	{
		if (!Flags.FirstDreamSequence)
		{
			Flags.FirstDreamSequence = true;

			CameraSystem.SnapTo(-380, 0);

			Director.Enqueue
			(
				Player.Dropsy.walker.ScriptWalkTo(-460, -55, Directions.None),

				Player.Dropsy.walker.ScriptTurnTo(Directions.Right),

				1,
				Player.Dropsy.walker.ScriptWalkTo(-420, -55, Directions.None),
				1
			);

			Player.Dropsy.EnqueueScared();
		}
	}
}
