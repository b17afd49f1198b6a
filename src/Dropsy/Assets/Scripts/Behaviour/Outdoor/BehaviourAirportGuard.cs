/*
 * Runs the airport guard, who stops Dropsy until the scooter tyre is attached and can afterwards
 * be hugged. Update halts Dropsy whenever he is too far left while the tyre is missing.
 * HandleEvent routes the tyre, hug and click events to sequences queued on the Director. Talk
 * branches on whether the tyre was shown to the guard and whether it is attached. The hug sets
 * HuggedAirportGuard, and on a later Start that switches several animations to hat variants
 * through Hatify.
 */
using UnityEngine;
using System;

public class BehaviourAirportGuard : MonoBehaviour, IHandleEvents
{
	AnimationManager manager;
	Walker walker;
	Transform hugpoint;

	public Sprite GiveTyre;

	/// <summary>
	/// Set only inside queued events after the tyre line; when true, Talk skips the wake-up
	/// animation.
	/// </summary>
	bool guardisawake;
	/// <summary>
	/// Read from HuggedAirportGuard only in Start, so the hat variants appear from the next time
	/// the guard starts, not within the scene where the hug happens.
	/// </summary>
	bool hatted;

	void Start ()
	{
		manager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker>();
		hugpoint = GameObject.Find("GuardHugPoint").transform;
		guardisawake = false;
		if(Flags.HuggedAirportGuard)
		{
			hatted = true;
		}
		manager.IdleAnimation = Hatify("Idle");
		manager.TalkingAnimation = Hatify("Yell");
		manager.WalkingAnimation = Hatify("Walk");
	}

	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive"){
			if (action == "Rascal Tyre"){AcceptTyre();}
			else if (action == "Hug" && Flags.HuggedAirportGuard){Hug();}
			else if (action == "Hug" && !Flags.HuggedAirportGuard){Talk();}
			else if (action == "Click"){Talk();}
			else{Halt(false);}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
	
	void Update()
	{
		// Without this early return, Halt would be enqueued every frame the position condition
		// holds.
		if(Director.BlockControl){return;}
		// Triggers when Dropsy's x is below the guard's x plus 50. For example, with the guard at
		// 100, Dropsy at 140 triggers it and Dropsy at 160 does not.
		if(Player.Dropsy.transform.position.x < transform.position.x + 50 && !Flags.AttachedRascalTyre)
			{Halt(true);}
	}

	string Hatify(string anim)
	{
		if(!hatted)
		{
			return anim;
		}
		else
		{
			// Only these five names have hat versions: "Idle" becomes "Idle Hat", while "Yell" and
			// "Walk" stay unchanged.
			if(anim == "Idle" || anim == "Wake Up" || anim == "Talk" || anim == "Idle Awake" || anim == "Hug"){return anim + " Hat";}
			else{return anim;}
		}
	}

	void Halt(bool tooClose)
	{
		manager.TalkingAnimation = Hatify("Yell");
		Player player = Player.Current;
		player.walker.Stop();
		Director.Enqueue(
			manager.ScriptedPlayCustom(Hatify("Wake Up")),
			ScriptEvent.Do(() => {
				Dialogue2.Play("Halt", gameObject);
				SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
				Player.Dropsy.manager.PlayCustom("Scared");
			
			}),
			2.8f,
			Dialogue2.ScriptPlay("Accident", gameObject),
			tooClose ? player.walker.ScriptWalkTo(player.transform.position.x + 60, player.transform.position.y, Directions.Left, () => Player.FireEvent("Shrug")) : null
			);
	}
	
	void AcceptTyre()
	{
		Flags.ShowedAirportGuardTyre = true;
		manager.TalkingAnimation = Hatify("Talk");
		Director.Enqueue(
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Rascal Tyre").Until(Player.Dropsy.manager.NotPlayingCustom),
			.1f,
			manager.ScriptedPlayCustom(Hatify("Wake Up")),
			Dialogue2.ScriptPlay("You Found My Tyre?", gameObject),
			.1,
			ScriptEvent.Do(() => {manager.IdleAnimation = Hatify("Idle Awake"); guardisawake = true;})
			
			);
	}

	void Talk()
	{
		manager.TalkingAnimation = Hatify("Talk");
		if(!guardisawake)
		{
			Director.Enqueue(
				manager.ScriptedPlayCustom(Hatify("Wake Up"))
			);
		}
		if(Flags.HuggedAirportGuard)
		{
			Director.Enqueue(
				Dialogue2.ScriptPlay("Like Dropsy", gameObject)
			);
		}
		else
		{
			// There are four cases on the two tyre flags. Shown and attached goes straight to
			// thanks and the hug. Attached but never shown first plays the tyre line and marks the
			// guard awake. Shown but not attached asks for the scooter fix. Not shown and not
			// attached yells.
			if(Flags.ShowedAirportGuardTyre && Flags.AttachedRascalTyre)
			{
				Director.Enqueue(
					Dialogue2.ScriptPlay("Thank You", gameObject), 
					Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.None, () => 
					{
						Player.Dropsy.manager.PlayCustom("Hug Success Side");
						manager.PlayCustom(Hatify("Hug"));
						Flags.HuggedAirportGuard = true;
					})
				);
			}
			else if(!Flags.ShowedAirportGuardTyre && Flags.AttachedRascalTyre)
			{
				Director.Enqueue(
					Dialogue2.ScriptPlay("You Found My Tyre?", gameObject),
					ScriptEvent.Do(() => {manager.IdleAnimation = Hatify("Idle Awake"); guardisawake = true;}),
					Dialogue2.ScriptPlay("Thank You", gameObject), 
					Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.None, () => 
					{
						Player.Dropsy.manager.PlayCustom("Hug Success Side");
						manager.PlayCustom(Hatify("Hug"));
						Flags.HuggedAirportGuard = true;
					})
				);
			}
			else if(Flags.ShowedAirportGuardTyre && !Flags.AttachedRascalTyre)
			{
				Director.Enqueue(
					Dialogue2.ScriptPlay("Fix My Scooter?", gameObject)
				);
			}
			else if(!Flags.ShowedAirportGuardTyre)
			{
				Yell();
			}
		}
		
	}

	/// <summary>
	/// Reached only once HuggedAirportGuard is set, and it replays the walk to the hug point with
	/// both hug animations.
	/// </summary>
	void Hug()
	{
		Director.Enqueue(
			Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.None, () => 
					{
						Player.Dropsy.manager.PlayCustom("Hug Success Side");
						manager.PlayCustom(Hatify("Hug"));
						Flags.HuggedAirportGuard = true;
					})
		);
	}

	/// <summary>
	/// Same push-back as Halt with tooClose, but it skips the wake-up animation and walks with
	/// Directions.None.
	/// </summary>
	void Yell()
	{
		manager.TalkingAnimation = Hatify("Yell");
		Player player = Player.Current;
		player.walker.Stop();
		Director.Enqueue(
			ScriptEvent.Do(() => {
				Dialogue2.Play("Halt", gameObject);
				SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
				Player.Dropsy.manager.PlayCustom("Scared");
			
			}),
			2.8f,
			Dialogue2.ScriptPlay("Accident", gameObject),
			player.walker.ScriptWalkTo(player.transform.position.x + 60, player.transform.position.y, Directions.None, () => Player.FireEvent("Shrug"))
			);
			
	}
	
}
