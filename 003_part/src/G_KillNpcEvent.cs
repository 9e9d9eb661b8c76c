/// <summary>
/// Game event with no payload, constructed with its Tag string.
/// </summary>
public class G_KillNpcEvent : GameEvent {

    public const string Tag = "G_KillNpcEvent";

    public G_KillNpcEvent() : base(Tag) {
    }
}
