/// <summary>
/// 推送提供的内容；数值是PushItemConfig中的推送类型（PushItem.GetPushId）
/// </summary>
public enum PushBuyType
{
    none = 0,
    role = 1,
    roleLevel = 2,
    equip = 3,
    specialWeapon = 4,
    weaponLevel = 5,
    eggPet = 6,
    evelutePet = 7,
    weapon = 8,
    weaponUpgrade = 9,
    /// <summary>
    /// Values jump from 9 to 101 and 201, so they are not contiguous indices.
    /// </summary>
    card = 101,
    power = 102,
    property = 201,
}
