/*
 * Moves the junkyard crane from two switch flags, CraneControlsLeft and CraneControlsDown, and
 * stages the tub falling, which brings Mousy back. Each frame Update shows only the switch for the
 * opposite direction, DoMoving slides the crane sideways at 80 units per second between -110 and
 * 110, and DoGrabbing grabs or drops junk when the crane is standing still. A crane carrying junk
 * meets the tub between x 24 and 48. Moving left makes the tub teeter, and moving right once the
 * crane is armed knocks it over. canKnockTub is armed only after the crane has been out past ±64.
 */
using UnityEngine;

public class BehaviourJunkyardCrane : MonoBehaviour
{
	private const float movespeed = 80;

	private AnimationController controller;
	private AnimationController tub;
	private bool moving;
	private bool descending;

	private bool tubKnocked;

	private GameObject controls;
	private GameObject switchLeft;
	private GameObject switchRight;
	private GameObject switchDown;
	private GameObject switchUp;
    private GameObject controlsContainer;
	private bool canKnockTub;

	private void Awake()
	{
		// First time is scripted
		if(!Flags.CraneFirstTime)
		{
			Flags.CraneFirstTime = true;
			Flags.CraneIsCarryingJunk = true;
			Flags.CraneControlsDown = true;
		}

		controller = gameObject.GetComponentInChildren<AnimationController>();
		tub = GameObject.Find("Tub").GetComponent<AnimationController>();

		controls = GameObject.Find("Control Overlay");
		switchLeft = controls.transform.FindChild("Left").gameObject;
		switchRight = controls.transform.FindChild("Right").gameObject;
		switchDown = controls.transform.FindChild("Down").gameObject;
		switchUp = controls.transform.FindChild("Up").gameObject;
        controlsContainer = GameObject.Find("Control Container");
		controlsContainer.SetActive(false);

		// The crane is placed at one end from the saved flag; Start repeats the left-hand
		// placement.
		transform.position = new Vector3(Flags.CraneControlsLeft ? -110 : 110, transform.position.y, transform.position.z);
	}

	private void Start()
	{
		if(Flags.CraneControlsLeft)
		{
			transform.position = new Vector3(-110, transform.position.y, transform.position.z);
		}
		
		if (Flags.CraneIsCarryingJunk)
		{
			controller.Play("Grab", null, -1, null);
			controller.SkipToLastFrame();
		}

		if (Flags.CraneTubHasFallen)
		{
			tub.Play("Fall", null, -1, null);
			tub.SkipToLastFrame();
			tub.transform.position = new Vector3(tub.transform.position.x, tub.transform.position.y, -.03f);
		}
	}

	private void Update()
	{
		// Only the switch that would reverse the current direction or height is shown.
		switchLeft.SetActive(!Flags.CraneControlsLeft);
		switchRight.SetActive(Flags.CraneControlsLeft);
		switchDown.SetActive(!Flags.CraneControlsDown);
		switchUp.SetActive(Flags.CraneControlsDown);

		DoMoving();
		DoGrabbing();

		if (controls.activeInHierarchy)
		{
			CameraSystem.Follow(controls.transform, false);
		}
		else
		{
			CameraSystem.Follow(Player.Current.transform, false);
		}

		// Once the tub has fallen, every frame hides the rat, disables both plates and turns on
		// the tub's nav obstacle.
		if (Flags.CraneTubHasFallen)
		{
			GameObject ratObj = GameObject.Find("Mutant Rat");
			if (ratObj != null)
			{
				ratObj.SetActive(false);
			}
			GameObject.Find("Plate Left").GetComponent<Clickable>().Disabled = true;
			GameObject.Find("Plate Right").GetComponent<Clickable>().Disabled = true;
			GameObject.Find("Tub Blocker").GetComponent<PolyNavObstacle>().enabled = true;
		}
	}

