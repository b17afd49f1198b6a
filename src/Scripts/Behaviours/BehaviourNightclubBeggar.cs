/*
 * Handles a beggar outside the nightclub who is gone for good once given a coin and, after the
 * preacher has changed, is hidden at night. Clicking plays a begging line, and a hug makes him
 * angry and scares Dropsy. Giving any coin queues the hand-over, his thanks, his walk to
 * WalkoffPoint and the solve sounds.
 */
using UnityEngine;

public class BehaviourNightclubBeggar : MonoBehaviour, IHandleEvents
{
	public Transform WalkoffPoint;
	public Sprite CoinSprite;
	Walker walker;
	AnimationManager manager;

	void Start()
	{
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();

		if(Flags.NightclubBeggarWasGivenCoin)
		{
			Destroy(gameObject);
		}

		if(Flags.PreacherHasChanged)
		{
			// After the preacher changes, the beggar is present only when it is not night.
			gameObject.SetActive(Clock.CurrentTime != TimeOfDay.Night);
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if(type == "Arrive")
		{
			return Arrive(action);
		}
		return EventResponse.Unhandled;
	}

	EventResponse Arrive(string action)
	{
		if(action == "Click")
		{
			Click();
		}
		else if(action == "Hug")
		{
			Hug();
		}
		else if(action.Contains("Coin"))
		{
			RecieveCoin(action);
		}
		else
		{
			return EventResponse.Unhandled;
		}

		return EventResponse.Handled;
	}

	void Click()
	{
		Dialogue2.Find("Beg", gameObject).Play();
	}

	void Hug()
	{
		manager.PlayCustom("No");
		Dialogue2.Find("Beggar Angry", gameObject).Play();
		Player.Dropsy.EnqueueScared();
	}

	void RecieveCoin(string coinName)
	{
		// The action string is the item name, so whichever coin was used is the one removed.
		Inventory.Remove(coinName);

		// The flag is set immediately rather than at the end of the queue, so he stays gone even
		// if the scene is left before the sequence finishes.
		Flags.NightclubBeggarWasGivenCoin = true;
		Dropsy dropsy = Player.Dropsy;
		Dialogue2 thanks = Dialogue2.Find("Beggar Thank You", gameObject);

		Director.Enqueue(
			ScriptEvent.Do(delegate
			{
				dropsy.GiveObject(CoinSprite);
			}).Until(dropsy.manager.NotPlayingCustom),
			ScriptEvent.Do(delegate
			{
				thanks.Play();
				manager.PlayCustom("Thank You");
			}).Until(delegate
			{
				return manager.NotPlayingCustom() && thanks.IsFinished();
			}),
				walker.ScriptWalkTo(WalkoffPoint.transform.position.x, WalkoffPoint.transform.position.y, Directions.None,
				delegate
				{
					// He is destroyed on reaching the walk-off point, and the sounds queued after
					// it still play because they do not refer to him.
					Destroy(gameObject);
				}
			),
			ScriptEvent.Do(delegate
			{
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
			}),
			ScriptEvent.Do(Dropsy.SoundDelighted)
		);
	}
}
