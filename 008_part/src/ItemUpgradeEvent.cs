/// <summary>
/// Event under Tag carrying the id whose item level changed.
/// </summary>
public class ItemUpgradeEvent : GameEvent
{
    public const string Tag = "ItemUpgradeEvent";
    public ItemID itemId;

    public ItemUpgradeEvent(ItemID itemId) : base(Tag)
    {
        this.itemId = itemId;
    }
}
