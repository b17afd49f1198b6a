/*
 * Runs the playground flower bed, which Eughh can dig up and where Dropsy can replant the flower
 * with soil. Digging and planting only go ahead at dusk or night; at other times the flower girl
 * objects or ponders instead. Update chooses the dead or live sprite from the flags and disables
 * clicking once the flower is planted.
 */
using UnityEngine;

public class BehaviourPlaygroundFlowers : MonoBehaviour, IHandleEvents
{
	Clickable clickable;
	SpriteRenderer dead;
	SpriteRenderer alive;
	GameObject flowergirl;

	void Awake()
	{
		clickable = GetComponent<Clickable>();
		dead = transform.FindChild("Sprite-Dead").GetComponent<SpriteRenderer>();
		alive = transform.FindChild("Sprite-Alive").GetComponent<SpriteRenderer>();
		flowergirl = GameObject.Find("Flower Girl");
	}

	void Start()
	{
	}

	void Update()
	{
		// The dead flowers show only before they are dug, the bed is empty between digging and
		// planting, and the live flower shows after planting.
		dead.enabled = !Flags.FlowerHasBeenDug && !Flags.FlowerHasBeenPlanted;
		alive.enabled = Flags.FlowerHasBeenPlanted;
		clickable.Disabled = Flags.FlowerHasBeenPlanted;
	}

	public EventResponse HandleEvent(string type, string action)
	{
		// Once planted, every event is passed on, matching the disabled Clickable.
		if(Flags.FlowerHasBeenPlanted)
		{
			return EventResponse.Unhandled;
		}

		// True only at Dusk or Night; in other time periods the girl reacts instead of the action
		// going ahead.
		bool light = (Clock.CurrentTime == TimeOfDay.Dusk || Clock.CurrentTime == TimeOfDay.Night);

		if(type == "Arrive")
		{
			if(action == "Click")
			{
				Player.Dropsy.EnqueueShrug();

				if(!Flags.FlowerHasBeenDug)
				{
					Director.Enqueue(
						Dialogue2.ScriptPlay("I Can Dig!", Player.Eughh.gameObject)
					);
				}
			}
			else if(action == "Eughh")
			{
				if(light)
				{
					DigFlowers();
				}
				else
				{
					flowergirl.GetComponent<BehaviourPlaygroundGirl>().CryAboutDigging();
				}
			}
			else if(action == "Flower with Soil" && Flags.FlowerHasBeenDug)
			{
				if(light)
				{
					PlantFlower();
				}
				else
				{
					GirlWantsLiveFlower();
				}
			}
			else
			{
				// Any other item makes Dropsy shrug, and the event still counts as handled.
				Player.FireEvent("Shrug");
			}

			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	void DigFlowers()
	{
		Director.Enqueue(
			Player.Eughh.walker.ScriptWalkTo(transform.position.x + 10f, transform.position.y + 8f, Directions.None),
			Player.Eughh.manager.ScriptedPlayCustom("Dig"),
			ScriptEvent.Do(delegate
			{
				Flags.FlowerHasBeenDug = true;
			})
		);
	}

	void PlantFlower()
	{
		Director.Enqueue(
			Player.Dropsy.manager.ScriptedPlayCustom("Put Down"),
			ScriptEvent.Do(delegate
			{
				Flags.FlowerHasBeenPlanted = true;
				Inventory.Remove("Flower with Soil");
				Dropsy.SoundDelighted();
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
			}),
			Player.Dropsy.manager.ScriptedPlayCustom("Dance")
		);
	}

	void GirlWantsLiveFlower()
	{
		Director.Enqueue(
			ScriptEvent.Do(delegate
			{
				flowergirl.GetComponent<AnimationManager>().PlayCustom("Ponder");
				Dialogue2.Play("Think About Live Flower", flowergirl);
			})
		);
	}
}
