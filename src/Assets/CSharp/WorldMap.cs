/*
 * WorldMap is the world map panel, parented to the UI camera. Holding the mouse button drags it
 * with the cursor. Otherwise it scrolls with a velocity that speeds up while the cursor sits past
 * the screen-edge thresholds. Each frame ends by clamping it inside the collider bounds captured
 * in Awake. Static Show, Hide and IsOpen work on the single instance. Show centres the map on a
 * named object or on the current MapPoint, and EnqueueShowPoint queues a flash, show and hide
 * sequence.
 */
using UnityEngine;
using System.Linq;

public class WorldMap : MonoBehaviour, IClickable
{
    public bool Disabled { get; set; }
    public CursorHovers CursorHoverAnimation { get { return CursorHovers.Arrow; } }
    public bool OverrideCursorAnimation { get { return true; } }
    public bool OnMouseDown { get { return false; } }

    static WorldMap inst;

    void Awake()
    {
		inst = this;
		transform.parent = GameObject.Find("UI Camera").transform;
		// Bounds are captured once, before the panel is moved to the camera origin.
		camBounds = GetComponent<BoxCollider2D>().bounds;
		transform.localPosition = Vector3.zero;
    }

    void Update()
    {
		if (Input.GetMouseButton(0))
		{
			// Click and drag the map
			DragMap();
		}
		else
		{
			// Mouse-position-based scrolling
			ScrollMap();
		}
		
		ClampToBounds();
    }

    bool justOpened;
    Vector3 velocity, pinCursor, pinWorld;
    void DragMap()
    {
		// On the press frame the cursor and map positions are pinned and justOpened is cleared. On
		// later held frames the map sits at the pin plus the cursor's offset, so it follows the
		// cursor one to one.
		if (Input.GetMouseButtonDown(0))
		{
			justOpened = false;
			pinCursor = Cursor.worldPosition;
			pinWorld = transform.position;
		}
		else if (Input.GetMouseButton(0))
		{
			// Move to pinWorld + (mousePos - pinCursor)
			Vector3 diffMouse = Cursor.worldPosition - pinCursor;
			// Added up on every held frame. ScrollMap clamps it to 3 after release, which makes
			// the map coast on.
			velocity += diffMouse * 0.3f;
			transform.position = pinWorld + diffMouse;
		}
    }

    void ScrollMap()
    {
		if (Director.BlockControl) return;
		
		float accel = Time.deltaTime * 10, decel = Time.deltaTime * 20;
		int maxSpeed = 3;
		Vector3 mousePos = Cursor.uiPosition;
		// The cursor's UI y is shifted by a fixed offset before being compared with the
		// thresholds.
		mousePos.y -= 5000;
		Vector2 threshold = new Vector2(CameraSystem.Aperture.x - 40, CameraSystem.Aperture.y - 20);

		// After opening, velocity is held at zero until the cursor goes below the vertical
		// threshold, so a cursor already in that band does not scroll the map straight away.
		if (justOpened)
		{
			velocity = Vector3.zero;
			if (mousePos.y < threshold.y)
			{
				justOpened = false;
			}
		}
		else
		{
			// Past a threshold the velocity steps toward ±3 against the cursor side, using the
			// faster accel; otherwise it decays toward 0. Example: aperture x 160 gives threshold
			// 120, and cursor x 130 aims for -3.
			velocity.x = Util.Step(velocity.x, mousePos.x > threshold.x ? -maxSpeed : (mousePos.x < -threshold.x ? maxSpeed : 0), (mousePos.x > threshold.x || mousePos.x < -threshold.x) ? accel : decel);
			velocity.y = Util.Step(velocity.y, mousePos.y > threshold.y ? -maxSpeed : (mousePos.y < -threshold.y ? maxSpeed : 0), (mousePos.y > threshold.y || mousePos.y < -threshold.y) ? accel : decel);
		}
		
		// Also caps any velocity built up while dragging.
		velocity = new Vector3(Util.Clamp(velocity.x, -maxSpeed, maxSpeed), Util.Clamp(velocity.y, -maxSpeed, maxSpeed), 0);
		transform.position += velocity;
    }

    static Bounds camBounds;
    void ClampToBounds()
    {
		Vector3 p	= transform.localPosition;
		Vector2 size	= CameraSystem.Aperture;
		// Keeps localPosition at least one aperture inside each edge of the bounds. If the bounds
		// are narrower than twice the aperture, the min check runs second and wins.
		if (p.x + size.x > camBounds.max.x) p.x = camBounds.max.x - size.x;
		if (p.x - size.x < camBounds.min.x) p.x = camBounds.min.x + size.x;
		if (p.y + size.y > camBounds.max.y) p.y = camBounds.max.y - size.y;
		if (p.y - size.y < camBounds.min.y) p.y = camBounds.min.y + size.y;
		p.z = 0;
		transform.localPosition = p;
    }

    public bool HandleClick(string action)
    {
		return true;
    }

    // Instance accessors
    public static bool IsOpen
    {
		get { return inst.gameObject.activeInHierarchy; }
    }

    public static void Show(string name = "")
    {
		// Returns early when already open, so a second call does not re-centre.
		if (inst.gameObject.activeInHierarchy) return; // Can't re-show it
		
		inst.justOpened = true;
		inst.gameObject.SetActive(true);

		// Center on current location
		MapPoint[] points = Object.FindObjectsOfType<MapPoint>();
		// When no object has the given name, the MapPoint marked current is used instead. When
		// there is neither, the position is left unchanged.
		GameObject pin = GameObject.Find(name);
		if (pin == null)
		{
			MapPoint current = points.FirstOrDefault(m => m.NodeIsCurrent);
			if (current != null) pin = current.gameObject;
		}
		if (pin != null)
			inst.transform.localPosition = -pin.transform.localPosition;
    }

    public static void Hide()
    {
		inst.gameObject.SetActive(false);
    }

    public static void EnqueueShowPoint(string name)
    {
		// Flashes the toolbar's map icon, then waits, shows the map centred on the named point,
		// waits, and hides it again.
		Director.Enqueue(new object[] {
		    ScriptEvent.Do(() => { Toolbar.FlashIcon("Map"); }),
		    3d,
		    ScriptEvent.Do(() => { Show(name); }),
		    6d,
		    ScriptEvent.Do(() => { Hide(); }),
		    1d
		});
    }
}
