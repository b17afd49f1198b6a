/*
 * Bootlegger who trades a retro game for the pearl necklace. Patron plays the trade dialogue, has
 * Dropsy hand the necklace over, then swaps the items and sets the patronized flag. From then on
 * Update keeps his happy idle, talking gives a different line and hugs are accepted. Before the
 * trade a hug only repeats the sales pitch.
 */
using UnityEngine;

public class BehaviourBootlegger : MonoBehaviour, IHandleEvents
{
	private Walker walker;
	private AnimationManager manager;
	public Sprite GiveNecklace;

	private void Start()
	{
		walker = gameObject.GetComponent <Walker>();
		manager = gameObject.GetComponent <AnimationManager>();
	}

	private void Update()
	{
		// Set every frame once flagged; nothing here reverts it.
		if (Flags.PatronizedBootlegger)
			manager.IdleAnimation = "Idle Happy";
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Pearl Necklace")
			   Patron();
			else if (action == "Click")
				Talk();
			else if (action == "Hug")
				Hug();
			else return EventResponse.Unhandled;
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void Patron()
	{
		Director.Enqueue(
			Dialogue2.ScriptPlay("Make Trade", gameObject),
			10f,
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Pearl Necklace").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.5f,
			ScriptEvent.Do(() =>
			               {
				Inventory.Remove("Pearl Necklace");
				Inventory.Add("Retro Game 1", true);
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
				Flags.PatronizedBootlegger = true;
			})
		);
	}

	private void Talk()
	{
		Director.Enqueue(
			Dialogue2.ScriptPlay(Flags.PatronizedBootlegger ? "Dropsy Cool" : "Buy Bootlegs", gameObject)
		);
	}

	private void Hug ()
	{
		if (Flags.PatronizedBootlegger)
		{
			Director.Enqueue (
			  ScriptEvent.Do (() => 
			{
				Player.Dropsy.manager.PlayCustom ("Hug Success Side", () => 
				{ Flags.HuggedBootlegger = true; });
				manager.PlayCustom ("Hug"); }));
		} 
		else 
		{
			Director.Enqueue (
				Dialogue2.ScriptPlay("Buy Bootlegs", gameObject)
				);
		}
	}
}
