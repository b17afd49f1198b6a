/// <summary>
/// Receives named events such as Click or Arrive, with their action.
/// </summary>
public interface IHandleEvents
{
	EventResponse HandleEvent(string type, string action);
}
