/*
 * Birdy is a companion character that Dropsy can switch to. While Dropsy is in control he trails
 * Dropsy, and he can only be clicked when the cursor holds Hug. A Hug arrival either plays
 * Dropsy's hug animation or queues Birdy's dialogue chain. Voice clips are loaded once into a
 * static array and are played both by Talk and by the frame handler wired up in Awake. Update also
 * hides him during the hug, picks his idle animation from fly zones and puts him back at Dropsy if
 * he falls below y -900.
 */
using UnityEngine;
using System.Linq;

[RequireComponent(typeof(Clickable))]
public class Birdy : Player, IHandleEvents
{
    /// <summary>
    /// Subtracted from FollowDistance, so each follow step covers 120 - 48 = 72 units toward Dropsy
    /// rather than the full gap.
    /// </summary>
    const int StopDistance = 48;

    Clickable clickable;
    /// <summary>
    /// Static and filled on the first read of RandomVoice, so every Birdy instance shares the same
    /// five loaded clips.
    /// </summary>
    static AudioClip[] voices;
    public static AudioClip RandomVoice
    {
		get
		{
			if (voices == null) voices = new AudioClip[]{
				Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/birdy1"),
				Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/birdy2"),
				Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/birdy3"),
				Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/birdy4"),
				Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/birdy5"),
			};
			return voices.Random();
		}
    }
    public static void Talk()
    {
		SoundPlayer.PlayClip(RandomVoice);
    }

    public static bool IsAvailable
    {
		// Opening night hides him even when the flag is set, and the setter writes only the flag,
		// so reading back after setting true can still give false.
		get { return Flags.BirdyAvailable && !Flags.OpeningNight; }
		set { Flags.BirdyAvailable = value; }
    }

    public override Players PlayerType { get { return Players.Birdy; } }

    public override void Awake()
    {
		base.Awake();
		Player.birdy = this;
		clickable = gameObject.GetComponent<Clickable>();

		// Runs on each frame change of the sprite controller, so a voice plays once per loop of
		// the Talk animation, on its first frame, and stays silent while sound is off in Settings.
		controller.FrameChanged += delegate(int frame) { // Voice
			if (!Settings.Sound) return;
			if (controller.Playing == "Talk" && frame == 0) SoundPlayer.PlayClip(RandomVoice);
		};
		
		PutInStage();
    }

    public override void Start()
    {
		Enabled = IsAvailable;
		base.Start();
    }

    public override void Update()
    {
		base.Update();
		if (Player.Current == Player.Dropsy)
			UpdateFollow();
		if (Player.Current == this)
			shouldFollow = false; // Don't follow you around if you're in control
		// Only the Hug cursor makes him clickable, so the Hug arrival is the only event that
		// reaches HandleEvent.
		clickable.Disabled = Cursor.CursorAction != "Hug";
		
		// Hide while hugging
		if (Player.dropsy.manager.customAnimationName == "Hug Birdy")
		{
			// He is invisible for strip indices 3 through 14 of Dropsy's hug, and once the strip
			// passes 14 the hug counts as done.
			controller.GetComponent<Renderer>().enabled = Player.dropsy.controller.stripIndex < 3 || Player.dropsy.controller.stripIndex > 14;
			if (Player.dropsy.controller.stripIndex > 14)
				Flags.HuggedBirdy = true;
		}
		
		// Use the walk animation while inside a fly zone
		manager.IdleAnimation = FindObjectsOfType<FlyZone>().Any(f => f.GetComponent<Collider2D>().OverlapPoint((Vector2) transform.position)) ? "Walk" : "Idle";
		
		if (IsAvailable && Enabled)
		{
			// If he's out of bounds, reset him near Dropsy
			if (transform.position.y < -900)
				transform.position = Player.Dropsy.transform.position;
		}
    }

    protected override int FollowDistance
    {
		get { return 120; }
    }

    void UpdateFollow()
    {
		Vector3 pos = transform.position;
		Vector3 target = Player.Dropsy.transform.position + new Vector3(0, 4, 0);
		// Worked example: Birdy at (0,0) and Dropsy at (200,-4) give a target of (200,0) and a
		// distance of 200, which is more than 120, so he walks to (72,0).
		Vector3 add = ((target - pos).normalized * (FollowDistance - StopDistance));
		float distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(target.x, target.y));
		// Losing availability cancels following until something sets shouldFollow again.
		if (!IsAvailable) shouldFollow = false;
		if (shouldFollow && distance > FollowDistance)
			walker.WalkTo(pos + add, Directions.None);
    }

    // Interaction
    public EventResponse HandleEvent(string type, string action)
    {
		if (type == "Arrive" && action == "Hug")
		{
			// Once his mom is buried there is nothing more to say
			if (Flags.BirdysMomIsBuried)
			{
				// No speech
				Director.Enqueue(new object[] {
					Player.dropsy.manager.ScriptedPlayCustom("Hug Birdy")
				});
			}
			else
			{
				// Hear all about it, you big damn hero
				Director.Enqueue(new object[] {
				    Dialogue2.ScriptPlay("Dropsy Help", GameObject.Find("Birdy")),
				    Dialogue2.ScriptPlay("Birdy Mom", GameObject.Find("Birdy")),
				    Dialogue2.ScriptPlay("Go To Mines", GameObject.Find("Birdy")),
				});
				// Queued after the dialogue, so Dropsy's shrug plays once the three conversations
				// finish.
				Player.Dropsy.EnqueueShrug();
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
    }

    // --- These do nothing ---
    public override void EnqueueShrug()	{}
    public override void EnqueueNo()	{}
    public override void EnqueueScared()	{}

}
