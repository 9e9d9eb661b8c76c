/*
 * Implements UIAssistToolsInterface by forwarding upgrade, evolution and enchant item records,
 * each with an optional target level defaulting to 0, to DataController. Calls are dropped while
 * DataController.instance is null.
 */
using UnityEngine;

public class UIAssistInf : UIAssistToolsInterface
{
    public void SaveUpgradeItemId(int _itemId, int _toLevel = 0)
    {
        if (DataController.instance != null)
        {
            DataController.instance.SaveUpgradeItemId(_itemId, _toLevel);
        }
    }

    public void SaveEvolutionItemId(int _itemId, int _toLevel = 0)
    {
        if (DataController.instance != null)
        {
            DataController.instance.SaveEvolutionItemId(_itemId, _toLevel);
        }
    }

    public void SaveEnchantItemId(int _itemId, int _toLevel = 0)
    {
        if (DataController.instance != null)
        {
            DataController.instance.SaveEnchantItemId(_itemId, _toLevel);
        }
    }
}
