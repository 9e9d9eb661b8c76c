/*
 * Shows one VIP level at a time. Flush picks the page to show and lights the matching left or
 * right level button, then UpdateUI rebuilds the role model, the daily reward icons, the attribute
 * rows and the action button text from VipManager. The action button either claims today's reward
 * or buys the next level with money or coins. Claiming animates the reward icons and then moves to
 * the next level page. Awake stores the singleton that the static Show methods and the purchase
 * panel use, and Update drives a one-hour countdown label that does not depend on the VIP state.
 */
using UnityEngine;
using System.Collections;
using System;

public class UI_VIPShowPanel : MonoBehaviour {

    #region 预设配置
    public GameObject Reward_Item_Prefab;   //vip每日奖励预设
    public GameObject Show_Attrs_Prefab;    //展示的属性预设
    #endregion

    #region vip等级显示面板
    //等级展示面板
    //最高等级特别面板
    public Transform FinalLevelPanel;
    //正常面板
    public Transform NormalLevelPanel;
    #endregion

    #region vip左右切换背景按钮
    //icon背景切换

    //左侧背景
    public Transform LeftBackPanel;
    //右侧背景
    public Transform RightBackPanel;
    //模型参考
    public Transform rolePos;

    public UISprite ADSprite;
    //vip名
    public UILabel vipName;
    //按钮的字
    public UILabel btnLabel;
    public UILabel timeLabel;
    //角色模型
    private GameObject roleModel;
    public GameObject remianLevel;
    public UILabel remainLevelLabel;

    //左侧VIP按钮位置
    public Transform leftButton;
    //右侧VIP按钮位置
    public Transform rightButton;
    //立即升级vip按钮
    public GameObject luckBtn;
    public UIPayLabel upgradePrice;
    #endregion

    //奖励容器
    public UIGrid dailyRewardGrid;
    //vip属性展示
    public GameObject[] vipAttributes;

    //当前展示的vip信息
    public VIPPanelShowMessage message;
    //展示的等级
    private int nowShowLevel;
    //按钮的初始位置
    private Vector3[] buttonPosition;
    //是否应该播放按钮特效
    [HideInInspector]
    public bool isShowButtonEffect;
    //是否播动画
    public bool showTweenNow;
    //左右按钮活动page
    public UITweener[] pageAnis;

    private DateTime beginTime;

    public const string Name = "VIPShowPanel";

    private static UI_VIPShowPanel _instance;
    public static UI_VIPShowPanel instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// A requested level of 0 shows level 1's page. When the player is not at the top level, the
    /// two buttons show a pair of adjacent levels with the shown one lit. For a player at level 1,
    /// requesting 2 gives left = 1 (unlit) and right = 2 (lit); requesting 1 gives left = 1 (lit)
    /// and right = 2 (unlit).
    /// </summary>
    public void Flush(int level) {
        // Only a request for level 0 sends luckBtn its refresh message. DontRequireReceiver lets
        // SendMessage pass silently when no handler exists.
        if (level == 0) {
            luckBtn.SendMessage("RefreshBtnByMessage", SendMessageOptions.DontRequireReceiver);
        } else {
            luckBtn.SendMessage("Close", SendMessageOptions.DontRequireReceiver);
        }
        nowShowLevel = level == 0 ? 1 : level;
        int currentLevel = VipManager.instance.getVipLevel();
        // The final panel is chosen by the player's actual level reaching the table size, whatever
        // level was requested.
        if (currentLevel == VipManager.instance.getVIPLevelNumber()) {
            NormalLevelPanel.gameObject.SetActive(false);
            FinalLevelPanel.gameObject.SetActive(true);
            refreshVIPButton(nowShowLevel, FinalLevelPanel.Find("VIPButton"), true);
        } else {
            NormalLevelPanel.gameObject.SetActive(true);
            FinalLevelPanel.gameObject.SetActive(false);
            if (nowShowLevel == currentLevel) {
                LeftBackPanel.gameObject.SetActive(true);
                RightBackPanel.gameObject.SetActive(false);
                refreshVIPButton(nowShowLevel, leftButton, true);
                refreshVIPButton(nowShowLevel + 1, rightButton, false);
            } else {
                LeftBackPanel.gameObject.SetActive(false);
                RightBackPanel.gameObject.SetActive(true);
                refreshVIPButton(nowShowLevel - 1, leftButton, false);
                refreshVIPButton(nowShowLevel, rightButton, true);
            }
            // The right button's scale pulse restarts only for VIP players while
            // isShowButtonEffect is set. OnClickVIPLabel clears the flag before its own refresh.
            if (VipManager.instance.getVipLevel() > 0 && isShowButtonEffect) {
                rightButton.GetComponent<TweenScale>().ResetToBeginning();
                rightButton.GetComponent<TweenScale>().PlayForward();
            }
        }

        UpdateUI(nowShowLevel);

        // The flag is consumed once: the coroutine claims the reward and clears showTweenNow.
        if (showTweenNow) {
            StartCoroutine(UpdateLevelGetRewardTween());
        }

        if (pageAnis != null) {
            foreach (UITweener tween in pageAnis) {
                if (tween != null) {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
            }
        }
    }

    /// <summary>
    /// Opens the panel 1000 above the current top panel. A player with today's reward unclaimed, or
    /// at level 3, sees the current level page. Otherwise a player below level 3 sees the next
    /// level page; any other player gets no page.
    /// </summary>
    public static void Show() {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 1000);
        instance.playSound();

        VipManager vipManager = VipManager.instance;
        int nowLevel = vipManager.getVipLevel();

        if (VipManager.instance.isTodayCanGetDailyReward() || nowLevel == 3) {
            instance.message = VipManager.instance.getVIPShowMessage(nowLevel);
            instance.Flush(VipManager.instance.getVipLevel());
        } else if (nowLevel < 3) {
            instance.message = VipManager.instance.getVIPShowMessage(nowLevel + 1);
            instance.Flush(VipManager.instance.getVipLevel() + 1);
        }
    }

