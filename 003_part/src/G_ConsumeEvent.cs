 /// <summary>
 /// Game event carrying the consumed item id under its Tag string.
 /// </summary>
 public class G_ConsumeEvent : GameEvent {
    public const string Tag = "G_ConsumeEvent";
    public int itemId;
    public G_ConsumeEvent(int consumeItemId) : base(Tag) {
        this.itemId = consumeItemId;
    }
}
