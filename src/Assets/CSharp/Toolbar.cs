/*
 * Toolbar is the HUD button bar. Start finds each named child button. Every frame Update sets each
 * button's disabled and highlighted state from the room properties, the available companions and
 * the current player. UpdatePosition then eases the bar toward one of three local y positions.
 * Other code drives it through the static fields ForceOpen, ForceHide and openTime; FlashIcon sets
 * openTime. Button events switch the controlled player, toggle the Hug cursor or open the
 * inventory, map and options windows.
 */
using UnityEngine;

[RequireComponent(typeof(Clickable))]
public class Toolbar : MonoBehaviour, IClickable, IHandleEvents
{
    /// <summary>
    /// The three local y targets that UpdatePosition lerps toward.
    /// </summary>
    const float OPEN_Y = 90;
    const float CLOSED_Y = 104;
    const float HIDDEN_Y = 120;

    public static bool open;
    Button btnDropsy, btnEugh, btnBirdy, btnMousy, btnHug, btnInventory, btnMap, btnOptions;
    GameObject clock, closeMap;
    public static float yTarget;
    public static bool triggerHotspot, ForceOpen, ForceHide;
    public static float openTime;

    public bool HandleClick(string action)
    {
		return true;
    }

    public bool Disabled
    {
		get { return true; }
    }

    public CursorHovers CursorHoverAnimation
    {
		get { return CursorHovers.Arrow; }
    }

    public bool OverrideCursorAnimation { get { return false; } }
    public bool OnMouseDown { get { return false; } }

    /// <summary>
    /// Set in Start. FlashIcon reads it, so it needs a toolbar that has already started.
    /// </summary>
    public static Toolbar inst = null;

    void Start()
    {
		inst = this;
		Transform root = gameObject.transform;
		btnDropsy	= root.FindChild("BtnDropsy") .GetComponent<Button>();
		btnEugh		= root.FindChild("BtnEughh")  .GetComponent<Button>();
		btnBirdy	= root.FindChild("BtnBirdy")  .GetComponent<Button>();
		btnMousy	= root.FindChild("BtnMousy")  .GetComponent<Button>();
		btnHug		= root.FindChild("BtnHug")    .GetComponent<Button>();
		btnInventory= root.FindChild("BtnInventory").GetComponent<Button>();
		btnMap		= root.FindChild("BtnMap")    .GetComponent<Button>();
		btnOptions	= root.FindChild("BtnSettings").GetComponent<Button>();
		clock 		= GameObject.Find("Clock");
		closeMap	= GameObject.Find("Close Map");
		
		// The map starts hidden and the bar starts at the closed height.
		WorldMap.Hide();
		gameObject.transform.localPosition = new Vector3(root.localPosition.x, CLOSED_Y, root.localPosition.z);
    }

    void Update()
    {
		btnInventory.Disabled = RoomProperties.inst.noInventory || Player.Current != Player.Dropsy;
		btnMap.Disabled = RoomProperties.inst.noMap;
		btnHug.Disabled = RoomProperties.inst.noHug || Player.Current != Player.Dropsy;
		btnEugh.Disabled = RoomProperties.inst.noSwitchingBuddies || !Eughh.IsAvailable || Player.Eughh == null || !Player.Eughh.Enabled;
		btnMousy.Disabled = RoomProperties.inst.noSwitchingBuddies || !Mousy.IsAvailable || Player.Mousy == null || !Player.Mousy.Enabled;
		btnBirdy.Disabled = RoomProperties.inst.noSwitchingBuddies || !Birdy.IsAvailable || Player.Birdy == null || !Player.Birdy.Enabled;
		// Computed after the three companion buttons because it reads them. Dropsy's button is
		// disabled when none of them is usable, since there is then no one to switch back from.
		btnDropsy.Disabled = RoomProperties.inst.noSwitchingBuddies || !Player.Dropsy.Enabled || (btnBirdy.Disabled && btnEugh.Disabled && btnMousy.Disabled);

		GameObject.Find ("UI Camera").transform.FindChild ("RenderCamera").GetComponent<Camera> ().enabled = !Input.GetKey (KeyCode.Q); // Render camera is off while Q is held
		clock.SetActive(!RoomProperties.inst.noClock);
		
		btnHug.Highlit = Cursor.CursorAction == "Hug";
		btnDropsy.Highlit = Player.Current == Player.Dropsy;
		btnEugh.Highlit = Player.Current == Player.Eughh;
		btnBirdy.Highlit = Player.Current == Player.Birdy;
		btnMousy.Highlit = Player.Current == Player.Mousy;
		btnInventory.Highlit = InventoryWindow.IsOpen;

		UpdatePosition();
		closeMap.SetActive(WorldMap.IsOpen && !Director.BlockControl);
    }

