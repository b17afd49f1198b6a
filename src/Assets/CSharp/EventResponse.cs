/// <summary>
/// Whether an event handler took the event or let it pass.
/// </summary>
public enum EventResponse
{
	Handled,
	Unhandled
}
