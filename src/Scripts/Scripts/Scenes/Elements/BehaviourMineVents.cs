/*
 * Keeps the mine's two vent grates and tramway door in step with their flags. Start applies the
 * current flags with awakening set, so changes made earlier jump straight to their last frame.
 * Update then polls every frame and animates any new change live. Each change runs once, because
 * disabling the object's Clickable is both part of the change and the guard that skips it
 * afterwards.
 */
using UnityEngine;

public class BehaviourMineVents : MonoBehaviour
{
	private Clickable leftVentClickable;
	private AnimationController leftVentController;
	private Clickable rightVentClickable;
	private AnimationController rightVentController;

	private CompanionObstacle LeftBirdBlocker;
	private CompanionObstacle RightBirdBlocker;
	private PolyNavObstacle doorBlocker;
	private CompanionObstacle doorMouseZone;
	private Clickable doorClickable;
	private AnimationController doorController;

	/// <summary>
	/// Objects are found by name; if one is missing, Find returns null and the following component
	/// call throws.
	/// </summary>
	private void Awake()
	{
		GameObject vent = GameObject.Find("Left Vent");
		leftVentClickable = vent.GetComponent<Clickable>();
		leftVentController = vent.GetComponentInChildren<AnimationController>();
		GameObject vent2 = GameObject.Find("Right Vent");
		rightVentClickable = vent2.GetComponent<Clickable>();
		rightVentController = vent2.GetComponentInChildren<AnimationController>();
		doorController = GameObject.Find("Tramway Door").GetComponentInChildren<AnimationController>();
		doorClickable = GameObject.Find("Door Lever").GetComponent<Clickable>();
		LeftBirdBlocker = GameObject.Find("Left Vent Birdblocker").GetComponent<CompanionObstacle>();
		RightBirdBlocker = GameObject.Find("Right Vent Birdblocker").GetComponent<CompanionObstacle>();
		doorBlocker = GameObject.Find("Door Blocker").GetComponent<PolyNavObstacle>();
		doorMouseZone = GameObject.Find("Door Mouse Zone").GetComponent<CompanionObstacle>();
	}

	private void Start()
	{
		UpdateVentState(true);
		UpdateDoorState(true);
	}

	private void Update()
	{
		UpdateVentState();
		UpdateDoorState();
	}

	private void UpdateVentState(bool awakening = false)
	{
		if (Flags.MineLeftVentKnocked && !leftVentClickable.Disabled)
		{
			SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-hit");
			// A fallen grate stops blocking Birdie, and its z is set to 1.
			LeftBirdBlocker.obstacleForBirdie = false;
			leftVentClickable.Disabled = true;
			leftVentController.Play("Fall", null, 5,
				() => SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-impact"));
			leftVentController.transform.position = 
				new Vector3(leftVentController.transform.position.x, leftVentController.transform.position.y, 1f);
			// On scene start the fall jumps to its last frame, though the hit sound above still
			// plays.
			if (awakening)
				leftVentController.SkipToLastFrame();
		}

		if (Flags.MineRightVentKnocked && !rightVentClickable.Disabled)
		{
			SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-hit");
			RightBirdBlocker.obstacleForBirdie = false;
			rightVentClickable.Disabled = true;
			rightVentController.Play("Fall", null, 5,
				() => SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-grate-impact"));
			rightVentController.transform.position =
				new Vector3(rightVentController.transform.position.x, rightVentController.transform.position.y, 1f);
			if (awakening)
				rightVentController.SkipToLastFrame();
		}
	}

	private void UpdateDoorState(bool awakening = false)
	{
		// Opens only when both the tramway door flag and the chewed-turret flag hold; while the
		// turret is active it clears the first flag every frame.
		if (Flags.MineTramwayDoorOpened && Flags.MineTurretChewed && !doorClickable.Disabled)
		{
			doorBlocker.enabled = false;
			// Clears the door zone for all four companions and drops the nav obstacle so paths can
			// go through.
			doorMouseZone.obstacleForDropsy = 
				doorMouseZone.obstacleForEughh = 
				doorMouseZone.obstacleForMousy = 
				doorMouseZone.obstacleForBirdie = false;
			doorClickable.Disabled = true;
			doorController.Play("Open");
			if (awakening)
				doorController.SkipToLastFrame();
		}
	}
}
