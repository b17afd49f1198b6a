/*
 * Drives the motorcycle left along the desert road once the dad has gone to work again, then loads
 * the junkyard entrance. Setting the flag first keeps Update from starting it again. At 100 units
 * per second, going from 220 to past -420 takes 6.4 seconds. The camera pan speed is lowered for
 * the ride and restored before the scene changes.
 */
using UnityEngine;

public class CutsceneMotorcycleDesertRoad : MonoBehaviour
{
	private Transform motorcycle;

	void Start()
	{
		motorcycle = GameObject.Find("Motorcycle").transform;
	}

	void Update()
	{
		if (Flags.DadGoneToWorkAgain && !Flags.DadDrivenThroughDesertRoad)
		{
			Play();
		}
	}

	void Play()
	{
		Flags.DadDrivenThroughDesertRoad = true;
		motorcycle.transform.position = new Vector3(220, -46, 0);
		Player.Dropsy.Enabled = false;
		Player.Eughh.Enabled = false;
		CameraSystem.panSpeed = 4;		
		CameraSystem.SnapTo(motorcycle.transform.position);
		CameraSystem.Follow(motorcycle.transform);

		Director.Enqueue(
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/motorcycle-loop"),
			ScriptEvent.Repeat(() => 
				{
					motorcycle.transform.position +=  new Vector3(-100 * Time.deltaTime, 0, 0);
				}).Until(()=> {	return motorcycle.transform.position.x < -420; }),
			ScriptEvent.Do(() => 
				{
					CameraSystem.panSpeed = CameraSystem.DefaultPanSpeed;
					SceneBridge.ChangeToScene("Junkyard Entrance");
					// Hands the camera back to Dropsy after it has followed the motorcycle for the
					// whole ride.
					CameraSystem.Follow(Player.Dropsy.transform);
				})
		);
	}
}
