/*
 * Drives the role upgrade panel. The static Show normalises the role id (negative means the
 * current role, ids below 100 are shifted up by 100), opens the panel, stores an optional close
 * callback and calls ShowPage, which loads the role's attribute and item records, refreshes the
 * labels through Flush and starts the CreateRole coroutine to place the role model under rolePos.
 * Single-level and one-key upgrades go through PayTools with result callbacks that add fight
 * value; ItemUpgradeEvent replays the upgrade animation and refreshes, and ItemCountChangeEvent
 * updates the coin and diamond labels. Awake sets the static instance that Show depends on and
 * preloads every prefab under Resources/Boats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpgradeUI : MonoBehaviour
{
    #region 属性
    public const string Name = "UpgradePanel";
    /// <summary>
    /// Id of the model currently under rolePos; the role-creating methods skip rebuilding when
    /// roleId matches it, and 0 means none was built yet.
    /// </summary>
    int lastRoleId =0;
    static UpgradeUI instance;
    public GameObject[] Boats;
    public Transform CurAttriTr;      //当前属性
    public Transform NextAttriTr;    //下级属性
    public GameObject MaxInfoBtn;
    public GameObject UpgradeBtn;
    public GameObject UpgradeMaxBtn;
    public UILabel upgradeBtnLabel;//提升等级key;
    public UILabel maxBtnLabel;//一键满级key;
    public GameObject rolePos;
    public GameObject stampPic; //提示图标按钮
    public UILabel levelUpTipLabel; //升级提示标签
    public UILabel name1;
    public UILabel name2;
    public GameObject levelUpGroup;  //提示组
    public GameObject normalAttri;
    public GameObject maxAttri;
    public UILabel coinLabel;
    public UILabel diamondLabel;
    public GameObject upgradeParticle;
    public UIPayLabel mUpgradePrice;  //升级价格

    /// <summary>
    /// Set by OnRoleUpgradeEvent and cleared when CreateRole reuses the existing model.
    /// </summary>
    bool isUpgrade = false;

    GameObject player1;
    /// <summary>
    /// Added to each new model in CreateRole or CreateFirstRole; both the reuse path of CreateRole
    /// and OnRoleUpgradeEvent call it, so a model must have been built first.
    /// </summary>
    UIAnimatorControl playerAni;

    public GameObject maskGroup; //遮罩组
    public UISprite quality;
    public int roleId;

    EnterUpgradeUIReason reason;

    RoleAttr mRoleAttr;
    Item mRole;

    public UITweener[] tps;

    /// <summary>
    /// Supplied by Show and invoked from OnClose; each Show replaces it, including with null.
    /// </summary>
    CallBack_Void closeCallback;

    public UpgradeUIPayArea mPayArea;
    #endregion

    #region 方法

    public static void Show(int roleId, EnterUpgradeUIReason reason = EnterUpgradeUIReason.Normal, int depth = 0, CallBack_Void callback = null)
    {
        if (roleId < 0)
        {
            // For example, -1 becomes the current role's id, which is then shifted if below 100; 5
            // becomes 105, while 105 stays 105.
            roleId = GameDataManager.getCurrentRoleId();
        }
        if (roleId < 100)
        {
            roleId += 100;
        }
        UIManager.instance.ShowPanel(UpgradeUI.Name, depth);
        // Set after ShowPanel because instance is assigned only in Awake.
        instance.closeCallback = callback;
        instance.ShowPage(roleId, reason);
    }
    void ShowPage(int roleId, EnterUpgradeUIReason reason)
    {
        this.roleId = roleId;
        this.reason = reason;
        //在这里需要展示价格
        mUpgradePrice.needShowCurrency = true;
        mRoleAttr = RoleManager.instance.getRoleAttr(roleId);
        mRole = ItemManager.instance.GetItem(roleId);
        Flush();
        // Flush runs first, so the labels update before the model, which arrives after
        // CreateRole's delay when the role changed.
        StartCoroutine("CreateRole");
    }
    void Awake()
    {
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnRoleUpgradeEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemChangeEvent);
        instance = this;
        // Loads every asset in a Resources folder named Boats; assets that are not GameObjects end
        // up null through the as cast.
        Object[] objs = Resources.LoadAll("Boats");
        Boats =new GameObject[objs.Length];
        for (int i = 0; i < objs.Length;i++ )
        {
            Boats[i] = objs[i] as GameObject;
        }
    }
    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnRoleUpgradeEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemChangeEvent);
    }
    void OnEnable()
    {
        RefreshCurrency();
    }

    IEnumerator CreateRole()
    {
        // Same role as last time: the existing model only replays its entry animation, with no
        // delay or rebuild.
        if (roleId == lastRoleId)
        {
            playerAni.PlayEnterUpgrade();
            isUpgrade = false;
            yield break;
        }
        if (player1 != null)
        {
            Destroy(player1);
        }
        // The new model is created 0.2 seconds after the old one is destroyed, and lastRoleId
        // changes only after this wait.
        yield return new WaitForSeconds(0.2f);
        lastRoleId = roleId;
        player1 = RoleManager.instance.getRoleModel(roleId);
        player1.transform.parent = rolePos.transform;
        player1.transform.localPosition = Vector3.zero;
        player1.transform.localScale = Vector3.one;
        player1.transform.localRotation = Quaternion.identity;
        playerAni = player1.AddComponent<UIAnimatorControl>();
        playerAni.PlayEnterUpgrade();
        // Puts the model and all its children on the UI layer so it renders with the panel.
        NGUITools.SetChildLayer(player1.transform, LayerMask.NameToLayer("UI"));

    }

    /// <summary>
    /// Does what CreateRole does, but without the 0.2-second delay, and a matching id returns
    /// without replaying the entry animation.
    /// </summary>
    void CreateFirstRole()
    {
        if (roleId == lastRoleId)
        {
            return;
        }
        if (player1 != null)
        {
            Destroy(player1);
        }
        lastRoleId = roleId;
        player1 = RoleManager.instance.getRoleModel(roleId);
        player1.transform.parent = rolePos.transform;
        player1.transform.localPosition = Vector3.zero;
        player1.transform.localScale = Vector3.one;
        player1.transform.localRotation = Quaternion.identity;
        playerAni = player1.AddComponent<UIAnimatorControl>();
        playerAni.PlayEnterUpgrade();
        NGUITools.SetChildLayer(player1.transform, LayerMask.NameToLayer("UI"));
    }
    private void checkMaskGroup()

    {
        // The mask shows only while rowing and only for role 100 still at level 1, the same case
        // OnUpgrade upgrades directly without PayTools.
        if (LTUIInterface.instance.IsRowing() && roleId == 100 && mRole.Level==1)
        {
            maskGroup.SetActive(true);
        }else{ maskGroup.SetActive(false);
        }
    }

    #region UI刷新
    /// <summary>
    /// All three steps read mRole, so ShowPage must have loaded it before any refresh.
    /// </summary>
    void Flush()
    {
        UpdateAttribute();
        UpdateMaxInfoBtn();
        checkMaskGroup();
        if (UIManager.instance.GetPanel("ResurrectPanel"))
        {
            // Tells an open ResurrectPanel to update with argument 0, while OnClose sends 1.
            UIManager.instance.GetPanel("ResurrectPanel").SendMessage("updateBtnEffectAndTip", 0, SendMessageOptions.DontRequireReceiver);
        }

        // Each tween restarts from its beginning on every refresh; null entries are skipped.
        if (tps != null)
        {
            foreach (UITweener t in tps)
            {
                if (t != null)
                {
                    t.ResetToBeginning();
                    t.PlayForward();
                }
            }
        
        }
    }

    void RefreshCurrency()
    {
        // Item 2 fills the coin label and item 1 the diamond label.
        coinLabel.text=""+ItemManager.instance.GetItem(2).Count;
        diamondLabel.text=""+ ItemManager.instance.GetItem(1).Count;
    }

    void UpdateMaxInfoBtn()
    {
        // Only exact equality with the maximum counts: the max group then shows, and the normal
        // group and both upgrade buttons hide.
        bool isMax = mRole.Level == LTUIInterface.instance.GetRoleMaxLevel();
        normalAttri.SetActive(!isMax);
        maxAttri.SetActive(isMax);
        UpgradeMaxBtn.SetActive(!isMax);
        UpgradeBtn.SetActive(!isMax);
    }
    /// <summary>
    /// UpdateNeedLabel may activate mUpgradePrice, and the one-key price check further down sets it
    /// again, so that later check decides its final visibility.
    /// </summary>
    void UpdateAttribute()
    {
        UpdateHearts();
        UpdateStarts();
        UpdateNeedLabel();
        Item item = ItemManager.instance.GetItem(roleId);
        name1.text = name2.text = item.name;

        RoleLevelAttr levelAttr = RoleManager.instance.getRoleLevelAttr(mRole.itemId, mRole.Level);

        PayConfigItem price = PayConfigManager.getPayConfig(levelAttr.upgradePayConfigId);

        // At level 2 the button names the move to level 3, adding a price line only when the level
        // config costs money and the validation UI is shown.
        if (item.Level == 2)
        {
            if (price.priceInMoney > 0 && EndlessManager.instance.IsShowValidateUI())
            {
                upgradeBtnLabel.text = "3元购买\n人物升到3级";
            }
            else
            {
                upgradeBtnLabel.text = "人物升到3级";
            }
        }
        else
        {
            upgradeBtnLabel.text = "升   级";
        }

        int priceId = RoleManager.instance.getRoleAttr(mRole.itemId).oneKeyUpgradePrice;
        // price is reused for the one-key price from the role attribute; a real-money one-key
        // price hides mUpgradePrice, otherwise it is shown.
        price = PayConfigManager.getPayConfig(priceId);
        if (price.priceInMoney > 0 && EndlessManager.instance.IsShowValidateUI())
        {
            maxBtnLabel.text = "12元购买\n一键满级";
            mUpgradePrice.gameObject.SetActive(false);
        }
        else
        {
            maxBtnLabel.text = "一键满级";
            mUpgradePrice.gameObject.SetActive(true);
        }
        quality.spriteName = EquipmentManager.instance.GetQualitySpriteName(item.quality);
        // Resizes the sprite to its native size after the sprite name changes.
        quality.MakePixelPerfect();
    }

    void UpdateNeedLabel()
    {
        // Below the maximum, the pay area shows the next single-level price; otherwise the whole
        // pay area hides.
        if (mRole.Level < LTUIInterface.instance.GetRoleMaxLevel())
        {
            int priceId = RoleManager.instance.getRoleAttr(mRole.itemId).oneKeyUpgradePrice;
            PayConfigItem price = PayConfigManager.getPayConfig(priceId);
            // mUpgradePrice is bound to the one-key price, not the single-level price that
            // mPayArea shows.
            mUpgradePrice.BindData(price);

            // Activated here when isCTCard returns true, though UpdateAttribute's later check
            // still overrides this.
            if (PaymentManager.instance.paymentSdk.isCTCard())
            {
                mUpgradePrice.gameObject.SetActive(true);
            }

            //修改升级区域，显示在升级按钮上面
            mPayArea.rlContent.SetActive(true);
            RoleLevelAttr levelAttr = RoleManager.instance.getRoleLevelAttr(mRole.itemId, mRole.Level);
            PayConfigItem priceConfig = PayConfigManager.getPayConfig(levelAttr.upgradePayConfigId);
            // The first positive currency wins in the order coin, diamond, money; e.g. a config
            // with 500 coins and 10 diamonds shows the coin sprite and 500.
            if (priceConfig != null)
            {
                if (priceConfig.priceInCoin > 0)
                {
                    mPayArea.spCurrency.gameObject.SetActive(true);
                    mPayArea.spCurrency.spriteName = "xr_jinbitubiao";
                    mPayArea.labPrice.text = priceConfig.priceInCoin.ToString();

                }
                else if (priceConfig.priceInDiamond > 0)
                {
                    mPayArea.spCurrency.gameObject.SetActive(true);
                    mPayArea.spCurrency.spriteName = "xr_zuanshitubiao";
                    mPayArea.labPrice.text = priceConfig.priceInDiamond.ToString();
                }
                else if (priceConfig.priceInMoney > 0)
                {
                    mPayArea.spCurrency.gameObject.SetActive(false);
                    mPayArea.labPrice.text = priceConfig.priceInMoney + " 元";
                }
                else if (priceConfig.buyInFragmentId > 0)
                {
                }
                else
                {
                    // Reached only when no price field and no fragment id is positive, so the
                    // level is labelled as a free upgrade.
                    mPayArea.spCurrency.gameObject.SetActive(false);
                    mPayArea.labPrice.text = "免费升级";
                }
            }
            else
            {
                Debug.Log("获取等级价格配置出错");
            }

      
        }
        else
        {
            mPayArea.rlContent.SetActive(false);
        }
    }

    void UpdateHearts()
    {
        // The current side gets the level and the next side level + 1 while that is at most 5;
        // e.g. at level 5 only the current side is updated.
        int level = RoleManager.instance.GetRoleLevel(roleId);

        CurAttriTr.FindChild("Starts").GetComponent<Hearts>().UpdateHearts(level);
        int hearts = level + 1;
        if (hearts <= 5)
        {
            NextAttriTr.FindChild("Starts").GetComponent<Hearts>().UpdateHearts(hearts);
        }
    }
    void UpdateStarts()
    {
        // Same pattern as UpdateHearts, applied to the children named Hearts.
        int level = RoleManager.instance.GetRoleLevel(roleId);
        CurAttriTr.FindChild("Hearts").GetComponent<Hearts>().UpdateHearts(level);
        int hearts = level + 1;
        if (hearts <= 5)
        {
            NextAttriTr.FindChild("Hearts").GetComponent<Hearts>().UpdateHearts(hearts);
        }
    }
    #endregion


    void OnClose()
    {
        // Hides the panel, tells an open ResurrectPanel with argument 1, then runs the callback
        // given to Show, if any.
        UIManager.instance.HidePanel(Name, false);
        if (UIManager.instance.GetPanel("ResurrectPanel"))
        {
            UIManager.instance.GetPanel("ResurrectPanel").SendMessage("updateBtnEffectAndTip", 1, SendMessageOptions.DontRequireReceiver);   
        }
        if(closeCallback!=null){
            closeCallback();
        }
    }

    public void OnUpgrade()//升级角色  /*展示的为mRole.Level,升级的为mRole.Level+1*/
    {
        // Logs the target level, one above the current; e.g. a level 2 role logs 3.
        LogSender.SaveIntentPayInfo(PayReason.UPGRADE, mRole.itemId, mRole.Level+1, 3, PayPos.POS_ROLE_UPGRADE_UI);
        // Role 100 at level 1 is upgraded directly without a payment request, adds activity value,
        // and closes the panel while rowing.
        if (roleId == 100 && mRole.Level == 1)
        { 
            LTUIInterface.instance.UpgradeRole(roleId);
            ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.ACTIVE_UPGRADE_ENROLE);
            if (LTUIInterface.instance.IsRowing())
            {
                OnClose();
            }
        }
        else if (mRole.Level < LTUIInterface.instance.GetRoleMaxLevel())
        {
            RoleLevelAttr levelAttr = RoleManager.instance.getRoleLevelAttr(mRole.itemId, mRole.Level);
            // The request uses the pay config of the current level's record and targets level + 1;
            // OnUpgradeResult runs when PayTools reports back.
            PayTools.UpgradeItem(roleId, levelAttr.upgradePayConfigId, mRole.Level + 1, PayPos.POS_ROLE_UPGRADE_UI, OnUpgradeResult);
        }
        // Reads mRole.Level at this moment, so only an upgrade already applied by now changes the
        // mask.
        checkMaskGroup();
    }

    void OnUpgradeResult(bool result)//完成升级  /*展示的为mRole.Level*/
    {
        if (result)
        {
            int nowRoleLevel = ItemManager.instance.GetItem(roleId).Level;
            // Compares with RoleManager's maximum, while the other checks use LTUIInterface's;
            // reaching it adds 5000 fight value.
            if (nowRoleLevel == RoleManager.instance.GetRoleMaxLevel())
            {
                RolePropertyManager.instance.GetRoleProperty(roleId).AddFightValueImmediate(5000);
            }
        }
    }

    void OnMaxUpgrade()
    {
        // Logs target level 5 as a fixed number, independent of GetRoleMaxLevel.
        LogSender.SaveIntentPayInfo(PayReason.UPGRADE, mRole.itemId, 5, 3, PayPos.POS_ROLE_UPGRADE_UI);

        int priceId = RoleManager.instance.getRoleAttr(roleId).oneKeyUpgradePrice;

        // The one-key request is made only below the maximum, priced by the role attribute's
        // oneKeyUpgradePrice.
        if (mRole.Level < LTUIInterface.instance.GetRoleMaxLevel())
        { 
            PayTools.UpgradeMaxLevel(roleId, LTUIInterface.instance.GetRoleMaxLevel(), priceId, UpgradeMaxResult);
        }
    }

    void UpgradeMaxResult(bool result)
    {
        // On success adds 5000 fight value and refreshes RolesUI when one exists; a failed result
        // changes nothing.
        if (result) { 
            RolePropertyManager.instance.GetRoleProperty(roleId).AddFightValueImmediate(5000);

            if (RolesUI.instance != null)
            {
                RolesUI.instance.UpdateFightValue();
            }
        }
        

    }

    public void BuyGoodsInStore()
    {
        // Opens the store at a depth 1200 above the current top panel's.
        int d = UIManager.instance.GetTopPanelZ() + 1200;
        UIManager.instance.ShowPanel("StorePanel", d);
    }

    public void ShowUpgradeMaxUIInGame()
    {
        // Opens UpgradeMaxUI at depth 1000 for this panel's role id.
        UpgradeMaxUI.Show(roleId, 1000);
    }

    IEnumerator ShowUpgradeParticle()
    {
        // Each call adds a new particle instance under rolePos.
        NGUITools.AddChild(rolePos, upgradeParticle);
        yield return null;
    }

    #endregion



    #region GameEventHandler
    public void OnRoleUpgradeEvent(object sender, GameEvent evt)
    {
        // Ignored while this panel's object is inactive.
        if (!gameObject.activeSelf)
        {
            return;
        }
        isUpgrade = true;
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        // Needs playerAni from an earlier CreateRole or CreateFirstRole.
        playerAni.PlayUpgrade(roleId);
        MusicManager.instance.PlayRoleUpgrade();
        Flush();
        StartCoroutine("ShowUpgradeParticle");
    }

    public void OnItemChangeEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        ItemID id = e.itemId;
        Item item = ItemManager.instance.GetItem(id);
        // Only coin and diamond changes refresh the labels; other item changes are ignored.
        if (id == ItemID.COIN || id == ItemID.DIAMOND)
        {
            RefreshCurrency();
        }
    }
    #endregion
}
/// <summary>
/// Serializable so its three references can be set in the inspector; UpdateNeedLabel toggles
/// rlContent and fills the sprite and price label.
/// </summary>
[System.Serializable]
public class UpgradeUIPayArea
{
    public GameObject rlContent;
    public UILabel labPrice;
    public UISprite spCurrency;
}
