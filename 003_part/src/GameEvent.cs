/// <summary>
/// Base event; the parameterless constructor names the event after the runtime subclass type.
/// </summary>
public class GameEvent
{
	public string eventName;

	public GameEvent()
	{
		eventName = GetType().Name;
	}

	public GameEvent(string name)
	{
		eventName = name;
	}
}
