/*
 * Makes an inventory icon clickable: a click puts the object's name in the cursor as the current
 * action, shows the item's cursor sprite and closes the inventory window. An object named "Live
 * Fish" also loads four small and four large frames in Awake. Its Update cycles those frames,
 * keeping the shared static LiveFishSmall and the cursor sprite in step with the animation.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour, IClickable {
	public Sprite CursorSprite;
	public Sprite LargeSprite;
	private static Sprite[] smFish, lgFish;

	public static Sprite LiveFishSmall, LiveFishLarge;

	void Awake() {
		if (name == "Live Fish") {
		    smFish = new[] {Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish sm 1"),Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish sm 2"),Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish sm 3"),Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish sm 4")};
			lgFish = new[] {Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish lg 1"),Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish lg 2"),Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish lg 3"),Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/live fish lg 4")};

			LiveFishSmall = smFish[0];
			LiveFishLarge = lgFish[0];
		}
	}

    private int fishframe;
    private float fishtime;
	public void Update() {
		if (name != "Live Fish") return;

		if (Cursor.CursorAction == "Live Fish") {
			Cursor.CustomSprite = LiveFishSmall;
		}
		// Each 0.1 s of time advances one frame and the count wraps after 4, so the loop lasts 0.4
		// s. Only one 0.1 is taken off per Update, so a long frame advances at most one step.
		fishtime += Time.deltaTime;
		if (fishtime > 0.1f) {
			fishtime -= 0.1f;
			fishframe++;
		}
		if (fishframe >= 4) fishframe -= 4;
        LiveFishSmall = smFish[fishframe];
        LargeSprite = lgFish[fishframe];
		GetComponent<SpriteRenderer>().sprite = LiveFishSmall;
	}

	public CursorHovers CursorHoverAnimation { get { return CursorHovers.Hand; } }
	public bool OverrideCursorAnimation { get { return true; } }
	public bool OnMouseDown { get { return false; } }

	public bool Disabled {
		get;
		set;
	}

	public bool HandleClick(string name) {
		if (name == "Click") {
			Cursor.CursorAction = gameObject.name;
			Cursor.CustomSprite = CursorSprite;
			InventoryWindow.Close();
		}
		// Returns false for every click name, including "Click".
		return false;
	}
}
