/*
 * Holds one chest's id, needed score and reward string, and turns that string into items through
 * ItemManager.instance.CloneItem.
 */
using System;
using System.Collections.Generic;

public class ActiveValueRewardConfig
{
    public int RewardId;
    public int NeedValue;
    public string Rewards;

    List<Item> rewardsList;

    public void ParseData()
    {
        rewardsList = ChangeStringToItems(Rewards);
    }

    public static List<Item> ChangeStringToItems(string str)
    {
        List<Item> rstList = new List<Item>();

        string[] rewards = str.Split(',');
        foreach (var c in rewards)
        {
            string[] items = c.Split('_');
            // "1_10,2_100" yields CloneItem(1,10) and CloneItem(2,100); a piece without an
            // underscore or a number throws.
            Item item = ItemManager.instance.CloneItem(int.Parse(items[0]), int.Parse(items[1]));

            rstList.Add(item);
        }
        return rstList;
    }

    public List<Item> GetParticipateRewards()
    {
        ParseData();
        return rewardsList;
    }
}
