/*
 * Recolours the sprite each frame from Clock.CurrentTime. Dawn, Dusk and Night each get their own
 * colour; any other time, Dream and None included, gets the day colour.
 */
using UnityEngine;

// Tints its character's sprite by the time of day.
public class DayNightTint : MonoBehaviour {
	public Color dayColor = Color.white;
	public Color eveningColor = Color.white;
	public Color nightColor = Color.white;
	public Color morningColor = Color.white;

	private SpriteRenderer spriteRenderer;

	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	void Update () {
		TimeOfDay time = Clock.CurrentTime;
		spriteRenderer.color =
			time == TimeOfDay.Dawn ? morningColor :
			time == TimeOfDay.Dusk ? eveningColor :
			time == TimeOfDay.Night ? nightColor :
			dayColor;
	}
}
