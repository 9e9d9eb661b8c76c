/// <summary>
/// Payload-free event whose Tag string lacks the G_ prefix of its class name.
/// </summary>
public class G_TimeRemainChangeEvent : GameEvent {
    public const string Tag = "TimeRemainChangeEvent";
    public G_TimeRemainChangeEvent() : base(Tag) {

    }
}
