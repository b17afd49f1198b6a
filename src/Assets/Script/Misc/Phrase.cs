/*
 * One speech or thought bubble built from three parts: the child AnimatedSprite icons, a connector
 * tag that it creates, and a "Dialogue Icon" bubble shared under its parent. Play resets the
 * timer, stops sibling phrases and plays a random sound. Update advances the timer, ends the
 * phrase on timeout or a click skip, then lays out and scales the icons. Dialogue2 polls IsPlaying
 * to move on. With ManualPlay the timer is ignored, and the owner sets IsPlaying directly.
 */
using UnityEngine;

public class Phrase : MonoBehaviour {
	
	public bool AdvanceAutomatically = true;

	public double DisplayTime = 3;
	public double PaddingTime = 0.5;

	public bool Unskippable;
	public bool ManualPlay;
	public bool IsThought;

    public bool IsPlaying { get; set; }
	AnimatedSprite[] icons;
	float scaleStep;
	float activeTimer;

	public AudioClip[] sounds;
	Transform iconTag = null;
	Transform iconBubble = null;
	SpriteRenderer tagRenderer = null;
	SpriteRenderer bubbleRenderer = null;
	
	/// <summary>
	/// Loaded once in the first Awake and shared by every Phrase.
	/// </summary>
	static Sprite bubbleSpeak = null;
	static Sprite bubbleThink = null;
	static Sprite tagSpeak = null;
	static Sprite tagThink = null;
	
	bool IsDisplayed { get {
			// A timed phrase is shown only between 0 and DisplayTime. With the defaults of 3 and
			// 0.5, the icons start shrinking at 3 seconds and IsPlaying clears at 3.5 seconds.
			return IsPlaying && (ManualPlay || activeTimer > 0 && activeTimer < DisplayTime);
		}
	}
	
	void Awake () {
		icons = gameObject.GetComponentsInChildren<AnimatedSprite>();
		
		if (bubbleSpeak == null) {
			bubbleSpeak = Resources.Load<Sprite>("Graphics/Dialogue/talking1");
		}
		if (bubbleThink == null) {
			bubbleThink = Resources.Load<Sprite>("Graphics/Dialogue/thinking1");
		}
		if (tagSpeak == null) {
			tagSpeak = Resources.Load<Sprite>("Graphics/Dialogue/bubble-connector-talk");
		}
		if (tagThink == null) {
			tagThink = Resources.Load<Sprite>("Graphics/Dialogue/bubble-connector-thought");
		}
		
		iconTag = new GameObject ("Icon Tag").transform;
		tagRenderer = iconTag.gameObject.AddComponent<SpriteRenderer>();
		iconTag.transform.parent = transform;
		
		// The bubble is found or created among the parent's children, so every phrase under one
		// parent shares one bubble renderer. Awake therefore needs a parent.
		iconBubble = gameObject.transform.parent.FindChild("Dialogue Icon");
		if (iconBubble == null) {
			iconBubble = new GameObject ("Dialogue Icon").transform;
			iconBubble.parent = transform.parent;
			iconBubble.localPosition = transform.localPosition;
		}
		bubbleRenderer = iconBubble.GetComponent<SpriteRenderer>();
		if (bubbleRenderer == null) {
			bubbleRenderer = iconBubble.gameObject.AddComponent<SpriteRenderer>();
		}
	}
	
	void Update () {
		if (!ManualPlay) { // want finer control
			activeTimer += Time.deltaTime;
			// A cursor release ends the phrase early only after 0.2 seconds and before
			// DisplayTime. It also requires that the phrase is not Unskippable and that
			// Director.BlockControl is set.
			if (activeTimer > 0.2 && activeTimer < DisplayTime && Cursor.JustReleased && !Unskippable && Director.BlockControl) {
				IsPlaying = false;
			}
			// When AdvanceAutomatically is false, the phrase stays IsPlaying past the padding,
			// hidden once DisplayTime has passed, until something stops it.
			if (activeTimer > DisplayTime + PaddingTime && AdvanceAutomatically) {
				IsPlaying = false;
			}
		}

		tagRenderer.sprite = IsThought ? tagThink : tagSpeak;
		// The bubble sprite is switched only while playing, so a shrinking bubble keeps its last
		// shape.
		if (IsPlaying) bubbleRenderer.sprite = IsThought ? bubbleThink : bubbleSpeak;
		PositionIcons();
		ScaleIcons();
	}
	
	/// <summary>
	/// Lays the icons out left to right, centred on x = 0, and counts a 64-wide cel as 48. For
	/// widths 32 and 64 the total is 80, so x starts at -40. The first icon's centre is -24 and the
	/// second's is 16. Each icon is raised by half its height so its bottom sits on y = 0.
	/// </summary>
	private void PositionIcons () {
		float totalWidth = 0;
		foreach (AnimatedSprite icon in icons) {
			totalWidth += icon.CurrentCel.rect.width == 64 ? 48 : icon.CurrentCel.rect.width;
		}
		
		Vector3 iconPosition = Vector3.zero;
		iconPosition.x -= totalWidth / 2;
		for (int i = 0; i < icons.Length; i++) {
			AnimatedSprite icon = icons[i];
			Rect celRect = icon.CurrentCel.rect;
			
			float width = celRect.width == 64 ? 48 : celRect.width;
			iconPosition.x += width * 0.5f;
			
			icon.transform.localPosition = new Vector3((int)iconPosition.x, (int)(iconPosition.y + celRect.height * 0.5f), 0);
			
			// The speech tag sits 8 units in from the first icon's left edge. The thought tag sits
			// under the last icon, shifted a quarter width right for 64-wide cels. Both are 3
			// units down and 1 unit in front.
			if (!IsThought && i == 0) {
				iconTag.transform.localPosition = iconPosition + new Vector3(-(width / 2) + 8, -3, -1);
			}
			else if (IsThought && i == icons.Length - 1) {
				iconTag.transform.localPosition = iconPosition + new Vector3(icon.CurrentCel.rect.width == 64 ? width / 4 : 0, -3, -1);
			}
			
			iconPosition.x += width * 0.5f;
		}
	}
	
	/// <summary>
	/// scaleStep moves 1.5 per second toward 1 while displayed and toward 0 otherwise, so a full
	/// grow or shrink takes about 0.67 seconds. The tag appears only from 0.9. The shared bubble is
	/// written only when this phrase's scale is or was above zero, so fully hidden phrases leave it
	/// to the others.
	/// </summary>
	void ScaleIcons () {
		float deltaScale = Time.deltaTime * 1.5f, before = scaleStep;
		scaleStep = Util.Clamp(scaleStep + (IsDisplayed ? deltaScale : -deltaScale), 0, 1);
		foreach (AnimatedSprite icon in icons) {
			icon.transform.localScale = Vector3.one * Util.EaseEnds(scaleStep, 1.0f);
		}
		tagRenderer.enabled = scaleStep >= 0.9;
		if (before > 0 || scaleStep > 0) bubbleRenderer.enabled = scaleStep > 0;
	}

	public void Play () {
		scaleStep = 0;
		activeTimer = 0;
		IsPlaying = true;
		
		// Searches the whole subtree under the parent, so nested phrases are stopped as well.
		Phrase[] peers = transform.parent.GetComponentsInChildren<Phrase>();
		foreach (Phrase peer in peers) {
			if (peer != this) {
				peer.Stop();
			}
		}
		
		if (sounds != null && sounds.Length > 0) {
			AudioClip sound = sounds [Util.random.Next (sounds.Length)];
			SoundPlayer.PlayClip (sound);
		}
	}

	public void Stop () {
		IsPlaying = false;
	}
}
