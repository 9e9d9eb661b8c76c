/*
 * Entry screen for the monster mode, showing name, glory title, avatar, rank and collection
 * progress, with texts and icons switched between the phone-fee and diamond modes chosen by
 * MonsterTypeManager. RefreshPage runs on every enable and again after a diamond exchange. The
 * buttons open the rule, rank, charge and weapon panels or start a round; starting sets the game
 * mode, requests the scene load, hides the surrounding panels and clears the previous round's
 * data.
 */
using UnityEngine;

public class MonsterModelShowPanel : MonoBehaviour
{

    /// <summary>
    /// This string is the panel key used by UIManager; it does not match the class name.
    /// </summary>
    public const string Name = "MonsterModelShowPane";
    public UILabel nameLabel;
    public UILabel gloryNameLabel;
    public UILabel feeRankLabel;
    public UILabel nowFeeLabel;
    public UISprite avaterSprite;
    public UISlider feeProcessSlider;

    //及时刷新
    public UILabel rankNamelab;
    public UISprite sliderIcon;
    public UISprite cardIcon;
    public UILabel feeCountUnits;
    public UILabel collectionTips;
    public UILabel collectionCount;

    private MonsterModelType gameType;
    private MonsterModelConfig gameConfig;

    void OnEnable()
    {
        RefreshPage();
    }

    private void RefreshPage()
    {
        gameType = MonsterTypeManager.instance.GetMonsterModelType();
        gameConfig = MonsterTypeManager.instance.GetMonsterConfig(); 
        //----------------刷新数据
        nameLabel.text = LTUIInterface.instance.SetNickName;
        gloryNameLabel.text = MonsterModelManager.instance.GetGloryName();
        avaterSprite.spriteName = UIAvatarManager.GetAvatar(UIActivityManager.Instance.Avatarid).spriteName;
        sliderIcon.spriteName = gameConfig.SliderSprite;
        cardIcon.spriteName = gameConfig.CardSprite;

        
        //根据类型来显示页面
        switch (gameType)
        {
            case MonsterModelType.话费赛:
                rankNamelab.text = "话费排名:";
                feeCountUnits.text = "元";
                collectionTips.text = ("收集满             话费即可兑换奖励");
                collectionCount.text = "100元";
                feeRankLabel.text = "" + MonsterModelManager.instance.GetFeeRank();
                int nowFee = MonsterModelManager.instance.GetMyFeeCount();
                nowFeeLabel.text = "" + nowFee;
                // Progress toward the 100 needed for an exchange, so 35 gives 0.35; float division
                // keeps it from truncating to 0.
                feeProcessSlider.value = nowFee / 100.0f;

                break;

            case MonsterModelType.钻石赛:
                rankNamelab.text = "钻石排名:";
                feeCountUnits.text = "钻";
                collectionTips.text = ("收集满             钻石即可兑换奖励");
                collectionCount.text = "100颗";
                feeRankLabel.text = "" + MonsterModelManager.instance.GetDiamondRank();
                int diamondCount = MonsterModelManager.instance.GetMyDiamondCardCount();
                nowFeeLabel.text = "" + diamondCount;
                feeProcessSlider.value = diamondCount / 100f;
                break;
        }
    }

    /// <summary>
    /// 关闭怪兽大乱斗界面
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel(MonsterModelShowPanel.Name, false);
    }

    /// <summary>
    /// 显示怪兽大乱斗页面
    /// </summary>
    public void ShowMonsterModelRulePanel()
    {
        UIManager.instance.ShowPanel(MonsterModelAboutPanel.Name, 0);
    }

    /// <summary>
    /// 显示话费排名界面
    /// </summary>
    public void ShowFeeRankPanel()
    {
        UIManager.instance.ShowPanel(MonsterFeeRankPanel.Name, 0);
    }

    /// <summary>
    /// 展示话费兑换页面
    /// </summary>
    public void ShowFeeChargePanel()
    {
        switch (MonsterTypeManager.instance.GetMonsterModelType())
        {
            case MonsterModelType.话费赛:
                AldeniaManager.instance.logSender.SendPageLog(false, "怪兽大乱斗页面", "兑换话费按钮", "");
                UIManager.instance.ShowPanel(MonsterFeeChargePanel.Name, 0);
                break;
            case MonsterModelType.钻石赛:
                int diamondCount = MonsterModelManager.instance.GetMyDiamondCardCount();
                // Diamond mode exchanges in place rather than opening a panel, and only with at
                // least 100 diamond cards.
                if (diamondCount < 100)
                {
                    UIManager.instance.showAlertTip("收集满100颗钻石即可兑换");
                }
                else
                {
                    exchangeItemCount();
                    AldeniaManager.instance.logSender.SendPageLog(false, "怪兽大乱斗页面", "兑换钻石按钮", "");
                }
                break;
        }

    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    public void EnterMonsterModelPanel()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "怪兽大乱斗页面", "开始游戏按钮", "");
        //直接通过该方法进入游戏 
        LTUIInterface.instance.gameModel = GameModel.怪兽大乱斗;
        GameDataManager.setVal(G_DataType.GAME_TYPE, (int)GameModel.怪兽大乱斗);     //用LTuounters里的东西，表明游戏模式
        LTUIInterface.instance.GotoDaluandouScene();
        // Hides the level panel only when its static self reference is set.
        if (ModelLevel_Gamelevel.self != null)
        {
            UIManager.instance.HidePanel(ModelLevel_Gamelevel.Name, false);
        }
        OnClose();
        // Clearing also snapshots the current glory level, which the result panel later compares
        // to detect a level change.
        MonsterModelManager.instance.ClreaMonsterModelData();    //点击开始游戏后清除数据
        UIManager.instance.HidePanel("ActivityListPanel", false);              //游戏开始 隐藏活动界面  
        UIManager.instance.HidePanel(RolesUI.Name);
    }

    /// <summary>
    /// 展示武器页面
    /// </summary>
    public void ShowWeaponUI()
    {
        // Same as the result panel's weapon button but with PayPos.Monster_Level as the pay
        // position.
        WeaponUI.Show(UIWeaponManager.instance.GetWeaponIdByRole(GameDataManager.getCurrentRoleId()), PayPos.Monster_Level, EnterWeaponFrom.Normal, 500);
        AldeniaManager.instance.logSender.SendPageLog(false, "怪兽大乱斗页面", "炮台升级按钮", "");
    }


    /// <summary>
    /// 兑换钻石数量
    /// </summary>
    private void exchangeItemCount()
    {
        // Exactly 100 cards are consumed for 100 units of ItemID.money, then RefreshPage redraws
        // the counts, rank and slider.
        ItemManager.instance.AddItem(ItemID.money, 100);                     //增加100钻石
        ItemManager.instance.UseItem((int)ItemID.diamondCard, 100);
        UIManager.instance.showAlertTip("成功兑换100钻石");
        RefreshPage();                                                      //刷新页面
    }
     
     
}
