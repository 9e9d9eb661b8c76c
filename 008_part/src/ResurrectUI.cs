/*
 * Controls the continue-after-death panel. Each OnEnable plays the hurt sound, rebuilds the role
 * model, refreshes the VIP push, starts a button pulse, requests the score detail text and decides
 * how the player may revive. Revival is free when IsFirstResurrect is 0 or on level 1 of level
 * mode; otherwise a rewarded video is offered when available, else a paid resurrection. Awake
 * registers for ItemUpgradeEvent so a VIP change re-runs the VIP push, and OnDestroy removes that
 * listener. While lockPanel is false, Update keeps the upgrade badge and mask in step with the
 * current role's level, and closing goes to the menu or the level result by game mode.
 */
using UnityEngine;
using System.Collections;

public class ResurrectUI : MonoBehaviour
{
    public UILabel detailLabel;
    public GameObject upgradeNumObj;
    public GameObject upgradeMask;
    public GameObject upgradeGroup;
    public GameObject resurrentGroup;
    public GameObject closeGroup;
    public Transform rolePos;
    /// <summary>
    /// Number of grow-and-shrink cycles in ShowGuideButton. At 0.7 s per cycle, 100 cycles pulse
    /// for about 70 seconds unless StopAllCoroutines ends them sooner.
    /// </summary>
    int flashNum = 100;

    GameObject player;
    /// <summary>
    /// When true, OnClose, OnUpgrade and OnResurrection return early and Update skips its refresh;
    /// ShowAniScore clears it when its count-up ends.
    /// </summary>
    bool lockPanel = false;
    /// <summary>
    /// Set in Awake; PropGiftUI's purchase callback uses it to call RefreshPush when this panel
    /// exists.
    /// </summary>
    public static ResurrectUI instance;
    /// <summary>
    /// Its targetPoint is handed to gameOverAndGetReward when the panel closes in a mode other than
    /// the normal and brawl ones.
    /// </summary>
    public ChallengeFailedResultMessage message;

    public PriceItem currency;
    public TweenPosition vipTp;
    public UILabel freeResurrectLabel;

    public GameObject pushObj;
    public UIPayLabel payLabel;
    public GameObject priceLabel;
    public UILabel desLabel;
    public GameObject newPlayerObj;
    public TweenPosition newPlayerTP;
    public UILabel BtnResurrectName;

    public AudioClip scoreAudio;
    public AnimationCurve aniCurve;

    public GameObject objAndroidVideoBtn;
    public GameObject objIosVideoBtn;

    public GameObject objTipsContent;
    public GameObject objPromotionBtn;

