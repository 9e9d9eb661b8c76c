/// <summary>
/// Event under Tag carrying the id whose item count changed.
/// </summary>
public class ItemCountChangeEvent : GameEvent
{
    public const string Tag = "ItemCountChangeEvent";
    public ItemID itemId;

    public ItemCountChangeEvent(ItemID itemId) : base(Tag)
    {
        this.itemId = itemId;
    }
}