    void playSound() {
    }

    /// <summary>
    /// Replaces any previous model. The new one is parented under rolePos with a zero, identity,
    /// unit local transform, and it and its children are put on the UI layer.
    /// </summary>
    void UpdateRoleModel(int id) {
        if (roleModel != null) {
            GameObject.Destroy(roleModel);
        }

        roleModel = VipManager.instance.GetModelById(id);
        roleModel.transform.parent = rolePos;

        roleModel.transform.localPosition = Vector3.zero;
        roleModel.transform.localRotation = Quaternion.identity;
        roleModel.transform.localScale = Vector3.one;
        NGUITools.SetChildLayer(roleModel.transform, LayerMask.NameToLayer("UI"));
        VipManager.instance.PlayUISelect(roleModel);
    }

    /// <summary>
    /// The reward is granted at once. The fly-out starts half a second later.
    /// </summary>
    IEnumerator UpdateLevelGetRewardTween() {
        var rewards = VipManager.instance.getDailyReward();
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(showGetDailyReward());
        showTweenNow = false;
    }

    /// <summary>
    /// Level 0 uses the plain sprite and swaps the name and VIP title parts for the optional
    /// NoVipLabel. Higher levels take their icon and name sprites from that level's config. A
    /// button without a Title child gets only its border and icon updated.
    /// </summary>
    void refreshVIPButton(int level, Transform button, bool isLight) {
        if(isLight)button.Find("border").gameObject.SetActive(true);
        else button.Find("border").gameObject.SetActive(false);
        if (level > 0) {
            button.Find("VIPLabel").GetComponent<UISprite>().spriteName = VipManager.instance.getVIPShowMessage(level).iconName;
        } else {
            button.Find("VIPLabel").GetComponent<UISprite>().spriteName = "vip_putong";
        }

        if (button.Find("Title") != null) {
            if (level == 0) {
                button.Find("Title/Name").gameObject.SetActive(false);
                button.Find("Title/VIP").gameObject.SetActive(false);
                if (button.Find("Title/NoVipLabel") != null)
                    button.Find("Title/NoVipLabel").gameObject.SetActive(true);
            } else {
                button.Find("Title/Name").gameObject.SetActive(true);
                button.Find("Title/VIP").gameObject.SetActive(true);
                if (button.Find("Title/NoVipLabel") != null)
                    button.Find("Title/NoVipLabel").gameObject.SetActive(false);
                button.Find("Title/Name").GetComponent<UISprite>().spriteName = VipManager.instance.getVIPShowMessage(level).vipNameSpriteName;
            }
        }
    }

