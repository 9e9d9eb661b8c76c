/*
 * Drives a role-weapon screen that shows one weapon at a time and switches between a weapon page
 * and an imbue page, tracked in pageName. Show opens the panel and calls initPage, which resets
 * sliders and tweens before calling refreshAttri. refreshAttri is the central redraw: it picks one
 * sub-view (unowned description, upgrade, evolution, max level, imbue progress, imbue max or the
 * gift slot) and rebuilds the weapon models through createModel. Button handlers change
 * roleWeaponId, pageName or stored progress through RoleWeaponManager, ItemManager and PayTools,
 * then either redraw directly or set a slider target that Update animates toward before redrawing.
 * Update also toggles the imbue effect on the centre model on a timer while the imbue page is
 * open.
 */
using UnityEngine;

public class UIRoleWeaponPanel : MonoBehaviour
{
    //显示特效的时间间隔
    public float ShowEffectInterval = 2f;

    /// <summary>
    /// The same string is used both to show and to hide the panel through UIManager.
    /// </summary>
    private const string Name = "UIRoleWeaponPanel";
    /// <summary>
    /// Assigned in Awake; the static Show reaches initPage only through this reference, so the most
    /// recently awakened component is the one used.
    /// </summary>
    private static UIRoleWeaponPanel instance;

    public UILabel LabTitle;//标题
    public GameObject WeaponDescription;//武器描述
    public GameObject WeaponUpgrade;//武器强化
    public GameObject WeaponEvolution;//武器进化
    public GameObject WeaponMaxLevel;//武器满级
    public GameObject ImbueUpPage;//附魔界面
    public GameObject ImbueMaxPage;//附魔满级界面
    public Hearts NowStars;//星级
    public Hearts NextStarts;//星级
    public UISlider LevelSlider;//经验条
    public UILabel ExpTips;//经验提示
    public TweenPosition TpCurveMovePart;//武器界面、附魔界面的整体标题左移
    public TweenPosition TpCurveRightPart;//右边
    public TweenPosition TpCurveModelUp;//模型上移
    public TweenPosition TpCurveModelImbue;//模型前移
    public GameObject UpgradeBtns;//强化界面的进化、强化按钮
    public GameObject ImbueBtns;//附魔界面的附魔界面按钮
    public GameObject ArrowBtns;//箭头按钮
    public GameObject BtnUp;//强化按钮
    public GameObject BtnImbue;//附魔按钮
    public GameObject BtnEvo;//进化按钮
    public GameObject OnekeyEvoBtn;//一键进化按钮
    public GameObject OneKeyImbueBtn;//一键附魔按钮
    public Hearts ImbueNowStars;//星级
    public Hearts ImbueNextStars;//星级
    public UISlider ImbueLevelSlider;//经验条
    public UILabel ImbueExpTips;//经验提示
    public UILabel WeaponName;//武器名
    public UILabel SkillName;//技能名
    public UILabel MaxPageNameUp;//满级界面武器名
    public UILabel MaxPageNameImbue;//满级界面武器名
    public UISprite SkillIcon;//技能图片
    public PriceItem BuyPrice;//购买价格
    public PriceItem OneKeyEvoPrice;//一键进化价格
    public PriceItem UpgradePrice;//升级价格
    public PriceItem EvoPrice;//进化价格
    public PriceItem OneKeyImbuePrice;//一键附魔价格
    public PriceItem OneKeyImbuePrice2;//一键附魔价格
    public UILabel WeaponNameDes;//武器名
    public UILabel RoleNameDes;//角色名
    public UILabel SkillNameDes;//技能名
    public UISprite EvoQualityFrom;//武器进化特效
    public UISprite EvoQualityTo;//武器进化特效
    public UISprite ImbueQualityFrom;//武器进化特效
    public UISprite ImbueQualityTo;//武器进化特效
    public UILabel NowLevelCD;//当前等级CD
    public UILabel NextLevelCD;//下一级等级CD
    public UILabel MaxLevelCD;//满级界面CD
    public UILabel CurLevel;//满级界面当前等级
    public UILabel NowDamage;//当前Buff伤害
    public UILabel NextDamage;//下级Buff伤害
    public UILabel MaxDamage;//满级Buff伤害
    public UILabel CurImbueLevel;//当前附魔等级

    public Transform ModelPos;//武器模型
    public Transform UpLeftPos;//左边
    public Transform UpRightPos;//右边
    public Transform ImbueLeftPos;//左边
    public Transform ImbueRightPos;//右边

    public GameObject MaxLevelBg; // 满级后的背景
    public GameObject WeaponGift;//武器礼包
    public PriceItem GiftPrice;//礼包价格
    public UILabel ImbueCost;//附魔时奥特蛋的数量

    public UIOpenEggEnter OpenEggWeapon;//武器展示

    public UILabel BtnBuyNameLbl;//购买按钮的文本
    public UILabel BtnOneKeyUpLbl;//一键进化按钮的文本
    public UILabel BtnOneKeyImbueLbl;//一键附魔按钮的文本   武器界面
    public UILabel BtnOneKeyImbueLbl2;//一键附魔按钮的文本   附魔界面
    public UILabel BtnGiftLbl;//礼包按钮的文本

    /// <summary>
    /// Id of the weapon on screen. Real weapons use 300 through 300 + RoleWeaponCount - 1, and 300
    /// + RoleWeaponCount is the extra gift slot that the arrow buttons can step onto.
    /// </summary>
    private int roleWeaponId;
    private RoleWeaponConfig weaponConfig;
    private RoleWeaponManager weaponManager;

