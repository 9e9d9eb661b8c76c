/*
 * Counts the boxes picked up during a level. LevelInit resets the count and AddBox raises it.
 * OpenTresureBox turns the count into random items for the box.
 */
using UnityEngine;

/// <summary>
/// 一局中拾取的宝箱；游戏结束时打开，每个给出服务器宝箱表中的一件物品
/// </summary>
public class ItemDropMgr
{
    static ItemDropMgr _instance;

    public static ItemDropMgr instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ItemDropMgr();
            }
            return _instance;
        }
    }

    int boxCount;

    public static void LevelInit()
    {
        instance.boxCount = 0;
    }

    public static void AddBox()
    {
        instance.boxCount++;
    }

    public void OpenTresureBox(IOpenTresureBox box)
    {
        Item[] items = new Item[3];
        Item[] table = ServerData.TresureBoxItemTable;
        // Picks one random table entry per box, up to three. Unused slots stay null, and every
        // slot stays null when the table is missing or empty.
        for (int i = 0; i < boxCount && i < items.Length && table != null && table.Length > 0; i++)
        {
            items[i] = table[Random.Range(0, table.Length)];
        }
        box.GetItems(items);
        box.SendCardToServer();
    }
}
