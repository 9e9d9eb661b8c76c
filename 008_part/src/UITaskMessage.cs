/*
 * Serializable task row; packages are replaced with cloned items at load, and isComplete is
 * restored from saved data.
 */
using System.Collections.Generic;

/// <summary>
/// 任务礼包：过关后可以领取或购买
/// </summary>
[System.Serializable]
public class UITaskMessage
{
    public int taskId;
    public string spriteName = "";
    public string desMessage = "";
    public string giftPanelMessage = "";
    public int priceId;
    public List<Item> packages = new List<Item>();
    public bool isComplete;
}
