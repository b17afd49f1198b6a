/*
 * Drives the mine door from two crank flags. On start the door animation jumps to Closed, Half
 * Open or Fully Open to match how many cranks are used. Each frame the exit and this collider are
 * set from the mine-opened flag. Arrive events with a crank item consume it and set its flag. They
 * then queue a half-open sequence ending in a sigh or, if the other crank is already in, a
 * full-open sequence with a dance that also sets the opened flag.
 */
using UnityEngine;

public class BehaviourMineDoor : MonoBehaviour, IHandleEvents
{
	private AnimationController door;
	public Clickable exit;
	private PolygonCollider2D collider;

	private void Start()
	{
		collider = this.GetComponent <PolygonCollider2D>();
		door = GameObject.Find ("Door").GetComponentInChildren<AnimationController> ();
		// Both cranks give Fully Open and exactly one gives Half Open; SkipToLastFrame then shows
		// that state without replaying it.
		door.Play (Flags.MineUsedCrank1 && Flags.MineUsedCrank2 ? "Fully Open" : (Flags.MineUsedCrank1 || Flags.MineUsedCrank2 ? "Half Open" : "Closed"));
		door.SkipToLastFrame ();
	}

	private void Update()
	{
		// Chained assignment: until the mine is opened this collider stays enabled and the exit
		// disabled, and afterwards both flip.
		collider.enabled = exit.Disabled = !Flags.DropsyHasOpenedMine;
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Mine Crank Broken")
			{
				// The broken crank plays the fail animation with the broken-lever sound and a
				// queued shrug, then falls through to Unhandled.
				door.Play("Open Fail", () => Player.Dropsy.EnqueueShrug(), 2, () => SoundPlayer.Play("Audio/Sounds/new sounds/finalsounds-mine-broken-lever"));
			}
			else if (action == "Mine Crank 1")
			{
				Inventory.Remove("Mine Crank 1");
				Flags.MineUsedCrank1 = true;
				// The flag is set before the other one is checked, so whichever crank goes in
				// second opens the door fully.
				if (Flags.MineUsedCrank2)
					OpenMineFull();
				else
					OpenMineHalf();
				return EventResponse.Handled;
			}
			else if (action == "Mine Crank 2")
			{
				Inventory.Remove("Mine Crank 2");
				Flags.MineUsedCrank2 = true;
				if (Flags.MineUsedCrank1)
					OpenMineFull();
				else
					OpenMineHalf();
				return EventResponse.Handled;
			}
			else if (action == "Click")
				Flags.DropsyHasExaminedMine = true;
		}
		return EventResponse.Unhandled;
	}

	private void OpenMineHalf()
	{
		Player.Dropsy.manager.StopCustom();
		Director.Enqueue
		(
			Player.Dropsy.walker.ScriptTurnTo(Directions.UpRight),
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-lever-insert"),
			ScriptEvent.Do(() => door.Play("Half Open")).Until(door.IsRepeating),
			0.5,
			SoundPlayer.ScriptPlay("Audio/Sounds/UISounds/incedental-suspense"),
			1d,
			Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () =>
			{
				Player.Dropsy.manager.PlayCustom("Sad Sigh");
				Dropsy.SoundSad();
			})
		);
	}

	private void OpenMineFull()
	{
		// Set before the sequence plays, so the next Update already enables the exit.
		Flags.DropsyHasOpenedMine = true;
		Player.Dropsy.manager.StopCustom();
		Director.Enqueue
		(
			Player.Dropsy.walker.ScriptTurnTo(Directions.UpRight),
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-lever-insert"),
				ScriptEvent.Do(() => door.Play("Fully Open", null, 37, () => SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-dooropen")))
					.Until(door.IsRepeating).Finally(() => SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve")),
			ScriptEvent.Do(() => Dropsy.SoundDelighted()),
			Player.Dropsy.manager.ScriptedPlayCustom("Dance")
		);
	}
}