    private void UpdateUI(int level) {
        VIPPanelShowMessage message = VipManager.instance.getVIPShowMessage(level);

        ///刷新角色展示
        UpdateRoleModel(message.modelId);

        ///刷新奖励按钮
        DeleteGridChildren(dailyRewardGrid);

        GameObject obj;
        // Each icon shows "X" and the count, so 5 of an item reads X5.
        foreach (Item item in message.dailyRewards) {
            obj = NGUITools.AddChild(dailyRewardGrid.gameObject, Reward_Item_Prefab);
            obj.GetComponent<UISprite>().spriteName = item.spriteName;
            obj.transform.Find("Number").GetComponent<UILabel>().text = "X" + item.Count;
        }
        dailyRewardGrid.repositionNow = true;

        ///刷新属性
        for (int i = 0; i < vipAttributes.Length; i++) {
            GameObject showAttr = vipAttributes[i];
            // Rows past the level's message count are hidden, so vipAttributes sets the maximum
            // number of lines. Rows are numbered from 1.
            if (i >= message.showMessages.Count) {
                showAttr.SetActive(false);
                continue;
            }
            showAttr.SetActive(true);
            showAttr.transform.Find("index").GetComponent<UILabel>().text = (i + 1).ToString();
            showAttr.transform.Find("description").GetComponent<UILabel>().text = message.showMessages[i];
        }

        vipName.text = message.levelName;
        upgradePrice.gameObject.SetActive(false);
        // The button text has three states: claim while a VIP still has today's reward, the next
        // level's money price when there is a next level, and claimed otherwise. The price box
        // appears only in the second state.
        if (VipManager.instance.isTodayCanGetDailyReward() && VipManager.instance.getVipLevel() >= 1) {
            btnLabel.text = "领取";
        } else {
            if (VipManager.instance.hasNextLevel()) {
                remianLevel.SetActive(false);
                upgradePrice.gameObject.SetActive(true);
                Debug.LogError("vip展示价格框");
                upgradePrice.needShowCurrency = true;
                int priceID = VipManager.instance.GetVipUpgradePrice();
                PayConfigItem config = PayConfigManager.getPayConfig(priceID);
                upgradePrice.BindData(config);

                btnLabel.text = config.priceInMoney + "元购买";
            } else {
                btnLabel.text = "已领取";
            }
        }

        if (VipManager.instance.GetRemainLevel() <= 0) {
            remianLevel.SetActive(false);
        } else {
            // The remaining-levels counter stays hidden on the ym channel even when levels remain.
            remianLevel.SetActive(GameDataManager.getCurrentChannel() != GameChannel.ym);
            remainLevelLabel.text = "" + VipManager.instance.GetRemainLevel();
        }
    }

    /// <summary>
    /// 点击按钮操作
    /// </summary>
    public void OnGetRewardButton() {
        // Makes the same choice as UpdateUI. A positive money price goes to the payment flow. A
        // zero money price spends coins; if the spend fails, priceInCoin coins are bought, and
        // that callback re-enters this method to retry.
        if (VipManager.instance.isTodayCanGetDailyReward() && VipManager.instance.getVipLevel() >= 1) {
            getTodayVIPReward();
        } else if (VipManager.instance.hasNextLevel()) {
            LogSender.SaveIntentPayInfo(PayReason.PRIVILEGE, (int)ItemID.VIP, VipManager.instance.getVipLevel() + 1, -1, PayPos.VIP_VIP);
            int priceID = VipManager.instance.GetVipUpgradePrice();
            PayConfigItem config = PayConfigManager.getPayConfig(priceID);
            if (config.priceInMoney > 0) {
                PaymentManager.instance.StartBuyItem(-1, (int)ItemID.VIP, VipManager.instance.getVipLevel() + 1, OnBuyResult);
            } else {
                if (ItemManager.instance.UseItem(ItemID.COIN, config.priceInCoin)) {
                    OnBuyResult(true, -1, -1);
                } else {
                    PaymentManager.instance.StartBuyItem(-1, (int)ItemID.COIN, config.priceInCoin, BuyVipLackCurrency);
                }
            }
        }
    }

    /// <summary>
    /// Only a successful coin purchase retries; a failure leaves the panel as it was.
    /// </summary>
    void BuyVipLackCurrency(bool result, int cid, int num) {
        if (result) {
            OnGetRewardButton();
        }
    }

    /// <summary>
    /// The defaults let the coin path call this directly. levelUp runs before Flush so that the
    /// refresh reads the new level.
    /// </summary>
    public void OnBuyResult(bool result, int param1 = -1, int param2 = -1) {
        if (result) {
            VipManager.instance.levelUp();
            Flush(VipManager.instance.getVipLevel());
            VipManager.instance.OnVIPLevelUp();
        } else {
            UIManager.instance.showAlertTip("购买特权失败！");
        }
    }

    public void getTodayVIPReward() {
        // Checks again, so a click after claiming only relabels the button.
        if (VipManager.instance.isTodayCanGetDailyReward()) {
            var rewards = VipManager.instance.getDailyReward();
            StartCoroutine(showGetDailyReward());
        } else {
            btnLabel.text = "已领取";
        }
    }

