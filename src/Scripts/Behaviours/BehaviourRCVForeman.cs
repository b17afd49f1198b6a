/*
 * Runs the mine foreman's part of the brothers subplot. Item and click events drive scripted
 * exchanges for the broken crank, the picture halves, the tome page and hugs. Arriving in the
 * island cabin from the boat trip plays the reunion with the shaman. Story progress lives in
 * Flags, which these methods read to pick a branch and set as their scripts run, so the same event
 * gives different results later. Most branches queue steps on Director, and a second Enqueue call
 * appends follow-up steps behind the first.
 */
using UnityEngine;

public class BehaviourRCVForeman : MonoBehaviour, IHandleEvents
{
	public Sprite PictureSprite;
	public Sprite GiveBrokenCrank;
	Walker walker;
	AnimationManager manager;
	/// <summary>
	/// Looked up only when hugging in City North.
	/// </summary>
	Transform foremanhugpoint;
	
	void Awake()
	{
		// Fetched in Awake so Start's TurnTo and ReuniteBrothers can use them.
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
	}

	void Start()
	{
		walker.TurnTo(Directions.Left);

		// Only a cabin arrival from the boat trip is special. If the reunion already happened, he
		// is parked at the shaman's walk-to point and made unclickable; otherwise the reunion
		// plays now.
		if(RoomProperties.CurrentSceneName == "Red Clay Island Cabin" && RoomProperties.PreviousSceneName == "Red Clay Boat Trip")
		{
			if(Flags.BrothersReunited)
			{
				GetComponent<Clickable>().enabled = false;

				transform.position = GameObject.Find("Red Clay Shaman").transform.FindChild("WalkToPoint").transform.position;
				walker.SetDirection(Directions.Left);
			}
			else
			{
				ReuniteBrothers();
			}
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if(type == "Arrive")
		{
			// Crank, click and hug are matched exactly, but the picture and tome page by
			// substring. For example, "Tome Page 1" matches, while "Picture Half 2" does not
			// contain "Picture Half 1".
			if (action == "Mine Crank Broken")
			{
				GiveCrank();
			}
			else if(action == "Click")
			{
				Click();
			}
			else if (action == "Hug")
			{
				Hug();
			}
			else if(action.Contains("Picture Half 1"))
			{
				ReceivePicture();
			}
			else  if(action.Contains("Tome Page"))
			{
				TalkAboutTome();
			}
			else
			{
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	private void Click()
	{
		// Crank 1 used but not reunited gives the picture. Used and reunited points Dropsy to the
		// brother. Not yet used asks him to reopen the mine.
		if (Flags.MineUsedCrank1 && !Flags.BrothersReunited)
		{
			GivePicture();
		}
		else if(Flags.MineUsedCrank1 && Flags.BrothersReunited)
		{
			Dialogue2.Find("Talk To My Brother", gameObject).Play();
		}
		else
		{
			Dialogue2.Find("Reopen The Mine", gameObject).Play();
		}
	}

	private void Hug()
	{
		// In City North, Dropsy first walks to the Foreman Hug Point and the hug starts on
		// arrival. Elsewhere after the reunion the hug plays in place; before it, he declines and
		// Dropsy shrugs.
		if(Flags.BrothersReunited && RoomProperties.CurrentSceneName == "City North")
		{
			foremanhugpoint = GameObject.Find("Foreman Hug Point").transform;
			Director.Enqueue
			(
				ScriptEvent.Do(() => 
				{
					walker.TurnTo(Directions.Right);
					Player.Dropsy.walker.WalkTo(foremanhugpoint.position.x, foremanhugpoint.position.y, Directions.Left, () =>
					{
						Player.Dropsy.manager.PlayCustom("Hug Success Side");
						manager.PlayCustom("Hug");
					});
				})
			);
		}
		else if(Flags.BrothersReunited)
		{
			Player.Dropsy.manager.PlayCustom("Hug Success Side");
			manager.PlayCustom("Hug");
		}
		else
		{
			Dialogue2.Find("No Thank You", gameObject).Play();
			Player.FireEvent("Shrug");
		}
	}

	private void GiveCrank()
	{
		// The hand-over and Give Crank 1 line play on every call. Until waits for Dropsy's give
		// animation to end.
		Director.Enqueue
		(
			ScriptEvent.Do((string item) => { Player.Dropsy.GiveItem(item); }, "Mine Crank Broken").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.5f,
			Dialogue2.ScriptPlay("Give Crank 1", gameObject)
		);
		// Checked when queuing. The flag itself is set midway through the queued walk, between x
		// 322 and x 248, so this swap is queued only once.
		if(!Flags.DropsyHasCrank1)
		{
			Director.Enqueue
			(
				walker.ScriptWalkTo(322, -84, Directions.None),
				0.5,
				ScriptEvent.Do(() => { Flags.DropsyHasCrank1 = true; }),
				walker.ScriptWalkTo(248, -84, Directions.None),
				0.5,
				ScriptEvent.Do(() =>
					{
						Inventory.Add("Mine Crank 1", true);
						// Mine Crank 1 replaces the broken crank in the inventory.
						Inventory.Remove("Mine Crank Broken");
						SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
					}
				)
			);
		}
	}

	private void TalkAboutTome()
	{
		// Always shows Tome Page 1 being handed over, whichever page name matched.
		Director.Enqueue
		(
			Player.Dropsy.ScriptGiveItem("Tome Page 1"),
			Dialogue2.ScriptPlay("Go To RCV", gameObject)
		);
	}

	private void GivePicture()
	{
		// His crying step lasts until his custom animation ends.
		Director.Enqueue
		(
			Dialogue2.ScriptPlay("I Don't Have Crank 2", gameObject),
			ScriptEvent.Do(() =>
			{
				Dialogue2.Find("Sad", gameObject).Play();
				manager.PlayCustom("Cry");
			}).Until(() => { return manager.NotPlayingCustom(); }),
			1
		);
		// Only the first time does he fetch Picture Half 2, walking to x 298 and back to 248, and
		// send Dropsy to RCV.
		if(!Flags.DropsyHasPictureHalf2)
		{
			Director.Enqueue
			(	
				walker.ScriptWalkTo(298, -84, Directions.None),
				0.5,
				ScriptEvent.Do(() => { Flags.DropsyHasPictureHalf2 = true; }),
				walker.ScriptWalkTo(248, -84, Directions.None),
				0.5,
				ScriptEvent.Do(() =>
					{
						Inventory.Add("Picture Half 2", true);
						SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
					}
				),
				1,
				Dialogue2.ScriptPlay("Go To RCV", gameObject),
				1
			);
		}
		// Called on every call of GivePicture, repeat visits included.
		WorldMap.EnqueueShowPoint ("Shaman Marker");
	}

	private void ReceivePicture()
	{
		// The exit's walk-off point is read once, before queuing, so both walks target the same
		// position.
		GameObject parentGameObject = GameObject.Find("Exit to City Main"); 
		Transform HugPointTransform = parentGameObject.transform.FindChild("WalkOffPoint");
		Vector3 exit = HugPointTransform.transform.position;
		// Both halves leave the inventory at once, while the give animation still waits in the
		// queue.
		Inventory.Remove("Picture Half 1");
		Inventory.Remove("Picture Half 2");
		Director.Enqueue
		(
			ScriptEvent.Do((string item) => { Player.Dropsy.GiveItem(item); }, "Picture Half 1").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.5f,
			Dialogue2.ScriptPlay("Take Me To My Brother", gameObject),
			1f,
			ScriptEvent.Do(() =>
			{
				walker.WalkTo(exit, Directions.None);
			}),
			.5f,			
			ScriptEvent.Do(() =>
			{
				// Dropsy's walk is queued .5 after the foreman's, so he follows him toward the
				// exit.
				Player.Dropsy.walker.WalkTo(exit, Directions.None);
			}),
			4.8f,
			ScreenFader.ScriptFadeOut(),
			3f,
			ScriptEvent.Do(() => 
			{
				// ForemanBoatTrip is cleared again by ReuniteBrothers when the cabin arrival runs.
				Flags.GeneratorIsOn = true;
				Flags.ShamanIsScared = false;
				Flags.ForemanBoatTrip = true;
				SceneBridge.ChangeToScene("Red Clay Boat Trip");
			}),
			ScreenFader.ScriptFadeIn(),
			3f
		);
	}

	/// <summary>
	/// Builds the reunion from queued steps. First comes the brothers' hug and Dropsy's hug with
	/// the foreman. Then DropsyHasCrank1, read at queue time, picks between the shaman handing over
	/// crank 2 and Dropsy simply walking to the shaman. The two checks are complementary, so
	/// exactly one of those blocks is added. Last, Dropsy hugs the shaman and the reunion flags are
	/// set.
	/// </summary>
	private void ReuniteBrothers()
	{
		Flags.ForemanBoatTrip = false;
		GetComponent<Clickable>().enabled = false;

		GameObject shamanObject = GameObject.Find("Red Clay Shaman");
		AnimationManager shamanManager = shamanObject.GetComponent<AnimationManager>();
		Walker shamanWalker = shamanObject.GetComponent<Walker>();

		// Dialogues are looked up by name on their owner up front, and the queued steps reuse
		// these objects.
		Dialogue2 shamanDialogueHugHim = Dialogue2.Find("Is It Really You Too?", shamanObject);
		Dialogue2 shamanDialogueHugDropsy = Dialogue2.Find("I Love You Too Bro", shamanObject);
		Dialogue2 gaveShamanCrank2 = Dialogue2.Find("Here's Crank 2", shamanObject);

		Dialogue2 foremanDialogueHugHim = Dialogue2.Find("Is It Really You?", gameObject);
		Dialogue2 foremanDialogueHugDropsy = Dialogue2.Find("I Love You Bro", gameObject);
		Dialogue2 thankForemanDialogue = Dialogue2.Find("Thank You", gameObject);
		Dialogue2 foremanGaveCrank2 = Dialogue2.Find("Dropsy Needs Crank 2", gameObject);

		Player.Dropsy.walker.WalkTo(-125, -76, Directions.UpRight);
		Director.Enqueue
		(
			walker.ScriptWalkTo(GameObject.Find("Red Clay Shaman").transform.FindChild("WalkToPoint").transform.position, Directions.Left),
			foremanDialogueHugHim.ScriptPlay(),
			shamanDialogueHugHim.ScriptPlay(),
			ScriptEvent.Do(() =>
			{
				// The foreman's sprite is hidden during the shaman's Hug Brother animation and
				// shown again from its completion callback.
				manager.controller.spriteRenderer.enabled = false;
				shamanManager.PlayCustom("Hug Brother",() =>
				{
					manager.controller.spriteRenderer.enabled = true;
				});
			}).Until(shamanManager.NotPlayingCustom),
			foremanDialogueHugDropsy.ScriptPlay(),
			shamanDialogueHugDropsy.ScriptPlay(),
			walker.ScriptWalkTo(new Vector3(-88, -76, 0), Directions.None),
			thankForemanDialogue.ScriptPlay(),
			ScriptEvent.Do(() =>
			{
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
				manager.PlayCustom("Hug");
				Flags.HuggedForeman = true;
			}).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(() => { Hugger.ForceAdd(); }),
			2.6f,
			walker.ScriptTurnTo(Directions.Right)
		);

		if(Flags.DropsyHasCrank1)
		{
			Director.Enqueue
			(
				foremanGaveCrank2.ScriptPlay(),
				shamanWalker.ScriptWalkTo(new Vector3(32, -60, 0), Directions.None),
				0.2f,
				shamanWalker.ScriptTurnTo(Directions.Left),
				gaveShamanCrank2.ScriptPlay(),
				Player.Dropsy.walker.ScriptWalkTo(0, -64, Directions.Right),
				0.5f,
				ScriptEvent.Do(() =>
					{
						Inventory.Add("Mine Crank 2", true);
						SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
						Flags.DropsyHasCrank2 = true;
					}
				),
				1f
			);
		}

		if(!Flags.DropsyHasCrank1)
		{
			Director.Enqueue
			(
				Player.Dropsy.walker.ScriptWalkTo(GameObject.Find("Red Clay Shaman").transform.FindChild("WalkToPoint").transform.position, Directions.Left),
				0.5f
			);
		}
		Director.Enqueue
		(
			ScriptEvent.Do(() =>
			{
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
				shamanManager.PlayCustom("Hug");
			}),
			ScriptEvent.Do(() =>
			{
				// Set at the very end. Start and Click use BrothersReunited to skip the reunion
				// and change the dialogue.
				Flags.BrothersReunited = true;
				Flags.HuggedRCVBros = true;
				Flags.HuggedShaman = true;
			})
		);
	}
}
