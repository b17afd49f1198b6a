/// <summary>
/// Eight facings, plus None for a walk that asks no final facing.
/// </summary>
public enum Directions
{
	None,
	Up,
	UpRight,
	Right,
	DownRight,
	Down,
	DownLeft,
	Left,
	UpLeft
}
