/*
 * Drives the church preacher through story stages picked each frame from flags. Before he changes,
 * he preaches random sermon lines on a timer and gets sidetracked into fixing the tape player once
 * it plays. Once the church shutter is open, a long scripted enlightenment sequence runs. Start
 * moves any cassette left in the tape player onto the church floor, then removes or places the
 * preacher by time of day. Update also watches Dropsy's custom animation to record that he sat
 * through a sermon. Scripted scenes are queued as ordered steps on Director.
 */
using UnityEngine;
using System;

public class BehaviourPreacher : MonoBehaviour, IHandleEvents
{
	private Walker walker;
	private AnimationManager manager;
	private TapePlayer tapePlayer;
	/// <summary>
	/// Set once by FixRadio. While true, Update stops calling Preach and FixRadio returns at once.
	/// </summary>
	public bool IsDistracted { get; private set; }
	/// <summary>
	/// Remembers that Dropsy was sitting on an earlier frame, so the sermon flag is set only when
	/// he stops sitting, not while he is seated.
	/// </summary>
	private bool dropsyIsListening;
	/// <summary>
	/// Starts at zero, so the first preaching frame preaches at once. Preach resets it to 2 only
	/// when it starts a new line.
	/// </summary>
	private float preachTimer;
	/// <summary>
	/// Kept so a new sermon line waits for the last one to end and so interruptions can Stop it.
	/// </summary>
	private Dialogue2 currentDialogue;

	void Start()
	{
		tapePlayer = GameObject.Find("Tape Player").GetComponent<TapePlayer>();
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();

		// Runs before the time-of-day checks, so the cassette is moved even on a night visit where
		// the preacher is then destroyed.
		PutCassetteOnFloor();

		walker.ScriptTurnTo(Directions.Left);

		// At night he stays only while Director.BlockControl is set.
		if(Clock.CurrentTime == TimeOfDay.Night && !Director.BlockControl)
		{
			Destroy(gameObject);
		}

		// Once he has changed, dawn and dusk visits place him at fixed spots facing right.
		if(Clock.CurrentTime == TimeOfDay.Dawn && Flags.PreacherHasChanged)
		{
			gameObject.transform.position = new Vector3(218f, 0, 0);
			walker.TurnTo(Directions.Right);
		}

		if(Clock.CurrentTime == TimeOfDay.Dusk && Flags.PreacherHasChanged)
		{
			gameObject.transform.position = new Vector3(366, -3);
			walker.TurnTo(Directions.Right);
		}
	}

	void Update()
	{
		// The change from this animation name to any other marks the sermon as heard, so merely
		// sitting down is not enough.
		if(Player.Dropsy.manager.customAnimationName == "Sit Down Church")
		{
			dropsyIsListening = true;
		}
		else if(dropsyIsListening)
		{
			dropsyIsListening = false;
			Flags.DropsyHasListenedToSermon = true;
		}

		// Stages are checked in order: the changed preacher only gets plain animations; shutter
		// open but not yet changed starts the enlightenment; otherwise he preaches.
		if(Flags.PreacherHasChanged)
		{
			manager.IdleAnimation = "Idle";
			manager.TalkingAnimation = "Talk";
		}
		else if(Flags.ChurchShutterOpened)
		{
			// While a script holds control, the enlightenment is not started; Update retries every
			// frame until BlockControl clears.
			if(!Director.BlockControl)
			{
				BecomeEnlightened();
			}
		}
		else
		{
			preachTimer -= Time.deltaTime;
			// Example: the timer at 0 starts Preach1, 2 or 3 and is set to 2. Two seconds of
			// frames later it is at 0 again, but a new line starts only if the old one has
			// finished.
			if(preachTimer <= 0 && !IsDistracted)
			{
				Preach();
			}

			if(tapePlayer.Playing && !Flags.PreacherHasChanged)
			{
				FixRadio();
			}
		}
	}

	private void PutCassetteOnFloor()
	{
		// put dropped cassette on floor (if any)
		if(tapePlayer.HasTape)
		{
			// if something else was here in back, move it to inventory
			if(!String.IsNullOrEmpty(Strings.ChurchFloorCassette))
			{
				Inventory.Add(Strings.ChurchFloorCassette);
			}

			Strings.ChurchFloorCassette = tapePlayer.Tape;
			// Clearing and stopping the player keeps Update from seeing it as Playing and starting
			// FixRadio as the scene loads.
			tapePlayer.Tape = string.Empty;
			tapePlayer.Playing = false;
		}

		// turn on visual graphic for cassette if one is present
		GameObject cassette = GameObject.Find("Cassette");
		cassette.SetActive(!String.IsNullOrEmpty(Strings.ChurchFloorCassette));

		// make cassette pick-up, if any, grant proper item
		cassette.GetComponent<GrantInventoryItem>().ItemToGrant = Strings.ChurchFloorCassette;
	}

