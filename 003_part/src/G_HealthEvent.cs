/// <summary>
/// Game event with no payload, constructed with its Tag string.
/// </summary>
public class G_HealthEvent : GameEvent {

    public const string Tag = "G_HealthEvent";

    public G_HealthEvent() : base(Tag) {

    }
}
