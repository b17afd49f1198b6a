/*
 * Drives the clown statue puzzle. Clicking opens the closeup, and the four statue parts must be
 * given in order. Each part's flag is set only if the previous part is already placed.
 */
using UnityEngine;
using System;

public class BehaviourClownStatue : MonoBehaviour, IHandleEvents {
	public Transform closeup;
	void Awake()
	{
	}
	void Start()
	{
	}
	void Update()
	{
	}
	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Click")
			{
				CloseupWindow.Show(closeup);
				return EventResponse.Handled;
			}
			else if (action == "Statue Part 1")
				Flags.PlacedStatuePiece1 = true;
			else if (action == "Statue Part 2" && Flags.PlacedStatuePiece1 == true)
				Flags.PlacedStatuePiece2 = true;
			else if (action == "Statue Part 3" && Flags.PlacedStatuePiece2 == true)
				Flags.PlacedStatuePiece3 = true;
			else if (action == "Statue Part 4" && Flags.PlacedStatuePiece3 == true)
			{
				Flags.PlacedStatuePiece4 = true;
				CloseupWindow.Close();
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
				Inventory.Remove(action);
				return EventResponse.Handled;
			}
			else
				return EventResponse.Unhandled;
			// Parts 1 to 3 reach this point: they reopen the closeup, play the discovery sound and
			// remove the item. A part given out of order matches no branch, so it returns
			// Unhandled.
			CloseupWindow.Show(closeup);
			SoundPlayer.Play("Audio/Sounds/UISounds/incidental-discovery");
			Inventory.Remove(action);
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
