/*
 * Runs the junkyard servant who takes soup ingredients, cooks them for the Junk King and finally
 * opens the junkyard gate. Update keeps the servant's single banter line in step with how far the
 * soup has got, and moves its walk-to point and arrival facing to whichever side of the gate is
 * enabled. HandleEvent sends each item handed over on arrival to a Give method. Each Give method
 * updates Flags and the inventory at once and queues the hand-over, then calls Cook. Cook queues
 * the whole cooking trip, the king's reaction, the return walk and, once the soup is finished, the
 * gate opening through OpenGate.
 */
using UnityEngine;

public class BehaviourJunkServant : MonoBehaviour, IHandleEvents
{
	/// <summary>
	/// Both gate positions are local positions of the Gate Sprite transform; OpenGate slides the
	/// sprite from the closed one to the open one.
	/// </summary>
	private readonly Vector3 gateClosedPosition = new Vector3(0, 40, 0);
	private readonly Vector3 gateOpenPosition = new Vector3(-5, 110, 0);
	/// <summary>
	/// World positions that the walker heads for: standSpot is where the servant waits, cookSpot is
	/// the pot and kingSpot is beside the king.
	/// </summary>
	private readonly Vector3 standSpot = new Vector3(93, -43, 0);
	private readonly Vector3 cookSpot = new Vector3(7, 16, 0);
	private readonly Vector3 kingSpot = new Vector3(-148, -32, 0);
	
	private Walker walker;
	private AnimationManager manager;

	private Transform gateSprite;

	private Dialogue2 needsTomato;
	private Dialogue2 needsGarlic;
	private Dialogue2 needsBone;

	private Dialogue2 happy;
	private DialogueRandomBanter banter;
	private ObstacleGate gate;

	public Sprite TomatoSprite;
	public Sprite GarlicSprite;
	public Sprite BoneSprite;
	public Sprite ArmSprite;

	private GameObject junkking;

	private Transform walkpoint;

	private void Awake()
	{
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
		banter = gameObject.GetComponent<DialogueRandomBanter>();

		needsTomato = Dialogue2.Find("Needs Tomato", gameObject);
		needsGarlic = Dialogue2.Find("Needs Garlic", gameObject);
		needsBone = Dialogue2.Find("Needs Bone", gameObject);
		
		happy = Dialogue2.Find("Happy", gameObject);

		junkking = GameObject.Find("Junk King");
		walkpoint = transform.FindChild("WalkToPoint");
	}

	private void Start()
	{
		gate = FindObjectOfType<ObstacleGate>();
		gateSprite = GameObject.Find("Gate Sprite").transform;

		GetComponent<PolyNavAgent>().primeGoal = new Vector2(transform.position.x, transform.position.y);

		// While the dad has left but the soup is unfinished, the gate is forced shut whatever was
		// saved, so only finishing the soup reopens it.
		if (Flags.DadLeftJunkyard && !Flags.JunkSoupFinished)
		{
			Flags.JunkyardGateOpen = false;
		}

		// On scene load the sprite snaps straight to the stored state; only OpenGate animates it.
		gateSprite.localPosition = Flags.JunkyardGateOpen ? gateOpenPosition : gateClosedPosition;
	}

	private void Update()
	{
		if (!Director.BlockControl)
		{
			// Outside blocked control, the gate is disabled exactly when Mousy is the current
			// player.
			gate.ForceDisable = Player.Current == Player.Mousy;
		}

		// Keeps the banter array at exactly one slot, so the random banter can only pick the line
		// chosen below.
		if (banter.options == null || banter.options.Length != 1)
		{
			banter.options = new Dialogue2[1];
		}

		// Picks the first missing ingredient: tomato, then garlic, then bone, where either a bone
		// or a skeleton counts. For example, with the tomato given but no garlic, the servant asks
		// for garlic; with all three given it uses the happy line.
		banter.options[0] = !Flags.JunkHelperHasTomato ? needsTomato :
							!Flags.JunkHelperHasGarlic ? needsGarlic :
							!Flags.JunkHelperHasBone && !Flags.JunkHelperHasSkeleton ? needsBone : happy;

		// When side B of the gate is enabled, the player is met at (-16, 24) facing down;
		// otherwise at (40, -16) facing left.
		if (gate.SideB.enabled)
		{
			walkpoint.localPosition = new Vector3(-16, 24, 0);
		}
		else
		{
			walkpoint.localPosition = new Vector3(40, -16, 0);
		}

		GetComponent<UseWalkToPoint>().arrivalFacing = gate.SideB.enabled ? Directions.Down : Directions.Left;
	}

