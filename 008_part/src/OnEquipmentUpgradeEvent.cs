/// <summary>
/// A GameEvent under this class's Tag string that carries one equipment id.
/// </summary>
public class OnEquipmentUpgradeEvent : GameEvent
{
    public const string Tag = "OnEquipmentUpgradeEvent";
    public int EquipId;

    public OnEquipmentUpgradeEvent(int equipId) : base(Tag)
    {
        EquipId = equipId;
    }
}
