/// <summary>
/// Collects the Tag constants of three event classes under shorter names in one place.
/// </summary>
public static class GameEventLibrary
{
    public const string ItemCountChangeEvent = global::ItemCountChangeEvent.Tag;
    public const string ItemUpgradeEvent = global::ItemUpgradeEvent.Tag;
    public const string OnEquipmentUpgradeEvent = global::OnEquipmentUpgradeEvent.Tag;
}
