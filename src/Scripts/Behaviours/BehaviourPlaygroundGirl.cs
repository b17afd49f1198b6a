/*
 * Runs the flower girl's reactions to the playground flower puzzle. Start sets her idle and
 * talking animations from whether the flower has been planted, and HandleEvent sends clicks, hugs,
 * both flower items and Eughh to separate methods. Each method picks its dialogue from
 * FlowerHasBeenDug, FlowerHasBeenPlanted and FlowerGirlShownFlowers. BehaviourPlaygroundFlowers
 * calls CryAboutDigging when Eughh tries to dig outside dusk or night.
 */
using UnityEngine;

public class BehaviourPlaygroundGirl : MonoBehaviour, IHandleEvents
{
	AnimationManager manager;
	Walker walker;
	Transform hugpoint;

	void Start()
	{
		manager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker>();
		
		hugpoint = GameObject.Find("FlowerGirlHugPoint").transform;

		if(Flags.FlowerHasBeenPlanted)
		{
			manager.IdleAnimation = "Dancing";
			manager.TalkingAnimation = "Talk";
		}
		else
		{
			manager.IdleAnimation = "Sad";
			manager.TalkingAnimation = "Talk Sad";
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
			else if(action == "Flower")
			{
				GiveCutFlower();
			}
			else if(action == "Flower with Soil")
			{
				GiveSoilFlower();
			}
			else if(action == "Eughh")
			{
				TalkEughh();
			}
			else
			{
				return EventResponse.Unhandled;
			}
			
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	void Talk()
	{
		// The checks pick a line: planted gives the happy line, dug but not planted asks where the
		// flower is, and otherwise she talks about the dead flower.
		Director.Enqueue(
			Dialogue2.ScriptPlay(
				Flags.FlowerHasBeenPlanted ?
					"Happy About Miracle Flower" :
				Flags.FlowerHasBeenDug && !Flags.FlowerHasBeenPlanted ?
					"Where Is My Flower?" :
					"Dead Flower", gameObject)
		);
	}

	void TalkEughh()
	{
		if(Flags.FlowerHasBeenPlanted)
		{
			Director.Enqueue(
				manager.ScriptedPlayCustom("Pet Doggie")
			);
		}
		else if(Flags.FlowerHasBeenDug && !Flags.FlowerHasBeenPlanted)
		{
			Director.Enqueue(
				Player.Eughh.manager.ScriptedPlayCustom("Bark"),
				Dialogue2.ScriptPlay("Where Is My Flower?", gameObject)
			);
		}
		else
		{
			Director.Enqueue(
				Player.Eughh.manager.ScriptedPlayCustom("Bark"),
				Dialogue2.ScriptPlay("Dead Flower", gameObject)
			);
		}
	}
	public void CryAboutDigging()
	{
		// Once she has been shown the soil flower she ponders instead of sobbing, and that flag is
		// set only in GiveSoilFlower.
		if(Flags.FlowerGirlShownFlowers)
		{
			Director.Enqueue(
				ScriptEvent.Do(delegate
				{
					manager.PlayCustom("Ponder");
				}),
				Dialogue2.ScriptPlay("Think About Live Flower", gameObject)
			);
		}
		else
		{
			// Sobbing stays as her talking animation until Start sets it again on the next scene
			// load.
			manager.TalkingAnimation = "Sobbing";
			Director.Enqueue(
				Dialogue2.ScriptPlay("Yell About Digging Up Flower", gameObject)
			);
			Player.Dropsy.EnqueueScared();
		}
	}

	void Hug()
	{
		// A hug only succeeds after planting, and she refuses it before that.
		if(Flags.FlowerHasBeenPlanted)
		{
			Director.Enqueue(
				Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.Left,
				delegate
				{
					Player.Dropsy.manager.PlayCustom("Hug Success Low");
					manager.PlayCustom("Hugged");
				}),
				2,
				ScriptEvent.Do(delegate
				{
					Flags.HuggedFlowerGirl = true;
				})
			);
		}
		else
		{
			Director.Enqueue(
				Dialogue2.ScriptPlay("Dead Flower", gameObject)
			);
			Player.Dropsy.EnqueueNo();
		}
	}

	void GiveCutFlower()
	{
		Director.Enqueue(
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Flower").Until(Player.Dropsy.manager.NotPlayingCustom),
			ScriptEvent.Do(delegate
			{
				manager.TalkingAnimation = "Sobbing";
			}),
			Dialogue2.ScriptPlay("Sad About Given Dead Flower", gameObject)
		);
	}

	void GiveSoilFlower()
	{
		// Set straight away, before the hand-over plays, so a dig attempt afterwards gets the
		// ponder reaction from CryAboutDigging.
		Flags.FlowerGirlShownFlowers = true;
		Director.Enqueue(
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Flower with Soil").Until(Player.Dropsy.manager.NotPlayingCustom),
			ScriptEvent.Do(delegate
			{
				manager.PlayCustom("Ponder");
			}),
			Dialogue2.ScriptPlay("Think About Live Flower", gameObject)
		);
	}
}
