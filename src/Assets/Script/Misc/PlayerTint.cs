using UnityEngine;
using System;

/// <summary>
/// Picks the colour for Clock's current time of day. Then, only while every FlagsMustBeOn is set
/// and no FlagsMustBeOff is set, it applies that colour to each enabled character and disables its
/// DayNightTint so the colour is not overwritten.
/// </summary>
public class PlayerTint : MonoBehaviour {
	public string[] FlagsMustBeOn;
	public string[] FlagsMustBeOff;
	
	public Color dayColor = Color.white;
	public Color eveningColor = Color.white;
	public Color nightColor = Color.white;
	public Color morningColor = Color.white;
	
	private Color tint = Color.white;
	
	void Awake() {	
	}
	
	void Update () {
		if (Clock.CurrentTime == TimeOfDay.Day) { tint = dayColor; }
		if (Clock.CurrentTime == TimeOfDay.Dusk) { tint = eveningColor; }
		if (Clock.CurrentTime == TimeOfDay.Night) { tint = nightColor; }
		if (Clock.CurrentTime == TimeOfDay.Dawn) { tint = morningColor; }
			
		// The tint is chosen before the flag checks, so it is already current on the frame the
		// flags first allow it.
		foreach (string flag in FlagsMustBeOn) {
			if (!Flags.Get(flag)) {
				return;
			}
		}
		foreach (string flag in FlagsMustBeOff) {
			if (Flags.Get(flag)) {
				return;
			}
		}
		
		// Nothing here turns DayNightTint back on, so once the flags stop matching, the characters
		// keep the last tint applied.
		if (Player.Dropsy.Enabled) {
			Player.Dropsy.GetComponentInChildren<DayNightTint>().enabled = false;
			Player.Dropsy.spriteRenderer.color = tint;
		}
		if (Player.Eughh.Enabled) {
			Player.Eughh.GetComponentInChildren<DayNightTint>().enabled = false;
			Player.Eughh.spriteRenderer.color = tint;
		}
		if (Player.Birdy.Enabled) {
			Player.Birdy.GetComponentInChildren<DayNightTint>().enabled = false;
			Player.Birdy.spriteRenderer.color = tint;
		}
		if (Player.Mousy.Enabled) {
			Player.Mousy.GetComponentInChildren<DayNightTint>().enabled = false;
			Player.Mousy.spriteRenderer.color = tint;
		}
		// A substring match, so any level whose name contains "Dream" also tints three named scene
		// objects, which must be found by GameObject.Find.
		if (Application.loadedLevelName.Contains ("Dream")) {
            SpriteRenderer spriteRendA = GameObject.Find("Gate Keeper Mouth").GetComponent<SpriteRenderer>();
			SpriteRenderer spriteRendC = GameObject.Find ("Gate Keeper Tongue").GetComponent<SpriteRenderer>();
			GameObject.Find ("FrontLayer").GetComponent<SpriteRenderer>().color = spriteRendA.color = spriteRendC.color = tint;
		}
	}
}
