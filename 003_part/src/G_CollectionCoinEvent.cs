/// <summary>
/// Game event with no payload, constructed with its Tag string.
/// </summary>
public class G_CollectionCoinEvent : GameEvent {
    public const string Tag = "G_CollectionCoinEvent";
    public G_CollectionCoinEvent() : base(Tag) {

    }
}
