/*
 * Drives the title menu. On start it resets the game state, inventory and clock, and each frame it
 * moves a world-space cursor with the mouse and hit-tests each button's polygon collider to set
 * the hover and press visuals. Releasing the mouse over Play continues the autosave if one exists
 * and loads the intro otherwise; Restart always loads the intro, and Quit exits.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour
{
	GameObject cursor;
	GameObject buttons;
	GameObject clicker;
	bool showClicker = true;
	bool autosaveExists;
	bool titleLoop = true;

	void Awake() {
		autosaveExists = Storage.AutosaveExists;
		buttons = GameObject.Find("Buttons");
		cursor = GameObject.Find("Cursor");
		clicker = GameObject.Find("Clicker");
		// Without an autosave, the Restart button is hidden and the remaining buttons are shifted
		// 24 units left.
		if (!autosaveExists) {
			GameObject.Find("Restart").SetActive(false);
			buttons.transform.position = new Vector3(buttons.transform.position.x - 24f, buttons.transform.position.y, buttons.transform.position.z);
		}
	}

	void Start() {
		UnityEngine.Cursor.visible = false;
		GameState.Clear();
		Inventory.Clear();
		Clock.TotalHours = 0;
		Clock.PauseTime = false;
	}

	void Update() {
		Director.Update();

		showClicker = false; // always show buttons - no need of Click box
		buttons.SetActive(!showClicker);
		clicker.SetActive(showClicker);

		// The cursor object follows the mouse in world space through the scene's Camera object,
		// and the hit tests use its x and y.
		cursor.transform.position = GameObject.Find("Camera").GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
		if (!showClicker) {
			foreach (Transform b in buttons.transform) {
				if (b.name == "Cursor") continue;

				var button = b.GetComponent<PolygonCollider2D>();
				var hover = button.OverlapPoint(new Vector2(cursor.transform.position.x, cursor.transform.position.y));
				ClickSprite clickSprite = b.GetComponent<ClickSprite>();
				clickSprite.ForceHover = hover;
				clickSprite.ForcePress = Input.GetMouseButton(0);

				if (hover && Input.GetMouseButtonUp(0)) {
					if (b.name == "Restart") {
						PlayIntro();
					} else if (b.name == "Play") {
						if (autosaveExists) {
							FileWindow.Continue();
						} else {
							PlayIntro();
						}
					} else if (b.name == "Quit") {
						Application.Quit();
					}
				}
			}
		}

		if (showClicker && Input.GetMouseButtonUp(0)) {
			showClicker = false;
			if (!autosaveExists) {
				PlayIntro();
			}
		}
	}

	void PlayIntro() {
		Application.LoadLevel("Video Intro");
	}
}
