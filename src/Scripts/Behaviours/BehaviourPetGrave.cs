/*
 * Runs the pet grave puzzle as three flags that move forward in order: Eughh digs the hole, Dropsy
 * places Birdy's mother, and Eughh fills it in. Update shows the open, occupied and filled grave
 * sprites straight from those flags each frame. HandleEvent accepts each step only at the right
 * stage, and burying the mother runs a queued sequence with Birdy.
 */
using UnityEngine;

public class BehaviourPetGrave : MonoBehaviour, IHandleEvents
{
	AnimationManager manager;

	SpriteRenderer graveopen;
	SpriteRenderer gravemom;
	SpriteRenderer gravefilled;

	void Start()
	{
		manager = GetComponent<AnimationManager>();
		
		graveopen = GameObject.Find("Grave Open").GetComponent<SpriteRenderer>();
		gravemom = GameObject.Find("Grave Mom").GetComponent<SpriteRenderer>();
		gravefilled = GameObject.Find("Grave Filled").GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		// The sprites follow the flags every frame, so a flag set inside a queued callback shows
		// on the next frame.
		graveopen.enabled = Flags.DugPetGrave;
		gravemom.enabled = Flags.BirdysMomSetInGrave;
		gravefilled.enabled = Flags.BirdysMomIsBuried;
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if(type == "Arrive")
		{
			// Eughh only digs before the hole exists, and the mother can only be placed after it
			// does, and any action out of turn falls through to Unhandled.
			if(action == "Eughh" && !Flags.DugPetGrave)
			{
				DigGrave();
			}
			else if(action == "Birdy's Mom" && Flags.DugPetGrave)
			{
				SetMom();
			}
			else if(action == "Click")
			{
				Player.Dropsy.EnqueueShrug();

				if(!Flags.DugPetGrave)
				{
					Director.Enqueue(
						Dialogue2.ScriptPlay("I Can Dig!", Player.Eughh.gameObject)
					);
				}
			}
			else
			{
				return EventResponse.Unhandled;
			}

			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	void DigGrave()
	{
		Director.Enqueue(
			Player.Eughh.walker.ScriptWalkTo(transform.position.x + 8f, transform.position.y + 8f, Directions.None),
			Player.Eughh.manager.ScriptedPlayCustom("Dig"),
			ScriptEvent.Do(delegate
			{
				Flags.DugPetGrave = true;
			})
		);
	}

	void SetMom()
	{
		Director.Enqueue(
			Player.Dropsy.manager.ScriptedPlayCustom("Put Down"),
			ScriptEvent.Do(delegate
			{
				Inventory.Remove("Birdy's Mom");
				Flags.BirdysMomSetInGrave = true;
			}),
			Player.Eughh.walker.ScriptWalkTo(transform.position.x + 8f, transform.position.y + 8f, Directions.Left),
			Player.Eughh.manager.ScriptedPlayCustom("Dig"),
			ScriptEvent.Do(delegate
			{
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzle-somber");
				Flags.BirdysMomIsBuried = true;
				Player.Dropsy.walker.TurnTo(Directions.Left);
				// WalkTo here is not a queued step, so Birdy's walk to (200, -32) and the "Help"
				// animation run alongside the entries that follow.
				Player.Birdy.walker.WalkTo(200f, -32f, Directions.Right, delegate
				{
					Player.Birdy.manager.PlayCustom("Help");
				});
			}),
			2,
			Dialogue2.ScriptPlay("Like Dropsy", GameObject.Find("Birdy")),
			Player.Birdy.walker.ScriptWalkTo(Player.Dropsy.transform.position.x,
				Player.Dropsy.transform.position.y, Directions.None,
				delegate
				{
					Player.Dropsy.manager.PlayCustom("Hug Birdy");
				}
			),
			3
		);
	}
}
