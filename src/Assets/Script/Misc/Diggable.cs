/*
 * A dig spot. Arriving with Eughh plays the Dig animation, then Revealed plays a sound, sets
 * DigFlag and hides the object. A plain click makes Dropsy shrug while Eughh barks and says "I Can
 * Dig!". Update hides the object whenever DigFlag is already set, and it disables clicking while
 * Mousy or Birdy is the current player.
 */
using UnityEngine;
using System;

public class Diggable : MonoBehaviour, IHandleEvents {
	public string DigFlag;
	private Clickable clickable;
	public AudioClip revealSound;
	
	void Awake () {
		clickable = gameObject.GetComponent<Clickable>();
	}
	
	void Update () {
		if (!String.IsNullOrEmpty(DigFlag) && Flags.Get(DigFlag)) {
			gameObject.SetActive(false);
		}
		
		if (clickable != null) {
			clickable.Disabled = Player.Current == Player.Mousy || Player.Current == Player.Birdy;
		}
	}
	
	public EventResponse HandleEvent (string type, string action) {
		if (type == "Arrive") {
			if (action == "Click") {
				Player.Dropsy.EnqueueShrug ();
				Director.Enqueue (
					ScriptEvent.Do(() => {
						Player.Eughh.manager.PlayCustom("Bark");
					}),
					Dialogue2.ScriptPlay("I Can Dig!", Player.Eughh.gameObject));
			}
			else if (action == "Eughh") {
				Director.Enqueue (
					Player.Eughh.manager.ScriptedPlayCustom("Dig"), ScriptEvent.Do(Revealed));
			}
			else {
				Player.FireEvent("Shrug", null);
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
	
	private void Revealed () {
		if (revealSound != null) {
			SoundPlayer.PlayClip(revealSound);
		}
		Flags.Set(DigFlag, true);
		gameObject.SetActive(false);
	}
}
