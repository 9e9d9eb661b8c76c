/*
 * Drives the arena panel, which shows the player's own rank row, a list of challengers and the
 * remaining daily challenges. Static Show opens the panel, and ShowPage stores the entry source
 * and callback, then refreshes. If UIActivityManager has no data yet, ShowPage requests rank data
 * and refreshes again when it arrives. OnChanllenge checks the data, the activity state and the
 * challenge quota, records the opponent and match settings in GameDataManager, picks a role to
 * unlock and opens the VS panel. When the quota is used up, it offers to buy more and then
 * retries. An item-count listener keeps the points label current while the panel exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UICompetitionPanel : MonoBehaviour
{
    const string Name = "CompetitionPanel";

    public static UICompetitionPanel instance;

    private int curRoleId = -1;
    private EnterActivityFrom mFrom;
    private CallBack_Void_BII mCallback;
    private bool isGuid = false;
    public UISprite selfAvatar;
    public List<UIRankItemUI> items;

    public Transform tranRoleContainer;

    public UILabel labTime;

    public UILabel labChanllengeTime;

    public UIActivityRewardTime timeClock;

    public UITweener[] tps;

    public UIProgressBar joinProcess;

    public UILabel CompetitionPoints;

    private bool hasData = false;

    GameObject rlModel;

    void Awake()
    {
        instance = this;
        // Awake subscribes once and OnDestroy unsubscribes the same handler, so the two calls must
        // stay matched.
        UIActivityManager.Instance.LoginIn();

        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    public static void Show(EnterActivityFrom from, int roleId, CallBack_Void_BII callback, bool isGuid, int depth = 0)
    {
        if (depth <= 0)
        {
            depth = UIManager.instance.GetTopPanelZ() + 100;
        }
        UIManager.instance.ShowPanel(Name, 0);
        instance.ShowPage(from, roleId, callback, isGuid);
    }

    private void ShowPage(EnterActivityFrom from, int roleId, CallBack_Void_BII callback, bool isGuid)
    {
        this.mFrom = from;
        this.mCallback = callback;
        this.isGuid = isGuid;

        timeClock.Init();

        // The avatar reloads only when the role id changes; curRoleId starts at -1, so the first
        // show always loads it.
        if (curRoleId != roleId)
        {
            curRoleId = roleId;
            RefreshRoleModel();
        }

        RefreshPage();
        if (!UIActivityManager.Instance.HaveData())
        {
            UIActivityManager.Instance.GetActivityRankData(new CallBack_Void_B((bool result) =>
            {
                if (result)
                {
                    RefreshPage();
                    RefreshChanllengeTimes(true);
                }
            }));
            // Until the requested data arrives, the challenge label shows 0/0.
            RefreshChanllengeTimes(false);
            UIManager.instance.showAlertTip("正在加载数据！");
        }
        else RefreshChanllengeTimes(true);
    }

    void RefreshRoleModel()
    {
        selfAvatar.spriteName = UIAvatarManager.GetAvatar(UIActivityManager.Instance.Avatarid).spriteName;
    }

    void RefreshPage()
    {
        CompetitionPoints.text = "" + ItemManager.instance.GetItem((int)ItemID.竞技场点数).Count;
        int count = items.Count;
        // Progress is today's joins divided by 6; for example, 3 joins give a bar value of 0.5.
        joinProcess.value = (float)UIActivityManager.Instance.TodayJoinActivityCount / (float)6;
        // The callback passed here reruns RefreshPage whenever it reports true.
        List<ActivityRankItem> rankItems = UIActivityManager.Instance.GetChanllenges(new CallBack_Void_B((bool result) =>
        {
            if (result)
            {
                RefreshPage();
            }
        }));
        hasData = rankItems != null && rankItems.Count > 0;
        timeClock.Show(hasData);

        if (hasData)
        {
            // Row 0 always holds the player's own rank, and the challenger rows start at row 1.
            items[0].BindData(UIActivityManager.Instance.GetSelfRankData());
        }
        else
        {
            items[0].BindData(null);
        }
        for (int i = 1; i < count; i++)
        {
            ActivityRankItem data = null;
            // Row i takes rankItems[i - 1] when it exists. With 3 challengers and 5 rows, rows 1
            // to 3 are filled and row 4 is cleared with null.
            if (rankItems != null && rankItems.Count >= i)
            {
                data = rankItems[i - 1];
            }
            else
            {
                data = null;
            }
            items[i].BindData(data);
        }

        if (tps != null)
        {
            foreach (UITweener tw in tps)
            {
                if (tw != null)
                {
                    tw.ResetToBeginning();
                    tw.PlayForward();
                }
            }
        }
    }

    public void RefreshLoginReward()
    {
        UIActivityManager.Instance.LoginIn();
    }

    private void RefreshChanllengeTimes(bool hasData)
    {
        int totalTimes = 0;
        int remainTimes = 0;
        if (hasData)
        {
            totalTimes = UIActivityManager.Instance.CanCompetitionTimeTotal;//当日最大挑战次数
            int used = UIActivityManager.Instance.HasCompetitionTimes;//已经使用挑战次数
            // Remaining challenges are clamped at zero; for example, total 5 and used 7 show 0/5.
            remainTimes = totalTimes - used > 0 ? totalTimes - used : 0;
            
        }
        labChanllengeTime.text = remainTimes + "/" + totalTimes;
    }

    public void OnChanllenge(ActivityRankItem item)
    {
        // hasData comes from the last RefreshPage, so a challenge is refused until both the own
        // rank and the challenger list are loaded.
        if (UIActivityManager.Instance.GetSelfRankData() == null || !hasData)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
            return;
        }
        switch (UIActivityManager.Instance.IsActivityOpen)
        {
            case ActivityStatus.未开启:
                UIManager.instance.showAlertTip("当前活动暂未开启，请耐心等待");
                return;
            case ActivityStatus.已过期:
                UIManager.instance.showAlertTip("当前活动已结束，请等待下次开启");
                return;
            default:
                break;
        }
        // With quota left, both counters rise before the match starts, so the challenge counts as
        // spent from this point.
        if (UIActivityManager.Instance.HasCompetitionTimes < UIActivityManager.Instance.CanCompetitionTimeTotal)
        {
            UIActivityManager.Instance.HasCompetitionTimes++;
            UIActivityManager.Instance.TodayJoinActivityCount++;

            // This panel closes and the caller's callback receives the opponent's userId before
            // the match settings below are written.
            OnClose();
            if (mCallback != null)
            {
                mCallback(true, item.userId, 1);
            }

            GameDataManager.setVal(G_DataType.VIP对战UID, item.userId);
            GameDataManager.setVal(G_DataType.VIP对战AI, 0);
            GameDataManager.setVal(G_DataType.VIP对战Diff, 3);
            GameDataManager.setVal(G_DataType.VIP对战Score, item.score);

            LTUIInterface.instance.gameModel = GameModel.活动;

            //获取未拥有的英雄
            int maxRoleCount = RoleManager.instance.GetRoleCount();
            List<int> hasRoleIds = new List<int>();
            List<int> unHasRoleIds = new List<int>();
            Item hasItem = null;
            for (int i = 0; i < maxRoleCount; i++)
            {
                hasItem = ItemManager.instance.GetItem((ItemID)i + 100);
                if (hasItem.Count > 0)
                {
                    hasRoleIds.Add(hasItem.itemId);
                }
                else
                {
                    unHasRoleIds.Add(hasItem.itemId);
                }
            }
            // If every role is owned, an owned one is picked. Otherwise an unowned role is picked
            // with GetVSUnLockRolrRate percent chance: a rate of 30 succeeds when Range(0, 100)
            // returns 0 to 29.
            if (unHasRoleIds.Count <= 0)
            {
                GameDataManager.setVal(G_DataType.VIP对战UnLockRole, hasRoleIds[UnityEngine.Random.Range(0, hasRoleIds.Count)]);
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < UIActivityManager.Instance.GetVSUnLockRolrRate)
                {
                    GameDataManager.setVal(G_DataType.VIP对战UnLockRole, unHasRoleIds[UnityEngine.Random.Range(0, unHasRoleIds.Count)]);
                }
                else
                {
                    GameDataManager.setVal(G_DataType.VIP对战UnLockRole, hasRoleIds[UnityEngine.Random.Range(0, hasRoleIds.Count)]);
                }
            }

            // Game data, including the match values set above, is saved before the VS panel opens.
            DataController.instance.SaveGameData(curRoleId);

            UIActivityVSPanel.Show();
        }
        else
        {
            // After a successful purchase the label refreshes and the same challenge is retried.
            // If the quota is still used up, this purchase panel opens again.
            UIActivityBuyChanllengeTimePanel.Show(new CallBack_Void_B((bool result) =>
            {
                if (result)
                {
                    RefreshChanllengeTimes(true);
                    OnChanllenge(item);
                }
            }), 2000);
        }
    }

    public void ShowAbout()
    {
        UICompetitionAbountPanel.Show();
    }

    public void OnRefresh()
    {
        // Records the pay intent before the refresh is attempted.
        LogSender.SaveIntentPayInfo(PayReason.Host, 1000, -1, -1, PayPos.竞技场_刷新按钮, "");
        DealRefresh();
    }

    private void DealRefresh()
    {
        if (!hasData)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
            return;
        }
        // A refresh costs 10 diamonds; on success, the current ranks are dropped and the page is
        // rebuilt. Without enough diamonds a purchase starts, and OnBuyResult calls DealRefresh
        // again on success.
        if (ItemManager.instance.UseItem(ItemID.钻石, 10))
        {
            UIActivityManager.Instance.IgnoreRanks();
            RefreshPage();
        }
        else
        {
            PaymentManager.instance.StartBuyItem(-1, (int)ItemID.钻石, 70, OnBuyResult);
        }
    }

    void OnBuyResult(bool result, int param1, int parma2)
    {
        if (result)
        {
            DealRefresh();
        }
    }

    public void ShowRank()
    {
        if (UIActivityManager.Instance.GetSelfRankData() == null || !hasData)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
            return;
        }
        UIActivityRankPanel.Show(new CallBack_Void_B((bool result) =>
        {
            
        }), 2000);
    }

    public void ShowRewardUI()
    {
        UIActivityRewardPanel.Show(new CallBack_Void_B((bool result) =>
        {

        }), 2000);
    }

    public void ShowScoreLotteryUI()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "竞技场界面", "胜点抽奖按钮", "");
        UIScoreLotteryPanel.Show(UIManager.instance.GetTopPanelZ() + 200);
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        int itemId = (int)e.itemId;
        // Only changes to the arena points item update the label; every other item is ignored.
        if (itemId == (int)ItemID.竞技场点数)
        {
            CompetitionPoints.text = "" + ItemManager.instance.GetItem(itemId).Count;
        }
    }

    public void OnClose()
    {
        // The reward clock is hidden together with the panel.
        timeClock.Hide();
        UIManager.instance.HidePanel(Name, false);
    }
}