    //武器界面的强化
    private int curExp;
    /// <summary>
    /// Steps required for the current level, from weaponConfig.GetExpOfLevel; it is the divisor for
    /// sliderPercent.
    /// </summary>
    private int needExp;
    /// <summary>
    /// Target fill for LevelSlider. Update eases the slider toward it, and once the bar is full
    /// both are reset to 0 for the next level.
    /// </summary>
    private float sliderPercent = 0;
    /// <summary>
    /// True while the weapon-page slider is still moving; OnUpgradeClick and OnEvoClick return
    /// early while it is set, so no new purchase starts mid-animation.
    /// </summary>
    private bool Is_DOAnim = false;
    /// <summary>
    /// One-frame flag raised by Update when the slider gets within 0.05 of its target; the next
    /// block in Update consumes it to snap the value and redraw.
    /// </summary>
    private bool sliderMoveEnd;

    //当前所在的界面
    private WeaponPageName pageName;

    //武器界面的附魔
    private int curExpImbue;
    /// <summary>
    /// Imbue steps required for the next imbue level, from GetBuffExp.
    /// </summary>
    private int needExpImbue;
    /// <summary>
    /// Target fill for ImbueLevelSlider, set by showUpImbuePage and OnImbueWeapon.
    /// </summary>
    private float sliderPercentImbue = 0;
    /// <summary>
    /// Imbue counterpart of sliderMoveEnd; consumed in Update, where it triggers refreshAttri.
    /// </summary>
    private bool sliderEndImbue;

    //启动显示特效
    private bool startShowEffect = false;

    /// <summary>
    /// One-shot switch read by refreshAttri: the arrow handlers set it only around their own
    /// refreshAttri call and clear it right after, so later redraws from Update or events take the
    /// normal weapon branch.
    /// </summary>
    private bool showWeaponGift = false;
    //进入界面的入口
    private EnterRoleWeapon enterRoleWeaponFrom;

    /// <summary>
    /// Registers OnItemCountChange for the component's whole lifetime, from Awake to OnDestroy, not
    /// only while enabled. weaponManager is cached here, so RoleWeaponManager.instance must exist
    /// before this panel awakens.
    /// </summary>
    private void Awake()
    {
        instance = this;
        weaponManager = RoleWeaponManager.instance;

        GameEventDispatcher.addListener(typeof(ItemCountChangeEvent).Name, OnItemCountChange);
    }

    /// <summary>
    /// Runs on each activation: on non-iOS builds it calls the Android SDK helper, and on every
    /// platform it asks ShowGiftsBoxManager to try its push for this page.
    /// </summary>
    private void OnEnable()
    {
        if (!DataController.IsIos)
        {
            GMGSDKAssist.AndroidPlayVideo(7, 0, 0);
        }
        ShowGiftsBoxManager.Instance.TryShow(ShowGiftsPushPageId.武器界面);
    }

    /// <summary>
    /// Removes the listener added in Awake, using the same event-name key.
    /// </summary>
    private void OnDestroy()
    {
        GameEventDispatcher.removeListener(typeof(ItemCountChangeEvent).Name, OnItemCountChange);
    }

    /// <summary>
    /// The panel is shown first and then filled through instance, so Awake must already have run
    /// for instance to be set. enterFrom is kept so OnClose and OnBuyClick can react to where the
    /// player came from.
    /// </summary>
    public static void Show(int weaponId, EnterRoleWeapon enterFrom = EnterRoleWeapon.RolePanel)
    {
        UIManager.instance.ShowPanel(Name);
        instance.initPage(weaponId, enterFrom);
    }

    /// <summary>
    /// Only hides through UIManager; resuming a paused game is done by OnClose before it calls
    /// this.
    /// </summary>
    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    /// <summary>
    /// Resets the screen to the weapon page for weaponId. Sliders go to 0 and their end flags are
    /// cleared so no stale animation triggers a redraw, tweens return to their weapon-page pose,
    /// the effect timer restarts from ShowEffectInterval, and refreshAttri runs last because it
    /// depends on pageName and roleWeaponId set above.
    /// </summary>
    private void initPage(int weaponId, EnterRoleWeapon enterFrom)
    {
        roleWeaponId = weaponId;
        enterRoleWeaponFrom = enterFrom;

        // Entry always starts on a real weapon view, never the gift view.
        showWeaponGift = false;

        MusicManager.instance.PlayWeaponSelect(roleWeaponId);
        // Starting from 0 makes Update animate the bar up to the target refreshAttri sets; for
        // example 2 of 5 steps gives a target of 0.4.
        LevelSlider.value = 0;
        sliderMoveEnd = false;

        LabTitle.text = "武器";
        pageName = WeaponPageName.武器界面;

        TpCurveMovePart.PlayReverse();
        TpCurveModelUp.PlayReverse();
        TpCurveModelImbue.PlayReverse();

        ArrowBtns.SetActive(true);
        OnekeyEvoBtn.SetActive(true);
        OneKeyImbueBtn.SetActive(false);
        ImbueBtns.SetActive(false);

        ImbueLevelSlider.value = 0;
        sliderEndImbue = false;
        startShowEffect = false;

        tempShowInterval = ShowEffectInterval;

        refreshAttri();
    }

