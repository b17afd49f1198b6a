/*
 * Toggles the tollbooth arm open and closed when Mousy is used on it, and the exit is clickable
 * only while TollboothOpen is true. The very first opening also plays a celebration and sets
 * DropsyHasOpenedTollbooth. Awake uses that flag to decide whether the arm must start closed.
 */
using UnityEngine;
using System;

public class BehaviourTollbooth : MonoBehaviour, IHandleEvents {
	AnimationController tollbootharm;

	public Clickable exit;

	void Awake()
	{
		// Until the booth has been opened once, every load forces it closed; after that, the last
		// TollboothOpen value carries over.
		if(Flags.DropsyHasOpenedTollbooth == false)
		{
			Flags.TollboothOpen = false;
		}
	}

	void Start()
	{
		tollbootharm = GameObject.Find("Tollbooth Arm").GetComponentInChildren<AnimationController>();
		tollbootharm.Play((Flags.TollboothOpen)?"Open":"Close");
		// Jumping to the last frame shows the arm's resting state at load without animating it.
		tollbootharm.SkipToLastFrame();
	}

	void Update()
	{
		exit.Disabled = !Flags.TollboothOpen;
	}
	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Mousy" && Flags.TollboothOpen == false)
			{
				// Waits until the arm's open animation reaches its repeating state before later
				// queued steps.
				Director.Enqueue(ScriptEvent.Do(() => tollbootharm.Play("Open"))
					.Until(tollbootharm.IsRepeating));
				if(Flags.DropsyHasOpenedTollbooth == false)
				{
					Director.Enqueue(
						ScriptEvent.Do(() => 
						{
							SoundPlayer.Play("Audio/Sounds/UISounds/incidental-discovery");
							Dropsy.SoundDelighted();
							Player.Dropsy.manager.PlayCustom("Dance");
						})
					);
					Flags.DropsyHasOpenedTollbooth = true;
				}
				// The flags change immediately, before the queued arm animation plays, so another
				// Mousy in the meantime takes the close branch.
				Flags.TollboothOpen = true;
				return EventResponse.Handled;
			}
			else if (action == "Mousy" && Flags.TollboothOpen == true)
			{
				Director.Enqueue(ScriptEvent.Do(() => tollbootharm.Play("Close"))
					.Until(tollbootharm.IsRepeating));
				Flags.TollboothOpen = false;
				return EventResponse.Handled;
			}
		}
		return EventResponse.Unhandled;
	}
}
