using UnityEngine;

// A hotspot in the world: a click fires "Click" on the object's handlers; if none takes it, the current
// player walks to the hotspot and "Arrive" is fired with the same action; if nothing takes that, a shrug.
public class Clickable : MonoBehaviour, IClickable
{
	public CursorHovers cursorHoverAnimation = CursorHovers.Hand;
	public bool overrideCursorAnimation;
	private bool disabled;

	public bool Disabled { get { return disabled || !enabled; } set { disabled = value; } }
	public CursorHovers CursorHoverAnimation { get { return cursorHoverAnimation; } }
	public bool OverrideCursorAnimation { get { return overrideCursorAnimation; } }
	public bool OnMouseDown { get { return false; } }

	public static bool FireEventOn(GameObject target, string type, string action)
	{
		bool handled = false;
		foreach (IHandleEvents handler in target.GetComponents<IHandleEvents>())
		{
			if (handler.HandleEvent(type, action) == EventResponse.Handled) handled = true;
		}
		return handled;
	}

	public bool HandleClick(string action)
	{
		if (Disabled) return false;
		if (FireEventOn(gameObject, "Click", action)) return true;

		UseWalkToPoint point = GetComponent<UseWalkToPoint>();
		UseWalkToPoint.lastUsed = point;
		Cursor.clickedHotspotHandler = this;
		Vector3 target = point != null ? point.Point.position : transform.position;
		Player.Current.walker.WalkTo(target, point != null ? point.arrivalFacing : Directions.None, () => {
			if (Cursor.clickedHotspotHandler != this) return;
			Cursor.clickedHotspotHandler = null;
			Cursor.reachedHotspot = this;
			Cursor.reachedHotspotTransform = transform;
			if (!FireEventOn(gameObject, "Arrive", action)) Player.FireEvent("Shrug");
		});
		return true;
	}
}
