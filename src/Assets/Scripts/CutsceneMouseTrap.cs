/*
 * Runs the junkyard chase in which the mutant rat drives Mousy into hiding, and restores its
 * result on later visits. Start caches the rat, two navigation blockers and the pipe collider,
 * then returns early before the first chase, leaving Update to run ChaseMousy once. On later
 * visits Mousy is put back where the chase left her if she has not been rescued; otherwise both
 * plates are made unclickable. The tub blocker is on only after the rescue.
 */
using UnityEngine;

public class CutsceneMouseTrap : MonoBehaviour
{
	GameObject rat;
	Walker ratWalker;
	AnimationManager ratManager;
	PolyNavObstacle tubBlocker;
	PolyNavObstacle junkBlocker;
	Collider2D pipeCollider;

	void Start()
	{
		rat = GameObject.Find("Mutant Rat");
		ratWalker = rat.GetComponent<Walker>();
		ratManager = rat.GetComponent<AnimationManager>();
		tubBlocker = GameObject.Find("Tub Blocker").GetComponent<PolyNavObstacle>();
		junkBlocker = GameObject.Find("Junk Blocker").GetComponent<PolyNavObstacle>();
		pipeCollider = GameObject.Find("Pipe Collider").GetComponent<Collider2D>();

		if (!Flags.JunkyardRatChasedMousy)
			return;
		
		if (!Flags.MousyRescued)
		{
			// plops right where you left it
			rat.transform.position = new Vector3(100, -10, 0);
			ratWalker.SetDirection(Directions.Left);
			Player.Mousy.Enabled = true;
			Mousy.IsAvailable = false;
			Player.Mousy.transform.position = new Vector3(5,29,0);
		}
		else
		{
			GameObject.Find("Plate Left").GetComponent<Clickable>().Disabled = true;
			GameObject.Find("Plate Right").GetComponent<Clickable>().Disabled = true; 
		}

		tubBlocker.enabled = Flags.MousyRescued;
	}

	void Update()
	{
		if (!Flags.JunkyardRatChasedMousy)
		{
			ChaseMousy();	
		}
	}

	void ChaseMousy()
	{
		Flags.JunkyardRatChasedMousy = true;

		Player.Mousy.Enabled = true;
		Mousy.IsAvailable = false;

		// Both blockers are turned off so the walks have a clear path; the junk blocker comes back
		// on only when Mousy arrives.
		tubBlocker.enabled = false;
		junkBlocker.enabled = false;

		Director.Enqueue(
			ScriptEvent.Do(() =>
				{
					Player.Mousy.transform.position = new Vector3(160, -30, 0);
					Player.Mousy.walker.WalkTo(5, 29, Directions.None, () => 
						{
							// Turning the junk blocker on doubles as the signal that ends the
							// repeat loop below.
							junkBlocker.enabled = true;
							Player.Mousy.walker.SetDirection(Directions.Right);
						});

					ratWalker.WalkTo(new Vector2(100, -10), Directions.Left, () => 
						{
							ratManager.PlayCustom("Hiss");
						});
				}).ThenRepeat(() =>
				{
					// Mousy's sprite is hidden while her position lies inside the pipe collider,
					// so she seems to pass behind the pipe.
					Player.Mousy.spriteRenderer.enabled = !pipeCollider.OverlapPoint(new Vector2(Player.Mousy.transform.position.x, Player.Mousy.transform.position.y));
				}).Until(() => 
					{	
						return junkBlocker.enabled;
					}).Finally(() => 
						{ 
							junkBlocker.enabled = true;	
						})
		);
	}
}
