/*
 * Dropsy is the main character. Update chooses his idle, walk and talk animations from the
 * nightmare levels and the bird mask. The Give animation shows a gift sprite that scales in beside
 * his hand. Footstep sounds are tied to walk frames and throttled by a timer. HandleEvent turns
 * the three cursor actions that can target him (Bird Mask, Vampire Mask, Alien Call) into scripted
 * sequences on the Director queue, and those sequences change with the loaded level. Static
 * helpers play a random variant of each of his voice sounds.
 */
using UnityEngine;

public class Dropsy : Player, IHandleEvents
{
    /// <summary>
    /// Child "Gift" object created in Awake. Its renderer shows the handed item, and giveScale
    /// ramps from 0 to 1 each time a give starts.
    /// </summary>
    Transform giveItem;
    SpriteRenderer giveRenderer;
    float giveScale;
    Collider2D collider;

    public static string CurrentStage = "";

    public override Players PlayerType { get { return Players.Dropsy; } }

    public bool IsWearingBirdMask { get; set; }

    public bool IsInNightmare
    {
		// Only these four level names count as nightmares. They switch the idle and walk
		// animations to the sad set.
		get { return Application.loadedLevelName == "Dream 1" || Application.loadedLevelName == "Dream 3" || Application.loadedLevelName == "Dream 4" || Application.loadedLevelName == "Dream 5"; }
    }

    public static bool InCurrentStage
    {
		get { return Player.dropsy.gameObject.activeInHierarchy; }
    }

    public bool BeingMoved
    {
		// Write-only. True turns off the nav agent, the walker and jerky walking, so other code
		// can move the transform without them fighting it. False turns all three back on.
		set
		{
			gameObject.GetComponent<PolyNavAgent>().enabled = !value;
			manager.useJerkyWalking = !value;
			walker.enabled = !value;
		}
    }

    public override void Awake()
    {
		// The static reference is set before base.Awake runs, so it is already in place during the
		// base setup.
		Player.dropsy = this;
		base.Awake();
		collider = gameObject.GetComponent<Collider2D>();
		giveItem = new GameObject("Gift").transform;
		giveRenderer = giveItem.gameObject.AddComponent<SpriteRenderer>();
		giveItem.transform.parent = transform;
		controller.FrameChanged += FrameChanged;
		PutInStage();
    }

    public override void Start()
    {
		Enabled = true;
    }

    public override void Update()
    {
		base.Update();

		// Set animations
		manager.IdleAnimation = IsInNightmare ? "Sad Idle" : IsWearingBirdMask ? "Mask Idle" : "Idle";
		manager.WalkingAnimation = IsInNightmare ? "Sad Walk" : IsWearingBirdMask ? "Mask Walk" : "Walk";
		manager.TalkingAnimation = IsWearingBirdMask ? "Mask Talk" : "Talk";

		// Dropsy's collider is on only while the cursor holds one of the three actions HandleEvent
		// accepts, so at other times clicks go past him.
		collider.enabled = (Cursor.CursorAction == "Bird Mask" || Cursor.CursorAction == "Vampire Mask" || Cursor.CursorAction == "Alien Call");

		UpdateGive();
		shoeTime -= Time.deltaTime;
    }

    void UpdateGive()
    {
		// Hidden by default each frame. It is shown only for frames 2 through 7 of the Give
		// animation.
		giveRenderer.enabled = false;
		if (manager.customAnimationName != "Give") return;
		if (controller.CurrentIndex < 2 || controller.CurrentIndex >= 8) return;

		giveRenderer.enabled = true;
		int dir = walker.IsFacingLeft ? -1 : 1;
		// I know, I know, would be better to align them with offsets in a system where they can be attached with parents
		giveItem.position =	controller.CurrentIndex == 2 ?
								transform.position + new Vector3(dir * 22, 42, -1)
							: controller.CurrentIndex == 3 ?
								transform.position + new Vector3(dir * 40, 60, -1)
							: controller.CurrentIndex == 4 ?
								transform.position + new Vector3(dir * 46, 54, -1)
							: controller.CurrentIndex == 5 ?
								transform.position + new Vector3(dir * 28, 48, -1)
							: controller.CurrentIndex == 6 ?
								transform.position + new Vector3(dir * 36, 58, -1)
							: transform.position + new Vector3(dir * 36, 58, -1)
							;
		// Grows by 7 per second from the 0 set by GiveItem, so it reaches full size after about
		// 0.14 s. The value is eased before use.
		giveScale = Util.Clamp(giveScale + Time.deltaTime * 7, 0, 1);
		float size = Util.EaseEnds(giveScale, 1);
		giveItem.localScale = new Vector3(size, size, 1);
    }

