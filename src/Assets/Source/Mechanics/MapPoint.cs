/*
 * Represents one scene as a world-map node that the player can click to drive there once they have
 * the clown car. Each frame Update works out from flags whether the node is found, blocked or
 * disabled, plays a hover sound when hovering starts, and picks the node's sprite. The node whose
 * SceneName matches the loaded level becomes the shared CurrentNode, and the other nodes read it.
 * A click queues a trip: fade out, load "Car Trip", wait for a mouse press or 30 seconds, fade out
 * again, then load the destination.
 */
using UnityEngine;

public class MapPoint : MonoBehaviour, IClickable {
	private bool hovered = false;
	private static AudioClip hoverSound = null, clickSound;
	public string SceneName;
	public bool CarTravel;
	public bool ShownOnMap;
	public bool NodeHasBeenFound = false, NodeIsBlocked = false;

	private SpriteRenderer spriteRenderer;
	private static Sprite currentSprite, normalSprite, hoverSprite, disabledSprite, carSprite;
	public static bool IgnoreNextClick;
	private static MapPoint CurrentNode;

    void Awake() {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		// The sprites and sounds are static, so the first node to wake loads each one and every
		// node shares it.
		if (currentSprite == null) {
            currentSprite = Resources.Load("Graphics/World Map/Icons/map-dropsy", typeof(Sprite)) as Sprite;
        }

		if (disabledSprite == null) {
            disabledSprite = Resources.Load("Graphics/World Map/Icons/map-disabled", typeof(Sprite)) as Sprite;
        }

		if (normalSprite == null) {
			normalSprite = Resources.Load("Graphics/World Map/Icons/map-available", typeof(Sprite)) as Sprite;
		}

		if (hoverSprite == null) {
			hoverSprite = Resources.Load("Graphics/World Map/Icons/map-hovered", typeof(Sprite)) as Sprite;
		}

		if (carSprite == null) {
			carSprite = Resources.Load("Graphics/World Map/Icons/map-car", typeof(Sprite)) as Sprite;
		}

		if (hoverSound == null) {
			hoverSound = Resources.Load("Audio/Sounds/UISounds/cursor-hover", typeof(AudioClip)) as AudioClip;
		}
		
		if (clickSound == null) {
			clickSound = Resources.Load("Audio/Sounds/UISounds/cursor-click", typeof(AudioClip)) as AudioClip;
		}
	}
	public CursorHovers CursorHoverAnimation { get { return CursorHovers.Arrow; } }
	public bool OverrideCursorAnimation { get { return false; } }
	public bool Disabled { get; set; }
	public bool OnMouseDown { get { return false; } }

	void Start() {
		// Setting CurrentNode in Start, as well as in Update, lets it be set before other nodes'
		// Update reads CurrentNode.CarTravel.
		if (NodeIsCurrent) CurrentNode = this;
	}

	public bool NodeIsCurrent {
		get {
			return Application.loadedLevelName == SceneName;
		}
	}

    void Update() {
		if (NodeIsCurrent) CurrentNode = this;
		NodeHasBeenFound = NodeIsCurrent || Flags.Get ("Map " + SceneName);
		NodeIsBlocked = Flags.Get ("Block Map " + SceneName);
		// The current node is never disabled. Any other node needs the clown car, must have been
		// found and shown, and needs car travel at both ends. For example, a found, shown node is
		// still disabled when the current node's CarTravel is false.
		Disabled = !NodeIsCurrent && (!Flags.DropsyHasClownCar || !NodeHasBeenFound || !ShownOnMap || !CarTravel || !CurrentNode.CarTravel);
		
		if (!Disabled && !Director.BlockControl && Cursor.uiHover == transform && !NodeIsCurrent) {
			// The sound plays only on the first frame of a hover, because hovered stays true until
			// the cursor leaves.
			if (!hovered && hoverSound != null) {
				SoundPlayer.PlayClip(hoverSound);
			}
			hovered = true;
		} else {
			hovered = false;
		}
		spriteRenderer.enabled = !Disabled;
		// Sprite priority: the current node shows the player, then the car icon goes on the scene
		// holding the car, then blocked, hovered, and normal.
		spriteRenderer.sprite = NodeIsCurrent ? currentSprite : Flags.DropsyHasClownCar && SceneName == Strings.ClownCarScene ? carSprite : (NodeIsBlocked ? disabledSprite : hovered ? hoverSprite : normalSprite);
	}

	public bool HandleClick(string name) {
		// The flag is not cleared here, so every click is ignored while it stays set.
		if (IgnoreNextClick) {
			return false;
		}
		if (Flags.DropsyHasClownCar && !Disabled && !RoomProperties.inst.noUsingCar && CarTravel && Application.loadedLevelName != SceneName) {
            DriveToScene(SceneName);
			WorldMap.Hide();
			Flags.DropsyHasUnwrappedCar = true;			
		}
        // Returns true for any enabled node, even when no trip started, for example because the
        // room forbids the car.
        return !Disabled;
    }

	private void DriveToScene(string name) {
	    // The closure captures the time and the Repeat step increases it, ending the wait at 30
	    // seconds unless the mouse is pressed first.
	    double time = 0.0;
		Director.Enqueue(
			ScreenFader.ScriptFadeOut(),
            1,
            ScriptEvent.Do(() => {
                // Stores the destination in Strings.ClownCarScene, the same value Update uses to
                // choose which node shows the car icon.
                SceneBridge.BridgePointToUse = "Car";
                Strings.ClownCarScene = name;
                LoadScene("Car Trip");
            }),
            0.5,
			ScreenFader.ScriptFadeIn(),
			ScriptEvent.Do(() => { Player.Dropsy.Enabled = false; }),
            ScriptEvent.Repeat(() => { time += Time.deltaTime; }).Until(() => Input.GetMouseButton(0) || time >= 30),
            ScreenFader.ScriptFadeOut(),
            1,
			ScriptEvent.Do(() => {
                LoadScene(name);
                Player.Dropsy.Enabled = true;
            }),
			ScreenFader.ScriptFadeIn()
        );
	}

	private void LoadScene(string name) {
		// Before the level load, unused assets are unloaded, a generation-1 collection is forced
		// and Player.Current is cleared.
		Resources.UnloadUnusedAssets();
		System.GC.Collect(1);
		Player.Current = null;
		Application.LoadLevel(name);
	}
}
