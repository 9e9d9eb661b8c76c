/// <summary>
/// Listener signature for GameEventDispatcher, taking the sender object and the event.
/// </summary>
public delegate void OnGameEvent(object sender, GameEvent evt);
