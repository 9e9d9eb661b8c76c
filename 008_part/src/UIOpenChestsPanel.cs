/*
 * After a level the player picks one of the chests, and chest 7 is reserved for VIP players.
 * initPage loads the rewards from EndlessManager, indexed by chestId minus one. Confirming a
 * normal chest's reward tip runs ClickCallback, which reveals the chests and shows the buy-all
 * button. The VIP chest opens only itself. A successful purchase grants the chests that were not
 * picked, plus the VIP reward unless it was already taken.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIOpenChestsPanel : MonoBehaviour
{

    const string Name = "UIOpenChestsPanel";
    static UIOpenChestsPanel instance;

    int priceId = 65;
    public GameObject TipA;
    public GameObject TipB;
    public GameObject BtnGetAll;
    public List<UIOpenChestItem> Chests;
    public PriceItem Price;

    private List<Item> rewards;
    /// <summary>
    /// Set once the chests are revealed; ClosePanel ignores requests until then.
    /// </summary>
    private bool closeFlag = false;
    private int selectId = -1;
    private bool vipHasGot = false;
    private int lastSelectId = -1;

    void Awake()
    {
        instance = this;
    }

    public static void Show(  int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    void initPage()
    {
        closeFlag = false;
        vipHasGot = false;
        lastSelectId = -1;
        rewards = EndlessManager.instance.GetPushChestRewards();
        foreach (UIOpenChestItem item in Chests)
        {
            item.InitChest();
        }
        TipA.SetActive(true);
        TipB.SetActive(false);
        BtnGetAll.SetActive(false);
    }
    public void OnClickChest(int chestId)
    {
        MusicManager.instance.PlayLevelChestSound();
        selectId = chestId;

        if (chestId == 7)
        {
            int vipLevel = VipManager.instance.getVipLevel();
            if (vipLevel > 0)
            {
                // rewards[6] is chest 7's reward.
                UIGetItemTipsPanel.Show(rewards[chestId - 1], ClickVIPCallback, 900);
                AldeniaManager.instance.logSender.SendPageLog(false, "关卡结束开宝箱界面", "VIP专属宝箱按钮", "VIPLevel_" + vipLevel);
            }
            else
            {
                // Players without VIP get a gift purchase panel instead of the reward.
                LevelChestGiftConfig giftCfg = EndlessManager.instance.GetChestGiftCfgByID(5);
                UIChestGiftPanel.Show(giftCfg, PayPos.PushChestPanel, null, 1000);
            }
        }
        else
        {
            UIGetItemTipsPanel.Show(rewards[chestId - 1], ClickCallback, 900);
            lastSelectId = chestId;
        }
    }

    void ClickVIPCallback()
    {
        if (!vipHasGot)
        {
            vipHasGot = true;
            Chests[6].OpenChest(rewards[6],true);
        }
    }

    public void ClickCallback()
    {
        // A VIP player who has not opened chest 7 keeps it closed, so every chest but the last is
        // revealed; otherwise all of them are.
        int Count = (VipManager.instance.getVipLevel() > 0 && !vipHasGot) ? Chests.Count - 1 : Chests.Count;
        closeFlag = true;
        for (int i = 0; i < Count; i++)
        {
            Chests[i].OpenChest(rewards[i], Chests[i].ChestId == selectId);
        }
        TipA.SetActive(false);
        TipB.SetActive(true);
        BtnGetAll.SetActive(true);
        Price.Refresh(priceId);
    }

    public void ClosePanel()
    {
        if (closeFlag)
        {
            Hide();
        }
    }


    public void OnGetAllClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "关卡结束开宝箱界面", "全部购买按钮", "");
        PayTools.BuyItem(1520, priceId, 1, PayPos.PushChestPanel, buyResult);
    }
    void buyResult(bool success)
    {
        if (success)
        {
            string text = "获得";
            int j = 0;
            // The loop stops before the last chest, which is handled below. The picked chests are
            // skipped, and j counts granted rewards so the alert breaks to a new line after every
            // second one.
            for (int i = 0; i < Chests.Count - 1 ; i++)
            {
                if (Chests[i].ChestId==selectId || Chests[i].ChestId==lastSelectId)
                {
                    continue;
                }
                ItemManager.instance.AddItem(rewards[i].itemId, rewards[i].Count);
                j++;
                text += rewards[i].name + "×" + rewards[i].Count + ((j % 2 == 0) ? "\n" : "  ");
            }
            // The last reward is granted here only if it was not already opened through
            // ClickVIPCallback.
            if (!vipHasGot)
            {
                ItemManager.instance.AddItem(rewards[6].itemId, rewards[6].Count);
                text += rewards[6].name + "×" + rewards[6].Count;
            }
            UIManager.instance.showAlertTip(text);
            Hide();
        }
    }
}
