/*
 * Runs sleeping in a bed and the wake-up sequence that follows it. Clicking on arrival after dad
 * has gone to work sleeps. Sleep reloads the current scene, or, if more than 24 game hours have
 * passed since the last dream and the previous sleep was not a dream, first sends the player to a
 * numbered dream scene. Both paths queue Director steps that fade out, change scene and ask the
 * new scene's Bed to EnqueueWakeUp. That method places the player and companions, advances the
 * clock and plays the wake animation. Static fields keep dream state across scene loads.
 */
using UnityEngine;
using System.Linq;

public class Bed : MonoBehaviour, IHandleEvents {
	public AudioClip wakeup;
	public bool WakeupFacingLeft;

	private GameObject blanket;
	private Transform wakeupSpot;
	private Transform companionSpot;
	private static bool dreamedLastSleep;
	/// <summary>
	/// Starting at -24 lets the first sleep qualify as soon as TotalHours is above 0, since
	/// TotalHours minus -24 is then over 24.
	/// </summary>
	private static int lastDreamHour = -24;

	private void Awake () {
		wakeupSpot = transform.FindChild("Wakeup Spot");
		companionSpot = transform.FindChild("Companion Spot");
		blanket = GameObject.Find("Blanket");
	}

	private void Start () {
		// FirstTimeWakingUp is only set in WakeupPrep, so later loads of this scene skip this.
		if(!Flags.FirstTimeWakingUp) Director.Enqueue(ScreenFader.ScriptFadeOut(), 1f, ScriptEvent.Do(EnqueueWakeUp)); // A new game starts in bed
	}

