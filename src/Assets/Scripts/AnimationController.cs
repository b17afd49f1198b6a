/*
 * Plays named sprite strips from Library on a SpriteRenderer, moving on one cel each time the
 * scaled frame timer passes the strip's FrameDuration. Play picks a strip and resets playback
 * through Restart. Update advances the timer, and NextFrame handles looping, the finished callback
 * and the keyframe callback. AssignCurrentFrame then shows the cel and raises FrameChanged.
 * LateUpdate applies facing through the sign of the x scale and the tint. It also applies the
 * optional pixel-snapped jerk-walk position built from HoldPosition plus local.
 */
using UnityEngine;
using System;

public class AnimationController : MonoBehaviour {
	public enum States {Stopped, Playing, Finished}
	public AnimationStrip[] Library;
	public string Playing;
	public bool flipped;
	public SpriteRenderer spriteRenderer;
	private AnimationStrip currentStrip;
	public int stripIndex;
	private float timer;
	public static float Framerate = 0.085f;
	public int repeatCount;
	public States state;
	public Color32 Tint = Color.white;

	//this value is mostly for jerky walk to work without interfering with the actual position for other calculations.
	public Vector3 HoldPosition {get; set;}
	public bool JerkWalk {get; set;}
	public Vector3 local;

	/// <summary>
	/// Scales Time.deltaTime before it is added to the frame timer in Update.
	/// </summary>
	private float PlaySpeedMultiplier = 1f;

	/// <summary>
	/// Raised with the new cel index whenever AssignCurrentFrame shows an in-range cel;
	/// AnimationManager uses it to refresh HoldPosition.
	/// </summary>
	public System.Action<int> FrameChanged;

	public int CurrentIndex { get { return stripIndex; } }
	/// <summary>
	/// Reads currentStrip, so it needs a strip to have been played first.
	/// </summary>
	public string CurrentName { get { return currentStrip.Name; } }

	private void Awake () {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		if(spriteRenderer == null) spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
		// Captured once here as the offset that LateUpdate adds back on top of HoldPosition.
		local = transform.localPosition;
		HoldPosition = transform.position;
		if(Library != null && Library.Length > 0){
			if(Playing.Length <= 0){
				//This object didn't have an inital animation supplied.  Find the first one and play it.
				Playing = Library[0].Name;
			}
			Play(Playing);
		}
	}

	private void Update () {
		if(Library == null) {
			throw new Exception("Animation library not assigned on object named '" + gameObject.name + "'.");
		}
		if(currentStrip == null) {
			throw new Exception("Animation strip not assigned on object named '" + gameObject.name + "'.");
		}
		if(currentStrip.Cels.Length == 0) {
			throw new Exception("Animation strip '" + currentStrip.Name + "' on object named '" + gameObject.name + "' has no cels.");
		}
		// LoopToFrame must index a real cel, because NextFrame jumps stripIndex straight to it
		// when a strip loops.
		if(currentStrip.LoopToFrame < 0 || currentStrip.LoopToFrame >= currentStrip.Cels.Length) {
			throw new Exception("Animation strip '" + currentStrip.Name + "' on object named '" + gameObject.name + "' has a repeatBackToIndex set to outside it's size.");
		}
		if(state == States.Playing) {
			timer += Time.deltaTime * PlaySpeedMultiplier;
			// Advances at most one cel per Update; any overshoot carries over. With FrameDuration
			// 0.1 and a 0.25 s frame, the timer drops to 0.15, so the next Update advances again.
			if(timer >= currentStrip.FrameDuration) {
				timer -= currentStrip.FrameDuration;
				NextFrame();
			}
		}
	}
	
	private bool wasjerk;
	//updating the enacapsulating object's transform in late update allows it to bypass negative scales for facing direction.
	private void LateUpdate () {
		var scale = transform.localScale;
		float sx = Math.Abs(scale.x);
		// Rebuilds the x scale from its absolute value, so the sign always matches flipped and
		// repeated calls never toggle it.
		transform.localScale = new Vector3(flipped ? -sx : sx, scale.y, scale.z);
		
		//Ensure the animator always remains upright.
		transform.eulerAngles = Vector3.zero;
		transform.GetComponent<Renderer>().material.color = Tint;

		// HoldPosition changes only when a new cel is shown, so the sprite steps once per cel,
		// snapped to whole units. For example, HoldPosition (10.4, 3.6) plus local (0, 0.2) places
		// it at (10, 4).
		if(JerkWalk) {
			var p = HoldPosition + local;
			transform.position = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
			wasjerk = true;
		} else if(wasjerk) {
			transform.localPosition = local;
		}
	}

