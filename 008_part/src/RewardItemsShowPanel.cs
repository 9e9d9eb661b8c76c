/*
 * Pops up a panel of reward items, lays them out by count and scales them in one after another.
 * Show raises the panel 500 above the current top panel, stores the list and where it was opened
 * from, and builds the cells at once. Closing it after opening from the result panel also loads
 * the menu scene, whose callback hides this panel and the game-over panel and brings up the role
 * UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//新展示奖励界面
public class RewardItemsShowPanel : MonoBehaviour
{
	public const string Name = "RewardItemShowPanel";
    public UIScrollView scrollView;
    public GameObject rewardItem;
    public static RewardItemsShowPanel instance;

    private EnterRewardShowFrom from;
    public List<Item> rewards = new List<Item>();

    void Awake()
    {
        instance = this;
    }

    public static void Show(List<Item> _rewards, EnterRewardShowFrom _from = EnterRewardShowFrom.normal)
    {
        int topPanelZ = UIManager.instance.GetTopPanelZ();
        UIManager.instance.ShowPanel(RewardItemsShowPanel.Name, topPanelZ + 500);
        instance.rewards = _rewards;
        instance.from = _from;
        instance.RefreshPage();
    }

    public void RefreshPage()
    {
        for (int i = 0; i < rewards.Count; i++)
        {
            GameObject go = NGUITools.AddChild(scrollView.gameObject, rewardItem);
            go.GetComponent<UIShowRewardItem>().Init(rewards[i]);
            //按数量排列物品位置
            if (rewards.Count <= 3)
                go.transform.localPosition = new Vector3((i - (rewards.Count - 1f) / 2f) * 200f, 0, 0);
            else
            {
                // Four or more items use a grid three wide with cells 200 apart: x is -200, 0 or
                // 200, and rows start at y 100 and drop by 200, so item 4 sits at (0, -100). Up to
                // three items form one centered row instead, so two items sit at x -100 and 100.
                go.transform.localPosition = new Vector3((i % 3) * 200 - 200, (i / 3) * (-200) + 100, 0);
            }
            //添加动画效果
            TweenScale ts = go.GetComponent<TweenScale>();
            // Each cell starts 0.25 s later than the one before it, on top of the prefab's own
            // delay.
            ts.delay += 0.25f * i;
            ts.ResetToBeginning();
            ts.PlayForward();
            //解决滑页不丝滑的问题
            go.GetComponent<UIDragScrollView>().scrollView = scrollView;
        }
    }

    public void OnClose()
    {
        if (from == EnterRewardShowFrom.resultPanel)
        {
            UIManager.instance.HidePanel(RewardItemsShowPanel.Name, false);
            LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
        }
        else
            UIManager.instance.HidePanel(RewardItemsShowPanel.Name);
    }

    private void OnMenuLoaded()
    {
        UIManager.instance.HidePanel(RewardItemsShowPanel.Name);
        Debug.Log("GameOverUI : OnMenuLoaded");
        UIManager.instance.HidePanel("GameOverPanel", false);
        // The loaded scene needs an object named Start, because GameObject.Find returns null
        // otherwise.
        GameObject.Find("Start").SendMessage("ShowRolesUIFromGame");
        LTUIInterface.instance.ShowPushXPanel();
    }
}

