/// <summary>
/// What the cursor asks of a hotspot: its hover look and its click handling.
/// </summary>
public interface IClickable
{
	bool Disabled { get; }
	CursorHovers CursorHoverAnimation { get; }
	bool OverrideCursorAnimation { get; }
	bool OnMouseDown { get; }
	bool HandleClick(string action);
}
