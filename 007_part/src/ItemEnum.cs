/// <summary>
/// 怪物掉落的物品id
/// </summary>
public enum ItemEnum
{
    DIAMOND = ItemID.Diamond,
    GOLD = ItemID.Coin,
    RMB = ItemID.MonsterFee,
}
