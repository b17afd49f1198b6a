/*
 * Drives the first stoop girl. She rejects Dropsy until he gives her the Flower, which plays a
 * scripted hand-over, hug and puzzle-solved sound and sets GaveStoopGirlFlower. That flag then
 * switches her idle to Idle Happy every frame and makes clicks and hugs friendly.
 */
using UnityEngine;

public class BehaviourStoopGirlOne : MonoBehaviour, IHandleEvents
{
	public Sprite GiveFlower;
	Walker walker;
	AnimationManager manager;
	
	void Start()
	{
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
	}
	
	void Update()
	{
		if(Flags.GaveStoopGirlFlower)
		{
			manager.IdleAnimation = "Idle Happy";
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if(type == "Arrive")
		{
			if(action == "Flower")
			{
				Flower();
			}
			else if(action == "Click")
			{
				Talk();
			}
			else if(action == "Hug")
			{
				Hug();
			}
			else
			{
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	private void Flower()
	{
		// Set before the script, so the Receive Flower line uses the surprised pose.
		manager.TalkingAnimation = "Surprised";
		Director.Enqueue
		(
			ScriptEvent.Do((string item) => { Player.Dropsy.GiveItem(item); }, "Flower").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.5f,
			Dialogue2.ScriptPlay("Receive Flower", gameObject),
			ScriptEvent.Do(() => { manager.IdleAnimation = "Idle Happy"; }),
			1.0,
			ScriptEvent.Do(() =>
			{
				Player.Dropsy.manager.PlayCustom("Hug Success Side", () =>
				{
					// Set from Dropsy's hug completion callback, not when the step is queued.
					Flags.HuggedStoopGirl1 = true;
				});
				manager.PlayCustom("Hug");
			}),
			2.5f,
			ScriptEvent.Do(() =>
			{
				// The flower leaves the inventory and the flag is set only at the end, after the
				// hug.
				Inventory.Remove("Flower");
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
				Flags.GaveStoopGirlFlower = true;
			})
		);
	}

	private void Talk()
	{
		if(Flags.GaveStoopGirlFlower)
		{
			Director.Enqueue(Dialogue2.ScriptPlay("Like Clown", gameObject));
		}
		else
		{
			Director.Enqueue
			(
				Dialogue2.ScriptPlay("Gross Clown", gameObject),
				Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft, () => 
				{
					Player.Dropsy.manager.PlayCustom("Sad Sigh");
					Dropsy.SoundSad();
				})
			);
		}
	}

	private void Hug()
	{
		if(Flags.GaveStoopGirlFlower)
		{
			Director.Enqueue
			(
				ScriptEvent.Do(() => 
				{
					Player.Dropsy.manager.PlayCustom("Hug Success Side");
					manager.PlayCustom("Hug");
				})
			);
		}
		else
		{
			// Swapped in for the refusal line and restored to Talk by the script's last step.
			manager.TalkingAnimation = "Hug Refuse";
			Director.Enqueue
			(
				Dialogue2.ScriptPlay("Hate Clowns", gameObject),
				Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft, () => 
				{
					Player.Dropsy.manager.PlayCustom("Sad Sigh");
					Dropsy.SoundSad();
				}),
				ScriptEvent.Do(() => { manager.TalkingAnimation = "Talk"; })
			);
		}
	}
}
