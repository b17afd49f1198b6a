/*
 * Per-room settings that also bootstrap each scene. Awake publishes the instance, loads the shared
 * UI scenes if they are absent, advances the clock one hour unless time is frozen or a save is
 * loading, and records the scene names. Update drives Director and Timeout every frame. The first
 * LateUpdate ends loading and runs AfterLoading once.
 */
using UnityEngine;
using System.Timers;

public class RoomProperties : MonoBehaviour {

	public static RoomProperties inst = null;
	public static string PreviousSceneName {get;set;}
	public static string CurrentSceneName {get;set;}

	public bool dontAdvanceTime;
	public bool noInventory;
	public bool noMap;
	public bool noSwitchingBuddies;
	public bool noBuddiesFollowing;
	public bool noHug;
	public bool noClock;
	public bool noUsingCar;

	public string SkyboxSilhouette = "generic";

	void Awake () {
		inst = this;

		CreateUI();

		// GameState.IsLoading is cleared only in the first LateUpdate below, so a room entered
		// while loading does not advance the clock.
		if (!dontAdvanceTime && !GameState.IsLoading) {
			Clock.IncrementHour();
		}

		Skybox.SetSilhouette(SkyboxSilhouette);
		
		// The old name must be copied before CurrentSceneName is overwritten. For example, going
		// from Park to Street leaves Previous = Park and Current = Street.
		PreviousSceneName = CurrentSceneName;
		CurrentSceneName = Application.loadedLevelName;
	}
	
	private void Start() {
		CameraSystem.ActiveInCutscene = true;
		
		MusicPlayer.PlayRoomTracks ();
	}

	void Update () {
		if (noBuddiesFollowing) {
			if (Player.Eughh != null) Player.Eughh.Enabled = false;
			if (Player.Mousy != null) Player.Mousy.Enabled = false;
			if (Player.Birdy != null) Player.Birdy.Enabled = false;
		}
		
		FileWindow.LoadingAutosave = false;
		
		Director.Update ();

		Skybox.SetSilhouette(SkyboxSilhouette);

		Timeout.Update ();
	}

	public static System.Action AfterLoading;
	private bool firstFrame = true;
	private void LateUpdate () {
		// The callback is cleared right after it runs, so each assigned AfterLoading fires once on
		// the next room's first frame.
		if (firstFrame) {
			GameState.IsLoading = false;
			if (AfterLoading != null) AfterLoading();
			AfterLoading = null;
		}
		firstFrame = false;
	}

	/// <summary>
	/// Returns early when a "UI Camera" already exists. Otherwise it removes the scene's own Main
	/// and Texture cameras, then adds the Interface and World Map scenes.
	/// </summary>
	private static void CreateUI () {
		GameObject uiCamera = GameObject.Find("UI Camera");
		if (uiCamera != null) return;

		GameObject mainCamGO = GameObject.Find("Main Camera");
		if (mainCamGO != null) Destroy(mainCamGO);

		GameObject textureCamGO = GameObject.Find("Texture Camera");
		if (textureCamGO != null) Destroy(textureCamGO);

		Application.targetFrameRate = 60;
		
		Time.timeScale = 0;
		
		Application.LoadLevelAdditive ("Interface");
		Application.LoadLevelAdditive ("World Map");
		
		Time.timeScale = 1;
	}
}
