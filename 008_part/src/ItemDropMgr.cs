using UnityEngine;

// The treasure boxes picked up in a run; opened at game over, each gives an item of the server's box table.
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
        for (int i = 0; i < boxCount && i < items.Length && table != null && table.Length > 0; i++)
        {
            items[i] = table[Random.Range(0, table.Length)];
        }
        box.GetItems(items);
        box.SendCardToServer();
    }
}
