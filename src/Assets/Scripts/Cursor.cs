/*
 * Turns the mouse into hover, click and walk commands each frame. Update converts the mouse into
 * world and UI positions and finds the collider under each. A world hover is kept only if it is
 * clickable, nothing in the UI is under the mouse and no closeup is open. Clicks then go to the
 * hovered clickable with the current CursorAction, or walk the player when nothing is hovered.
 * Update also picks the cursor animation and throbs the sprite while an action is held over a
 * target.
 */
using UnityEngine;

public class Cursor : MonoBehaviour
{
	/// <summary>
	/// Click, Eughh, Birdy and Mousy are plain modes; any other value counts as a held item action.
	/// </summary>
	public static string CursorAction = "Click";

	public static Cursor inst;

	private static SpriteRenderer spriteRenderer;
	private static Transform spriteTransform;
	private static AnimationController anim;
	public static Sprite CustomSprite;
	private static bool usingAction = false;
	private float throb = 1;
	
	public string currentTargetItemTransformName = string.Empty;
	public string currentTargetItemMyName = string.Empty;
	
	public static string reachedItemTransformName = string.Empty;
	public static string reachedItemMyName = string.Empty;
	
	public static bool TouchMode { get { return false; } }

	public static Vector3 worldPosition;
	public static Vector3 uiPosition;
	public static Transform worldHover;
	public static Transform uiHover;
	
	public static Transform UIHover { get { return uiHover; } }

	public static Transform WorldHover { get { return worldHover; } }
	
	public static Transform Hover { get { return (uiHover ?? worldHover); } }
	
	public static bool JustClicked;
	public static bool ButtonDown;
	public static bool JustReleased;
	
	public static Clickable clickedHotspotHandler;
	public static Transform reachedHotspotTransform;
	public static Clickable reachedHotspot;

	void Start()
	{
		inst = this;
		
		spriteTransform = transform.GetChild(0);
		anim = spriteTransform.GetComponent<AnimationController>();
		spriteRenderer = spriteTransform.GetComponent<SpriteRenderer>();
		
		if (TouchMode)
		{
			spriteTransform.localPosition = new Vector3(0, 16, 0);
		}
	}

	void Update()
	{
		worldPosition = CameraSystem.ScreenToWorldPoint(Input.mousePosition);
		
		transform.position = new Vector3(worldPosition.x, worldPosition.y, -200);
		
		uiPosition = GameObject.Find("UI Camera").GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
		
		Collider2D col = Physics2D.OverlapPoint(new Vector2(uiPosition.x, uiPosition.y));
		uiHover = col != null ? col.transform : null;
		
		col = Physics2D.OverlapPoint(new Vector2(worldPosition.x, worldPosition.y));
		worldHover = col != null ? col.transform : null;
		
		if (worldHover != null && worldHover.GetComponent(typeof(IClickable)) == null)
		{
			worldHover = null;
		}

		// UI hits take priority over world hits.
		if (uiHover != null) worldHover = null;
		
		if (CloseupWindow.IsOpen && worldHover != null) worldHover = null;
		
		UpdateInput();
		
		UpdateAnimation();
		
		UpdateWobble();
	}
	