	private Action finished;
	private int keyframe;
	private System.Action keyaction;

	/// <summary>
	/// Past the last cel, the strip loops to LoopToFrame if MaxLoops is negative or repeatCount is
	/// still below it; otherwise it stays Finished. With MaxLoops 1, the first pass loops, and the
	/// second pass finishes and calls finished. If finished calls Play, as PlayAsInterrupt does,
	/// the new strip is already active when the keyframe check and AssignCurrentFrame run below.
	/// </summary>
	private void NextFrame () {
		stripIndex++;
		if(stripIndex >= currentStrip.Cels.Length) {
			state = States.Finished;
			if(currentStrip.MaxLoops < 0 || repeatCount < currentStrip.MaxLoops) {
				repeatCount++;
				state = States.Playing;
				stripIndex = currentStrip.LoopToFrame;
			} else if(finished != null) {
				keyframe = -1;
				keyaction = null;
				finished();
			}
		}
		// Fires when the cel just reached equals keyframe; the default of -1 never matches.
		if(keyframe == stripIndex && keyaction != null) {
			keyaction();
		}

		AssignCurrentFrame();
	}

	private void AssignCurrentFrame () {
		// On finishing, stripIndex equals Cels.Length, so this check skips the update and the last
		// cel stays on screen.
		if(stripIndex >= 0 && stripIndex < currentStrip.Cels.Length) {
			spriteRenderer.sprite = currentStrip.Cels[stripIndex];
			if (FrameChanged != null)
				FrameChanged (stripIndex);
		}
	}

	/// <summary>
	/// Linear search where the first strip with a matching name wins; an unknown name throws
	/// instead of returning null.
	/// </summary>
	public AnimationStrip Get(string name) {
        foreach(var a in Library) {
            if(a.Name == name)
                return a;
        }

        throw new Exception("Object '" + gameObject.name + "' has no animation named '" + name + "'.");
	}

	public void SetSprite(Sprite cel) {
		spriteRenderer.sprite = cel;
		// Stopping keeps Update from advancing and replacing the manually set sprite.
		state = States.Stopped;
	}

	/// <summary>
	/// Remembers the current strip name, then restarts that strip from cel 0 once the interrupting
	/// strip finishes. That only happens if the interrupting strip can reach its loop limit.
	/// </summary>
	public void PlayAsInterrupt(string name, Action finished = null) {
		var cname = CurrentName;
		Play(name, () => {
			Play(cname);
			if(finished != null) {
				finished();
			}
		});
	}

	public void Play(string name, System.Action finished = null, int keyframe = -1, System.Action keyaction = null) {
		this.keyframe = keyframe;
        // Assigning null and then adding leaves exactly the new delegate, or null, with no earlier
        // handlers left attached.
        this.keyaction = null;
		this.keyaction += keyaction;
		
		// Playing the strip that is already playing does not restart it; only the loop count and
		// callback change. This lets callers such as AnimationManager call Play every frame.
		if(currentStrip != null && currentStrip.Name == name && state == States.Playing) {
			repeatCount = 0;
			this.finished = finished;
			return;
		}
		this.currentStrip = Get(name);
		this.finished = finished;
		Restart();
	}

	public void Stop() {
		state = States.Stopped;
	}

	public void SkipToLastFrame() {
		// Leaves the state unchanged, so a playing strip passes its end on the next frame step.
		stripIndex = currentStrip.Cels.Length - 1;
		AssignCurrentFrame();
	}

	public void Restart() {
		stripIndex = 0;
		timer = 0;
		repeatCount = 0;
		state = States.Playing;
		Playing = currentStrip.Name;
		AssignCurrentFrame();
	}

	public ScriptEvent PlayAnimationToEnd(string name, Action finished = null) {
		return ScriptEvent.Do(() => {
			Play(name, finished);
		}).Until(() => state == States.Finished || repeatCount > 0);
	}

	public ScriptEvent ScriptPlay(string name, Action finished = null) {
        return ScriptEvent.Do(() => {
			Play(name, finished);
		});
	}

	public bool HasFinished() {
		return state == States.Finished;
	}

	public bool IsRepeating() {
		return repeatCount > 0;
	}

	public bool HasPlayedOnce() {
		return state == States.Finished || repeatCount > 0;
	}

	public void FaceLeft() { flipped = true; }
	public void FaceRight() { flipped = false; }
}
