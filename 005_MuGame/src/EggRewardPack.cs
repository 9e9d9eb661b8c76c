/*
 * Config record for an egg reward pack; Parse turns content into parallel item and rate arrays.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// 开蛋奖励包: content 为 物品ID_数量_概率, 以逗号分隔
/// </summary>
[Serializable]
public class EggRewardPack
{
    public int id;
    public string content = "";

    /// <summary>
    /// XmlIgnore keeps the parsed arrays out of the XML, so they exist only after Parse.
    /// </summary>
    [XmlIgnore]
    public Item[] EggItems;

    [XmlIgnore]
    public int[] EggRate;

    public void Parse()
    {
        // Every entry needs three integer parts, so empty content or a malformed entry makes
        // int.Parse throw; for example "5_2_30" gives item 5, count 2, rate 30.
        string[] arr = content.Split(',');
        EggItems = new Item[arr.Length];
        EggRate = new int[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            string[] smallArr = arr[i].Split('_');
            EggItems[i] = ItemManager.instance.CloneItem(int.Parse(smallArr[0]), int.Parse(smallArr[1]));
            EggRate[i] = int.Parse(smallArr[2]);
        }
    }
}