	void LateUpdate()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 5);
		
		
		// Rounds the UI position to whole units each frame, overriding the position set in Update.
		transform.position = new Vector3(Mathf.Round(uiPosition.x), Mathf.Round(uiPosition.y), Mathf.Round(uiPosition.z));
		
		if (Director.BlockControl) transform.position = new Vector3(-10000, -100000, 0);
	}

	private void UpdateInput()
	{
		JustClicked = Input.GetMouseButtonDown(0);
		ButtonDown = Input.GetMouseButton(0);
		JustReleased = Input.GetMouseButtonUp(0);
		
		Component clickable = Hover == null ? null : Hover.GetComponent(typeof(IClickable));
		// The ternary binds after &&, so a clickable set to fire on press clicks on JustClicked,
		// while every other case, including no hover, clicks on JustReleased.
		if (clickable != null && (clickable as IClickable).OnMouseDown ? JustClicked : JustReleased)
		{
			Click();
		}
		
		if (Input.GetMouseButtonDown(1))
		{
			ClearAction();
			
			WorldMap.Hide();
		}
	}
	
	public static void ClearAction()
	{
		// Resets to the plain mode of whichever player is current, falling back to Click.
		CursorAction = Player.Current == Player.Eughh ? "Eughh" : (Player.Current == Player.Birdy ? "Birdy" : (Player.Current == Player.Mousy ? "Mousy" : "Click"));
		CustomSprite = null;
	}

	private void Click()
	{
		if (Director.BlockControl) return;

		if (Hover != null)
		{
			CloseupWindow.CloseCheck();
			
			OptionsWindow.CloseCheck();
			
			FileWindow.CloseCheck();
			
			IClickable clickable = Hover.GetComponent(typeof(IClickable)) as IClickable;
			// Captured before ClearAction so the click still carries the action the player held.
			string currentAction = CursorAction;
			
			// Hovering an Exit clickable keeps the held action; any other click drops it.
			if (clickable == null || clickable.CursorHoverAnimation != CursorHovers.Exit) ClearAction();
			
			if (clickable != null && !clickable.Disabled && clickable.HandleClick(currentAction)) return;
		}
		else
		{
			// A click on empty space walks only when no window is open; otherwise it just closes
			// the windows.
			if (!CloseupWindow.IsOpen && !OptionsWindow.IsOpen && !FileWindow.IsOpen)
				WalkToCursor();
			else
			{
				CloseupWindow.Close();
				OptionsWindow.Close();
				FileWindow.Close();
			}
		}
	}
	
	private void UpdateAnimation()
	{
		CursorHovers cursorHoverAnimation = CursorHovers.Cross;
		
		bool overrideAnimation = false;
		
		Transform hover = uiHover ?? worldHover;
		IClickable clickable = null;
		
		if (hover != null)
		{
			clickable = hover.GetComponent(typeof(IClickable)) as IClickable;
			
			// Disabled clickables are treated as empty space, which leaves the Cross animation.
			if (clickable != null && clickable.Disabled)
			{
				clickable = null;
				hover = null;
			}

			if (clickable != null && !clickable.Disabled)
			{
				cursorHoverAnimation = clickable.CursorHoverAnimation;
				overrideAnimation = clickable.OverrideCursorAnimation;
			}
		}

		usingAction = CursorAction != "Click" && CursorAction != "Eughh" && CursorAction != "Birdy" && CursorAction != "Mousy";
		
		if (usingAction && !overrideAnimation)
		{
			if (CursorAction == "Hug")
			{
				anim.Play("Hug", null, -1, null);
			}
			else
			{
				anim.Stop();
				anim.SetSprite(CustomSprite);
			}
		}
		else
		{
			// Animation names match the CursorHovers values through ToString.
			anim.Play(cursorHoverAnimation.ToString(), null, -1, null);
		}
		
		if (TouchMode)
		{
			spriteRenderer.enabled = Input.GetMouseButton(0) && !InventoryWindow.IsOpen && anim.Playing != "Cross" && anim.Playing != "Arrow";
		}
	}
	
	private bool throbUp;
	
	private void WalkToCursor()
	{
		clickedHotspotHandler = null;
		
		UseWalkToPoint.lastUsed = null;
		
		Ray ray = CameraSystem.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		// Uses the 3D raycast hit if there is one, else the camera's point under the mouse.
		Vector3 target = Physics.Raycast(ray, out hit) ? hit.point : CameraSystem.ScreenToWorldPoint(Input.mousePosition);
		
		Player.Current.walker.WalkTo(target);
	}

	private void UpdateWobble()
	{
		bool wobble = worldHover != null || (uiHover != null && CloseupWindow.IsShowingDescendant(uiHover.transform));
		
		if (throbUp)
			throb -= 2.4f * Time.deltaTime;
		else
			throb += 2.4f * Time.deltaTime;
		
		// Throb bounces between 0.8 and 1.2 at 2.4 per second, so one swing takes about 0.17 s.
		if (throb > 1.2f) throbUp = true;
		else if (throb < 0.8f) throbUp = false;
		
		if (wobble && (CursorAction == "Hug" || usingAction))
		{
			spriteTransform.localScale = new Vector3(throb, throb, spriteTransform.localScale.z);
		}
		else
		{
			spriteTransform.localScale = new Vector3(1, 1, spriteTransform.localScale.z);
		}
	}
}
