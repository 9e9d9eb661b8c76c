/*
 * Holds the table fields plus the player's count and level for one item.
 */
using System;

/// <summary>
/// 物品表（Resources/config/ItemConfig）中的一项，带玩家持有它的数量和等级
/// </summary>
[Serializable]
public class Item
{
    public int itemId;
    public string name = "";
    public string spriteName = "";
    public string tag = "";
    public string description = "";
    public int price;
    public int quality;
    public int Count;
    public int Level;

    public void Save()
    {
        // These keys match the ones ItemManager reads back, so saved values override the table
        // defaults.
        PlayerUtils.Save("item_count_" + itemId, Count);
        PlayerUtils.Save("item_level_" + itemId, Level);
    }
}
