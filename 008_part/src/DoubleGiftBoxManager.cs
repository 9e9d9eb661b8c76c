/*
 * Decides, per gift push page, whether to pop up the double gift box, using a server string that
 * is parsed once into per-page settings. TryShow loads this config lazily and stops if the tagged
 * charge item is missing or has already been paid for. It then applies a show cap and a percentage
 * roll before opening DoubleGiftBoxUI.
 */
using UnityEngine;
using System.Collections.Generic;

class DoubleGiftBoxItem
{
    public int pageId;
    public int giftType;
    public int showRate;
    public int showTime;
}

public class DoubleGiftBoxManager
{
    static DoubleGiftBoxManager _instance = null;
    public static DoubleGiftBoxManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DoubleGiftBoxManager();
            }
            return _instance;
        }
    }

    Dictionary<GiftPushPageId, DoubleGiftBoxItem> configs = new Dictionary<GiftPushPageId, DoubleGiftBoxItem>();

    public string giftTag = "newPlayerGift";
    /// <summary>
    /// Counts shows across all pages for the singleton's lifetime and is compared against each
    /// page's own showTime.
    /// </summary>
    int alreadyShowTimes = 0;

    private DoubleGiftBoxManager()
    {
        
    }

    private void TryReadServerConfig()
    {
        // On iOS nothing is parsed, so configs stays empty and TryShow never opens the box.
        if (DataController.IsIos)
        {
            return;
        }

        if (configs != null && configs.Count > 0)
            return;
        string str = ServerData.GetStringParam("DoubleGiftBox", "");
        if (string.IsNullOrEmpty(str)) return;
        // Entries are comma-separated giftType_pageId_showRate_showTime groups, e.g. 2_3_40_1. A
        // later entry with the same pageId replaces the earlier one.
        string[] items = str.Split(',');
        foreach (var item in items)
        {
            string[] vals = item.Split('_');
            var config = new DoubleGiftBoxItem();
            int.TryParse(vals[0], out config.giftType);
            int.TryParse(vals[1], out config.pageId);
            int.TryParse(vals[2], out config.showRate);
            int.TryParse(vals[3], out config.showTime);
            configs[(GiftPushPageId)config.pageId] = config;
        }
    }

    public void TryShow(GiftPushPageId pageId)
    {
        TryReadServerConfig();

        DoubleGiftBoxItem config = null;
        bool allGot = false;
        ChargeItem item = PaymentManager.instance.FindChargeItemByTag(giftTag);
        if (item == null)
        {
            allGot = true;
        }
        else
        {
            allGot = PaymentManager.instance.GetPaySuccessTimes(item.content[0].chargeId) > 0;
        }
        if (allGot) return;
        if (configs.TryGetValue(pageId, out config))
        {
            if (config != null)
            {
                if (alreadyShowTimes >= config.showTime)
                    return;
                // Range(0, 100) yields 0 to 99. A showRate of 40 passes on 40 of 100 values, 0
                // never passes, and 100 always passes.
                int ran = Random.Range(0, 100);
                if (ran >= config.showRate)
                    return;
                // Both branches start on the free page. Type 1 queues no gift, so the free page
                // repeats as the last page; any other type moves on to the paid page.
                if (config.giftType == 1)
                {
                    DoubleGiftBoxUI.Show(pageId, false, true);
                }
                else
                {
                    DoubleGiftBoxUI.Show(pageId, true, true);
                }
                alreadyShowTimes++;
            }
        }

    }

}
