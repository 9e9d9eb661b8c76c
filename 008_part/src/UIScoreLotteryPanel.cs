/*
 * Runs the score lottery: a grid of reward cards, one per RewardPos entry, created once in Awake
 * and refreshed on a 12-hour cycle. InitPage loads the current rewards from ScoreLotteryManager
 * and uses the stored flip history to restore already-flipped cards; with no flips yet, every card
 * is marked as got. Each flip calls refreshPage, which either grants the reward of the newest flip
 * or, for an E-tagged card, sets a multiplier for the next reward. Update counts down to the next
 * refresh, which reloads the rewards and resets the flip index. The bottom buttons switch between
 * free refresh, shuffle and view-all according to which cards are flipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIScoreLotteryPanel : MonoBehaviour
{
    /// <summary>
    /// Read when the panel is constructed, so ScoreLotteryManager.instance must already exist by
    /// then.
    /// </summary>
    private ScoreLotteryManager lotteryManager = ScoreLotteryManager.instance;

    private const string Name = "UIScoreLotteryPanel";
    private static UIScoreLotteryPanel instance = null;

    public GameObject RewardPrefab;         //奖品Item预设
    public Transform RewardContainer;       //奖品Item容器
    public Vector3[] RewardPos;             //奖品Item坐标数组

    public PriceItem RefreshPrice;          //钻石刷新花费
    public TweenPosition tpCurve;           //右侧滑入动画

    public GameObject BtnShuffle;           //洗牌按钮
    public GameObject BtnCheckReward;       //查看按钮
    public GameObject BtnRefreshBottom;     //刷新蒙层

    public UILabel TimeLabel;               //时间文本
    public UILabel GetRewardTips;           //>下方提示
    public UILabel PointCount;              //胜点数量

    private List<ScoreRewardItem> rewardItemsList;  //奖励Item列表
    private List<ScoreLotteryConfig> itemConfigList;//配置列表
    private DateTime beginTime;             //开始计时时间    
    private int remainTime;                 //剩余时间
    /// <summary>
    /// Measured in milliseconds: 43,200,000 ms is 12 hours.
    /// </summary>
    private const int CYCLE_TIME = 43200000;//循环周期 12小时

    /// <summary>
    /// posIndex[j] and rewardNum[j] describe the j-th flip: the slot it sat in and the OrderNum of
    /// the reward it showed.
    /// </summary>
    private int[] posIndex;         //坐标索引
    private int[] rewardNum;        //翻过的物品编号

    void Awake()
    {
        instance = this;

        rewardItemsList = new List<ScoreRewardItem>();
        // One card is created per position, and each card records its slot number in PosIndex.
        for (int i = 0; i < RewardPos.Length; i++)
        {
            GameObject rewardItem = GameObject.Instantiate(RewardPrefab);
            rewardItem.transform.parent = RewardContainer;
            rewardItem.transform.localPosition = RewardPos[i];
            rewardItem.transform.localRotation = Quaternion.identity;
            rewardItem.transform.localScale = Vector3.one;
            ScoreRewardItem sri = rewardItem.GetComponent<ScoreRewardItem>();
            sri.PosIndex = i;           //0-8
            rewardItemsList.Add(sri);
        }

        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void Update()
    {
        refreshTimeCount();
    }

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        MusicManager.instance.ChangeValume(0.3f);
        instance.InitPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    //初始化页面
    void InitPage()
    {
        // If a full cycle has passed, this refreshes the rewards first, and that refresh itself
        // re-enters InitPage before the code below runs.
        initRefreshTime();
        //加载一次奖品
        beginTime = lotteryManager.LastRefreshTime;
        itemConfigList = lotteryManager.GetLatestRewards(false);
        int oldIndex = lotteryManager.GetCurRewardIndex();
        // oldIndex is the number of cards flipped in the current cycle.
        if (oldIndex > 0)
        {
            //从存储读取数据
            posIndex = lotteryManager.GetHasGotInfo(true);
            rewardNum = lotteryManager.GetHasGotInfo(false);
        }
        for (int i = 0; i < rewardItemsList.Count; i++)
        {
            bool isGotAll = false;
            if (oldIndex > 0)
            {
                for (int j = 0; j < oldIndex; j++)
                {
                    int index = posIndex[j];
                    // A card counts as a recorded flip when it now sits at that flip's slot; its
                    // reward is then looked up by OrderNum.
                    if (rewardItemsList[i].transform.localPosition == RewardPos[index])
                    {
                        for (int k = 0; k < itemConfigList.Count; k++)
                        {
                            if (itemConfigList[k].OrderNum == rewardNum[j])
                            {
                                rewardItemsList[i].Show(itemConfigList[k], true, false, refreshPage);
                                rewardItemsList[i].hasGot = true;
                                isGotAll = true;
                                break;
                            }
                        }
                    }
                    if (isGotAll)
                    {
                        break;
                    }
                }
                if (!isGotAll)
                {
                    // A card with no matching flip shows the config at its own list index, face
                    // down.
                    rewardItemsList[i].Show(itemConfigList[i], false, false, refreshPage);
                    rewardItemsList[i].hasGot = false;
                }
            }
            else
            {
                // With nothing flipped, card i shows config 8 - i, so card 0 shows config 8 and
                // card 8 shows config 0; this requires nine configs.
                rewardItemsList[i].Show(itemConfigList[8 - i], true, false, refreshPage);
                rewardItemsList[i].hasGot = true;
            }
        }
        GetRewardTips.text = "";
        RefreshPrice.Refresh(6);
        PointCount.text = "" + ItemManager.instance.GetItem((ItemID)ItemID.竞技场点数).Count;
        showBottomBtn();
    }

    //刷新页面
    void refreshPage()
    {
        GetRewardTips.text = "";
        // The newest flip is at index count - 1, and a count of 0 is read as index 8.
        int rewardIndex = lotteryManager.GetCurRewardIndex() - 1;
        if (rewardIndex < 0)
        {
            rewardIndex = 8;
        }
        int multipleNum = lotteryManager.MultipleNum;//倍数
        // Cards not tagged E grant their reward; E cards set a multiplier for the next flip
        // instead.
        if (itemConfigList[rewardIndex].Tag != "E")
        {
            Item tempItem = ItemManager.instance.GetItem(itemConfigList[rewardIndex].RewardItemID);
            int addCount = itemConfigList[rewardIndex].RewardCount;

            // A value of -1 means no multiplier is pending. With RewardCount 5 and multiplier 3,
            // 15 are added: coins, diamonds and arena points show 5 and ×3 separately, while other
            // items show ×15.
            if (multipleNum != -1)
            {
                //领取给提示文本加上了倍数
                if (tempItem.itemId == (int)ItemID.金币 || tempItem.itemId == (int)ItemID.钻石 || tempItem.itemId == (int)ItemID.竞技场点数)
                    GetRewardTips.text = "恭喜你获得：" + addCount + tempItem.name + "×" + multipleNum;
                else
                    GetRewardTips.text = "恭喜你获得：" + tempItem.name + "×" + (addCount * multipleNum);
                ItemManager.instance.AddItem(tempItem.itemId, addCount * multipleNum);
            }
            else
            {
                //领取的物品不是倍数
                if (tempItem.itemId == (int)ItemID.金币 || tempItem.itemId == (int)ItemID.钻石 || tempItem.itemId == (int)ItemID.竞技场点数)
                    GetRewardTips.text = "恭喜你获得：" + addCount + tempItem.name;
                else
                    GetRewardTips.text = "恭喜你获得：" + tempItem.name + "×" + addCount;
                ItemManager.instance.AddItem(tempItem.itemId, addCount);

            }
            // The multiplier applies to this one reward only and is cleared here.
            lotteryManager.MultipleNum = -1;
            //碎片兑换
            if (tempItem.tag == "fragment" && tempItem.itemId >= (int)ItemID.龙碎片 && tempItem.itemId <= (int)ItemID.牛碎片)
            {
                Item needItem = PetManager.SharedPetManager().GetPetAttribute(tempItem.itemId - 1009).GetChargeCostItem();
                Item petItem = ItemManager.instance.GetItem(tempItem.itemId - (int)1009);
                int need = needItem.Count;
                int temp = ItemManager.instance.GetItem(tempItem.itemId).Count;
                if (petItem.Count == 0)
                {
                    if (temp >= need)
                    {
                        ItemManager.instance.UseItem(tempItem.itemId, need);
                        ItemManager.instance.AddItem(petItem.itemId, 1);
                        UIManager.instance.showAlertTip("已成功兑换宠物" + petItem.name);
                    }
                }
                else
                {
                    int _fragmentCount = ItemManager.instance.GetItem(tempItem.itemId).Count;
                    ItemManager.instance.UseItem(tempItem.itemId, _fragmentCount);
                    ItemManager.instance.AddItem(ItemID.金币, _fragmentCount * 2000);
                    string message = "你已拥有" + petItem.name + "，碎片转换为" + (_fragmentCount * 2000) + "金币";
                    UIGetCoinPanel.Show(message, new CallBack_Void_B((bool res) =>
                    {
                        UIManager.instance.showAlertTip("恭喜获得" + _fragmentCount * 2000 + "金币");
                    }), 0);
                }
            }
        }
        else
        {
            //下次翻开的是倍数
            if (multipleNum == -1)
            {
                // Multipliers stack: a pending ×2 followed by an E card with count 3 becomes ×6.
                lotteryManager.MultipleNum = itemConfigList[rewardIndex].RewardCount;
            }
            else
            {
                lotteryManager.MultipleNum = itemConfigList[rewardIndex].RewardCount * multipleNum;
            }
            GetRewardTips.text = "下一个翻开的奖励将翻" + lotteryManager.MultipleNum + "倍!";
        }
        tpCurve.ResetToBeginning();
        tpCurve.PlayForward();
        // Once every card is flipped and time remains, the free refresh is offered.
        if (hasGotAll() && remainTime > 0)
        {
            lotteryManager.ShowFreeRefresh = true;
        }
        showBottomBtn();
    }

    /// <summary>
    /// Returns true only when every card has hasGot set; an empty list also counts as all got.
    /// </summary>
    bool hasGotAll()
    {
        bool isGotAll = true;
        for (int i = 0; i < rewardItemsList.Count; i++)
        {
            if (!rewardItemsList[i].hasGot)
            {
                isGotAll = false;
                break;
            }
        }
        return isGotAll;
    }

    void refreshTimeCount()
    {
        // Elapsed time since beginTime, in milliseconds. A value below 0 or above one cycle
        // restarts the clock from now.
        TimeSpan tempi = DateTime.Now - beginTime;
        int pastimeint = (int)tempi.TotalMilliseconds;

        if (pastimeint < 0 || pastimeint > CYCLE_TIME)
        {
            beginTime = DateTime.Now;
        }
        // When the countdown reaches zero, the rewards refresh and the countdown restarts at a
        // full cycle.
        remainTime = CYCLE_TIME - pastimeint;
        if (remainTime <= 0)
        {
            refreshReward();
            remainTime = CYCLE_TIME;
            lotteryManager.LastRefreshTime = DateTime.Now;

        }
        // For example, 3,723,000 ms left gives h = 1, m = 2 and s = 3, shown as 01:02:03.
        int h = remainTime / (1000 * 60 * 60);                     //小时
        int m = remainTime / (1000 * 60) % 60;                     //分钟
        int s = remainTime / (1000) % 60;                          //秒
        TimeLabel.text = h.ToString("D2") + ":" + m.ToString("D2") + ":" + s.ToString("D2");
    }

    void initRefreshTime()
    {
        DateTime lastRefreshTime = lotteryManager.LastRefreshTime;
        TimeSpan tempi = DateTime.Now - lastRefreshTime;
        // After a refresh, only the remainder within the current cycle is kept: 13 hours elapsed
        // becomes 1 hour, so the next refresh is 11 hours away.
        long pastimeint = (long)tempi.TotalMilliseconds;
        if (pastimeint > CYCLE_TIME)
        {
            //存储的时间和现在已经差了12小时
            refreshReward();
            pastimeint = pastimeint % CYCLE_TIME;
            lotteryManager.LastRefreshTime = DateTime.Now.AddMilliseconds(-pastimeint);
        }
        else
            lotteryManager.LastRefreshTime = DateTime.Now.AddMilliseconds(-pastimeint);
    }

    //刷新物品
    private void refreshReward()
    {
        Debug.Log("刷新物品");
        // Clears the free-refresh flag, the cycle start and the multiplier, loads a new reward set
        // and resets the flip index before the page is rebuilt.
        lotteryManager.ShowFreeRefresh = false;
        lotteryManager.LastRefreshTime = DateTime.Now;
        lotteryManager.MultipleNum = -1;
        itemConfigList = lotteryManager.GetLatestRewards(true);
        int oldIndex = lotteryManager.GetCurRewardIndex();
        if (oldIndex != 0)
        {
            lotteryManager.SetCurRewardIndex(0);
        }
        InitPage();
        UIManager.instance.showAlertTip("物品已经全部刷新！");
    }

    //显示底部按钮
    void showBottomBtn()
    {
        // A pending free refresh shows only the refresh overlay. Otherwise shuffle shows when all
        // cards are flipped, and the view button shows while any card remains unflipped.
        if (lotteryManager.ShowFreeRefresh)
        {
            BtnRefreshBottom.SetActive(true);
            BtnCheckReward.SetActive(false);
            BtnShuffle.SetActive(false);
        }
        else
        {
            BtnRefreshBottom.SetActive(false);         //隐藏刷新蒙层
            bool isGotall = hasGotAll();
            BtnShuffle.SetActive(isGotall);      //显示洗牌按钮
            BtnCheckReward.SetActive(!isGotall);
        }
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        Item item = ItemManager.instance.GetItem(e.itemId);
        if (item.itemId == (int)ItemID.竞技场点数)
        {
            PointCount.text = "" + item.Count;  //竞技场点数
        }
    }  

    private void buyDiamondCallback(bool buy)
    {
        if (buy)
        {
            // Runs only after the player agrees in the notice; a successful purchase then retries
            // the paid refresh through payAfterCallback.
            PayTools.BuyItem(1507, 6, 1, PayPos.胜点抽奖_刷新按钮, new CallBack_Void_B(payAfterCallback));
        }
    }

    private void payAfterCallback(bool successful)
    {
        if (successful)
        {
            OnRefreshByDiamond();
        }
    }

    //查看全部
    public void OnCheckReward()
    {
        UICheckRewardPanel.Show(0);
    }

    public void OnShuffleClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "胜点抽奖界面", "洗牌按钮", "");
        // The shuffle animation starts only once every card has been flipped.
        if (hasGotAll())
            StartCoroutine("PlayShuffle");
        GetRewardTips.text = "";                //文本清零
        showBottomBtn();
    }

    //播放洗牌动画
    private IEnumerator PlayShuffle()
    {
        // Every card first turns face down and is marked unflipped. After 0.6 s, each card's back
        // tween targets its own slot and its forward tween starts from there.
        for (int i = 0; i < rewardItemsList.Count; i++)
        {
            rewardItemsList[i].TurnOver();              //物品翻转
            rewardItemsList[i].hasGot = false;          //设置为未翻状态
        }
        yield return new WaitForSeconds(.6f);           //等待所有牌翻转完
        for (int i = 0; i < rewardItemsList.Count; i++)
        {
            rewardItemsList[i].positionEnd = false;
            rewardItemsList[i].TpBack.to = RewardPos[i];
            rewardItemsList[i].TpBack.ResetToBeginning();
            rewardItemsList[i].TpForward.from = RewardPos[i];
            rewardItemsList[i].TpForward.ResetToBeginning();
            rewardItemsList[i].TpForward.PlayForward();
        }
    }

    //退出界面
    public void OnClose()
    {
        // Tweens are stopped and each card returns to its home slot, and the music volume lowered
        // in Show is restored to full.
        for (int i = 0; i < rewardItemsList.Count; i++)
        {
            rewardItemsList[i].TpForward.enabled = false;
            rewardItemsList[i].TpBack.enabled = false;
            rewardItemsList[i].transform.localPosition = RewardPos[i];
        }
        MusicManager.instance.ChangeValume(1f);
        Hide();
    }

    //显示规则面板
    public void OnShowRule()
    {
        UIScoreLotteryRulePanel.Show(0);
    }

    //钻石刷新
    public void OnRefreshByDiamond()
    {
        // Spends one of item 1507 if it is held. Otherwise a notice asks to buy, and a successful
        // purchase comes back to this method.
        if (ItemManager.instance.UseItem(1507, 1))
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "胜点抽奖界面", "立即刷新按钮", "");
            refreshReward();
        }
        else
        {
            //提示没有钻石
            string temp = "是否花费" + 20 + "钻石刷新奖励物品?";
            NoticeUI.Show(temp, buyDiamondCallback, null, false, 0, "确定");
        }
    }

    //免费刷新
    public void OnRefreshFree()
    {
        // Refreshes the rewards without any cost check.
        refreshReward();
    }
}