    #region 初始化
    void Awake()
    {
        instance = this;

        // Removed again in OnDestroy, so the dispatcher stops calling this panel once it is
        // destroyed.
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnRoleUpgradeEvent);
    }

    // 角色等级提示
    public void OnRoleUpgradeEvent(object sender, GameEvent evt)
    {
        // The cast assumes every event dispatched under this name is an ItemUpgradeEvent.
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        int itemId = (int)e.itemId;
        if (itemId == 803) // VIP等级发生改变
        {
            RefreshVipPush();
        }
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnRoleUpgradeEvent);
    }

    // type = 0 - 头部弹出面板显示按钮， type = 1 - 底部弹出面板显示按钮
    public void updateBtnEffectAndTip(int type = 0)
    {
        int curRoleId = GameDataManager.getCurrentRoleId();
        int lv = RoleManager.instance.GetRoleLevel(curRoleId);

        // Stops any pulse already running, and ShowAniScore if it is running, so only one button
        // flashes at a time.
        StopAllCoroutines();

        if (type == 0)
        {
            // getPlayCount decides the pulse. At 0 nothing pulses; on counts 1 to 3 the resurrect
            // button pulses. Above 3, a role below level 5 gets a coin flip between the two
            // buttons, while level 5 and up always pulses resurrect. The group that won't pulse is
            // first set back to normal scale.
            if (getPlayCount > 0 && getPlayCount <= 3)
            {
                upgradeGroup.transform.localScale = Vector3.one;
                StartCoroutine("ShowGuideButton", resurrentGroup);
            }
            else if (getPlayCount > 3)
            {
                if (lv < 5)
                {
                    // Integer Random.Range excludes its maximum, so temp is 0 or 1 with even odds.
                    int temp = Random.Range(0, 2);

                    if (temp == 0)
                    {
                        resurrentGroup.transform.localScale = Vector3.one;
                        StartCoroutine("ShowGuideButton", upgradeGroup);
                    }
                    else
                    {
                        upgradeGroup.transform.localScale = Vector3.one;
                        StartCoroutine("ShowGuideButton", resurrentGroup);
                    }
                }
                else
                {
                    upgradeGroup.transform.localScale = Vector3.one;
                    StartCoroutine("ShowGuideButton", resurrentGroup);
                }
            }

            // The counter is persistent and rises on every type-0 call, including those from
            // OnEnable, OnUpgrade and ShowAniScore.
            getPlayCount++;
        }
        else if (type == 1)
        {
            upgradeGroup.transform.localScale = Vector3.one;

            StartCoroutine("ShowGuideButton", resurrentGroup);
        }
    }

    /// <summary>
    /// Scales the button to 1.1x and back every 0.35 s for flashNum cycles. It is started by string
    /// name, which is why it takes a single GameObject argument.
    /// </summary>
    IEnumerator ShowGuideButton(GameObject btn)
    {
        for (int i = 0; i < flashNum; i++)
        {
            TweenScale.Begin(btn, 0.35f, Vector3.one * 1.1f);
            yield return new WaitForSeconds(0.35f);
            TweenScale.Begin(btn, 0.35f, Vector3.one * 1.0f);
            yield return new WaitForSeconds(0.35f);
        }
        yield return 1;
    }

    void OnEnable()
    {
        // On non-iOS devices the SDK video call is made with id 8 and no callback, so its result
        // is not used here.
        if (!DataController.IsIos)
        {
            GMGSDKAssist.AndroidPlayVideo(8, 0, 0, null);
        }

        DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.复活界面);

        LTUIInterface.instance.UIOpenPageId(10);

        // Both groups go back to normal scale because a pulse stopped mid-tween on an earlier
        // showing can leave one enlarged.
        resurrentGroup.transform.localScale = Vector3.one;
        upgradeGroup.transform.localScale = Vector3.one;

        Debug.Log("ServerData.isShowResurrectCloseBtn  " + ServerData.isShowResurrectCloseBtn.ToString());

        MusicManager.instance.PlayHurt();

        RefreshPush();

        updateBtnEffectAndTip(0);

        int curRoleId = GameDataManager.getCurrentRoleId();

        // 刷新详情
        UpdateMissionInfo();

        // Starts as the stored resurrect item price; the free path overwrites it with 0.
        int resurrectPrice = ItemManager.instance.GetItem(ItemID.ressurect).price;

        // 加载角色模型
        CreateRoleModel();

        // Both video buttons are hidden and the paid group is shown first, so each branch below
        // only turns on the one choice that applies.
        objIosVideoBtn.SetActive(false);
        objAndroidVideoBtn.SetActive(false);
        resurrentGroup.SetActive(true);

        // 免费复活
        if (LTUIInterface.instance.IsFirstResurrect == 0 || (ModelLevelManager.instance.CurLevelID == 1 && LTUIInterface.instance.gameModel == GameModel.LevelModel))
        {
            // Free path: the price widget shows 0 and the resurrect group stays visible.
            resurrectPrice = 0;
            PayPrice price = PayTools.GetPrice(resurrectPrice);
            currency.Refresh(price);
        }
        else
        {
            // On iOS the video button always replaces the paid group, with no availability check.
            if (DataController.IsIos)
            {
                objIosVideoBtn.SetActive(true);
                objAndroidVideoBtn.SetActive(false);
                resurrentGroup.SetActive(false);
            }
            else if (Application.platform == RuntimePlatform.Android || Application.isEditor)
            {
                int adType = -8;
                Debug.LogError("广告 " + adType + " " + GMGSDK.checkCanDisplayVideoEnter(-8));

                if (GMGSDK.checkCanDisplayVideoEnter(-8))
                {
                    objIosVideoBtn.SetActive(false);
                    objAndroidVideoBtn.SetActive(true);
                    resurrentGroup.SetActive(false);
                }
                else
                {
                    objIosVideoBtn.SetActive(false);
                    objAndroidVideoBtn.SetActive(false);
                    PayPrice price = PayTools.GetPrice(resurrectPrice);
                    currency.Refresh(price);
                    BtnResurrectName.text = EndlessManager.instance.IsShowValidateUI() ? "1元购买\n死亡复活" : "继续游戏";
                    resurrentGroup.SetActive(true);
                }
            }
        }



        // Runs after RefreshPush, so on the Jinli channel the VIP push tween object ends up hidden
        // even if RefreshPush showed it.
        if (GameDataManager.getCurrentChannel() == GameChannel.Jinli)
        {
            vipTp.gameObject.SetActive(false);
        }

        CheckPromotion();
    }

    #endregion

    #region 数据刷新 - 显示详情、任务弹出、x2金币抽屉
    public void UpdateMissionInfo()
    {
        // 请求服务器,返回之后显示  - 排行榜分数  胜利奖杯分数 今日任务分数
        RankManager.instance.HandlePlayerScoreOnDie(SetDetail);
    }

    /// <summary>
    /// Waits out the score sound in steps of 6% of its length, about 17 steps, e.g. 0.12 s each for
    /// a 2 s clip. Then it unlocks the panel, shows all three button groups and restarts the pulse
    /// choice.
    /// </summary>
    IEnumerator ShowAniScore()
    {
        int target = LTUIInterface.instance.GetPlayerRunScore();

        NGUITools.PlaySound(scoreAudio);
        float time = scoreAudio.length;

        float upTime = 0;
        float p = 0;

        while (upTime < time)
        {
            p = Mathf.Clamp01(aniCurve.Evaluate(upTime / time));
            upTime += time * 0.06f;
            yield return new WaitForSeconds(time * 0.06f);
        }
        lockPanel = false;

        upgradeGroup.SetActive(true);
        resurrentGroup.SetActive(true);
        closeGroup.SetActive(true);

        updateBtnEffectAndTip(0);
    }

    void Update()
    {
        // Runs every frame while unlocked, so role level changes show on the badge and mask
        // without reopening the panel.
        if (!lockPanel)
        {
            ShowBuyOrUpgradeButton();
        }
    }

    /// <summary>
    /// Receives the text from HandlePlayerScoreOnDie; the null check skips the update when
    /// detailLabel is missing or already destroyed.
    /// </summary>
    void SetDetail(string info)
    {
        Debug.Log("ResurrectUI:  setDeatil : " + info);

        if (detailLabel != null)
        {
            detailLabel.text = info;
        }
        else
        {
            Debug.Log("ResurrectUI:  setDeatil Skip ");
        }
    }

    // 是否显示升级按钮
    void ShowBuyOrUpgradeButton()
    {
        int curRoleId = GameDataManager.getCurrentRoleId();
        bool isUnlockRole = RoleManager.instance.IsRoleUnlock(curRoleId);

        int curRoleLv = RoleManager.instance.GetRoleLevel(curRoleId);

        if (curRoleLv < 5) //最大级别
        {
            // The badge shows the levels left to 5, e.g. level 2 shows 3. It is active only for an
            // unlocked role below level 5.
            upgradeNumObj.transform.FindChild("num").GetComponent<UILabel>().text = (5 - curRoleLv).ToString();
        }

        upgradeNumObj.SetActive(isUnlockRole && curRoleLv < 5);

        if (GameDataManager.getCurrentChannel() == GameChannel.ywt)
        {
            // On the ywt channel the badge is always hidden, overriding the line above.
            upgradeNumObj.SetActive(false);
        }

        //不显示升级按钮,实际是加了一个mask。
        if (curRoleId == 100 && curRoleLv == 1)
        {
            // Role 100 at level 1 gets the mask, and while the mask is active OnClose returns
            // early.
            upgradeMask.SetActive(true);
        }
        else
        {
            upgradeMask.SetActive(false);
        }
    }

    public void OnNewPlayerClick()
    {
        // Opens the gift panel 500 above the current top panel's z, so it draws over this one.
        int z = UIManager.instance.GetTopPanelZ() + 500;
        UIManager.instance.ShowPanel(PropGiftUI.Name, z);
    }

    /// <summary>
    /// Backed by the PlayGameCount_reg PlayerPrefs key with default 0, so the count survives
    /// restarts.
    /// </summary>
    int getPlayCount
    {
        get
        {
            return PlayerPrefs.GetInt("PlayGameCount_reg", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PlayGameCount_reg", value);
        }
    }
    #endregion

    #region 屏幕显示图片处理
    void CreateRoleModel()
    {
        int roleId = GameDataManager.getCurrentRoleId();

        // A model left from an earlier opening is destroyed first, so reopening does not stack
        // models under rolePos.
        if (player != null)
        {
            Destroy(player);
        }

        player = RoleManager.instance.getRoleModel(roleId);
        player.transform.parent = rolePos;
        player.transform.localRotation = Quaternion.identity;
        // The layer is set on the root and on every child, so the whole model renders on the UI
        // layer.
        player.layer = LayerMask.NameToLayer("UI");
        NGUITools.SetChildLayer(player.transform, LayerMask.NameToLayer("UI"));
        player.transform.localScale = Vector3.one;
        player.transform.localPosition = Vector3.zero;
        // Each new model gets a fresh UIAnimatorControl that plays the hurt animation.
        player.AddComponent<UIAnimatorControl>().PlayHurt(0);
    }
    #endregion

    #region 按钮回调
    void OnClose()
    {
        // Close is ignored while the mask is up or the panel is locked.
        if (upgradeMask.activeSelf || lockPanel)
        {
            return;
        }

        // Normal and 怪兽大乱斗 modes both hide the run panels and return to the menu, calling
        // OnMenuLoaded once it loads. Any other mode ends the level, computes the reward from
        // message.targetPoint and shows the level result panel.
        if (LTUIInterface.instance.gameModel == GameModel.NormalType)
        {
            UIManager.instance.HidePanel("ResurrectPanel");
            UIManager.instance.HidePanel("GameRunPanel");
            LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
        }
        else if (LTUIInterface.instance.gameModel == GameModel.怪兽大乱斗)
        {
            UIManager.instance.HidePanel("ResurrectPanel");
            UIManager.instance.HidePanel("GameRunPanel");
            LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
        }
        else
        {
            UI_ModelLevelGamePanel.instance.ResetValue();
            UIManager.instance.HidePanel("ModelLevelGamePanel");
            UIManager.instance.HidePanel("ResurrectPanel");
            GameOverMessage ms = ModelLevelManager.instance.gameOverAndGetReward(message.targetPoint);
            // The result panel is shown before its message is assigned; Flush is called only after
            // assignment, so it uses the new message.
            UIManager.instance.ShowPanel("ModelLevelResultPanel");
            UI_ModelLevelResultPanel.instance.message = ms;
            UI_ModelLevelResultPanel.instance.Flush();
        }
    }

    void OnMenuLoaded()
    {
        Debug.Log("GameOverUI : OnMenuLoaded");
        // ZoomIn is sent by SendMessage to the scene object named Start, which must exist once the
        // menu has loaded.
        GameObject.Find("Start").SendMessage("ZoomIn");
    }

    void OnUpgrade()
    {
        if (lockPanel)
        {
            return;
        }

        // After opening the upgrade panel for the current role, the pulse choice is rolled again
        // and the play counter rises.
        UpgradeUI.Show(GameDataManager.getCurrentRoleId(), EnterUpgradeUIReason.Resurrect, 500, null);
        updateBtnEffectAndTip(0);
    }

    void OnResurrection()
    {
        if (lockPanel)
        {
            return;
        }

        // 购买，成功则执行复活，取消则回到菜单
        if (LTUIInterface.instance.gameModel == GameModel.NormalType)
        {
            LTUIInterface.instance.PayResurrect(PayPos.复活界面_购买复活按钮);
        }
        else
        {
            LTUIInterface.instance.PayResurrect(PayPos.复活界面_购买复活按钮);
        }
    }
    #endregion

    #region 复活页面特权
    // vip等级购买显示
    public void RefreshPush()
    {
        // Both offers start hidden. The VIP push is evaluated only when the player has VIP or the
        // validation UI is off, so a player without VIP while validation is on sees neither.
        pushObj.SetActive(false);
        newPlayerObj.SetActive(false);
        int vipLv = VipManager.instance.getVipLevel();

        if (vipLv > 0 || !EndlessManager.instance.IsShowValidateUI())
        {
            RefreshVipPush();
        }
    }

    void RefreshNewPlayerGift()
    {
        newPlayerObj.SetActive(true);
        MusicManager.instance.PlayPushJJB();
        newPlayerTP.ResetToBeginning();
        newPlayerTP.PlayForward();
    }

    void RefreshVipPush()
    {
        int vipLv = VipManager.instance.getVipLevel();
        // No VIP shows the upgrade offer with its price. A VIP with free revives left today sees
        // used against total, e.g. a total of 3 with 1 used shows 2/3. Otherwise the push stays
        // hidden.
        if (vipLv <= 0)
        {
            pushObj.SetActive(true);
            vipTp.ResetToBeginning();
            vipTp.PlayForward();
            priceLabel.SetActive(true);

            PayConfigItem vipItem = PayConfigManager.getPayConfig(VipManager.instance.GetVipUpgradePrice());
            // With validation on, the caption is the config's priceInMoney followed by the buy
            // wording, e.g. 6 becomes "6元购买"; otherwise it reads "获 得".
            freeResurrectLabel.text = EndlessManager.instance.IsShowValidateUI() ? vipItem.priceInMoney + "元购买" : "获 得";
            payLabel.needShowCurrency = true;
            payLabel.BindData(vipItem);
            desLabel.text = "特权可免费享受复活特权。";
        }
        else if (VipManager.instance.CanVipResurrectToday())
        {
            pushObj.SetActive(true);
            vipTp.ResetToBeginning();
            vipTp.PlayForward();
            freeResurrectLabel.text = "免费复活";
            priceLabel.SetActive(false);
            desLabel.text = "今天免费复活次数: " + (VipManager.instance.GetVipRessurectCount(-1) - VipManager.instance.TodayFreeResurrectCount) + "/" + VipManager.instance.GetVipRessurectCount(-1);
        }
        else
        {
            pushObj.SetActive(false);
            priceLabel.SetActive(false);
        }
    }

    public void OnVipPushClick()
    {
        int vipLv = VipManager.instance.getVipLevel();
        if (vipLv <= 0)
        {
            LogSender.SaveIntentPayInfo(PayReason.TYPE_GIFT, 803, vipLv + 1, -1, PayPos.GIFT_LV_VipGift, "");
            VipManager.instance.OnUpgradeVip();
        }
        else
        {
            // The daily counter resets to 1 when the last free revive was on an earlier day of the
            // year or an earlier year, else it is incremented. E.g. last on day 40, now day 41,
            // gives 1. The timestamp is then updated and the player revived.
            System.DateTime ct = System.DateTime.Now;
            System.DateTime lt = VipManager.instance.LastFreeResurrectTime;
            if (lt.DayOfYear < ct.DayOfYear || lt.Year < ct.Year)
            {
                VipManager.instance.TodayFreeResurrectCount = 1;
            }
            else
            {
                VipManager.instance.TodayFreeResurrectCount++;
            }
            VipManager.instance.LastFreeResurrectTime = ct;
            LTUIInterface.instance.PlayerResurrection();
        }
    }
    #endregion

    #region 广告

    public void OnClickAndroidVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "复活界面", "android视频按钮", "");
        // Plays rewarded video -8: success revives the player, failure shows a play-failed tip.
        GMGSDKAssist.AndroidPlayVideo(-8, 0, 0, delegate(bool _result)
        {
            if (_result)
            {
                LTUIInterface.instance.PlayerResurrection();
            }
            else
            {
                UIManager.instance.showAlertTip("播放失败");
            }
        });
    }

    public void OnClickIosVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "复活界面", "iOS视频按钮", "");
        // The iOS callback carries no result; whenever IosFreeVideoManager invokes it, the player
        // is revived.
        IosFreeVideoManager.PlayVideo(IosVideoType.死亡复活界面, 0, 0, delegate()
        {
            LTUIInterface.instance.PlayerResurrection();
        });
    }

    #endregion

    #region 升级引导提示
    /// <summary>
    /// Runs last in OnEnable and shows the tips exactly when the promotion button is inactive.
    /// </summary>
    private void CheckPromotion()
    {
        if (objPromotionBtn.activeSelf)
        {
            objTipsContent.SetActive(false);
        }
        else
        {
            objTipsContent.SetActive(true);
        }
    }
    #endregion
}
