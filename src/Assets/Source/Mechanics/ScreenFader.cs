/*
 * Drives a full-screen overlay through one static color. FixedUpdate moves its alpha 8 per tick
 * toward 255 while fadingOut is set, and toward 0 otherwise. Update applies the color and moves
 * the overlay aside once it is fully clear. ScriptFadeOut and ScriptFadeIn only flip the direction
 * when their step starts, and a full fade takes 32 fixed ticks.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour {
	public static bool fadingOut = false;
	private static Color32 color = Color.white;
	public Sprite black, white;
	public SpriteRenderer spriteRenderer;
	private static ScreenFader inst;

	public static ScriptEvent ScriptFadeOut() {
		return new ScriptEvent {
			StartAction = () => fadingOut = true
		};
	}

	public static ScriptEvent ScriptFadeIn() {
		return new ScriptEvent {
			StartAction = () => fadingOut = false
		};
	}

	public static bool FadesToWhite {
		set { inst.spriteRenderer.sprite = value ? inst.white : inst.black; }
	}

	void Awake() {
		inst = this;
	}

	void Update() {
		// For about the first 0.08 s after a level loads, the overlay is forced opaque, so the new
		// scene starts hidden.
		if (Time.timeSinceLevelLoad <= 0.08) { 
			color.a = 255;
		}
		if (color.a <= 0) {
			transform.localPosition = new Vector3(-200, 0, -200);
		}
		else {
			transform.localPosition = new Vector3(0, 0, -200);
		}
		transform.GetComponent<Renderer>().material.color = color;
	}

	public static void SetOn() {
		fadingOut = true;
		color.a = 255;
	}

	public static void SetOff() {
		fadingOut = false;
		color.a = 0;
	}

	void FixedUpdate() {
		if (fadingOut) {
			// The guard stops the byte from wrapping: from 248, adding 8 would exceed 255, so the
			// value is set to 255 instead.
			if (color.a <= 255-8) {
				color.a += 8;
			}
			else {
				color.a = 255;
			}
		}
		else if(color.a > 8){
			color.a -= 8;
		}
		else {
			color.a = 0;
		}
	}

	public static void Reset() {
		fadingOut = false;
        FadesToWhite = false;
		color.a = 0;
	}
}
