/*
 * End-of-round summary for the monster mode. OnEnable takes the reward list from
 * MonsterModelManager, lays out one reward item per entry, fills the glory, coin and fee or
 * diamond labels for the current mode, and sends a play log. Closing hides the panel and asks
 * LTUIInterface to load the menu scene, with OnMenuLoaded finishing the cleanup after the load.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterModelResultPanel : MonoBehaviour
{
    public const string Name = "MonsterModelResultPanel";
    // 荣誉等级
    public GameObject gloryLevelObj;
    public UILabel nowGloryLevel;                 //新奖项
    public UILabel lastGloryLevel;                //旧奖项  

    //话费金额
    public UILabel coinCount;                    //金币数量
    public UILabel feeCount;
    public UISprite rewardIcon;                 // 奖品的ICON图标
    public UILabel rewardLabel;

    //实例化的对象的父类
    public UIScrollView scrollView;
    //预设对象
    public GameObject rewardItem;


    MonsterModelManager modelmanage;
    // 关闭界面
    public void OnClose()
    {
        UIManager.instance.HidePanel(MonsterModelResultPanel.Name, false);
        LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
    }
    /// <summary>
    /// 进入主界面
    /// </summary>
    void OnMenuLoaded()
    {
        UIManager.instance.HidePanel(MonsterModelResultPanel.Name, true);
        Debug.Log("GameOverUI : OnMenuLoaded");
        UIManager.instance.HidePanel("GameOverPanel", false);
        
        // Find returns null when no active object named Start exists, so the menu scene must
        // provide one for this message to be sent.
        GameObject.Find("Start").SendMessage("PlayZoomIn");

    }
    void OnEnable()
    {
        modelmanage = MonsterModelManager.instance;
        // rewards must be assigned before RefreshRewards, which iterates it.
        rewards = modelmanage.GetMonsterReward();
        RefreshRewards();
        RefreshPage();
        SendResultLog();
    }
    private void RefreshPage()
    {
        int newLevel = modelmanage.GetGloryLevel();
        // lastGloryLevel was recorded when the round started, so the level-change block appears
        // only if the level moved during the round.
        if (newLevel == modelmanage.lastGloryLevel)
        {
            gloryLevelObj.SetActive(false);
        }
        else
        {
            gloryLevelObj.SetActive(true);
            lastGloryLevel.text = modelmanage.GetGloryName(modelmanage.lastGloryLevel);
            nowGloryLevel.text = modelmanage.GetGloryName(0);   
        }
        coinCount.text = "" + modelmanage.monsterCoinCount;

        MonsterModelConfig config = MonsterTypeManager.instance.GetMonsterConfig();
        rewardIcon.spriteName = config.SliderSprite;

        switch (MonsterTypeManager.instance.GetMonsterModelType())
        {
            case MonsterModelType.话费赛:
                rewardLabel.text = "获得话费";
                feeCount.text = modelmanage.monsterFeeCount + "元";
                break;
            case MonsterModelType.钻石赛:
                rewardLabel.text = "获得钻石";
                feeCount.text = modelmanage.monsterDiamondCount + "钻";          
                break;
        }
        

    }

    /// <summary>
    /// 刷新奖励物品
    /// </summary>
    private List<Item> rewards = new List<Item>();      //奖励的物品列表
    public void RefreshRewards()
    {
        for (int index = 0; index < rewards.Count; index++)
        {
            GameObject rewardGo = NGUITools.AddChild(this.scrollView.gameObject, rewardItem);
            rewardGo.GetComponent<UIShowRewardItem>().Init(rewards[index]);
            if (rewards.Count <= 4)                                                        //没有超过4个物品的时候，均匀排列显示
            {
                // Up to four items are centred on x = 0 with 150 spacing, so three items land at
                // −150, 0 and 150; with more than four they start at −200 and go right.
                rewardGo.transform.localPosition = new Vector3((index - (rewards.Count-1)/2f) * 150, 0, 0);
            }
            else 
            {
                rewardGo.transform.localPosition = new Vector3(index * 150-200, 0, 0);
            }
            TweenScale tween = rewardGo.GetComponent<TweenScale>();
            // Each copy adds 0.25 s per index to the prefab's delay, so the items pop in one after
            // another.
            tween.delay += 0.25f * index;
            tween.ResetToBeginning();
            tween.PlayForward();
            // Pointing the drag script at the scroll view lets the list be dragged while touching
            // an item.
            rewardGo.GetComponent<UIDragScrollView>().scrollView = scrollView;
        }
    }

    private void SendResultLog()
    {
        AldeniaManager.instance.logSender.sendPlayLog(true);
    }

    /// <summary>
    /// 显示武器页面方法
    /// </summary>
    public void ShowWeaponUI()
    {
        WeaponUI.Show(UIWeaponManager.instance.GetWeaponIdByRole(GameDataManager.getCurrentRoleId()), PayPos.Monster_Result, EnterWeaponFrom.Normal, 500);
        AldeniaManager.instance.logSender.SendPageLog(false, "怪兽大乱斗页面", "炮台升级按钮", "");
    }
}
