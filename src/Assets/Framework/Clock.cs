/*
 * Keeps the game clock as static state: a running hour count from which the hour of day, the day
 * count and a TimeOfDay band are derived, with an override taking precedence over the band. The
 * component shows the sprite for the current hour and slides between open, closed and hidden
 * heights. IncrementHour also keeps the clock shown for five seconds through the shared openTime
 * countdown.
 */
using UnityEngine;

public class Clock : MonoBehaviour
{
	const float OPEN_Y = 74;
	const float CLOSED_Y = 88;
	const float HIDDEN_Y = 104;

	private SpriteRenderer spriteRenderer;

	private Sprite[] hourSprites;
	
	private static TimeOfDay TimeOverride = TimeOfDay.None;

	public static bool PauseTime;
	
	/// <summary>
	/// Bands by hour: 5–7 Morning, 8–16 Afternoon, 17–19 Sunset, 20–4 Evening; a set override wins
	/// over all of them.
	/// </summary>
	public static TimeOfDay CurrentTime
	{
		get
		{
			if (TimeOverride != TimeOfDay.None) return TimeOverride;
			
			TimeOfDay time =
				HourOfDay == 0 ? TimeOfDay.Evening :
				HourOfDay == 1 ? TimeOfDay.Evening :
				HourOfDay == 2 ? TimeOfDay.Evening :
				HourOfDay == 3 ? TimeOfDay.Evening :
				HourOfDay == 4 ? TimeOfDay.Evening :
				HourOfDay == 5 ? TimeOfDay.Morning :
				HourOfDay == 6 ? TimeOfDay.Morning :
				HourOfDay == 7 ? TimeOfDay.Morning :
				HourOfDay == 8 ? TimeOfDay.Afternoon :
				HourOfDay == 9 ? TimeOfDay.Afternoon :
				HourOfDay == 10 ? TimeOfDay.Afternoon :
				HourOfDay == 11 ? TimeOfDay.Afternoon :
				HourOfDay == 12 ? TimeOfDay.Afternoon :
				HourOfDay == 13 ? TimeOfDay.Afternoon :
				HourOfDay == 14 ? TimeOfDay.Afternoon :
				HourOfDay == 15 ? TimeOfDay.Afternoon :
				HourOfDay == 16 ? TimeOfDay.Afternoon :
				HourOfDay == 17 ? TimeOfDay.Sunset :
				HourOfDay == 18 ? TimeOfDay.Sunset :
				HourOfDay == 19 ? TimeOfDay.Sunset :
				HourOfDay == 20 ? TimeOfDay.Evening :
				HourOfDay == 21 ? TimeOfDay.Evening :
				HourOfDay == 22 ? TimeOfDay.Evening :
				HourOfDay == 23 ? TimeOfDay.Evening :
				HourOfDay == 24 ? TimeOfDay.Evening :
				TimeOfDay.Dream;
			
			return time;
		}
	}
	
	/// <summary>
	/// Wraps negative totals into 0–23: -1 gives (-1 % 24 + 24) % 24 = 23.
	/// </summary>
	public static int HourOfDay { get { return (TotalHours % 24 + 24) % 24; } }
	
	public static int TotalHours { get; set; }

	public static int TotalDays { get { return TotalHours / 24; } }
	
	
	private void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		
		hourSprites = new Sprite[24];
		for (int i = 0; i < 24; i++)
		{
			hourSprites[i] = Resources.Load<Sprite>("Graphics/Interface/Clock/clock" + i);
		}
	}

	private void Update()
	{
		spriteRenderer.sprite = hourSprites[HourOfDay];
		
		UpdatePosition();
	}

	/// <summary>
	/// Seconds left to keep the clock shown; the toolbar's countdown can only raise it, never lower
	/// it.
	/// </summary>
	private static float openTime;
	
	private void UpdatePosition()
	{
		if (Toolbar.openTime > openTime) openTime = Toolbar.openTime;
		
		if (openTime > 0) openTime -= Time.deltaTime;
		
		bool open = openTime > 0 || Toolbar.open || Toolbar.ForceOpen;
		
		int cameraX = ((int)CameraSystem.Aperture.x == 160 ? 132 : (int)CameraSystem.Aperture.x == 144 ? 120 : (int)CameraSystem.Aperture.x == 135 ? 108 : (int)CameraSystem.Aperture.x == 120 ? 96 : (int)CameraSystem.Aperture.x == 112 ? 91 : 132);
		
		// Inventory or options open hides the clock; otherwise it is open while the countdown or
		// toolbar says so, hidden when control is blocked, and closed the rest of the time.
		float y = InventoryWindow.IsOpen || OptionsWindow.IsOpen ? HIDDEN_Y : (open ? OPEN_Y : (Director.BlockControl ? HIDDEN_Y : (!open ? CLOSED_Y : OPEN_Y)));
		
		if (Cursor.TouchMode)
		{
			y = Application.loadedLevelName == "Dream 1" ? HIDDEN_Y : OPEN_Y;
		}
		
		if (Toolbar.ForceHide || Application.loadedLevelName.ToLower() == "credits") y = HIDDEN_Y;
		
		// x snaps to the new position while y eases toward the target by a factor of 10 ×
		// deltaTime per frame.
		transform.localPosition = new Vector3(cameraX, Mathf.Lerp(transform.localPosition.y, y, 10 * Time.deltaTime), transform.localPosition.z);
	}
	
	public static void IncrementHour()
	{
		if (!PauseTime &&
		    Flags.DadGoneToWork && Flags.DropsyHasDirtySock && !Flags.PoliceChase)
		{
			TotalHours++;
			
			openTime = 5;
		}
	}
	
	public static void SkipForwardTo(TimeOfDay time)
	{
		if (time == TimeOfDay.None) return;
		
		// Steps one hour at a time until the band matches; for example, going from hour 18
		// (Sunset) to Morning takes 11 steps and ends at hour 5.
		while (CurrentTime != time)
		{
			TotalHours++;
		}
	}
	
	public static void SkipBackwardTo(TimeOfDay time)
	{
		if (time == TimeOfDay.None) return;
		
		while (CurrentTime != time)
		{
			TotalHours--;
		}
	}
	
	public static void AddHours(int amount) { TotalHours += amount; }
}