	/// <summary>
	/// Every Arrive event gets the same refusal whatever the action, including items and clicks.
	/// </summary>
	public EventResponse HandleEvent(string type, string action)
	{
		if(type == "Arrive")
		{
			TellDropsyToGoAway();
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	private void Preach()
	{
		manager.TalkingAnimation = "Preach";

		// A line still playing is not interrupted. The timer is then left at or below zero, so
		// Update retries each frame until the line ends.
		if(currentDialogue == null || !currentDialogue.IsPlaying)
		{
			int i = Util.random.Next(1, 4);
			currentDialogue = Dialogue2.Find("Preach" + i.ToString(), gameObject);
			currentDialogue.Play();
			preachTimer = 2f;
		}
	}

	public void TellDropsyToGoAway()
	{
		if(currentDialogue != null)
		{
			currentDialogue.Stop();
		}

		// The refusal becomes currentDialogue, so Preach waits for it to finish before the sermon
		// resumes.
		currentDialogue = Dialogue2.Find("No Sandwiches For Clowns", gameObject);
		currentDialogue.Play();
	}

	private void FixRadio()
	{
		// don't do this scene more than once (it shouldn't happen again anyway)
		if(IsDistracted)
		{
			return;
		}

		// he's definitely getting sidetracked
		IsDistracted = true;

		// take a camera close-up down and put Dropsy in right spot
		CloseupWindow.Close();
		Director.Enqueue
		(
			Player.Dropsy.walker.ScriptWalkTo(212, 24, Directions.Right),
			2,
			ScriptEvent.Do(() =>
			{
				// stop preaching and start confused animation
				if(currentDialogue != null)
				{
					currentDialogue.Stop();
				}
				// Callbacks chain the steps: Confused must finish before he walks, and he must
				// arrive before Fix Tape plays and the radio's collider is switched off.
				manager.PlayCustom("Confused", () =>
				{
					walker.WalkTo(312, 20, Directions.None, () =>
					{
						// fixing of radio (has own animation sequence)
						manager.PlayCustom("Fix Tape");
						
						GameObject.Find("Radio").GetComponent<PolygonCollider2D>().enabled = false;
					});
				});
			})
		);
	}

	/// <summary>
	/// Spans two scene loads in one queue. He looks out, is surprised and speaks, then the screen
	/// fades. The flag is set, the clock jumps to dawn and City Alley shows him happy. After
	/// another fade the clock jumps to night and City Church reloads for the hug.
	/// </summary>
	private void BecomeEnlightened()
	{
		// run Dropsy over to where he'll usually be
		Player.Dropsy.walker.WalkTo(330, -20, Directions.UpRight);

		// Stays true across both scene loads and is cleared only in the final hug step.
		SceneBridge.BlockPlacement = true;

		// do the story's big surpirse!
		Director.Enqueue
		(
			1.5,
			walker.ScriptTurnTo(Directions.Right, () => { manager.IdleAnimation = "Look Out Window"; }),
			2,
			walker.ScriptWalkTo(350, 15, Directions.Right),
			manager.ScriptedPlayCustom("Surprise"),
			Dialogue2.ScriptPlay("Hungry Hungry Hobos", gameObject),
			0.5,
			ScreenFader.ScriptFadeOut(),
			2,
			ScriptEvent.Do(() =>
			{
				// Set before the clock skip and load, so the scenes that follow see him as
				// changed, and Update stops calling BecomeEnlightened.
				Flags.PreacherHasChanged = true;
				Clock.SkipForwardTo(TimeOfDay.Dawn);
				Application.LoadLevel("City Alley");
			}),
			ScriptEvent.Do(() =>
			{
				// Runs after City Alley has loaded, so objects are found by name in that scene.
				GameObject.Find("Church Preacher Happy").GetComponent<SpriteRenderer>().enabled = true;
				manager.FaceLeft();
				Player.Dropsy.transform.position = new Vector3(93, -70, 0);
				Player.Dropsy.walker.TurnTo(Directions.DownLeft);
			}),
			0.5,
			ScreenFader.ScriptFadeIn(),
			5,
			ScreenFader.ScriptFadeOut(),
			2,
			ScriptEvent.Do(() =>
			{
				// Start keeps a preacher in a night scene only while Director.BlockControl is set.
				Clock.SkipForwardTo(TimeOfDay.Night);
				Application.LoadLevel("City Church");
			}),
			ScriptEvent.Do(() =>
			{
				// move preacher to center of church
				CameraSystem.Follow(GameObject.Find("Church Preacher").transform);
				Player.Dropsy.transform.position = new Vector3(182, 10, 0);
				GameObject.Find("Church Preacher").transform.position = new Vector3(220, 16, 0);
				GameObject.Find("Church Preacher").GetComponent<Walker>().TurnTo(Directions.Right);
			}),
			1,
			ScriptEvent.Do(() =>
			{
				Player.Dropsy.transform.position = new Vector3(182, 10, 0);
			}),
			ScreenFader.ScriptFadeIn(),
			3,
			ScriptEvent.Do(() =>
			{
				// turn priest left
				GameObject.Find("Church Preacher").GetComponent<Walker>().TurnTo(Directions.Left);

				// hug happy priest
				GameObject.Find("Church Preacher").GetComponent<AnimationManager>().FaceLeft();
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
				GameObject.Find("Church Preacher").GetComponent<AnimationManager>().PlayCustom("Hug");
				Flags.HuggedPreacher = true;

				// resume game
				SceneBridge.BlockPlacement = false;
				// Until holds this step until Dropsy's hug animation ends.
				CameraSystem.Follow(Player.Dropsy.transform);
			}).Until(Player.Dropsy.manager.NotPlayingCustom),
			0.5
		);
	}
}
