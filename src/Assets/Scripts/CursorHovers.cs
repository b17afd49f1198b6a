// The cursor plays the animation strip named after the value.
public enum CursorHovers
{
	Cross,
	Arrow,
	Hand,
	Exit
}