    /// <summary>
    /// The children are copied into an array first because AddChild puts each clone into the same
    /// grid, which would otherwise grow the loop. Each clone moves from its icon toward (400, 300)
    /// while fading, 0.2 s apart. After the last one, OnClickVIPLabel advances the page.
    /// </summary>
    IEnumerator showGetDailyReward() {
        Transform[] tranforms = new Transform[dailyRewardGrid.transform.childCount];
        for (int i = 0; i < dailyRewardGrid.transform.childCount; i++) {
            tranforms[i] = dailyRewardGrid.transform.GetChild(i);
        }

        for (int i = 0; i < tranforms.Length; i++) {
            Transform temp = tranforms[i];
            var obj = NGUITools.AddChild(dailyRewardGrid.gameObject, temp.gameObject);
            obj.GetComponent<TweenPosition>().from = temp.localPosition;
            obj.GetComponent<TweenPosition>().to = new Vector3(400f, 300f, 0f);
            obj.GetComponent<TweenAlpha>().ResetToBeginning();
            obj.GetComponent<TweenPosition>().ResetToBeginning();
            obj.GetComponent<TweenAlpha>().PlayForward();
            obj.GetComponent<TweenPosition>().PlayForward();
            yield return new WaitForSeconds(0.2f);
        }

        OnClickVIPLabel();
    }


    /// <summary>
    /// A VIP with a higher level available jumps to the next level page, with the pulse stopped and
    /// the button scale set to 0.8. A player at the top level sees the current page again. A
    /// level-0 player gets the purchase panel 200 above the top panel.
    /// </summary>
    public void OnClickVIPLabel() {
        if (VipManager.instance.getVipLevel() > 0 && VipManager.instance.hasNextLevel()) { //普通翻到下一页
            rightButton.GetComponent<TweenScale>().enabled = false;
            rightButton.localScale = new Vector3(0.8f, 0.8f, 1f);

            isShowButtonEffect = false;
            nowShowLevel = VipManager.instance.getVipLevel() + 1;
            Flush(nowShowLevel);//刷新vip按钮
        } else if (!VipManager.instance.hasNextLevel()) {
            nowShowLevel = VipManager.instance.getVipLevel();
            Flush(nowShowLevel);
        } else {
            UIManager.instance.ShowPanel(UI_VIPPurchasePanel.Name, UIManager.instance.GetTopPanelZ() + 200);
            UI_VIPPurchasePanel.instance.Flush();
        }
    }

    /// <summary>
    /// Destroy takes effect only at the end of the frame, so childCount stays fixed during the loop
    /// and every existing child is removed.
    /// </summary>
    private void DeleteGridChildren(UIGrid grid) {
        for (int i = 0; i < grid.transform.childCount; i++) {
            GameObject item = grid.transform.GetChild(i).gameObject;
            Destroy(item);
            grid.Reposition();
        }
    }

    private void OnClose() {
        OnCloseButton();
    }

    /// <summary>
    /// Setting isShowButtonEffect again lets the next opening pulse the right button.
    /// </summary>
    public void OnCloseButton() {
        UIManager.instance.HidePanel(Name);
        isShowButtonEffect = true;
    }

    void Start() {

    }

    private IEnumerator TimeLimitShow() {
        yield return null;
    }

    /// <summary>
    /// Counts down one hour from beginTime and restarts it when the elapsed time is negative or
    /// past an hour. For example, 90,500 ms elapsed leaves 3,509,500 ms, shown as 58:29:50
    /// (minutes, seconds, hundredths).
    /// </summary>
    void Update() {
        var dif = DateTime.Now - beginTime;
        var totl = (int)dif.TotalMilliseconds;
        if (totl < 0 || totl > 1000 * 60 * 60) {
            beginTime = DateTime.Now;
        }
        var left = 1000 * 60 * 60 - totl;
        var mint = left / (1000 * 60);
        var sec = left / 1000 % 60;
        var msec = (left % 1000) / 10;

        timeLabel.text = mint.ToString("D2") + ":" + sec.ToString("D2") + ":" + msec.ToString("D2");
    }

    void Awake() {

        beginTime = DateTime.Now;

        _instance = this;

        buttonPosition = new Vector3[2];
        buttonPosition[0] = new Vector3(-135f, 345f, 0f);
        buttonPosition[1] = new Vector3(145f, 330f, 0f);

        isShowButtonEffect = true;
    }

    /// <summary>
    /// A depth of zero or less means 200 above the top panel. ShowPage with no argument shows the
    /// player's current level.
    /// </summary>
    public static void Show(int depth = 0) {
        if(depth <= 0)
            depth = UIManager.instance.GetTopPanelZ() + 200;
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage();
    }

    /// <summary>
    /// A negative level stands for the current level. message is stored before Flush.
    /// </summary>
    private void ShowPage(int level=-1) {
        if(level < 0) {
            level = VipManager.instance.getVipLevel();
        }
        message = VipManager.instance.getVIPShowMessage(level);
        Flush(level);
    }
}
