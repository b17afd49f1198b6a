/*
 * Chooses each frame which AnimationController strip a character plays. A custom animation holds
 * while it is set and not finished; otherwise the walk, talk or idle strip plays, with a direction
 * suffix built from the Walker's facing. It also drives jerk walking: JerkWalk is on only while
 * walking, and HoldPosition follows the transform on each cel change when jerky walking is used.
 * Custom animations are cleared by walking, by StopCustom or when the controller reports Finished.
 */
using UnityEngine;
using System.Linq;

public class AnimationManager : MonoBehaviour {
	public enum DirectionalAnimationType {Single, Bidirectional, Axial, Octodirectional}
	public AnimationController controller;
	public Walker walker;

	public string IdleAnimation = "Idle", WalkingAnimation = "Walk", TalkingAnimation = "Talk";
	public DirectionalAnimationType animationDirections;
	public bool distinctSides = false;
	public bool useJerkyWalking = true;

	public string customAnimationName = string.Empty;
	public bool NotPlayingCustom () { return string.IsNullOrEmpty(customAnimationName); }
	public bool PlayingCustom () { return !string.IsNullOrEmpty(customAnimationName); }
	
	private void Awake () {
		if(controller == null) controller = gameObject.GetComponent<AnimationController>();
		// Falls back to a child object so the animated sprite can sit below the character's root.
		if(controller == null) controller = gameObject.GetComponentInChildren<AnimationController>();
		if(walker == null) walker = gameObject.GetComponent<Walker>();
	}

	private void Start () {
		if(controller != null) {
			// With jerky walking, HoldPosition only catches up to the transform when a new cel
			// appears, which gives the stepped movement.
			controller.FrameChanged += (index) => {
				if (useJerkyWalking) {
					controller.HoldPosition = transform.position;
				}
			};
		}
	}

	public void Update () {
		if(controller != null) {
			controller.JerkWalk = useJerkyWalking && walker != null && walker.State == Walker.States.Walking;
		}
		// Without jerky walking, HoldPosition tracks the transform every frame so it never lags.
		if(!useJerkyWalking) {
			controller.HoldPosition = transform.position;
		}

		// Starting to walk cancels any custom animation and returns to idle first.
		if(walker != null && walker.State == Walker.States.Walking) {
			StopCustom();
		}
		// Any playing Dialogue on this object, or any playing child Phrase that is not a thought,
		// counts as talking.
		bool talking = gameObject.GetComponents<Dialogue>().Any(d => d.IsPlaying) || gameObject.GetComponentsInChildren<Phrase>().Any(p => p.IsPlaying && !p.IsThought);
		// A looping custom strip never reaches Finished, so it holds until StopCustom or walking
		// clears it.
		if(string.IsNullOrEmpty(customAnimationName) || controller.state == AnimationController.States.Finished) {
			customAnimationName = string.Empty;
			// Priority is walking, then talking, then idle, and an empty walk or talk name is
			// skipped. Walking with an empty WalkingAnimation falls through to the talk check.
			var name = walker != null && walker.State == Walker.States.Walking && !string.IsNullOrEmpty(WalkingAnimation) ? WalkingAnimation : talking && !string.IsNullOrEmpty(TalkingAnimation) ? TalkingAnimation : IdleAnimation;
			var dname = DirectionalName(name);
			// Prefers the directional name such as "Walk Up" and falls back to the plain name; if
			// neither exists, the current strip keeps playing.
			if(controller.Library.Any(a => a.Name == dname)) {
				controller.Play(dname);
			} else if(controller.Library.Any(a => a.Name == name)) {
				controller.Play(name);
			}
		}
	}

	private void LateUpdate () {

	}

	public void FaceLeft () {
		controller.FaceLeft();
	}

	public void FaceRight () {
		controller.FaceRight();
	}

	public void PlayCustom (string name) {
		PlayCustom(name, null);
	}

	/// <summary>
	/// The name is used as given, with no direction suffix added.
	/// </summary>
	public void PlayCustom (string name, System.Action finished, int keyframe = -1, System.Action keyaction = null) {
		customAnimationName = name;
		controller.Play(name, finished, keyframe, keyaction);
	}

	public ScriptEvent ScriptedPlayCustom (string name, System.Action finished = null, int keyframe = -1, System.Action keyaction = null) {
		return ScriptEvent.Do(() => {
			customAnimationName = name;
			controller.Play(name, finished, keyframe, keyaction);
		}).Until(() => customAnimationName != name || controller.repeatCount > 0);
	}

	public void StopCustom () {
		if(string.IsNullOrEmpty(customAnimationName)) {
			return;
		}
		customAnimationName = null;
		controller.Play(DirectionalName(IdleAnimation));
	}

	/// <summary>
	/// Also sets walker.eightDir and controller.flipped as side effects. Octodirectional facing
	/// DownLeft without distinctSides gives "Walk DownSide" drawn flipped. Single or Bidirectional
	/// gives an empty suffix, which Trim drops, leaving "Walk".
	/// </summary>
	private string DirectionalName (string animName) {
		if(walker == null) {
			return animName;
		}
		walker.eightDir = animationDirections == DirectionalAnimationType.Octodirectional;
		//Flip the sprite.
		controller.flipped = walker.IsFacingLeft && !distinctSides;
		//Assume the core direction in the animation names.
		var dir = animationDirections == DirectionalAnimationType.Octodirectional || animationDirections == DirectionalAnimationType.Axial ? 
			walker.direction == Directions.Up ? "Up" : 
			walker.direction == Directions.UpRight ? walker.eightDir ? distinctSides ? "UpRight" : "UpSide" : "Right" : 
			walker.direction == Directions.Right ? distinctSides ? "Right" : "Side" : 
			walker.direction == Directions.DownRight ? walker.eightDir ? distinctSides ? "DownRight" : "DownSide" : "Down" : 
			walker.direction == Directions.Down ? "Down" : 
			walker.direction == Directions.UpLeft ? walker.eightDir ? distinctSides ? "UpLeft" : "UpSide" : "Left" : 
			walker.direction == Directions.Left ? distinctSides ? "Left" : "Side" : 
			walker.direction == Directions.DownLeft ? walker.eightDir ? distinctSides ? "DownLeft" : "DownSide" : "Down" : string.Empty : string.Empty;
		return (animName + " " + dir).Trim();
	}
}
