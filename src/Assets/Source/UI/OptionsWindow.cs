/*
 * Handles the options window: file, quit with confirmation, restart, the sound, music and
 * clownshoes toggles, and three screen sizes. Update copies the current settings into flags every
 * frame. Every event, known or not, ends with the settings being saved and is reported as handled.
 * Show and Close move the window, and opening it closes the file, inventory and closeup windows.
 */
using UnityEngine;

public class OptionsWindow : MonoBehaviour, IHandleEvents {
	private static OptionsWindow inst;

    private GameObject confirmQuitWindow;
	public static bool IsOpen;
	private static bool ShowingQuit;

	void Awake() {
		confirmQuitWindow = transform.FindChild ("Confirm Quit Window").gameObject;
		confirmQuitWindow.SetActive (false);
    }

	void Update() {
		// inst is set in Update rather than Awake, so Show or Close called before the first Update
		// only changes IsOpen.
		inst = this;
		transform.localPosition = new Vector3(0, IsOpen ? 0 : -1000, 100);
		Flags.Set("Sound", Settings.Sound);
		Flags.Set("Music", Settings.Music);
        Flags.Set("Clownshoes", Settings.Clownshoes);
		Flags.Set("Smallscreen", Settings.ScreenSize == Settings.ScreenSizes.Small);
		Flags.Set("Medscreen", Settings.ScreenSize == Settings.ScreenSizes.Medium);
		Flags.Set("Fullscreen", Settings.ScreenSize == Settings.ScreenSizes.Full);
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type == "File") {
			FileWindow.Open();
			Close();
		}
		else if (type == "Quit Game") {
			confirmQuitWindow.SetActive(true);
		}
		else if (type == "Confirm Quit") {
			Application.Quit();
		}
		else if (type == "Cancel Quit") {
			confirmQuitWindow.SetActive(false);
        }
        else if (type == "Restart Game") {
            RestartGame();
        }
		else if (type == "Toggle Sound") {
			Settings.Sound = !Settings.Sound;
		}
		else if (type == "Toggle Music") {
			Settings.Music = !Settings.Music;
		}
        else if (type == "Toggle Clownshoes") {
            Settings.Clownshoes = !Settings.Clownshoes;
        }
		else if (type == "Smallscreen") {
			Settings.SetScreen(Settings.ScreenSizes.Small);
		}
		else if (type == "Medscreen") {
			Settings.SetScreen(Settings.ScreenSizes.Medium);
		}
		else if (type == "Fullscreen") {
			Settings.SetScreen(Settings.ScreenSizes.Full);
		}
		// This also runs for unknown event types, so any event writes the settings.
		Storage.SaveSettings();
		return EventResponse.Handled;
	}

    public static void Show() {
		FileWindow.Close();
		InventoryWindow.Close();
		CloseupWindow.Close();
		IsOpen = true;
		if (inst != null) inst.transform.localPosition = new Vector3(0, 0, 100);
	    }

    public static void Close()
    {
        IsOpen = false;
        if (inst != null) inst.transform.localPosition = new Vector3(0, -1000, 100);
    }

	public static void CloseCheck() {
		if (IsOpen && inst != null && Cursor.Hover != inst.transform && !inst.transform.IsAncestorOf(Cursor.Hover))
			Close();
	}

    public static void RestartGame() {
		// Restarting clears the game state and inventory, destroys the cameras, music, stage and
		// audio objects by name, closes the windows, resets the fader, loads "Splash" and then
		// cancels the Director.
		GameState.Clear();
		Inventory.Clear();
		Destroy(GameObject.Find("UI Camera"));
		Destroy(GameObject.Find("Main Camera"));
        Destroy(GameObject.Find("TextureDisplayCamera"));
		Destroy(GameObject.Find("Music"));
		Destroy(GameObject.Find("Stage"));
		Destroy(GameObject.Find("Audio"));
		FileWindow.Close();
		Close();
		MusicPlayer.FadeOut = false;
		ScreenFader.Reset();
		Application.LoadLevel("Splash");
		Director.Cancel();
    }
}
