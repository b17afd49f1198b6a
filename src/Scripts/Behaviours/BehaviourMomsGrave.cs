/*
 * Handles the mother's grave, where the birthday drawing and dirty sock are placed. Each frame
 * Update checks whether Dropsy has walked past the grave with only one of the two items placed,
 * and if so walks him back and has Eughh prompt for the other. Clicking opens a closeup, and
 * placing an item closes it, plays the put-down animation, then reopens it.
 */
using UnityEngine;

public class BehaviourMomsGrave : MonoBehaviour, IHandleEvents
{
	Transform closeup;

	void Awake()
	{
		closeup = GameObject.Find("Grave Closeup").transform;
	}

	void Update()
	{
		// Check if the player wants to replace the mom's items in the mom's grave
		if(Player.Dropsy.transform.position.x > -160f
		&& Flags.DropsyHasPlacedDrawing != Flags.DropsyHasPlacedSock 
		&& !Director.BlockControl)
		{
			Player.Dropsy.walker.Stop();
			
			// Walking to x -165, left of the -160 threshold, leaves Dropsy where this check no
			// longer fires.
			Director.Enqueue(
				Player.Dropsy.walker.ScriptWalkTo(-165f, Player.Dropsy.transform.position.y, Directions.None),
				Dialogue2.ScriptPlay(Flags.DropsyHasPlacedDrawing ? "Place Sock Too" : "Place Drawing Too", Player.Eughh.gameObject)
			);
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if(type == "Arrive")
		{
			if(action == "Click")
			{
				CloseupWindow.Show(closeup);
			}
			else if(action == "Hug")
			{
				Hug();
			}
			else if(action == "Birthday Drawing")
			{
				PlaceDrawing();
			}
			else if(action == "Dirty Sock")
			{
				PlaceSock();
			}
			else
			{
				return EventResponse.Unhandled;
			}
			
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	void Hug()
	{
		Director.Enqueue(
			Player.Dropsy.controller.ScriptPlay("Hug Success Low"),
			ScriptEvent.Do(delegate
			{
				Flags.HuggedGrave = true;
			})
		);
	}

	void PlaceDrawing()
	{
		CloseupWindow.Close();
		Director.Enqueue(
			Player.Dropsy.manager.ScriptedPlayCustom("Put Down"),
			ScriptEvent.Do(delegate
			{
				Flags.DropsyHasPlacedDrawing = true;
				Inventory.Remove("Birthday Drawing");
				// The somber sting plays when this item completes the pair, and the discovery
				// sting plays when it is the first of the two.
				SoundPlayer.Play(Flags.DropsyHasPlacedSock ?
					"Audio/Sounds/UISounds/incidental-puzzle-somber" :
				 	"Audio/Sounds/UISounds/incidental-discovery"
				);
				// The closeup is reopened after the flag changes so it shows the item now in the
				// grave.
				CloseupWindow.Show(closeup);
			})
		);
	}
	void PlaceSock()
	{
		CloseupWindow.Close();
		Director.Enqueue(
			Player.Dropsy.manager.ScriptedPlayCustom("Put Down"),
			ScriptEvent.Do(delegate
			{
				Flags.DropsyHasPlacedSock = true;
				Inventory.Remove("Dirty Sock");
				SoundPlayer.Play(Flags.DropsyHasPlacedDrawing ?
					"Audio/Sounds/UISounds/incidental-puzzle-somber" :
				 	"Audio/Sounds/UISounds/incidental-discovery"
				);
				CloseupWindow.Show(closeup);
			})
		);
	}
}