    float shoeTime;
    void FrameChanged(int frame)
    {
		// Steps sound on walk frames 1 and 5 and at least 0.3 s apart. When Clownshoes is on, the
		// clown-shoe sound is layered on top of the normal step.
		if (shoeTime <= 0 && walker.State == Walker.States.Walking)
		{
			// Footstep
			if (frame == 1 || frame == 5)
			{
				if (Settings.Clownshoes) SoundPlayer.Play("Audio/Sounds/new sounds/dropsy sounds/" + new[]{ "clownshoeb-1", "clownshoeb-2", "clownshoeb-3", "clownshoeb-4" }.Random());
				SoundPlayer.Play("Audio/Sounds/new sounds/dropsy sounds/dropsy-walk-normal" + new[]{ "1", "2", "3", "4" }.Random());
				shoeTime = 0.3f;
			}
		}
    }

    // Interaction
    public EventResponse HandleEvent(string type, string action)
    {
		// In Forest Nest the mask toggles and stays on. Everywhere else he only tries it on
		// briefly and takes it off again.
		if (type == "Click" && action == "Bird Mask")
		{
			if (Application.loadedLevelName == "Forest Nest")
				ToggleWearingBirdMask();
			else
				StumbleAroundInBirdMask();
			return EventResponse.Handled;
		}
		if (type == "Click" && action == "Vampire Mask")
		{
			WearVampireMask();
			return EventResponse.Handled;
		}
		if (type == "Click" && action == "Alien Call")
		{
			BlowAlien();
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
    }

    public void GiveItem(string name)
    {
		giveScale = 0;
		// Finds the item by its child name under "Item Container" and hands over that item's
		// cursor sprite.
		giveRenderer.sprite = GameObject.Find ("Item Container").transform.FindChild (name).GetComponent<InventoryItem>().CursorSprite;
		manager.PlayCustom("Give");
    }

    public void GiveObject(Sprite sprite)
    {
		giveScale = 0;
		giveRenderer.sprite = sprite;
		manager.PlayCustom("Give");
    }

    public ScriptEvent ScriptGiveItem(string name)
    {
		// Starts the give, then holds the script queue until the custom animation has ended.
		return ScriptEvent.Do(new System.Action<string>(GiveItem), name).Until(manager.NotPlayingCustom);
    }

    public ScriptEvent ScriptGiveObject(Sprite sprite)
    {
		return ScriptEvent.Do(() => GiveObject(sprite)).Until(manager.NotPlayingCustom);
    }

    public override void EnqueueShrug()
    {
		Director.Enqueue(new object[] {
	        walker.ScriptTurnTo(Directions.Down),
	        manager.ScriptedPlayCustom("Shrug")
		});
    }

    public override void EnqueueNo()
    {
		Director.Enqueue(new object[] {
			walker.ScriptTurnTo(Directions.Down),
			manager.ScriptedPlayCustom("No")
		});
    }

    public override void EnqueueScared()
    {
		Director.Enqueue(new object[] {
	        ScriptEvent.Do(SoundScared),
	        manager.ScriptedPlayCustom("Scared")
		});
    }

    public void StumbleAroundInBirdMask()
    {
		// Stops the current walk first. The position captured here anchors the stumble: 20 units
		// left, 20 right, then back to the start.
		walker.Stop();
		Vector3 pos = transform.position;
		Director.Enqueue(new object[] {
		    walker.ScriptTurnTo(Directions.Up),
		    1f,
		    new System.Action(() => { IsWearingBirdMask = true; }),
		    0.5f,
		    walker.ScriptTurnTo(Directions.Down),
		    0.5f,
		    walker.ScriptWalkTo(pos.x - 20, pos.y),
		    walker.ScriptWalkTo(pos.x + 20, pos.y),
		    walker.ScriptWalkTo(pos.x, pos.y),
		    walker.ScriptTurnTo(Directions.Up),
		    0.5f,
		    new System.Action(() => { IsWearingBirdMask = false; }),
		    0.5f,
		    walker.ScriptTurnTo(Directions.Down),
		    manager.ScriptedPlayCustom("Shrug")
		});
    }

    public void ToggleWearingBirdMask()
    {
		walker.Stop();
		// Also stops any custom animation so the turn-up in the queue is not covered by one still
		// playing.
		manager.StopCustom();
		Director.Enqueue(new object[] {
		    walker.ScriptTurnTo(Directions.Up),
		    1f,
		    new System.Action(() => { IsWearingBirdMask = !IsWearingBirdMask; }),
		    0.5f,
		    walker.ScriptTurnTo(Directions.Down)
		});
    }

    void WearVampireMask()
    {
		// In this cabin the shaman is scared only while the generator is off. With it on, Dropsy
		// turns left and does the vampire pose, and the shaman tells him to leave. With no shaman
		// component, only the pose plays.
		if (Application.loadedLevelName == "Red Clay Island Cabin")
		{
			// Target the shaman
			BehaviourRCVShaman shaman = GameObject.Find("Red Clay Shaman").GetComponent<BehaviourRCVShaman>();
			if (shaman == null) // Wait, so, how did you do this?
				Director.Enqueue(
					SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/dropsy-spook2"),
					Player.Dropsy.manager.ScriptedPlayCustom("Vampire")
		    	);
			else if (!Flags.GeneratorIsOn)
				shaman.GetScared();
			else
			{
				// Get out of here, you!
				Director.Enqueue(new object[] {
				    Player.dropsy.walker.ScriptTurnTo(Directions.Left),
				    SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/dropsy-spook2"),
				    Player.Dropsy.manager.ScriptedPlayCustom("Vampire")
				});
				shaman.TellDropsyToGoAway();
			}
		}
		else if (Application.loadedLevelName == "Red Clay East")
		{
			GameObject guard = GameObject.Find("Red Clay Guard");
			// Target the guard
			if (Player.Dropsy.transform.position.x < guard.transform.position.x + 180)
			{
				guard.GetComponent<BehaviourRCVGuard>().GetVampired();
			}
			else // Wear the mask but no effect
				Director.Enqueue(
					SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/dropsy-spook2"),
					Player.Dropsy.manager.ScriptedPlayCustom("Vampire")
				);
		}
		else
			Director.Enqueue(
				SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/dropsy-spook2"),
				Player.Dropsy.manager.ScriptedPlayCustom("Vampire")
			);
    }

    void BlowAlien()
    {
		// In the two alien levels Dropsy first walks to the "AlienCallPoint" object facing left.
		// After the call, Desert Road plays the fake sign's Appear animation and the cavern calls
		// the alien's Appear. Elsewhere only the call animation plays.
		if (Application.loadedLevelName == "Desert Road")
		{
			Transform p = GameObject.Find("AlienCallPoint").transform;
			GameObject sign = GameObject.Find("Fake Alien Sign");
			Director.Enqueue(new object[] {
				Player.Dropsy.walker.ScriptWalkTo(p.position.x, p.position.y, Directions.Left),
				Player.Dropsy.manager.ScriptedPlayCustom("Call Alien", null, 5, () => {
					// Runs as the callback passed to ScriptedPlayCustom along with the Call Alien
					// animation.
					SoundPlayer.Play("Audio/Sounds/new sounds/new voices/alien-call");
				}),
				1d,
				sign.GetComponent<AnimationManager>().ScriptedPlayCustom("Appear")
			});
		}
		else if (Application.loadedLevelName == "Ancient Forest Cavern Passage")
		{
			Transform p = GameObject.Find("AlienCallPoint").transform;
			BehaviourAlien b = GameObject.Find("Alien").GetComponent<BehaviourAlien>();
			Director.Enqueue(new object[] {
				Player.Dropsy.walker.ScriptWalkTo(p.position.x, p.position.y, Directions.Left),
				Player.Dropsy.manager.ScriptedPlayCustom("Call Alien", null, 5, () => {
					SoundPlayer.Play("Audio/Sounds/new sounds/new voices/alien-call");
				}),
				1d,
				ScriptEvent.Do(b.Appear)
			});
		}
		else
		{
			Director.Enqueue(new object[] {
				Player.Dropsy.manager.ScriptedPlayCustom("Call Alien", null, 5, () => {
					SoundPlayer.Play("Audio/Sounds/new sounds/new voices/alien-call");
				})
			});
		}
    }

    /// <summary>
    /// Each helper picks a random variant by name from its folder on every call.
    /// </summary>
    public static void SoundAmused()	{ SoundPlayer.Play("Audio/Sounds/Dropsy/" + new[]{"amused-1", "amused-2", "amused-3"}.Random()); }
    public static void SoundCrying()	{ SoundPlayer.Play("Audio/Sounds/Dropsy/" + new[]{"crying-1", "crying-2"}.Random()); }
    public static void SoundDelighted()	{ SoundPlayer.Play("Audio/Sounds/Dropsy/" + new[]{"extremedelight-1", "extremedelight-2", "extremedelight-3", "extremedelight-4", "extremedelight-5", "extremedelight-6", "extremedelight-7"}.Random()); }
    public static void SoundHug()		{ SoundPlayer.Play("Audio/Sounds/Dropsy/" + new[]{"hug-1", "hug-2"}.Random()); }
    public static void SoundJolly()		{ SoundPlayer.Play("Audio/Sounds/Dropsy/" + new[]{"jolly-0", "jolly-1", "jolly-2", "jolly-3", "jolly-4", "jolly-5", "jolly-6", "jolly-7", "jolly-8", "jolly-9", "jolly-10", "jolly-11", "jolly-12"}.Random()); }
    public static void SoundSad()		{ SoundPlayer.Play("Audio/Sounds/Dropsy/" + new[]{"sad-1", "sad-2", "sad-3", "sad-4", "sad-5", "sad-6", "sad-7"}.Random()); }
    public static void SoundScared()	{ SoundPlayer.Play("Audio/Sounds/Dropsy/" + new[]{"scared-1", "scared-2", "scared-3"}.Random()); }
    public static void SoundFart()		{ SoundPlayer.Play("Audio/Sounds/Dropsy/" + new[]{"fart-1", "fart-2", "fart-3", "fart-4", "fart-5", "fart-6"}.Random()); }

}
