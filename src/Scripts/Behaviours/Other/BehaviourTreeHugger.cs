/*
 * Shows a tree whose sprite reflects a saved happiness value that grows by one when it is hugged,
 * at most once per 24 clock hours.
 */
using UnityEngine;

public class BehaviourTreeHugger: MonoBehaviour, IHandleEvents
{

	public Sprite[] sprites;
	private SpriteRenderer spriteRenderer;
	/// <summary>
	/// Static, so the limit is shared by every tree and survives scene reloads. Starting at -24
	/// lets the first hug count once TotalHours is at least 0.
	/// </summary>
	private static int lastHugHour = -24;
	int Happiness { 
		get { return GameState.GetNumber("Tree Happiness"); } 
		set { 
			// Clamped to the sprite range, so with 4 sprites a value of 7 is stored as 3 and -1 as
			// 0.
			if (value < 0) {
				value = 0;
			}
			if (value > this.sprites.Length - 1) {
				value = this.sprites.Length - 1;
			}
			GameState.SetNumber("Tree Happiness", value);
			this.spriteRenderer.sprite = this.sprites[value];
		} }

	void Awake() {
		this.spriteRenderer = GetComponent<SpriteRenderer>();
		// Reassigning the stored value runs the setter, which clamps it and applies the matching
		// sprite on load.
		this.Happiness = this.Happiness;
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type == "Arrive" && action == "Hug") {
			Director.Enqueue(
				Player.Dropsy.manager.ScriptedPlayCustom("Hug Success Side"),
				ScriptEvent.Do(() => {
					Dropsy.SoundHug();
					Flags.HuggedSadTree = true;
					// Example: a hug at hour 10 raises happiness, and the next raise needs
					// TotalHours of 34 or more.
					if (Clock.TotalHours - lastHugHour >= 24) {
						this.Happiness++;
						lastHugHour = Clock.TotalHours;
					}
				})
			);
			Flags.HuggedSadTree = true;
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;

	}
}