	private void DoMoving()
	{
		if(!descending)
		{
			// Arms the tub knock while the crane is out past 64 on either side, which includes
			// both ends at ±110.
			if (transform.position.x > 64 || transform.position.x < -64)
			{
				if (!Flags.CraneTubHasFallen)
				{
					canKnockTub = true;
				}
			}

			// Control Left
			if (transform.position.x > -110 && Flags.CraneControlsLeft)
			{
				moving = true;

				transform.position = new Vector3(transform.position.x - Time.deltaTime * movespeed, transform.position.y, transform.position.z);

				// When carrying junk left into the 24–48 band, the crane is pushed back to 48 with
				// a bump. If armed, the tub teeters, the controls flip right and the arming is
				// used up.
				if (transform.position.x < 48)
				{
					if (transform.position.x > 24)
					{
						if (Flags.CraneIsCarryingJunk && !Flags.CraneTubHasFallen)
						{
							Director.Enqueue(SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/junkyard sounds/junkyard-tub-hit-bump-knock"));
							transform.position = new Vector3(48, transform.position.y, transform.position.z);

							if(canKnockTub && !Flags.CraneTubHasFallen)
							{
								tub.Play("Teeter", null, -1, null);
								canKnockTub = false;
								Flags.CraneControlsLeft = false;
								controller.Play("Stop Right Junk", null, -1, null);
							}
						}
					}					
				}

				// Passing -110 plays the matching stop animation, with or without junk, and clears
				// moving so DoGrabbing can run.
				if (transform.position.x < -110)
				{
					if (!Flags.CraneIsCarryingJunk)
					{
						controller.Play("Stop Left", null, -1, null);
					}
					else
					{
						controller.Play("Stop Left Junk", null, -1, null);
					}

					moving = false;
				}
			}
			// Control Right
			else if (transform.position.x < 110 && !Flags.CraneControlsLeft)
			{
				moving = true;

				transform.position = new Vector3(transform.position.x + Time.deltaTime * movespeed, transform.position.y, transform.position.z);

				if (transform.position.x > 24)
				{
					if (transform.position.x < 40)
					{
						if (Flags.CraneIsCarryingJunk && !Flags.CraneTubHasFallen)
						{
							// When carrying junk right into the 24–40 band, the crane is held at
							// 24. If armed, the tub falls, the controls flip back left, and the
							// fall's completion callback saves the fall, hides the controls and
							// starts MousyReturns.
							transform.position = new Vector3(24, transform.position.y, transform.position.z);

							if(canKnockTub && !Flags.CraneTubHasFallen)
							{
								tubKnocked = true;
								Director.Enqueue(SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/junkyard sounds/junkyard-tub-fall"));
								controller.Play("Stop Right Junk", null, -1, null);
								tub.Play("Fall", () =>
									{
										SoundPlayer.Play("Audio/Sounds/new sounds/junkyard sounds/junkyard-tub-impact");
										Player.Dropsy.walker.TurnTo(Directions.Right, null);
                                        controlsContainer.SetActive(false);
										Flags.CraneTubHasFallen = true;
										MousyReturns();
									},
									2, () => tub.transform.position = new Vector3(tub.transform.position.x, tub.transform.position.y, -.03f));
								this.canKnockTub = false;
								Flags.CraneControlsLeft = true;
							}
						}
					}
				}

				if (transform.position.x > 110)
				{
					if(!Flags.CraneIsCarryingJunk)
					{
						controller.Play("Stop Right", null, -1, null);
					}
					else
					{
						controller.Play("Stop Right Junk", null, -1, null);
					}
					
					moving = false;
				}
			}
		}
	}

	private void DoGrabbing()
	{
		// Grabbing waits until the crane stops, and the descending flag keeps a grab or drop from
		// starting twice while its animation plays.
		if (moving || this.descending)
		{
			return;
		}

		// Brings the carrying flag in line with the switch: lowering with nothing held grabs,
		// raising while holding drops, and the completion callback updates the flag and clears
		// descending.
		if (Flags.CraneControlsDown && !Flags.CraneIsCarryingJunk)
		{
			descending = true;
			controller.Play("Grab", () => { Flags.CraneIsCarryingJunk = true; descending = false; }, 8, () => { SoundPlayer.Play("Audio/Sounds/new sounds/junkyard sounds/machine-verticalmove"); });
		}
		else if (!Flags.CraneControlsDown && Flags.CraneIsCarryingJunk)
		{
			descending = true;
			controller.Play("Drop", () => { Flags.CraneIsCarryingJunk = false; descending = false; }, 8, () => { SoundPlayer.Play("Audio/Sounds/new sounds/junkyard sounds/machine-verticalmove"); });
		}
	}

	/// <summary>
	/// Turns off the junk blocker so Mousy can walk to where Dropsy stands now, hiding Mousy's
	/// sprite while inside the pipe collider. It then restores the blocker, adds Mousy to the party
	/// and plays the hug, holding the queue until that animation ends.
	/// </summary>
	private void MousyReturns()
	{
		PolyNavObstacle junkBlocker = GameObject.Find("Junk Blocker").GetComponent<PolyNavObstacle>();
		Collider2D pipeCollider = GameObject.Find("Pipe Collider").GetComponent<Collider2D>();
		junkBlocker.enabled = false;

		Director.Enqueue(
			2f,
			ScriptEvent.Do(() => Player.Mousy.GetComponent<AnimationManager>().StopCustom()),
			0.5f,
			Player.Mousy.walker.ScriptWalkTo(Player.Dropsy.transform.position, Directions.Right, null).ThenRepeat(() => Player.Mousy.spriteRenderer.enabled = !pipeCollider.OverlapPoint(Player.Mousy.transform.position)).Until(Player.Mousy.walker.IsStopped),
			ScriptEvent.Do(() =>
			{
				junkBlocker.enabled = true;
				Flags.MousyRescued = true;
				Mousy.IsAvailable = true;
				Player.Mousy.Enabled = true;
				Player.Mousy.shouldFollow = true;
				Player.Dropsy.manager.PlayCustom("Hug Mousy");
			}).Until(Player.Dropsy.manager.NotPlayingCustom));
	}
}