	/// <summary>
	/// Only "Arrive" events are answered. Each item is accepted only once its preconditions hold:
	/// the tomato needs the dad gone, the garlic needs the tomato, and the bone or arm needs the
	/// garlic and an unfinished soup. Anything else returns Unhandled.
	/// </summary>
	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "Click")
			{
				Talk();
			}
			else if (action == "Tomato" && !Flags.JunkHelperHasTomato && Flags.DadLeftJunkyard)
			{
				GiveTomato();
			}
			else if (action == "Garlic" && Flags.JunkHelperHasTomato)
			{
				GiveGarlic();
			}
			else if (action == "Animal Bone" && Flags.JunkHelperHasGarlic && !Flags.JunkSoupFinished)
			{
				GiveBone();
			}
			else if (action == "Skeleton Arm" && Flags.JunkHelperHasGarlic && !Flags.JunkSoupFinished)
			{
				GiveSkeleton();
			}
			else if (action == "Hug")
			{
				Hug();
			}
			else
			{
				return EventResponse.Unhandled;
			}

			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	private void Talk()
	{
		if(Flags.JunkSoupFinished)
		{
			Director.Enqueue(Dialogue2.ScriptPlay("Like Dropsy", gameObject));
		}
		else
		{
			Director.Enqueue(Dialogue2.ScriptPlay("Troll", gameObject));
		}
	}

	private void Hug()
	{
		// Until the soup is finished, both talking and hugging get the same "Troll" line.
		if(Flags.JunkSoupFinished)
		{
			// The hug step starts both hug animations and holds the queue until Dropsy's custom
			// animation ends.
			Director.Enqueue(
				Dialogue2.ScriptPlay("Like Dropsy", gameObject),
				ScriptEvent.Do(() =>
				{
					manager.PlayCustom("Hug");
					Player.Dropsy.manager.PlayCustom("Hug Servant");

					Flags.HuggedJunkHelper = true;
				}).Until(Player.Dropsy.manager.NotPlayingCustom));
		}
		else
		{
			Director.Enqueue(Dialogue2.ScriptPlay("Troll", gameObject));
		}
	}

	private void GiveTomato()
	{
		// The flag and the inventory change right away, before the queued hand-over plays, because
		// Cook reads these flags at the moment it is called.
		Flags.JunkHelperHasTomato = true;
		Inventory.Remove("Tomato");
		
		Director.Enqueue(
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Tomato").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			Dialogue2.ScriptPlay("Tomato?", this.gameObject));
		
		Cook();
	}
	
	private void GiveGarlic()
	{
		Flags.JunkHelperHasGarlic = true;
		Inventory.Remove("Garlic");
		
		Director.Enqueue(
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Garlic").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			Dialogue2.ScriptPlay("Garlic?", this.gameObject));
		
		Cook();
	}
	
	private void GiveBone()
	{
		Flags.JunkHelperHasBone = true;
		// Either a bone or a skeleton arm finishes the soup, which sends Cook down its accepted
		// path and gate opening.
		Flags.JunkSoupFinished = true;
		Inventory.Remove("Animal Bone");
		
		Director.Enqueue(
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Animal Bone").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			Dialogue2.ScriptPlay("Bone?", this.gameObject));
		
		Cook();
	}
	
	private void GiveSkeleton()
	{
		Flags.JunkHelperHasSkeleton = true;
		Flags.JunkSoupFinished = true;
		Inventory.Remove("Skeleton Arm");
		
		Director.Enqueue(
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Skeleton Arm").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			Dialogue2.ScriptPlay("Bone?", this.gameObject));
		
		Cook();
	}

	private void Cook()
	{
		// The gate is disabled and the camera follows the servant straight away; only the last
		// step of the return sequence below undoes both.
		gate.ForceDisable = true;
		CameraSystem.Follow(transform, false);

		Director.Enqueue(
			0.5,
			ScriptEvent.Do(() => manager.WalkingAnimation = "Walk Up"),
			walker.ScriptWalkTo(cookSpot, Directions.Left, null),
			manager.ScriptedPlayCustom("Cook", null, -1, null).Until(manager.NotPlayingCustom),
			ScriptEvent.Do(() => manager.WalkingAnimation = "Walk Down Soup"),
			walker.ScriptWalkTo(kingSpot, Directions.None, null));

		// Ingredient flags pile up, so they are checked from best to worst and the first true one
		// wins. After GiveSkeleton the king says "Delicious Soup!", and after GiveBone "Good
		// Soup"; both set JunkKingHappy. With only tomato or garlic the reply is "Awful Soup" and
		// the king stays unhappy.
		if(Flags.JunkHelperHasSkeleton)
		{
			Director.Enqueue(
				junkking.GetComponent<AnimationManager>().ScriptedPlayCustom("Drink Soup", null, -1, null), 2.8,
				ScriptEvent.Do(() => Flags.JunkKingHappy = true),
				Dialogue2.ScriptPlay("Delicious Soup!", junkking), 0.5);
		}
		else if(Flags.JunkHelperHasBone)
		{
			Director.Enqueue(
				junkking.GetComponent<AnimationManager>().ScriptedPlayCustom("Drink Soup", null, -1, null), 2.8,
				ScriptEvent.Do(() => Flags.JunkKingHappy = true),
				Dialogue2.ScriptPlay("Good Soup", junkking), 0.5);
		}
		else if(Flags.JunkHelperHasGarlic)
		{
			Director.Enqueue(
				junkking.GetComponent<AnimationManager>().ScriptedPlayCustom("Drink Soup", null, -1, null), 2.8,
				Dialogue2.ScriptPlay("Awful Soup", junkking), 0.5);
		}
		else if(Flags.JunkHelperHasTomato)
		{
			Director.Enqueue(
				junkking.GetComponent<AnimationManager>().ScriptedPlayCustom("Drink Soup", null, -1, null), 2.8,
				Dialogue2.ScriptPlay("Awful Soup", junkking), 0.5);
		}

		Director.Enqueue(
			ScriptEvent.Do(() => manager.WalkingAnimation = "Walk Up"),
			walker.ScriptWalkTo(cookSpot, Directions.None, null),
			ScriptEvent.Do(() => manager.WalkingAnimation = "Walk Down"),
			walker.ScriptWalkTo(standSpot, Directions.None, null),
			Dialogue2.ScriptPlay(Flags.JunkSoupFinished ? "Soup Accepted" : "Soup Rejected", gameObject),
			ScriptEvent.Do(() =>
			{
				gate.ForceDisable = false;
				CameraSystem.Follow(Player.Dropsy.transform, false);
			}));

		if(Flags.JunkSoupFinished)
		{
			// After the door sound, WaitFor keeps calling OpenGate until it returns true, and only
			// then do the two characters hug.
			Director.Enqueue(
				SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-dooropen"),
				ScriptEvent.WaitFor(OpenGate),
				ScriptEvent.Do(() =>
				{
					manager.PlayCustom("Hug");
					Player.Dropsy.manager.PlayCustom("Hug Servant");
					Flags.HuggedJunkHelper = true;
				}));
		}
	}

	/// <summary>
	/// Moves the gate 20 units per second toward the open position and reports true once it
	/// arrives. From (0,40) to (-5,110) is about 70.2 units, so the gate takes roughly 3.5 seconds.
	/// Within 1 unit it snaps into place and saves the open state.
	/// </summary>
	private bool OpenGate()
	{
		gateSprite.localPosition = Vector3.MoveTowards(gateSprite.localPosition, gateOpenPosition, 20 * Time.deltaTime);
		
		if (Vector3.Distance(gateSprite.localPosition, gateOpenPosition) < 1)
		{
			gateSprite.localPosition = gateOpenPosition;
			Flags.JunkyardGateOpen = true;
			return true;
		}
		
		return false;
	}
}
