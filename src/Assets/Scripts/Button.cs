/*
 * Drives a sprite button that the cursor clicks. Each frame it tracks hover from the cursor's UI
 * hit, plays a sound on entering hover and picks a sprite. A click forwards the configured event
 * and action strings to every event handler on the target object. Flash makes the button blink for
 * three seconds.
 */
using UnityEngine;

public class Button : MonoBehaviour, IClickable
{
	[SerializeField] public CursorHovers cursorHoverAnimation;
	[SerializeField] public string targetEvent = string.Empty;
	[SerializeField] public string targetAction = string.Empty;
	[SerializeField] public GameObject targetObject;
	[SerializeField] public Sprite normalSprite;
	[SerializeField] public Sprite hoverSprite;
	[SerializeField] public Sprite clickSprite;
	[SerializeField] public Sprite disabledSprite;
	[SerializeField] public AudioClip hoverSound;
	[SerializeField] public AudioClip clickSound;
    [SerializeField] public bool fireOnPress;
	
	public CursorHovers CursorHoverAnimation { get { return cursorHoverAnimation; } }

	public bool OverrideCursorAnimation { get { return true; } }

	public bool Disabled { get; set; }
    /// <summary>
    /// When true the cursor fires the click on press rather than on release.
    /// </summary>
    public bool OnMouseDown { get { return fireOnPress; } }

	public bool Highlit { get; set; }

	private SpriteRenderer renderer;
	
	private bool hovered;
	
	private float flashTimer;
	private float flashCycleTimer;
	private float flashSoundTimer;
	private bool flash;
	
	private void Awake()
	{
		renderer = GetComponent<SpriteRenderer>();
		if (renderer != null && normalSprite != null) renderer.sprite = normalSprite;
	}

	private void Update()
	{
		UpdateFlash();
		
		if (!Disabled && !Director.BlockControl && Cursor.uiHover == transform)
		{
			if (!hovered && hoverSound != null) SoundPlayer.PlayClip(hoverSound);
			hovered = true;
		}
		else hovered = false;
		
		bool mouseDown = Input.GetMouseButton(0) && hovered;
		
		if (renderer != null && (normalSprite != null || hoverSprite != null || clickSprite != null || disabledSprite != null))
		{
			// Priority: flashing, then disabled, then highlit, then pressed, then hovered, else
			// normal.
			renderer.sprite =
				(flashTimer > 0 ? (flash ? hoverSprite : normalSprite) :
				 (Disabled ? disabledSprite :
				  (Highlit ? hoverSprite :
				   (mouseDown ? clickSprite :
					(hovered ? hoverSprite : normalSprite)))));
		}
	}

	private void UpdateFlash()
	{
		if (flashTimer > 0)
		{
			flashTimer -= Time.deltaTime;
			flashCycleTimer -= Time.deltaTime;
			flashSoundTimer -= Time.deltaTime;
			
			// Toggles every 0.1 s, so a three-second flash alternates about 30 times; the blink
			// sound repeats every 0.8 s.
			if (flashCycleTimer <= 0)
			{
				flash = !flash;
				flashCycleTimer = 0.1f;
			}
			
			if (flashSoundTimer <= 0)
			{
				flashSoundTimer = 0.8f;
				SoundPlayer.Play("Audio/Sounds/new sounds/finalsounds-interface-blink");
			}
		}
		else
		{
			flash = false;
		}
	}

	public bool HandleClick(string name)
	{
		// Returning false tells the caller the click was not taken; otherwise the click is
		// reported as handled even with no target object.
		if (Disabled) return false;
		
		if (clickSound != null) SoundPlayer.PlayClip(clickSound);
		
		if (targetObject != null)
		{
			IHandleEvents[] components = targetObject.GetComponents<IHandleEvents>();
			foreach (IHandleEvents component in components)
			{
				component.HandleEvent(targetEvent, targetAction);
			}
		}
		
		return true;
	}
	
	public void Flash()
	{
		flashTimer = 3;
	}
}