	public EventResponse HandleEvent (string type, string action) {
		if(type == "Arrive") {
			if(action == "Click" && Flags.DadGoneToWork) {
				Sleep();
			} else {
				// Any other action on arrival, or arriving before dad has left, gets a shrug.
				Player.FireEvent("Shrug");
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void Sleep () {
		if(Clock.TotalHours - lastDreamHour > 24 && !dreamedLastSleep) {
			Dream();
		} else {
			dreamedLastSleep = false;
			// Records where to wake, which Dream's return trip also reads.
			Strings.SleepScene = Application.loadedLevelName;
			Director.Enqueue(
				ScreenFader.ScriptFadeOut(),
				4,
				ScriptEvent.Do(() => {
					SceneBridge.ChangeToScene(Application.loadedLevelName);
				}),
				1,
				ScriptEvent.Do(() => {
					// Looked up after the scene change instead of using this, so the Bed in the
					// newly loaded scene runs the wake-up.
					FindObjectOfType<Bed>().EnqueueWakeUp();
				})
			);
		}
	}

	private void Dream () {
		dreamedLastSleep = true;
		lastDreamHour = Clock.TotalHours;
		// Dreams cycle from 2 through 5: a stored 5 plays "Dream 5" and stores 2. The stored value
		// is the next dream to play.
		var dream = GameState.Numbers.ContainsKey("Dream") ? GameState.Numbers["Dream"] : 2;
		var dreamscene = "Dream " + dream;
		Strings.SleepScene = Application.loadedLevelName;
		++dream;
		if(dream == 6) {
			dream = 2;
		}
		Director.Enqueue(
			ScreenFader.ScriptFadeOut(),
			4,
			ScriptEvent.Do(() => {
				SceneBridge.ChangeToScene(dreamscene);
			}),
			1,
			ScriptEvent.Do(() => {
				CameraSystem.SnapTo(Player.Dropsy.gameObject);
			}),
			ScreenFader.ScriptFadeIn(),
			ScriptEvent.Do(() => Director.Enqueue( // once the dream has played, wake in the bed's room
				4f,
				ScreenFader.ScriptFadeOut(),
				4,
				ScriptEvent.Do(() => SceneBridge.ChangeToScene(Strings.SleepScene)),
				1,
				ScriptEvent.Do(() => FindObjectOfType<Bed>().EnqueueWakeUp())
			))
		);
		GameState.Numbers["Dream"] = dream;
	}

	public void EnqueueWakeUp () {
		Director.Enqueue(
			ScriptEvent.Do(WakeupPrep),
			ScreenFader.ScriptFadeIn(),
			Player.Dropsy.manager.ScriptedPlayCustom(blanket == null ? "Stunned" : "Wake Up", () => {
				if(blanket != null) {
					blanket.GetComponent<SpriteRenderer>().enabled = true;
				}
			}),
			1f,
			ScriptEvent.Do(() => {
				Flags.DropsyIsTired = false;
				Flags.DropsyHasWokenUp = true;
				if(!Flags.DropsyHasBirdysMom && Flags.TrainedMousy) {
					EnqueueBirdyLeaves();
				}
			})
		);
	}

	private void WakeupPrep () {
		// By default companions are placed on the wake spot; only the first wake-up moves them off
		// to the side.
		var offscreenSpot = wakeupSpot.position;
		if(!Flags.FirstTimeWakingUp) {
			//First time waking up, ever. Start the game.
			Flags.FirstTimeWakingUp = true;
			Flags.TVIsOn = true;
			Clock.SkipForwardTo(TimeOfDay.Dawn);
			Clock.PauseTime = true;
			Eughh.IsAvailable = true;
			offscreenSpot = new Vector3(600f, 0f, 0f);
			// Keeps the fixed fallback if there is no default-entry bridge or its WalkOffPoint
			// lookup throws.
			try {
				var door = FindObjectsOfType<SceneBridge>().FirstOrDefault(b=>b.isDefaultEntryPoint);
				if(door != null) {
					offscreenSpot = door.transform.FindChild("WalkOffPoint").position;
				}
			}catch{}
			Player.Eughh.Enabled = true;
			Player.Eughh.shouldFollow = true;
		} else if(Flags.OpeningNight) {
			Clock.SkipForwardTo(TimeOfDay.Day);
		} else {
			// Sleeping at Dawn or Night wakes at Morning; any other time wakes at AfterNoon.
			Clock.SkipForwardTo(Clock.CurrentTime == TimeOfDay.Dawn || Clock.CurrentTime == TimeOfDay.Night ? TimeOfDay.Morning : TimeOfDay.AfterNoon);
		}
		
		if(Application.loadedLevelName.ToLower() !="bigtop living area" || !Flags.DadSickInside) 
			MusicPlayer.PlayMusic(wakeup);			// don't play this music in the "bigtop living area" scene if dad's sicky inside
			
		Player.Dropsy.walker.Stop();
		Player.Dropsy.transform.position = wakeupSpot.position;
		Player.Dropsy.walker.SetDirection(WakeupFacingLeft ? Directions.Left : Directions.Right);
		if(blanket != null) {
			blanket.GetComponent<SpriteRenderer>().enabled = false;
			blanket.transform.position = wakeupSpot.position;
		}
		CameraSystem.SnapTo(Player.Dropsy.transform.position);
		// Birdy is disabled here, before the placement below, so the Birdy.Enabled check skips it.
		if(!Flags.DropsyHasBirdysMom && Flags.TrainedMousy) {
			Birdy.IsAvailable = false;
			Player.Birdy.Enabled = false;
			Player.Birdy.gameObject.SetActive(false);
			Player.Birdy.shouldFollow = false;
		}

		if(Player.Eughh.Enabled) {
			Player.Eughh.transform.position = offscreenSpot;
		}
		if(Player.Mousy.Enabled) {
			Player.Mousy.transform.position = offscreenSpot;
		}
		if(Player.Birdy.Enabled) {
			Player.Birdy.transform.position = offscreenSpot;
		}
	}

	private void EnqueueBirdyLeaves () {
		Birdy.IsAvailable = false;
		Player.Birdy.Enabled = false;
		Player.Birdy.gameObject.SetActive(false);
		Player.Birdy.shouldFollow = false;
		Flags.BirdyAtMine = true;
		Player.Eughh.shouldFollow = false;
		Director.Enqueue(
			Player.Eughh.walker.ScriptWalkTo(companionSpot.position, companionSpot.position.x > transform.position.x ? Directions.Left : Directions.Right, () => {
				Player.Eughh.manager.PlayCustom("Bark");
			}),
			1f,
			Dialogue2.ScriptPlay("Find Birdy", GameObject.Find("Eughh")),
			0.5f,
			ScriptEvent.Do(() => {
				Player.Eughh.shouldFollow = true;
				Player.Eughh.manager.StopCustom();
			}),
			0.1f, Player.Dropsy.walker.ScriptWalkTo(Player.Dropsy.transform.position.x + 30f, Player.Dropsy.transform.position.y)
		);
	}
}
