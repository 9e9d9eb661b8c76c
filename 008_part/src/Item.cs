using System;

// An entry of the item table (Resources/config/ItemConfig) with the player's count and level of it.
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
        PlayerUtils.Save("item_count_" + itemId, Count);
        PlayerUtils.Save("item_level_" + itemId, Level);
    }
}
