/*
 * Drives a character whose state comes from saved flags, and removes her from the scene once
 * Flags.PreacherHasChanged is set. On Start she takes one of three poses: an intro chase, sitting
 * hungry by the mouse hole, or asleep by the bed. Player actions reach HandleEvent as an "Arrive"
 * type plus an action string, and each branch queues steps on Director, which runs them in order.
 * Within this class only GiveSandwich sets Flags.HomelessLadyHasEaten, and Update copies that flag
 * onto the mouse hole, bed and bed blocker objects.
 */
using UnityEngine;

public class BehaviourHomelessLady : MonoBehaviour, IHandleEvents
{
	Walker walker;
	AnimationManager manager;

	GameObject mouseHole;
	GameObject bedblocker;
	GameObject bed;
	
	Vector3 holeSpot = new Vector3(-125f, -75f, 0f);
	Vector3 bedSpot = new Vector3(-56f, -32f, 0f);

	void Start()
	{
		if(Flags.PreacherHasChanged)
		{
			// The return is needed because Destroy only takes effect at the end of the frame, so
			// the lookups and pose setup below would otherwise still run.
			Destroy(gameObject);
			return;
		}
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();

		manager.IdleAnimation = Flags.HomelessLadyHasEaten ? "Idle" : "Sit Hungry";
		bedblocker = GameObject.Find("Bed Blocker");
		mouseHole = GameObject.Find("MouseHole");
		bed = GameObject.Find("Bed");

		// The branches follow story order, and ChaseMouse sets MouseHasStolenSandwich itself, so
		// the intro plays at most once and later visits go straight to hungry or sleeping.
		if(!Flags.MouseHasStolenSandwich)
		{
			ChaseMouse();
		}
		else if(!Flags.HomelessLadyHasEaten)
		{
			BeHungry();
		}
		else
		{
			BeSleeping();
		}
	}

	void Update()
	{
		// Toggling is skipped while Director.BlockControl is true and reapplied on every unblocked
		// frame, so once she has eaten the hole and bed appear and the blocker goes.
		if(!Director.BlockControl)
		{
			mouseHole.SetActive(Flags.HomelessLadyHasEaten);
			bed.SetActive(Flags.HomelessLadyHasEaten);
			bedblocker.SetActive(!Flags.HomelessLadyHasEaten);
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if(type == "Arrive")
		{
			if(action == "Click")
			{
				Talk();
			}
			else if(action == "Hug")
			{
				Hugged();
			}
			else if(action == "Sandwich")
			{
				GiveSandwich();
			}
			else if(action == "Tomato" || action.Contains("Coin"))
			{
				Director.Enqueue(
					Dialogue2.ScriptPlay("Want Sandwich", gameObject)
				);
			}
			// Every Arrive returns Handled even when the action matched no branch, so unrecognised
			// items get no response and are not passed on.
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	// Intro that returns homeless lady to her origin; only call once
	void ChaseMouse()
	{
		// The flag is set before the walk is queued, so leaving the scene partway through the
		// intro still skips the chase on the next Start.
		Flags.MouseHasStolenSandwich = true;
		transform.position = new Vector3(0f, -75f, 0f);
		walker.SetDirection(Directions.Left);

		Director.Enqueue(
			walker.ScriptWalkTo(holeSpot, Directions.Right),
			Dialogue2.ScriptPlay("Hungry", gameObject),
			ScriptEvent.Do(BeHungry)
		);
	}

	void BeHungry()
	{
		transform.position = holeSpot;
		walker.SetDirection(Directions.Right);
		transform.position = holeSpot;
		manager.PlayCustom("Sit Hungry");
	}

	void BeSleeping()
	{
		walker.SetDirection(Directions.Right);
		transform.position = bedSpot;
		manager.PlayCustom("Sleep");
	}

	void Talk()
	{
		walker.SetDirection(Directions.Right);
		manager.StopCustom();

		// She answers with the hungry line until she has eaten, and with "Love Dropsy" afterwards.
		if(!Flags.HomelessLadyHasEaten)
		{
			Director.Enqueue(
				Dialogue2.ScriptPlay("Hungry", gameObject)
			);
		}
		else
		{
			Director.Enqueue(
				Dialogue2.ScriptPlay("Love Dropsy", gameObject)
			);
		}
	}

	void Hugged()
	{
		walker.SetDirection(Directions.Right);
		manager.StopCustom();

		// Before she has eaten, a hug gets the hungry line and a sad turn from Dropsy instead of a
		// hug.
		if(!Flags.HomelessLadyHasEaten)
		{
			Director.Enqueue(
				Dialogue2.ScriptPlay("Hungry", gameObject),
				Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, delegate
				{
					Player.Dropsy.manager.PlayCustom("Sad Sigh");
					Dropsy.SoundSad();
				})
			);
		}
		else
		{
			Director.Enqueue(
				Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
				ScriptEvent.Do(delegate
				{
					manager.PlayCustom("Hugged");
					Player.Dropsy.manager.PlayCustom("Hug Success Low");
				}).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(delegate
				{
					Flags.HuggedHomelessLady = true;
					manager.StopCustom();
				})
			);
		}
	}

	void GiveSandwich()
	{
		walker.SetDirection(Directions.Right);
		manager.WalkingAnimation = "Walk";
		manager.IdleAnimation = "Idle";

		// The guard makes a repeated sandwich do nothing beyond the direction and animation resets
		// above.
		if(!Flags.HomelessLadyHasEaten)
		{
			Director.Enqueue(
				ScriptEvent.Do(Player.Dropsy.GiveItem, "Sandwich"
				).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(delegate
				{
					Inventory.Remove("Sandwich");
					manager.StopCustom();
				}),
				Dialogue2.ScriptPlay("Love Dropsy", gameObject),
				Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
				ScriptEvent.Do(delegate
				{
					manager.PlayCustom("Hugged");
					Player.Dropsy.manager.PlayCustom("Hug Success Low");
				}).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(delegate
				{
					Flags.HuggedHomelessLady = true;
					manager.StopCustom();
				}),
				walker.ScriptWalkTo(bedSpot, Directions.Right),
				ScriptEvent.Do(delegate
				{
					SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
					manager.PlayCustom("Eat");
					manager.IdleAnimation = "Eat";
					// The flag is set only after the hug and the walk to bedSpot have run, which
					// is the point where Update starts showing the bed and hole.
					Flags.HomelessLadyHasEaten = true;
				}),
				1f,
				ScriptEvent.Do(Dropsy.SoundDelighted),
				Player.Dropsy.manager.ScriptedPlayCustom("Dance")
			);
		}
	}
}