    /// <summary>
    /// Each frame eases the slider of the current page toward its target and redraws once it
    /// arrives, then runs the imbue effect timer. Only the slider that belongs to pageName moves,
    /// so a target set on the other page waits until that page is shown again.
    /// </summary>
    private void Update()
    {
        switch (pageName)
        {
            case WeaponPageName.武器界面:

                if (LevelSlider.value != sliderPercent)
                {
                    Is_DOAnim = true;
                    // Lerp with t = deltaTime * 2 closes a fixed share of the remaining gap each
                    // frame, about 3% at 60 fps, so the value never lands exactly; the 0.05
                    // tolerance ends the animation.
                    LevelSlider.value = Mathf.Lerp(LevelSlider.value, sliderPercent, Time.deltaTime * 2);
                    if (Mathf.Abs(sliderPercent - LevelSlider.value) <= 0.05f)
                    {
                        sliderMoveEnd = true;
                    }
                }

                // Snap to the exact target, then redraw so labels and stars match the new
                // progress. Worked case: curExp 2 of needExp 3, one upgrade sets the target to 1;
                // once the value passes 0.95 this block sets it to 1 and refreshAttri reloads the
                // page for the new level.
                if (sliderMoveEnd)
                {
                    sliderMoveEnd = false;
                    LevelSlider.value = sliderPercent;

                    // Skipped on the gift slot id: by now showWeaponGift has been cleared, so a
                    // redraw here would run the normal weapon branch with that id.
                    if (roleWeaponId != 300 + weaponManager.RoleWeaponCount)
                    {
                        refreshAttri();
                    }
                    Is_DOAnim = false;
                }

                //解决直接进入某个等级的概率条，进度条的问题
                if (LevelSlider.value > 0.95f || (sliderPercent < LevelSlider.value && LevelSlider.value < 0.05f))
                {
                    // A full bar above 0.95, or a value just above a smaller target near zero, is
                    // reset to 0 together with its target, so the next level starts from an empty
                    // bar instead of sliding backwards from full.
                    LevelSlider.value = sliderPercent = 0;
                }

                break;
            case WeaponPageName.附魔界面:
                if (ImbueLevelSlider.value != sliderPercentImbue)
                {
                    // Same easing and 0.05 tolerance as the weapon slider, but without Is_DOAnim,
                    // so imbue clicks are not blocked during the animation.
                    ImbueLevelSlider.value = Mathf.Lerp(ImbueLevelSlider.value, sliderPercentImbue, Time.deltaTime * 2);
                    if (Mathf.Abs(sliderPercentImbue - ImbueLevelSlider.value) <= 0.05f)
                    {
                        sliderEndImbue = true;
                    }
                }

                if (sliderEndImbue)
                {
                    sliderEndImbue = false;
                    ImbueLevelSlider.value = sliderPercentImbue;
                    // The redraw moves to showMaxImubePage once AddImbueLevel has brought the
                    // imbue level to 5.
                    refreshAttri();
                }
                
                //解决直接进入某个等级的概率条，进度条的问题
                if (ImbueLevelSlider.value > 0.95f || (sliderPercentImbue < ImbueLevelSlider.value && ImbueLevelSlider.value < 0.05f))
                {
                    // Same reset rule as the weapon slider.
                    ImbueLevelSlider.value = sliderPercentImbue = 0;
                }
                break;
        }

        //显示特效
        if (startShowEffect)
        {
            // Toggling stops at imbue level 5, where showMaxImubePage leaves the effect shown by
            // createModel in place.
            if (weaponManager.GetImbueLevel(roleWeaponId) < 5)
            {
                tempShowInterval -= Time.deltaTime;
                if (tempShowInterval <= 0)
                {
                    // Reloading the interval each time makes the effect alternate: with
                    // ShowEffectInterval 2 it is shown for 2 seconds and hidden for 2, a 4-second
                    // cycle. showEffectModel must have been set by createModel on the imbue page
                    // before startShowEffect is true.
                    tempShowInterval = ShowEffectInterval;

                    UIWeaponEffect weaponEffect = showEffectModel.GetComponent<UIWeaponEffect>();
                    if (weaponEffect.ShowEffect)
                    {
                        weaponEffect.HideAllEffect(roleWeaponId == 302);
                    }
                    else
                    {
                        weaponEffect.ShowImbueEffect(roleWeaponId == 302);
                    }
                }
            }
        }
    }

    //武器界面的进化
    private void refreshAttri()
    {
        // Central redraw, called after every change. The gift branch hides every weapon sub-view
        // and clears the centre model; otherwise config and item are reloaded for roleWeaponId and
        // one sub-view is chosen from ownership, pageName and level, after which the quality
        // sprites are updated.
        if (showWeaponGift)
        {
            MusicManager.instance.PlayWeaponGif();

            WeaponGift.SetActive(true);
            WeaponName.gameObject.SetActive(false);

            ModelPos.DeleteAllChild();

            WeaponDescription.SetActive(false);
            WeaponUpgrade.SetActive(false);
            WeaponEvolution.SetActive(false);
            WeaponMaxLevel.SetActive(false);
            UpgradeBtns.SetActive(false);
            ImbueBtns.SetActive(false);
            OnekeyEvoBtn.SetActive(false);
            OneKeyImbueBtn.SetActive(false);

            ImbueUpPage.SetActive(false);
            ImbueMaxPage.SetActive(false);

            // The gift view uses the forward poses of the right part and model tweens; the weapon
            // sub-views play TpCurveRightPart in reverse again.
            TpCurveRightPart.PlayForward();
            TpCurveModelUp.PlayForward();

            // Price display and button label both come from pay config 62, which OnBuyWeaponGift
            // also pays with; the label shows the price only when IsShowValidateUI is true.
            GiftPrice.Refresh(62);
            PayPrice pp = PayTools.GetPrice(62);
            BtnGiftLbl.text = EndlessManager.instance.IsShowValidateUI() ? pp.payNum + "元\n武器大礼包" : "获 得";
        }
        else
        {
            WeaponGift.SetActive(false);
            // Reloaded on each redraw because the arrows and events can change roleWeaponId
            // between calls; the purchase and upgrade handlers read this field.
            weaponConfig = weaponManager.GetWeaponConfigById(roleWeaponId);
            Item item = ItemManager.instance.GetItem(roleWeaponId);

            WeaponName.gameObject.SetActive(true);
            WeaponName.text = item.name;
            SkillName.text = weaponConfig.RoleWeaponSkillName;
            SkillIcon.spriteName = weaponConfig.RoleWeaponSkillIcon;

            // Item level drives the weapon-page choice below, while the imbue page uses the
            // separate imbue level from RoleWeaponManager.
            int pageCurrLevel = item.Level;

            //如果没有添加武器，界面显示特殊情况
            if (!weaponManager.HasGotWeapon(roleWeaponId))
            {
                // An unowned weapon shows the description and buy view whatever pageName is.
                TpCurveModelUp.PlayReverse();
                MaxLevelBg.SetActive(false);
                ShowWeaponDes();
            }
            else
            {
                switch (pageName)
                {
                    case WeaponPageName.武器界面:
                        // From level 11 the model is raised and the max-level background shows;
                        // the same 11 boundary starts the top tier in refreshQulityIcon.
                        if (pageCurrLevel < 11)
                        {
                            TpCurveModelUp.PlayReverse();
                            MaxLevelBg.SetActive(false);
                        }
                        else
                        {
                            TpCurveModelUp.PlayForward();
                            MaxLevelBg.SetActive(true);
                        }

                        //强化界面
                        if (pageCurrLevel % 5 != 0)
                        {
                            // Levels that are not multiples of 5 show upgrade, and the checks
                            // below cover only multiples of 5, so exactly one view is picked:
                            // level 7 gives upgrade, 10 gives evolution, 15 gives max level.
                            ShowWeaponUpgrade();
                        }

                        //额外的进化界面15级的排序
                        if (pageCurrLevel == 15)
                        {
                            ShowWeaponMax();
                        }
                        else if (pageCurrLevel % 5 == 0)
                        {
                            ShowWeaponEvo();
                        }
                        break;
                    case WeaponPageName.附魔界面:
                        // Imbue levels below 5 show the progress page; 5 and above show the max
                        // page.
                        int imbueLevel = weaponManager.GetImbueLevel(roleWeaponId);
                        //附魔五级以下
                        if (imbueLevel < 5)
                        {
                            showUpImbuePage(imbueLevel);
                        }
                        else
                        {
                            showMaxImubePage();
                        }
                        break;
                }
            }

            // Runs for every non-gift view, including the unowned one.
            refreshQulityIcon();
        }
    }

