/*
 * Runs the Red Clay boat. Clicking it once the engine is fixed fades to the Boat Trip scene. In
 * that scene the boat moves 30 units per second with the camera following until it passes ±100,
 * then fades into the destination scene. A static direction flag links the two parts: StartBoat
 * sets it from the departure scene and Awake recomputes it from scene names.
 */
using UnityEngine;

public class BehaviourBoat : MonoBehaviour, IHandleEvents
{
	/// <summary>
	/// Static so it outlives the scene change between departure and trip.
	/// </summary>
	private static bool boatingToIsland;
	private Clickable clickable;
	private float x;

	private void Awake()
	{
		clickable = GetComponent<Clickable>();
		// Being in or coming from City North means heading to the island; otherwise any departure
		// except Red Clay Island East does.
		if (RoomProperties.CurrentSceneName == "City North" || RoomProperties.PreviousSceneName == "City North")
			boatingToIsland = true;
		else
			boatingToIsland = RoomProperties.PreviousSceneName != "Red Clay Island East";
		if (Application.loadedLevelName == "Red Clay Boat Trip")
			x = boatingToIsland ? 100 : -100;
	}

	private void Update()
	{
		if (Application.loadedLevelName == "Red Clay Boat Trip")
			DoBoatTrip();
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive" && action == "Click" && Flags.DrummerFixedEngine)
		{
			StartBoat();
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void StartBoat()
	{
		CloseupWindow.Close();
		boatingToIsland = RoomProperties.CurrentSceneName != "Red Clay Island East";
		Director.Enqueue(
			ScreenFader.ScriptFadeOut(),
			2f,
			ScriptEvent.Do(() =>
			{
				if (Application.loadedLevelName == "Red Clay North" && Clock.CurrentTime != TimeOfDay.Night)
					Clock.SkipForwardTo(TimeOfDay.Dusk);
				SceneBridge.ChangeToScene("Red Clay Boat Trip");
			}),
			ScreenFader.ScriptFadeIn()
		);
	}

	private void DoBoatTrip()
	{
		Player.Dropsy.Enabled = false;
		if (Player.Eughh != null)
			Player.Eughh.Enabled = false;
		if (Player.Mousy != null)
			Player.Mousy.Enabled = false;
		if (Player.Birdy != null)
			Player.Birdy.Enabled = false;
		CameraSystem.Follow(transform, false);
		CameraSystem.Instant = true;
		if (boatingToIsland)
			x -= Time.deltaTime * 30f;
		else
			x += Time.deltaTime * 30f;
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
		transform.localScale = new Vector3(boatingToIsland ? 1 : -1, 1f, 1f);
		CameraSystem.pos.x = x;
		// E.g. from 100 at 30 per second, x passes -100 after about 6.7 seconds.
		if (x < -100 || x > 100)
			EndScene();
		else
			Toolbar.ForceHide = true;
	}

	private void EndScene()
	{
		CameraSystem.Instant = false;
		// EndScene is called every frame once past the edge; this return stops it queueing again
		// while control is blocked.
		if (Director.BlockControl)
			return;
		Director.Enqueue(
				ScreenFader.ScriptFadeOut(),
				2f,
				ScriptEvent.Do(() =>
				{
					// A first trip to the island before the generator is seen jumps the clock to
					// night; a foreman trip lands at the cabin instead.
					if (boatingToIsland && !Flags.HasSeenGenerator)
						Clock.SkipForwardTo(TimeOfDay.Night);
					SceneBridge.ChangeToScene(boatingToIsland ? (Flags.ForemanBoatTrip ? "Red Clay Island Cabin" : "Red Clay Island East") : "Red Clay North");
					Toolbar.ForceHide = false;
				}),
				ScreenFader.ScriptFadeIn());
	}
}
