/// <summary>
/// Game event with no payload, constructed with its Tag string.
/// </summary>
public class G_GameStatusEvent : GameEvent {
    public const string Tag = "G_GameStatusEvent";
    public G_GameStatusEvent() : base(Tag) {

    }
}
