/*
 * Shows speech-bubble icon loops above a DialoguePoint child while IsPlaying, easing their scale
 * in and out. It starts through a matching event and action in HandleEvent, or through Play. It
 * stops after 3 seconds, or after 2 seconds on a cursor release while Director blocks control. On
 * the next frame it fires "Dialogue Finished" with its name. Find and FindAndPlayUntilEnd look
 * dialogues up by that name on a GameObject.
 */
using UnityEngine;

public class Dialogue : MonoBehaviour, IHandleEvents {
	/// <summary>
	/// Hides the inherited Object.name; Find compares against this field and the finished event
	/// sends it.
	/// </summary>
	public string name = string.Empty;
	public string onEvent = "Arrive";
	public string withAction = "Click";
	public SpriteLoop[] iconSprites;
	private Transform dialoguePoint;
	
	public bool IsPlaying { get; set; }

	private float scaleStep;
	private float activeTimer;

	private System.Action finished;

	private void Awake () {
		Debug.Log(name + "Still has a Dialogue object on it. Get rid of it!!");
		dialoguePoint = transform.FindChild("DialoguePoint");
		if(dialoguePoint == null) {
			dialoguePoint = new GameObject("DialoguePoint").transform;
			dialoguePoint.parent = transform;
			dialoguePoint.localPosition = Vector3.zero;
		}
		
		var pointRenderer = dialoguePoint.GetComponent<Renderer>();
		if(pointRenderer != null) {
			pointRenderer.enabled = false;
		}
		// Casting to int truncates the point to whole pixels so the icons land on pixel
		// boundaries.
		dialoguePoint.localPosition = new Vector3((int)dialoguePoint.localPosition.x, (int)dialoguePoint.localPosition.y, dialoguePoint.localPosition.z);
		foreach(SpriteLoop loop in iconSprites) {
			loop.transform = new GameObject("DialogueIcon").transform;
			loop.transform.parent = dialoguePoint;
			loop.renderer = loop.transform.gameObject.AddComponent<SpriteRenderer>();
			if(loop.cels.Length > 0) {
				loop.renderer.sprite = loop.cels[0];
			}
		}
		PositionCels();
	}

	private void Update () {
		foreach(SpriteLoop loop in iconSprites) {
			loop.Update();
		}
		if(IsPlaying) {
			if(activeTimer > 2f && Cursor.JustReleased && Director.BlockControl) {
				IsPlaying = false;
			}
			activeTimer += Time.deltaTime;
			if(activeTimer > 3f) {
				IsPlaying = false;
			}
		} else if(activeTimer > 0f) {
			activeTimer = 0;
			Clickable.FireEventOn(gameObject, "Dialogue Finished", name);
			if(finished != null) {
				finished();
			}
		}
		PositionCels();
		ScaleCels();
	}

	public EventResponse HandleEvent (string type, string action) {
		if(onEvent == "Any" || onEvent == type) {
			if(string.IsNullOrEmpty(withAction) || withAction == action) {
				IsPlaying = true;
				Director.Enqueue(3);
				return EventResponse.Handled;
			}
		}
		return EventResponse.Unhandled;
	}

	public void Play () {
		IsPlaying = true;
	}

	public void Stop () {
		IsPlaying = false;
	}

	public bool IsFinished () {
		return !IsPlaying;
	}

	/// <summary>
	/// Centres the icons in a row, counting 64-wide cels as 48 so they overlap. Widths 64 and 32
	/// make a row of 80 starting at -40, with icon centres placed at -15.5 and 24.5.
	/// </summary>
	private void PositionCels () {
		float width = 0f;
		foreach(SpriteLoop loop in iconSprites) {
			width += loop.Cel.rect.width == 64f ? 48f : loop.Cel.rect.width;
		}
		var p = Vector3.zero;
		p.x -= width / 2f;
		foreach(SpriteLoop loop in iconSprites) {
			var rect = loop.Cel.rect;
			float w = rect.width == 64f ? 48f : rect.width;
			p.x += w * 0.5f;
			loop.transform.localPosition = new Vector3(0.5f + (int)p.x, 0.5f + (int)(p.y + rect.height * 0.5f), p.z);
			p.x += w * 0.5f;
		}
	}

	private void ScaleCels () {
		float mod = Time.deltaTime * 1.5f;
		// scaleStep moves 1.5 per second, so a full grow or shrink takes about 0.67 seconds.
		scaleStep = Util.Clamp(scaleStep + (IsPlaying ? mod : -mod), 0f, 1f);
		foreach(SpriteLoop loop in iconSprites) {
			loop.transform.localScale = Vector3.one * Util.EaseEnds(scaleStep, 1f);
		}
	}

	public static Dialogue Find (string dialogueName, GameObject searchObject) {
		var dialogues = searchObject.GetComponents<Dialogue>();
		foreach(var d in dialogues) {
			if(d.name == dialogueName) {
				return d;
			}
		}
		return null;
	}

	public static ScriptEvent FindAndPlayUntilEnd (string dialogueName, GameObject searchObject) {
		var d = Find(dialogueName, searchObject);
		if(d == null) {
			return null;
		}
		return new ScriptEvent {
			StartAction = () => {
				d.IsPlaying = true;
			},
			EndCondition = () => !d.IsPlaying
		};
	}
}
