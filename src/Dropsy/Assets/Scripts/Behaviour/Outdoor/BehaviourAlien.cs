/*
 * Controls an alien that starts hidden and unclickable until Appear reveals it and turns on its
 * banter and clicks. Feeding it crystals sets FedAlien. From then on, Update forces happy
 * animations and shows the glowing rings until Dropsy has them. Hugging only works after feeding;
 * before that it plays the hungry line and a shrug.
 */
using UnityEngine;

public class BehaviourAlien : MonoBehaviour, IHandleEvents {
	
	Walker walker;
	AnimationManager manager;
	SpriteRenderer spriteRenderer;

	public Sprite GiveCrystals;
	GameObject rings;
	Transform hugpoint;

	void Start () {
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
		spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		// The sprite, every banter component and clicking are all switched off here, and Appear
		// switches all three back on.
		spriteRenderer.enabled = false;
		rings = GameObject.Find("Glowing Rings");
		hugpoint = GameObject.Find("AlienHugPoint").transform;
		DialogueRandomBanter[] Banterers = GetComponents<DialogueRandomBanter>();
		foreach(DialogueRandomBanter Banter in Banterers)
		{
			Banter.enabled = false;
		}
		GetComponent<Clickable>().Disabled = true;
	}

	void Update()
	{
		if(Flags.FedAlien == true)
		{
			manager.IdleAnimation = "Idle Happy";
			manager.TalkingAnimation = "Idle Happy";
		}
		// The rings are visible only while the alien is fed and Dropsy hasn't taken them.
		rings.SetActive(Flags.FedAlien && !Flags.DropsyHasRings);
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Crystals"){Feed();}
			else if (action == "Click"){Talk();}
			else if (action == "Hug"){Hug();}
			else{return EventResponse.Unhandled;}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	public void Appear()
	{
		Director.Enqueue(
			ScriptEvent.Do(() =>
			{
				spriteRenderer.enabled = true;
				manager.PlayCustom("Appear");
			}
			)
				.Until(manager.NotPlayingCustom));
				// These lines run as soon as Appear is called, not after the queued appear
				// animation, since only the sprite and animation steps are inside the event.
				DialogueRandomBanter[] Banterers = GetComponents<DialogueRandomBanter>();
				foreach(DialogueRandomBanter Banter in Banterers)
				{
					Banter.enabled = true;
				}
				GetComponent<Clickable>().Disabled = false;
	}
	void Feed()
	{
		Director.Enqueue(
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Crystals")
				.Until(Player.Dropsy.manager.NotPlayingCustom)
				.Finally(()=>
					{
						manager.IdleAnimation = "Idle Happy";
						manager.TalkingAnimation = "Idle Happy";
						Inventory.Remove("Crystals");
					}),
			.1f,
			Dialogue2.ScriptPlay("Crystals!", gameObject),
			manager.ScriptedPlayCustom("Eat").Until(manager.NotPlayingCustom),
			manager.ScriptedPlayCustom("Poop", () => {Flags.FedAlien = true;}),
			Dialogue2.ScriptPlay("Like Dropsy", gameObject)
		);
	}
	void Talk()
	{
		Director.Enqueue(
			Dialogue2.ScriptPlay(Flags.FedAlien==true?"Like Dropsy":"Hungry", gameObject)
		);
	}
	void Hug()
	{
		if(Flags.FedAlien == true)
			{
				Director.Enqueue(
					Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.Left),
					ScriptEvent.Do(() => {
						// HuggedAlien is set only through the callback of Dropsy's low hug
						// animation.
						Player.Dropsy.manager.PlayCustom("Hug Success Low", ()=>{Flags.HuggedAlien = true;});
						manager.PlayCustom("Hug");
						manager.IdleAnimation = "Idle Happy";
					}
					)
				);
			}
			else
			{
				Director.Enqueue(
					Dialogue2.ScriptPlay("Hungry", gameObject)
				);
				// Called right after the hungry line is enqueued.
				Player.Dropsy.EnqueueShrug();
			}
	}
}
