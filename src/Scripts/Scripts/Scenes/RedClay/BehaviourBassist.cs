/*
 * The bassist responds to arrivals by talking, hugging or signing the tape. A click gives the See
 * Drummer dialogue after the engine is checked but before the drummer is talked to, and ordinary
 * talk otherwise. The business card goes to the drummer's shared gig routine until the band has
 * work. Hugs succeed only once the band has a job.
 */
using UnityEngine;

public class BehaviourBassist : MonoBehaviour, IHandleEvents
{
	private Walker walker;
	private AnimationManager manager;

	private void Start()
	{
		walker = gameObject.GetComponent <Walker>();
		manager = gameObject.GetComponent <AnimationManager>();
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			// The two Click conditions are complementary, so every click matches exactly one of
			// them.
			if (action == "Click" && Flags.DropsyCheckedEngine && !Flags.DropsyTalkedToDrummer)
				SeeDrummer();
			else if (action == "Click" && (!Flags.DropsyCheckedEngine || Flags.DropsyTalkedToDrummer))
				Talk();
			else if (action == "Business Card" && !Flags.BandHasJob)
				BehaviourDrummer.BandGetsGig(gameObject);
			else if (action == "Signature Tape")
				SignTape();
			else if (action == "Hug")
				Hug();
			else return EventResponse.Unhandled;
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void Talk()
	{
		Director.Enqueue(
			ScriptEvent.Do(() => Dialogue2.Find(Flags.BandHasJob ? "Rock On" : "Help Get Job", gameObject).Play())
		);
	}

	private void Hug ()
	{
		if (Flags.BandHasJob)
		{
			Director.Enqueue(
				ScriptEvent.Do(() =>
				{
					// The hugged flag is set only when Dropsy's hug animation ends.
					Player.Dropsy.manager.PlayCustom("Hug Success Side", () => Flags.HuggedBassist=true);
					manager.PlayCustom("Hug");
				})
			);
		}
		else
		{
			Director.Enqueue(
				ScriptEvent.Do(() =>
				{
					Player.Dropsy.manager.PlayCustom("Hug Stumble");
					manager.PlayCustom("Hug Refuse");
				})
			);
		}
	}

	private void SeeDrummer()
	{
		Director.Enqueue(
			Dialogue2.ScriptPlay("See Drummer", gameObject)
			);
	}

	private void SignTape()
	{
		// Both dialogues and the signing animation finish before the swap, which replaces the tape
		// with the signed one and sets the signature flag.
		Director.Enqueue(
			Dialogue2.ScriptPlay("Signature?", gameObject),
			Dialogue2.ScriptPlay("Okay Signature", gameObject),
			manager.ScriptedPlayCustom("Sign Tape"),
			ScriptEvent.Do(() =>
			           {
				Inventory.Remove("Signature Tape");
				Inventory.Add("Signature Tape Signed", true);
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
				Flags.DropsyHasBassistSignature = true;
			})
			);
	}
}
