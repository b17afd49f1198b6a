/*
 * Runs the mutant rat guarding the junkyard plates. It acts only after it has chased Mousy and
 * before Mousy is rescued, and only while it is idle and control isn't blocked. It walks to the
 * left cake plate first, then the right one, and otherwise scares Dropsy off if Dropsy stands
 * inside its collider. On arrival it eats a rotten snack cake, snaps at a hug and hisses at
 * anything else.
 */
using UnityEngine;

public class BehaviourJunkyardRat : MonoBehaviour, IHandleEvents
{
	private AnimationManager manager;

	public Walker walker { get; set; }

	private void Awake()
	{
		manager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker>();
	}

	private void Update()
	{
		// The IsStopped check keeps the rat from starting a new walk or scare every frame while
		// one is already under way.
		if(Director.BlockControl || !Flags.JunkyardRatChasedMousy || Flags.MousyRescued || !walker.IsStopped())
		{
			return;
		}

		if(Flags.JunkyardLeftPlateCaked)
		{
			// The plate flag is cleared only on arrival, when the rat eats the cake.
			Director.Enqueue(walker.ScriptWalkTo(new Vector2(-110, -13), Directions.Left, () =>
				{
					Flags.JunkyardLeftPlateCaked = false;
					SoundPlayer.Play("Audio/Sounds/new sounds/junkyard sounds/mutantrat-snap1");
					manager.PlayCustom("Eat");
				}));
        }
        else if (Flags.JunkyardRightPlateCaked)
		{
			Director.Enqueue(walker.ScriptWalkTo(new Vector2(116, -24), Directions.Right, () =>
				{
					Flags.JunkyardRightPlateCaked = false;
					SoundPlayer.Play("Audio/Sounds/new sounds/junkyard sounds/mutantrat-snap1");
                    manager.PlayCustom("Eat");
				}));
        }
		else if (GetComponent<Collider2D>().OverlapPoint(Player.Dropsy.transform.position))
		{
			Director.Enqueue(
				ScriptEvent.Do(() =>
				{
					Player.Current.walker.Stop();
					SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
					Player.Dropsy.manager.PlayCustom("Scared");
					SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
					manager.PlayCustom("Hiss");
				}).Until(Player.Current.manager.NotPlayingCustom),
				Player.Dropsy.walker.ScriptWalkTo(transform.position + new Vector3(0, -20, 0), Directions.None, null)
			);
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Rotten Snack Cake")
			{
				// The cake is taken from the inventory at once, before the eating animation and
				// the "Hungry" line are queued.
				Flags.JunkyardDropsyHasRottenSnackCake = false;
				Inventory.Remove("Rotten Snack Cake");
                
                Director.Enqueue(manager.ScriptedPlayCustom("Eat", null, -1, null), Dialogue2.ScriptPlay("Hungry", gameObject));
			}
			else if (action == "Hug")
			{
				SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
				manager.PlayCustom("Snap");
				Player.Dropsy.EnqueueScared();
			}
			else
			{
				// Every other arrival action, clicks included, gets a hiss and the "Hungry" line,
				// and is still reported as handled.
				Director.Enqueue(SoundPlayer.ScriptPlay("Audio/Sounds/Characters/scarybird"), manager.ScriptedPlayCustom("Hiss", null, -1, null), Dialogue2.ScriptPlay("Hungry", gameObject));
			}

			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
    }
}
