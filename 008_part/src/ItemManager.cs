/*
 * Lazily built singleton holding one live Item per id. The constructor loads ItemConfig and
 * overlays saved counts and levels, and GetItem adds unknown ids on demand. Changes go through
 * AddItem or UpgradeItemTo, which save the item and dispatch an event. CloneItem gives detached
 * copies for rewards and prices.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 玩家的背包：物品表，数量和等级通过PlayerUtils保存
/// </summary>
public class ItemManager
{
    static ItemManager _instance;

    public static ItemManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ItemManager();
            }
            return _instance;
        }
    }

    Dictionary<int, Item> items = new Dictionary<int, Item>();

    ItemManager()
    {
        List<Item> table = new List<Item>();
        FileUtil.loadConfig("ItemConfig", ref table, null, false);
        foreach (Item item in table)
        {
            // Saved values win; the config's own numbers serve only as defaults.
            item.Count = PlayerUtils.GetInt("item_count_" + item.itemId, item.Count);
            item.Level = PlayerUtils.GetInt("item_level_" + item.itemId, item.Level);
            // A repeated itemId in the config replaces the earlier entry.
            items[item.itemId] = item;
        }
    }

    public Item GetItem(int itemId)
    {
        Item item;
        // An unknown id gets a blank Item with saved or zero numbers and empty text fields. It is
        // cached, so later calls return the same object.
        if (!items.TryGetValue(itemId, out item))
        {
            item = new Item();
            item.itemId = itemId;
            item.Count = PlayerUtils.GetInt("item_count_" + itemId, 0);
            item.Level = PlayerUtils.GetInt("item_level_" + itemId, 0);
            items[itemId] = item;
        }
        return item;
    }

    public Item GetItem(ItemID itemId)
    {
        return GetItem((int)itemId);
    }

    public void AddItem(int itemId, int count)
    {
        Item item = GetItem(itemId);
        // Nothing bounds the count here, and it may go negative; UseItem is the path that refuses
        // to go below zero.
        item.Count += count;
        item.Save();
        GameEventDispatcher.dispatcherEvent(this, new ItemCountChangeEvent((ItemID)itemId));
    }

    public void AddItem(ItemID itemId, int count)
    {
        AddItem((int)itemId, count);
    }

    public bool UseItem(int itemId, int count)
    {
        Item item = GetItem(itemId);
        // Example: holding 5, using 7 returns false and changes nothing; using 3 leaves 2 and
        // fires the change event.
        if (item.Count < count)
        {
            return false;
        }
        AddItem(itemId, -count);
        return true;
    }

    public bool UseItem(ItemID itemId, int count)
    {
        return UseItem((int)itemId, count);
    }

    public bool UseItemWithoutLog(int itemId, int count)
    {
        // Same effect as UseItem, including the save and the event.
        return UseItem(itemId, count);
    }

    public void UpgradeItem(int itemId, int levels)
    {
        // A relative change becomes an absolute target: level 2 plus 1 sets level 3.
        UpgradeItemTo(itemId, GetItem(itemId).Level + levels);
    }

    public void UpgradeItem(ItemID itemId, int levels)
    {
        UpgradeItem((int)itemId, levels);
    }

    public void UpgradeItemTo(int itemId, int level)
    {
        Item item = GetItem(itemId);
        // No upper or lower limit on level is checked here.
        item.Level = level;
        item.Save();
        GameEventDispatcher.dispatcherEvent(this, new ItemUpgradeEvent((ItemID)itemId));
    }

    public void UpgradeItemTo(ItemID itemId, int level)
    {
        UpgradeItemTo((int)itemId, level);
    }

    /// <summary>
    /// 表中该项的独立副本，用于奖励和价格
    /// </summary>
    public Item CloneItem(int itemId)
    {
        Item item = GetItem(itemId);
        return CloneItem(itemId, item.Count, item.Level);
    }

    public Item CloneItem(int itemId, int count)
    {
        return CloneItem(itemId, count, GetItem(itemId).Level);
    }

    public Item CloneItem(int itemId, int count, int level)
    {
        // Copies the display and price fields from the live item; count and level come from the
        // arguments.
        Item item = GetItem(itemId);
        Item clone = new Item();
        clone.itemId = itemId;
        clone.name = item.name;
        clone.spriteName = item.spriteName;
        clone.tag = item.tag;
        clone.description = item.description;
        clone.price = item.price;
        clone.quality = item.quality;
        clone.Count = count;
        clone.Level = level;
        return clone;
    }

    /// <summary>
    /// 持有的数量，格式为"itemId_count,itemId_count"
    /// </summary>
    public string GetItemDataString()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Item item in items.Values)
        {
            // Items with zero or negative counts are left out. Example: item 1 with 5 and item 7
            // with 2 give "1_5,7_2", in the order the dictionary enumerates.
            if (item.Count > 0)
            {
                if (sb.Length > 0)
                {
                    sb.Append(',');
                }
                sb.Append(item.itemId).Append('_').Append(item.Count);
            }
        }
        return sb.ToString();
    }
}
