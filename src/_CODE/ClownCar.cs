/*
 * Keeps the car only in the scene named by Strings.ClownCarScene. Arriving through the "Car"
 * bridge point places the player and companions at its walk-to point. Arriving on the car plays a
 * hug animation that sets HuggedClownCar, or opens the world map for any other action.
 */
using UnityEngine;

public class ClownCar : MonoBehaviour, IHandleEvents {
	private Vector3 walkToPoint;

	public void Awake () {
		// Read before the object may be deactivated, since Unity does not call Start on an
		// inactive object.
		walkToPoint = transform.FindChild("WalkToPoint").position;
		if(Strings.ClownCarScene != Application.loadedLevelName) {
			gameObject.SetActive(false);
		}
	}

	public void Start () {
		if(SceneBridge.BridgePointToUse == "Car") {
			Player.Dropsy.transform.position = walkToPoint;
			Player.Eughh.transform.position = walkToPoint;
			Player.Birdy.transform.position = walkToPoint;
			Player.Mousy.transform.position = walkToPoint;
			Player.Dropsy.walker.SetDirection(Directions.Down);
			CameraSystem.Follow(Player.Dropsy.transform, true);
		}
	}

	public EventResponse HandleEvent (string type, string action) {
		if(type == "Arrive") {
			if(action == "Hug") {
				HugCar();
			} else {
				WorldMap.Show(string.Empty);
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void HugCar () {
		Director.Enqueue(
			Player.Dropsy.GetComponent<AnimationManager>().ScriptedPlayCustom("Hug Success Side", () => {
				Flags.HuggedClownCar = true;
			})
		);
	}
}
