/*
 * Handles the church shutter lock. Using the Shutter Key on it sets ChurchShutterOpened, disables
 * its collider and plays the unlock and opening animations. Start restores that opened state on
 * later loads, and BehaviourPreacher reads the same flag.
 */
using UnityEngine;
using System;

public class BehaviourShutterLock : MonoBehaviour, IHandleEvents
{
	AnimationController shutterController;
	AnimationController lockController;
	PolygonCollider2D collider;

	void Start()
	{
		lockController = GetComponent<AnimationController>();
		shutterController = GameObject.Find("Shutter").GetComponent<AnimationController>();
		collider = GetComponent<PolygonCollider2D>();

		if(Flags.ChurchShutterOpened)
		{
			lockController.Play("Unlocked", null, -1);
			
			// if clock has jumped to past night, shutter opens too fast
			if(Clock.CurrentTime != TimeOfDay.Night)
			{
				shutterController.Play("Open", null, -1);
			}
			// With the collider off, the opened lock takes no further clicks or items.
			collider.enabled = false;
		}
	}

	private void OpenShutter()
	{
		Flags.ChurchShutterOpened = true;
		collider.enabled = false;
		lockController.Play("Unlocked", null, -1);
		// Opening is the animated change; Start uses Open to show a shutter that was already
		// opened.
		shutterController.Play("Opening", null, -1);
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if(type == "Arrive" && action == "Shutter Key")
		{
			OpenShutter();
		}
		else
		{
			return EventResponse.Unhandled;
		}
		return EventResponse.Handled;
	}
}