    //更新特效
    private void refreshQulityIcon()
    {
        //蓝色   紫色   金色
        string spriteNameFrom = "";
        string spriteNameTo = "";

        // Tier by item level: below 6 the first pair, 6 to 10 the middle pair, 11 and up the top
        // sprite on both sides; for example level 8 maps from pt_aji to pt_sji on the weapon page.
        int tempItemSle = ItemManager.instance.GetItem(roleWeaponId).Level;
        if (tempItemSle < 6)
        {
            spriteNameFrom = "pt_bji";
            spriteNameTo = "pt_aji";
        }
        else if (tempItemSle < 11)
        {
            spriteNameFrom = "pt_aji";
            spriteNameTo = "pt_sji";
        }
        else
        {
            spriteNameFrom = "pt_sji";
            spriteNameTo = "pt_sji";
        }

        switch (pageName)
        {
            case WeaponPageName.武器界面:
                EvoQualityFrom.spriteName = spriteNameFrom;
                EvoQualityTo.spriteName = spriteNameTo;
                break;
            case WeaponPageName.附魔界面:
                // On the imbue page both sprites show the same current tier, using the same
                // thresholds as above.
                int itemCUr = ItemManager.instance.GetItem(roleWeaponId).Level;
                if (itemCUr < 6)
                {
                    ImbueQualityFrom.spriteName = "pt_bji";
                    ImbueQualityTo.spriteName = "pt_bji";
                }
                else if (itemCUr < 11)
                {
                    ImbueQualityFrom.spriteName = "pt_aji";
                    ImbueQualityTo.spriteName = "pt_aji";
                }
                else
                {
                    ImbueQualityFrom.spriteName = "pt_sji";
                    ImbueQualityTo.spriteName = "pt_sji";
                }
                break;
        }
    }

    /// <summary>
    /// Puts a weapon model under each given anchor, clearing the anchor's old children first;
    /// GetWeaponModelById is called once per anchor. On the weapon page only the centre ModelPos
    /// model shows the imbue effect, and only when the item count is 0 or the imbue level is 5; on
    /// the imbue page the centre and right models show it, and the centre one is kept in
    /// showEffectModel for the timer in Update.
    /// </summary>
    private void createModel(params Transform[] positions)
    {
        for (int i = 0; i < positions.Length; i++)
        {
            GameObject weapon = weaponManager.GetWeaponModelById(roleWeaponId);
            positions[i].DeleteAllChild();
            weapon.transform.parent = positions[i];
            weapon.transform.ResetTransform();
            UIWeaponEffect iWeaponEffect = weapon.GetComponent<UIWeaponEffect>();

            switch (pageName)
            {
                case WeaponPageName.武器界面:
                    if (positions[i] == ModelPos)
                    {
                        ItemManager instance = ItemManager.instance;
                        if (instance.GetItem(roleWeaponId).Count == 0 || weaponManager.GetImbueLevel(roleWeaponId) == 5)
                        {
                            iWeaponEffect.ShowImbueEffect(roleWeaponId == 302);
                        }
                    }
                    break;
                case WeaponPageName.附魔界面:
                    if (positions[i] == ModelPos || positions[i] == ImbueRightPos)
                    {
                        iWeaponEffect.ShowImbueEffect(roleWeaponId == 302);
                    }

                    if (positions[i] == ModelPos)
                    {
                        showEffectModel = weapon;
                    }
                    break;
            }
        }
    }
    //显示特效的剩余间隔
    private float tempShowInterval;
    //显示武器特效的模型
    private GameObject showEffectModel;


    /// <summary>
    /// Runs on every item count change: only items tagged roleWeapon trigger a redraw, and item
    /// 1508 updates the ImbueCost label that showUpImbuePage also writes.
    /// </summary>
    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent itemCountChangeEvent = (ItemCountChangeEvent)evt;

