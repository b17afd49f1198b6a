// Clock names Morning, Afternoon, Sunset and Evening; the rest of the game says Dawn, Day, Dusk and Night.
public enum TimeOfDay
{
	None,
	Morning,
	Afternoon,
	Sunset,
	Evening,
	Dream,
	Dawn = Morning,
	Day = Afternoon,
	AfterNoon = Afternoon,
	Midday = Afternoon,
	Dusk = Sunset,
	Night = Evening
}
