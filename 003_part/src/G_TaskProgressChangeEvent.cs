/// <summary>
/// Game event with no payload, constructed with its Tag string.
/// </summary>
public class G_TaskProgressChangeEvent : GameEvent {

    public const string Tag = "G_TaskProgressChangeEvent";

    public G_TaskProgressChangeEvent() : base(Tag) {

    }
}
