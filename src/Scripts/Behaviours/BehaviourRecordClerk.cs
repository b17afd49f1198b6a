/*
 * Makes the record clerk react to the store's tape player and to Dropsy. Each frame, once the
 * player is playing Cassette 1, he rocks out a single time and hands over a business card, setting
 * RecordClerkImpressed. Clicks and hugs choose their lines from RecordClerkImpressed and
 * BandHasJob. A Yell About Tapes event plays a scolding with the camera moved to him and back.
 */
using UnityEngine;

public class BehaviourRecordClerk : MonoBehaviour, IHandleEvents
{
	private Walker walker;
	private AnimationManager manager;

	void Start()
	{
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
	}

	void Update()
	{
		// The tape player's state is read by name from Flags and GameState.
		if(Flags.Get("City Record Store Tape Player Playing") && GameState.GetString("City Record Store Tape Player Tape") == "Cassette 1" && !Flags.RecordClerkImpressed)
		{
			RockOut();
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
				Hug();
			}
			else
			{
				return EventResponse.Unhandled;
			}
		}
		else if(type == "Yell About Tapes")
		{
			YellAboutTapes();
		}
		else
		{
			return EventResponse.Unhandled;
		}
		return EventResponse.Handled;
	}

	private void Talk()
	{
		Director.Enqueue
		(
			Dialogue2.ScriptPlay(Flags.BandHasJob? "Happy Rocker" : Flags.RecordClerkImpressed? "Take Business Card To Band" : "Buy Record", gameObject)
		);
	}

	private void Hug()
	{
		if(Flags.BandHasJob)
		{
			Director.Enqueue
			(
				Player.Dropsy.walker.ScriptWalkTo(143, -51, Directions.UpLeft, () => 
				{
					Player.Dropsy.manager.PlayCustom("Hug Success Side");
					manager.PlayCustom("Hug");
				}),
				2f,
				ScriptEvent.Do(() => { Flags.HuggedRecordStoreClerk = true; })
			);
		}
		else
		{
			Director.Enqueue
			(
				Dialogue2.ScriptPlay("Buy Record", gameObject),
				Player.Dropsy.walker.ScriptTurnTo(Directions.Down, () => 
				{
					Player.Dropsy.manager.PlayCustom("Shrug");
					Dropsy.SoundSad();
				})
			);
		}
	}

	private void YellAboutTapes()
	{
		Director.Enqueue
		(
			ScriptEvent.Do(() => { CameraSystem.Follow(transform); }),
			Dialogue2.ScriptPlay("No Touching!", gameObject),
			ScriptEvent.Do(() => { CameraSystem.Follow(Player.Dropsy.transform); }),
			Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () => 
			{
				Player.Dropsy.manager.PlayCustom("Sad Sigh");
				Dropsy.SoundSad();
			})
		);
	}

	private void RockOut()
	{
		if(Flags.RecordClerkImpressed)
		{
			return;
		}
		// Set immediately, so Update, which runs every frame, queues this script only once.
		Flags.RecordClerkImpressed = true;
		CloseupWindow.Close();
		Player.Dropsy.walker.WalkTo(40, -50, Directions.Right);

		Director.Enqueue
		(
			10f,
			ScriptEvent.Do(() => 
			{ 
				manager.PlayCustom("Ponder");
				SoundPlayer.Play("Audio/Sounds/Characters/People Speech/man-2");
			}),
			12f,
			ScriptEvent.Do(() => 
			{
				manager.PlayCustom("Drum");
			}),
			6f,
			ScriptEvent.Do(() => 
			{
				manager.StopCustom();
			}),
			Dialogue2.ScriptPlay("Rockin Band", gameObject),
			ScriptEvent.Do(() =>
			{
				Inventory.Add("Business Card", true);
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
			}),
			0.5f
		);
	}
}
