/*
 * Shows reward items in a pooled grid and, on confirm or close, credits them to ItemManager and
 * reports the outcome through an optional callback. Show opens the panel through UIManager and
 * clears the previous fragment, rewards and tip lines. initPage then fills the grid by reusing
 * inactive BeastRewardItem rows or instantiating new ones. In addRewards, reward ids 1040–1044
 * either accumulate toward the mapped item or turn into coins. Hide deactivates every pooled row
 * so the next Show can reuse them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBeastRewardPanel : MonoBehaviour
{
    private const string Name = "UIBeastRewardPanel";
    /// <summary>
    /// Set in Awake; Show and Hide dereference it, so the panel must have woken before they run.
    /// </summary>
    static UIBeastRewardPanel instance;

    public GameObject Container;
    public GameObject RewardPrefab;
    public UIGrid RewardGrid;

    public UILabel TitleLab;
    public UILabel BtnNameLbl;

    /// <summary>
    /// Coins per fragment unit: a fragment with Count 3 yields 3 × 2000 = 6000 coins.
    /// </summary>
    public int ExchangeCoinNum = 2000;

    /// <summary>
    /// Row pool; Hide deactivates rows, CreateReward reactivates them, and none are destroyed.
    /// </summary>
    List<BeastRewardItem> tempList = new List<BeastRewardItem>();
    List<Item> rewards = new List<Item>();

    CallBack_Void_B callbackV_B;

    Item fragment;
    OpenChestRewardFrom from;

    /// <summary>
    /// When false, neither button grants anything; OnConfirm also shows no tip.
    /// </summary>
    bool addRewardFlag = true;
    
    List<string> tipsStrs = new List<string>();
    private void Awake()
    {
        instance = this;
    }

    public static void Show(List<Item> _items, bool addReward, string title, string btnName, BeastRewardItemBg rewardBg, OpenChestRewardFrom from, CallBack_Void_B callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(UIBeastRewardPanel.Name, depth);
        instance.fragment = null;
        instance.rewards.Clear();
        instance.tipsStrs.Clear();
        instance.initPage(_items, addReward, title, btnName, rewardBg, from, callback);
    }

    public static void Hide()
    {
        instance.hideAllRewards();
        UIManager.instance.HidePanel(Name, false);
    }

    void initPage(List<Item> _items, bool addReward, string title, string btnName, BeastRewardItemBg bg, OpenChestRewardFrom from, CallBack_Void_B callback)
    {
        TitleLab.text = title;
        BtnNameLbl.text = btnName;
        // Keeps a reference to the caller's list; no copy is made.
        rewards = _items;
        addRewardFlag = addReward;
        callbackV_B = callback;
        this.from = from;
        for (int i = 0; i < rewards.Count; i++)
        {
            CreateReward(rewards[i], bg);
        }
        RewardGrid.Reposition();
    }

    void CreateReward(Item _item, BeastRewardItemBg bg)
    {
        // Reuses the first inactive row. A new prefab instance is added only when every pooled row
        // is active.
        foreach (var item in tempList)
        {
            if (!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                item.Show(_item, bg);
                return;
            }
        }

        var go = NGUITools.AddChild(Container, RewardPrefab);
        var script = go.GetComponent<BeastRewardItem>();
        script.Show(_item, bg);
        tempList.Add(script);
    }

    void exchangeCoin()
    {
        //有碎片后，兑换金币
        if (fragment != null)
        {
            // Text and amount both scale with the fragment count.
            var str = fragment.name + "已兑换为" + ExchangeCoinNum * fragment.Count + "金币";
            ItemManager.instance.AddItem(ItemID.COIN, ExchangeCoinNum * fragment.Count);
            tipsStrs.Add(str);
        }     
    }

    void addRewards()
    {
        for (int i = 0; i < rewards.Count; i++)
        {
            //宠物碎片特殊处理
            if (rewards[i].itemId >= 1040 && rewards[i].itemId <= 1044)
            {
                Item petItem = ItemManager.instance.GetItem(rewards[i].itemId - 1040 + 31);
                //没有宠物，放入碎片
                if (petItem.Count == 0)
                {
                    ItemManager.instance.AddItem(rewards[i].itemId, rewards[i].Count);
                    tipsStrs.Add("获得" + rewards[i].name + "×" + rewards[i].Count);
                    PetAttribute att = PetManager.SharedPetManager().GetPetAttribute(petItem.itemId);
                    if (ItemManager.instance.GetItem(rewards[i].itemId).Count >= att.GetChargeCostItem().Count)
                    {
                        ItemManager.instance.UseItem(rewards[i].itemId, att.GetChargeCostItem().Count);
                        ItemManager.instance.AddItem(petItem.itemId, 1);
                        tipsStrs.Add("已兑换宠物" + petItem.name);
                    }
                }
                else
                {
                    // fragment is set only for this exchangeCoin call and then cleared, so later
                    // exchangeCoin calls add nothing for it.
                    fragment = ItemManager.instance.CloneItem(rewards[i].itemId, rewards[i].Count);
                    exchangeCoin();
                    fragment = null;
                }
            }
            else
            {
                ItemManager.instance.AddItem(rewards[i].itemId, rewards[i].Count);
                tipsStrs.Add("获得" + rewards[i].name + "×" + rewards[i].Count);
            }            
        }
    }

    /// <summary>
    /// 确定按钮回调
    /// </summary>
    public void OnConfirm()
    {
        // Grants the rewards, joins all tip lines with newlines into one alert, reports true, then
        // hides.
        if (addRewardFlag)
        {
            addRewards();
            exchangeCoin();
            string str = "";
            for (int i = 0; i < tipsStrs.Count; i++)
            {
                str += tipsStrs[i] + "\n";
            }
            UIManager.instance.showAlertTip(str);
        }

        if (callbackV_B != null)
        {
            callbackV_B(true);
        }
        Hide();
    }

    public void OnClose()
    {
        // Closing grants rewards only when opened from KillBeastPanel, shows no alert, and reports
        // false.
        if (from == OpenChestRewardFrom.KillBeastPanel)
        {
            if (addRewardFlag)
            {
                addRewards();
                exchangeCoin();
            }
        }
        if (callbackV_B != null)
        {
            callbackV_B(false);
        }
        Hide();
    }

    void hideAllRewards()
    {
        for (int i = 0; i < tempList.Count; i++)
        {
            tempList[i].gameObject.SetActive(false);
        }
    }
}