    void UpdatePosition()
    {
		Transform root = gameObject.transform;
		if (openTime > 0f) openTime -= Time.deltaTime;
		
		// The bar counts as hovered once the cursor's UI y passes a fixed threshold. It opens only
		// when control is not blocked and the map is closed.
		bool onscreen = Cursor.uiPosition.y > 5076;
		open = onscreen && !Director.BlockControl && !WorldMap.IsOpen;
		// Priority, from highest: an inventory or options window hides the bar; ForceOpen or a
		// running flash timer opens it; blocked control hides it; otherwise hovering decides.
		// Touch mode, ForceHide and the credits level can still override this below.
		float yGoal = (InventoryWindow.IsOpen || OptionsWindow.IsOpen) ? HIDDEN_Y : (ForceOpen || openTime > 0f ? OPEN_Y : (Director.BlockControl ? HIDDEN_Y : (!open ? CLOSED_Y : OPEN_Y)));

		int viewW = (int) CameraSystem.Aperture.x;
		// Horizontal offset chosen per view width. Any width not listed gets 0.
		int HUDX = viewW == 160 ? 0 : viewW == 144 ? 0 : viewW == 135 ? -16 : viewW == 120 ? -26 : viewW == 112 ? -21 : 0;
		if (Cursor.TouchMode) yGoal = Application.loadedLevelName == "Dream 1" ? HIDDEN_Y : OPEN_Y; // Touch layout doesn't hover
		if (ForceHide || Application.loadedLevelName.ToLower () == "credits") yGoal = HIDDEN_Y;

		// Each frame closes a fraction of the remaining gap equal to 10 × deltaTime. At 60 fps
		// that is about a sixth of it.
		root.localPosition = new Vector3(HUDX, Mathf.Lerp(root.localPosition.y, yGoal, 10 * Time.deltaTime), root.localPosition.z);
    }

	public static void FlashIcon(string name)
	{
		// Keeps the bar open for 3.2 s. The name must match a child called "Btn" plus that name.
		openTime = 3.2f;		
		inst.transform.FindChild("Btn" + name).GetComponent<Button>().Flash();
	}

	public EventResponse HandleEvent(string type, string action)
	{
		// Switch players
		if (action == "Dropsy")		Player.Current = Player.Dropsy;
		else if (action == "Eughh")	Player.Current = Player.Eughh;
		else if (action == "Birdy")	Player.Current = Player.Birdy;
		else if (action == "Mousy")	Player.Current = Player.Mousy;

		// Hug
		else if (action == "Hug")	Cursor.CursorAction = Cursor.CursorAction == "Hug" ? "Click" : "Hug";

		// Inventory
		else if (action == "Inventory")	InventoryWindow.Open();
		
		// Map
		else if (action == "Map")	WorldMap.Show();
		else if (action == "Close Map")	WorldMap.Hide();

		// Options
		else if (action == "Settings")	OptionsWindow.Show();

		else return EventResponse.Unhandled;
		
		// Every handled action except Hug clears the cursor action, so the Hug toggle set just
		// above survives.
		if (action != "Hug") Cursor.ClearAction();
		return EventResponse.Handled;
	}
}