        Item item = ItemManager.instance.GetItem(itemCountChangeEvent.itemId);
        if (item.tag == "roleWeapon")
        {
            //获得所有武器展示时，额外的武器id才可以之后刷新
            if (roleWeaponId == 300 + weaponManager.RoleWeaponCount)
            {
                // Leaves the gift slot for the first weapon id, since a redraw with the gift-slot
                // id and showWeaponGift cleared would take the normal weapon branch.
                roleWeaponId = 300;
            }
            refreshAttri();
        }

        if (item.itemId == 1508)
        {
            ImbueCost.text = item.Count + "/1";
        }
    }

    /// <summary>
    /// Callback for the shortage notice in OnImbueWeapon; when get is true it opens
    /// ElectricityLotteryPanel 850 above the current top panel depth, so it draws over this panel
    /// and over the notice, which was placed only 10 above.
    /// </summary>
    private void getAtdCallback(bool get)
    {
        if (get)
        {
            int index = UIManager.instance.GetTopPanelZ() + 850;
            UIManager.instance.ShowPanel("ElectricityLotteryPanel", index);
        }
    }

    #region 状态0 武器未解锁

    /// <summary>
    /// View for a weapon not yet owned: builds models at the centre and both upgrade-side anchors,
    /// hides the other weapon sub-views and both one-key buttons, and fills the buy price and names
    /// from the weaponConfig that refreshAttri has just reloaded.
    /// </summary>
    private void ShowWeaponDes()
    {
        OpenEggWeapon.Init(roleWeaponId, -1, 0, true, OpenEggFrom.武器界面, false);

        createModel(ModelPos, UpLeftPos, UpRightPos);

        WeaponDescription.SetActive(true);
        WeaponUpgrade.SetActive(false);
        WeaponEvolution.SetActive(false);
        WeaponMaxLevel.SetActive(false);
        UpgradeBtns.SetActive(false);

        BtnImbue.transform.localPosition = new Vector3(-112, 116, 0);
        OnekeyEvoBtn.SetActive(false);
        OneKeyImbueBtn.SetActive(false);

        BuyPrice.Refresh(weaponConfig.UnlockPayConfigId);

        Item item = ItemManager.instance.GetItem(roleWeaponId);

        WeaponNameDes.text = item.name;
        RoleNameDes.text = weaponConfig.GetRoleName();
        SkillNameDes.text = weaponConfig.RoleWeaponSkillName;

        TpCurveRightPart.PlayReverse();

        // With IsShowValidateUI true, an RMB price gives the price, 元购买 and the weapon name on two
        // lines and any other pay type gives 购买; with it false the text is 获得.
        PayPrice pp = PayTools.GetPrice(weaponConfig.UnlockPayConfigId);
        if (EndlessManager.instance.IsShowValidateUI())
        {
            if (pp.payType == PayType.RMB)
            {
                BtnBuyNameLbl.text = pp.payNum + "元购买\n" + item.name;
            }
            else
            {
                BtnBuyNameLbl.text = "购买";
            }
        }
        else
        {
            BtnBuyNameLbl.text = "获得";
        }
    }
    #endregion


    #region 状态1 武器强化

    //升级信息
    private void ShowWeaponUpgrade()
    {
        // Upgrade view for an owned weapon whose level is not a multiple of 5.
        createModel(ModelPos, UpLeftPos, UpRightPos);

        int level = ItemManager.instance.GetItem(roleWeaponId).Level;

        WeaponDescription.SetActive(false);
        WeaponUpgrade.SetActive(true);
        WeaponEvolution.SetActive(false);
        WeaponMaxLevel.SetActive(false);
        UpgradeBtns.SetActive(true);

        BtnImbue.transform.localPosition = new Vector3(-112, 116, 0);
        BtnUp.SetActive(true);
        BtnEvo.SetActive(false);
        // One-key evolve is offered only below level 11.
        OnekeyEvoBtn.SetActive(level < 11);
        OneKeyImbueBtn.SetActive(false);

        OneKeyEvoPrice.Refresh(weaponConfig.GetOneKeyEvoPrice());

        // A single upgrade is priced for level + 1, the same price OnUpgradeClick pays.
        PayPrice tempPrice = new PayPrice(weaponConfig.GetUpgradePrice(level + 1));

        //单次升级的价格
        UpgradePrice.Refresh(tempPrice);
        PayPrice oneKeyEvoPayPrice = PayTools.GetPrice(weaponConfig.GetOneKeyEvoPrice());

        BtnOneKeyUpLbl.text = EndlessManager.instance.IsShowValidateUI() ? oneKeyEvoPayPrice.payNum + "元购买\n一键进化" : "一键进化";

        // Stars count progress inside a 5-level band: level 7 shows 2 now and 3 next.
        NowStars.UpdateStarts(level % 5);
        NextStarts.UpdateStarts(level % 5 + 1);

        // Steps stored for this level over the steps it needs give the bar target; for example 1
        // of 4 gives 0.25 and the label 1/4.
        curExp = weaponManager.GetUpgradeCountOfLevel(roleWeaponId, level);
        needExp = weaponConfig.GetExpOfLevel();
        sliderPercent = ((float)curExp) / needExp;

        ExpTips.text = curExp + "/" + needExp;

        NowLevelCD.text = weaponConfig.GetCurLevelCD() + "秒";
        NextLevelCD.text = weaponConfig.GetNextLevelCD() + "秒";

        TpCurveRightPart.PlayReverse();
    }
    #endregion


    #region 状态2 武器进化
    /// <summary>
    /// Evolution view for levels that are multiples of 5 other than 15. Its price uses
    /// weaponConfig.GetWeaponLevel + 1, the same value OnEvoClick pays with, rather than the item
    /// level.
    /// </summary>
    private void ShowWeaponEvo()
    {
        createModel(ModelPos, UpLeftPos, UpRightPos);

        WeaponDescription.SetActive(false);
        WeaponUpgrade.SetActive(false);
        WeaponEvolution.SetActive(true);
        WeaponMaxLevel.SetActive(false);
        UpgradeBtns.SetActive(true);

        BtnImbue.transform.localPosition = new Vector3(-112, 116, 0);
        BtnUp.SetActive(false);
        BtnEvo.SetActive(true);
        OnekeyEvoBtn.SetActive(false);
        OneKeyImbueBtn.SetActive(false);

        int weaponLevel = weaponConfig.GetWeaponLevel();

        PayPrice tempPrice = new PayPrice(weaponConfig.GetUpgradePrice(weaponLevel + 1));

        EvoPrice.Refresh(tempPrice);

        TpCurveRightPart.PlayReverse();
    }

    #endregion


    #region 状态3 武器满级

    /// <summary>
    /// Max-level view at level 15: only the centre model is rebuilt, and the labels show the
    /// current CD, level and name.
    /// </summary>
    private void ShowWeaponMax()
    {
        createModel(ModelPos);

        WeaponDescription.SetActive(false);
        WeaponUpgrade.SetActive(false);
        WeaponEvolution.SetActive(false);
        WeaponMaxLevel.SetActive(true);
        UpgradeBtns.SetActive(true);

        // With the upgrade and evolve buttons hidden, the imbue button moves from x -112 to 48;
        // the other views put it back at -112, so each view must set it.
        BtnImbue.transform.localPosition = new Vector3(48, 116, 0);
        BtnUp.SetActive(false);
        BtnEvo.SetActive(false);
        OnekeyEvoBtn.SetActive(false);
        OneKeyImbueBtn.SetActive(false);

        MaxLevelCD.text = weaponConfig.GetCurLevelCD().ToString();
        CurLevel.text = ItemManager.instance.GetItem(roleWeaponId).Level.ToString();
        MaxPageNameUp.text = ItemManager.instance.GetItem(roleWeaponId).name;

        TpCurveRightPart.PlayReverse();
    }

    #endregion


    #region 附魔界面

    /// <summary>
    /// Switches widgets and tweens to the imbue layout. Callers set pageName themselves, and the
    /// contents are drawn by refreshAttri afterwards.
    /// </summary>
    private void ShowWeaponImbue()
    {
        LabTitle.text = "附魔";
        TpCurveMovePart.PlayForward();
        TpCurveRightPart.PlayForward();
        TpCurveModelUp.PlayForward();
        TpCurveModelImbue.PlayForward();

        UpgradeBtns.SetActive(false);
        ImbueBtns.SetActive(true);
        ArrowBtns.SetActive(false);
        OnekeyEvoBtn.SetActive(false);
        OneKeyImbueBtn.SetActive(true);
    }

    /// <summary>
    /// Reverses the same four tweens and toggles as ShowWeaponImbue; OnClose calls it before
    /// setting pageName back and redrawing.
    /// </summary>
    private void HideWeaponImbue()
    {
        LabTitle.text = "武器";
        TpCurveMovePart.PlayReverse();
        TpCurveRightPart.PlayReverse();
        TpCurveModelUp.PlayReverse();
        TpCurveModelImbue.PlayReverse();

        UpgradeBtns.SetActive(true);
        ImbueBtns.SetActive(false);
        ArrowBtns.SetActive(true);

        OnekeyEvoBtn.SetActive(true);
        OneKeyImbueBtn.SetActive(false);
    }


    /// <summary>
    /// Imbue progress view for imbue levels below 5. Both one-key imbue labels and prices get the
    /// same price from GetOneKeyImubePrice. The bar target is stored steps over required steps,
    /// e.g. 2 of 3 gives about 0.67, and the item 1508 count fills ImbueCost as count/1.
    /// </summary>
    private void showUpImbuePage(int imbueLevel)
    {
        createModel(ModelPos, ImbueLeftPos, ImbueRightPos);
        ImbueUpPage.SetActive(true);
        ImbueMaxPage.SetActive(false);

        OnekeyEvoBtn.SetActive(false);
        OneKeyImbueBtn.SetActive(true);

        PayPrice tempPrice = PayTools.GetPrice(weaponManager.GetOneKeyImubePrice(roleWeaponId));
        OneKeyImbuePrice.Refresh(tempPrice);
        OneKeyImbuePrice2.Refresh(tempPrice);
        BtnOneKeyImbueLbl.text = EndlessManager.instance.IsShowValidateUI() ? tempPrice.payNum + "元购买\n一键附魔" : "一键附魔";
        BtnOneKeyImbueLbl2.text = EndlessManager.instance.IsShowValidateUI() ? tempPrice.payNum + "元购买\n一键附魔" : "一键附魔";

        ImbueNowStars.UpdateStarts(imbueLevel);
        ImbueNextStars.UpdateStarts(imbueLevel + 1);

        curExpImbue = weaponManager.GetImbueUpCount(roleWeaponId);
        needExpImbue = weaponManager.GetBuffExp(roleWeaponId);
        sliderPercentImbue = ((float)curExpImbue) / needExpImbue;

        ImbueExpTips.text = curExpImbue + "/" + needExpImbue;

        NowDamage.text = weaponManager.GetCurBuffDamage(roleWeaponId) + "";
        NextDamage.text = weaponManager.GetNextBuffDamage(roleWeaponId) + "";

        ImbueBtns.SetActive(true);
        TpCurveModelImbue.PlayForward();

        MaxLevelBg.SetActive(false);

        int curAtdNums = ItemManager.instance.GetItem(1508).Count;
        ImbueCost.text = curAtdNums + "/1";
    }

    /// <summary>
    /// View at imbue level 5 or higher: only the centre model is rebuilt, the progress page and
    /// imbue buttons are hidden and the max background is shown.
    /// </summary>
    private void showMaxImubePage()
    {
        createModel(ModelPos);
        ImbueUpPage.SetActive(false);
        ImbueMaxPage.SetActive(true);
        OnekeyEvoBtn.SetActive(false);
        OneKeyImbueBtn.SetActive(false);

        MaxDamage.text = weaponManager.GetCurBuffDamage(roleWeaponId) + "";

        CurImbueLevel.text = weaponManager.GetImbueLevel(roleWeaponId) + "";
        MaxPageNameImbue.text = ItemManager.instance.GetItem(roleWeaponId).name;
        ImbueBtns.SetActive(false);

        TpCurveModelImbue.PlayReverse();
        MaxLevelBg.SetActive(true);
    }

    #endregion

    #region 按钮响应

    //左、右按钮响应
    public void OnPreClick()
    {
        // Worked with RoleWeaponCount 4 (ids 300 to 303, gift slot 304): from 300, while not all
        // weapons are owned and the gift is unbought, the left arrow goes to 304 and shows the
        // gift; from 304 it steps to 303; otherwise 300 wraps to 303. The select sound plays only
        // for real weapons.
        if (roleWeaponId == 300 && (!weaponManager.IsAllWeaponGot() && !weaponManager.IsWeaponGiftHasBuy()))
        {
            showWeaponGift = true;
            roleWeaponId = 300 + weaponManager.RoleWeaponCount;
        }
        else
        {
            if (roleWeaponId - 1 < 300)
            {
                roleWeaponId = 300 + weaponManager.RoleWeaponCount - 1;
            }
            else
            {
                roleWeaponId -= 1;
            }

            MusicManager.instance.PlayWeaponSelect(roleWeaponId);
        }

        refreshAttri();
        // Cleared after the redraw so only this call shows the gift view.
        showWeaponGift = false;
    }

    public void OnNextClick()
    {
        // Mirror of OnPreClick with the same example: from 303 it goes to the gift slot 304 when
        // the gift is available, from 304 the next id 305 is out of range so it wraps to 300, and
        // without the gift 303 wraps straight to 300.
        if (roleWeaponId == 300 + weaponManager.RoleWeaponCount - 1 && (!weaponManager.IsAllWeaponGot() && !weaponManager.IsWeaponGiftHasBuy()))
        {
            showWeaponGift = true;
            roleWeaponId = 300 + weaponManager.RoleWeaponCount;
        }
        else
        {
            if (roleWeaponId + 1 < 300 + weaponManager.RoleWeaponCount)
            {
                roleWeaponId += 1;
            }
            else
            {
                roleWeaponId = 300;
            }

            MusicManager.instance.PlayWeaponSelect(roleWeaponId);
        }

        refreshAttri();
        showWeaponGift = false;
    }

    public void OnClose()
    {
        // Closes one level at a time. On the weapon page it hides the panel, first resuming the
        // game only when entered from GameRunPanel and that panel is still found; on the imbue
        // page it returns to the weapon page, stops the effect timer and redraws.
        switch (pageName)
        {
            case WeaponPageName.武器界面:
                if (UIManager.instance.GetPanel("GameRunPanel") != null
                    && enterRoleWeaponFrom == EnterRoleWeapon.GameRunPanel)
                {
                    LTUIInterface.instance.ResumeGame();
                }
                Hide();
                break;
            case WeaponPageName.附魔界面:
                HideWeaponImbue();
                pageName = WeaponPageName.武器界面;
                startShowEffect = false;
                refreshAttri();
                break;
        }
    }

    public void OnBuyClick()
    {
        // Logs the purchase with the entry point, then buys the weapon with its unlock pay config;
        // no result callback is passed here.
        switch (enterRoleWeaponFrom)
        {
            case EnterRoleWeapon.RolePanel:
                AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "购买武器", "选人界面进入,武器id_" + roleWeaponId);
                break;
            case EnterRoleWeapon.GameRunPanel:
                AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "购买武器", "运行界面进入,武器id_" + roleWeaponId);
                break;
        }

        PayTools.BuyItem(roleWeaponId, weaponConfig.UnlockPayConfigId, 1, PayPos.武器界面, null);
    }

    /// <summary>
    /// One upgrade step. If it completes the level (curExp + 1 == needExp, e.g. 3 of 4),
    /// UpgradeItem is asked for level + 1; otherwise the stored step count is raised by one and
    /// UpgradeItem gets the unchanged level. On success the bar target becomes (curExp + 1) /
    /// needExp, e.g. 4/4 = 1, which Update animates before redrawing.
    /// </summary>
    public void OnUpgradeClick()
    {
        if (Is_DOAnim)
        {
            return;
        }

        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "强化按钮", "武器id_" + roleWeaponId);

        int level = ItemManager.instance.GetItem(roleWeaponId).Level;

        // Read again here rather than reusing the fields, so the values match the stored state at
        // click time.
        curExp = weaponManager.GetUpgradeCountOfLevel(roleWeaponId, level);
        needExp = weaponConfig.GetExpOfLevel();
        PayPrice tempPrice = new PayPrice(weaponConfig.GetUpgradePrice(level + 1));

        if (curExp + 1 == needExp)
        {
            PayTools.UpgradeItem(roleWeaponId, tempPrice, level + 1, PayPos.武器界面, (_result) =>
             {
                 if (_result)
                 {
                     sliderPercent = ((float)curExp + 1) / needExp;
                 }
             }, PayReason.WeaponUpgrade);
        }
        else
        {
            int curExp2 = weaponManager.GetUpgradeCountOfLevel(roleWeaponId, level);
            curExp2++;
            weaponManager.SetUpgradeCountOfLevel(roleWeaponId, level, curExp2);

            PayTools.UpgradeItem(roleWeaponId, tempPrice, level, PayPos.武器界面, (_result) =>
            {
                if (_result)
                {
                    sliderPercent = ((float)curExp + 1) / needExp;
                }
            }, PayReason.WeaponUpgrade);
        }
    }

    public void OnEvoClick()
    {
        if (Is_DOAnim)
        {
            return;
        }

        // Pays for the step to GetWeaponLevel + 1 and redraws right away, and again in OnEvoResult
        // when the payment reports back.
        int level = weaponConfig.GetWeaponLevel();
        PayPrice tempPrice = new PayPrice(weaponConfig.GetUpgradePrice(level + 1));

        PayTools.UpgradeItem(roleWeaponId, tempPrice, level + 1, PayPos.武器界面, OnEvoResult, PayReason.WeaponUpgrade);
        refreshAttri();
    }

    public void OnEvoResult(bool sucess)
    {
        // Redraws whatever the result, so a failed payment still refreshes the view.
        refreshAttri();
    }

    public void OnImbueClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "附魔按钮", "打开附魔界面");

        // pageName is set before refreshAttri so the imbue branch is drawn, and startShowEffect is
        // set before it so the centre model created there is toggled by Update.
        pageName = WeaponPageName.附魔界面;

        ShowWeaponImbue();
        startShowEffect = true;
        refreshAttri();
    }

    public void OnOneKeyEvo()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "一键进化按钮", "武器id_" + roleWeaponId);

        // The intended range, from the current weapon level to GetEvoTargetLevel, is saved for
        // logging before paying; the view is redrawn only on success.
        int targetLevel = weaponManager.GetEvoTargetLevel(roleWeaponId);
        LogSender.SaveIntentPayInfo(PayReason.WeaponUpgrade, roleWeaponId, weaponConfig.GetWeaponLevel(), targetLevel,
            PayPos.武器界面, "");
        PayTools.UpgradeMaxLevel(roleWeaponId, targetLevel , weaponConfig.GetOneKeyEvoPrice(), success =>
        {
            if (success)
            {
                refreshAttri();
            }
        });
    }

    public void OnOneKeyImbue()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器附魔界面", "一键附魔按钮", "附魔武器id_" + roleWeaponId);

        // Buys item 1509 at the price from GetOneKeyImubePrice and, on success, tops the imbue
        // level up to 5: from level 2 it adds 3. A level already at 5 or above is left unchanged.
        int tempPrice = weaponManager.GetOneKeyImubePrice(roleWeaponId);
        PayTools.BuyItem(1509, tempPrice, 1, PayPos.武器界面, success =>
        {
            if (success)
            {
                int curImbue = weaponManager.GetImbueLevel(roleWeaponId);
                if (curImbue < 5)
                {
                    weaponManager.AddImbueLevel(roleWeaponId, 5 - curImbue);
                }

                refreshAttri();
            }
        });
    }

    /// <summary>
    /// 武器奥特蛋附魔
    /// </summary>
    public void OnImbueWeapon()
    {
        //如果是五级开始的话，无需操作
        if (weaponManager.GetImbueLevel(roleWeaponId) >= 5)
        {
            return;
        }

        //检查奥特蛋的数量
        int curAtdNums = ItemManager.instance.GetItem(1508).Count;
        // Without at least one item 1508 a notice is shown 10 above the top panel, and its button
        // leads to getAtdCallback.
        if (curAtdNums < 1)
        {
            string tip = "附魔所需奥特蛋不足";
            int z = UIManager.instance.GetTopPanelZ() + 10;
            NoticeUI.Show(tip, getAtdCallback, null, false, z, "立即获取");
        }
        else
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "武器附魔界面", "附魔成功", "附魔武器id_" + roleWeaponId);

            //消耗奥特蛋
            ItemManager.instance.UseItem(1508, 1);

            curExpImbue = weaponManager.GetImbueUpCount(roleWeaponId);
            needExpImbue = weaponManager.GetBuffExp(roleWeaponId);
            // The bar target counts the step just paid for, e.g. 2 of 3 stored becomes 3/3 = 1.
            // The view is not redrawn here; Update calls refreshAttri when the imbue slider
            // reaches this target.
            sliderPercentImbue = ((float)curExpImbue + 1) / needExpImbue;

            //检查是否升级
            if (curExpImbue + 1 == needExpImbue)
            {
                // Completing the level goes through AddImbueLevel instead of storing a count equal
                // to needExpImbue.
                weaponManager.AddImbueLevel(roleWeaponId, 1);
            }
            else
            {
                // Otherwise the stored count is re-read and raised by one.
                curExpImbue = weaponManager.GetImbueUpCount(roleWeaponId);
                curExpImbue++;
                weaponManager.SetImbueUpCount(roleWeaponId, curExpImbue);
            }
        }
    }

    /// <summary>
    /// 显示武器技能描述
    /// </summary>
    public void ShowWeaponSkillDes()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "技能描述按钮", "武器id_" + roleWeaponId);

        // Uses the weaponConfig loaded by the last refreshAttri.
        TipUI.Show(weaponConfig.RoleWeaponSkillName, weaponConfig.RoleWeaponSkillDes);
    }

    /// <summary>
    /// 购买武器礼包
    /// </summary>
    public void OnBuyWeaponGift()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器界面", "购买武器礼包", "");

        // Buys item 1510 with pay config 62, the same config whose price the gift view shows. On
        // success each weapon id from 300 to 300 + RoleWeaponCount - 1 with a count of 0 gets one
        // copy, so owned weapons are not added again, and OnClose then hides the panel when on the
        // weapon page.
        PayTools.BuyItem(1510, 62, 1, PayPos.武器礼包, success =>
        {
            if (success)
            {
                for (int i = 300; i < 300 + RoleWeaponManager.instance.RoleWeaponCount; i++)
                {
                    if (ItemManager.instance.GetItem(i).Count == 0)
                    {
                        ItemManager.instance.AddItem(i, 1);
                    }
                }
                OnClose();
            }
        });
    }

    #endregion

    // 测试添加附魔奥特蛋
    [ContextMenu("测试添加附魔奥特蛋")]
    public void AddAtd()
    {
        // Inspector context-menu helper that adds 5 of item 1508, the item OnImbueWeapon consumes.
        ItemManager.instance.AddItem(1508, 5);
    }
}
