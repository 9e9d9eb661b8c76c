/*
 * Shows the end-of-match result for a win or a loss, grants activity points, and compares the
 * player's role, equipment, weapon, level and VIP rank with the opponent NPC, with a buy or
 * upgrade button on each row. Show opens the panel through UIManager and calls ShowPage. ShowPage
 * records the result, registers three item events, rewires the five row buttons, awards points and
 * calls RefreshPage. Each event handler runs RefreshPage again, so the rows follow purchases or
 * upgrades made from the screens those buttons open. OnClose unregisters the events, destroys both
 * models and returns to the menu scene.
 */
using System;
using UnityEngine;

public class UIActivityCompetitionResultPanel : MonoBehaviour
{
    private const string Name = "ActivityCompetitionResultPanel";
    /// <summary>
    /// Assigned in Awake; Show dereferences it right after ShowPanel, so it must be set by then.
    /// </summary>
    private static UIActivityCompetitionResultPanel instance;
    public UISprite spTitleBgLeft;
    public UISprite spTitleBgRight;
    public UISprite spTitle;
    public UILabel pointCount;
    public Transform tranModelSelf;
    public Transform tranModelOther;
    public UILabel labOtherNickname;
    public UILabel labSelfNickname;
    public UIActivityCompetitionResultLineItem rlRole;
    public UIActivityCompetitionResultLineItem rlEquip;
    public UIActivityCompetitionResultLineItem rlFort;
    public UIActivityCompetitionResultLineItem rlLevel;
    public UIActivityCompetitionResultLineItem rlVIP;
    public Color32 clsButtonDisable;
    
    /// <summary>
    /// Looked up again on every RefreshPage, so they reflect counts and levels after any purchase
    /// or upgrade.
    /// </summary>
    private Item selfRoleInfo;
    private Item otherRoleInfo;
    private GameObject rlSelfModel;
    private GameObject rlOtherModel;
    /// <summary>
    /// Set by the button handlers to the item the player went after; each event handler resets it
    /// to -1 after refreshing.
    /// </summary>
    private int collectItemId;
    private bool isWin;

    public Color32 clsButtonNormal = Color.white;
    /// <summary>
    /// True from ShowPage until the end of the following RefreshPage, so the opponent's random
    /// level and VIP numbers are rolled once per showing and stay fixed across event-driven
    /// refreshes.
    /// </summary>
    private bool needUpdateNPCData = true;

    void Awake()
    {
        instance = this;
    }
    public static void Show(bool isWin)
    {
        UIManager.instance.ShowPanel(Name);
		instance.ShowPage (isWin);
    }
	void ShowPage(bool isWin){
        
        // Closes the in-game activity panel before the result takes over the screen.
        UIActivityGamePanel.Hide();
	    this.isWin = isWin;
	    
	    int roleId = GameDataManager.getCurrentRoleId();
	    RolePropertyConfig roleProperty = RolePropertyManager.instance.GetRoleProperty(roleId);
        ModelLevelUIController.ModelLevelImpl.SendGameOverLog(isWin);
	    // These listeners stay registered until OnClose removes them, and each handler calls
	    // RefreshPage.
	    GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChanged);
	    GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgraded);
	    GameEventDispatcher.addListener("OnEquipmentUpgradeEvent", OnEquipeUpgraded);

	    needUpdateNPCData = true;

	    // Clearing before adding keeps one handler per button when the panel is shown again, and
	    // restores handlers that RefreshPage removed from rows disabled during the last showing.
	    rlRole.button.onClick.Clear();
	    rlEquip.button.onClick.Clear();
	    rlFort.button.onClick.Clear();
	    rlLevel.button.onClick.Clear();
	    rlVIP.button.onClick.Clear();

	    // The handlers are bound by method name through EventDelegate, so renaming those private
	    // methods would leave the buttons doing nothing.
	    rlRole.button.onClick.Add(new EventDelegate(this, "OnBuyRole"));
	    rlEquip.button.onClick.Add(new EventDelegate(this, "OnBuyEquip"));
	    rlFort.button.onClick.Add(new EventDelegate(this, "OnBuyFort"));
	    rlLevel.button.onClick.Add(new EventDelegate(this, "OnLevelUp"));
	    rlVIP.button.onClick.Add(new EventDelegate(this, "OnBuyVIP"));

	    // A win extends the streak. With winCount 2, count becomes 3, three activity items are
	    // granted, the label shows 3, and the new streak and the win time are stored.
	    if (isWin) {
	        int count = ScoreLotteryManager.instance.winCount;
	        count += 1;
	        ItemManager.instance.AddItem((int)ItemID.ACTIVITY_ITEM, 1 + (count - 1));
	        pointCount.text = (1 + count - 1).ToString();
	        ScoreLotteryManager.instance.winCount = count;
	        ScoreLotteryManager.instance.CompetitionWinTime = DateTime.Now;
	    }
	    else {
	        ItemManager.instance.AddItem((int)ItemID.ACTIVITY_ITEM, 1);
	        pointCount.text = 1.ToString();
	        ScoreLotteryManager.instance.winCount = 0;
	    }

	    RefreshPage();

	    // Adds this challenge to the activity value only while IsCompleteActivity does not yet
	    // report it done.
	    if (!ActiveValueManager.instance.IsCompleteActivity(ActiveValueSrcID.TiaoZhanJiangBei)) {
	        ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.TiaoZhanJiangBei);
	    }
	}
    /// <summary>
    /// Each branch below sets the flag, button color, enabled state and label together, so repeated
    /// calls leave nothing from an earlier branch; disabled rows also lose their click handler
    /// until the next ShowPage.
    /// </summary>
    private void RefreshPage() {
        if (isWin) {
            spTitleBgLeft.spriteName = "tzjg_piaodaihongse";
            spTitleBgRight.spriteName = "tzjg_piaodaihongse";
            spTitle.spriteName = "tzjg_tiaozhanshengli";    
        }
        else {
            spTitleBgLeft.spriteName = "spgift_title_bg";
            spTitleBgRight.spriteName = "spgift_title_bg";
            spTitle.spriteName = "tzjg_tiaozhanshibai";    
        }
        selfRoleInfo = ItemManager.instance.GetItem(GameDataManager.getCurrentRoleId());
        // The opponent role is the item id stored under CurCompetitionNPCRole; both roles are
        // fetched as items by id.
        otherRoleInfo = ItemManager.instance.GetItem(GameDataManager.getVali(G_DataType.CurCompetitionNPCRole));

        labOtherNickname.text = otherRoleInfo.name;
        labSelfNickname.text = selfRoleInfo.name;

        //角色
        rlRole.labName.text = otherRoleInfo.name;
        // For the role, equipment and weapon rows the opponent side always gets the same flag;
        // only the self side depends on the player.
        rlRole.spFlagOther.spriteName = "tzjg_gou";
        rlRole.spFlagOther.MakePixelPerfect();

	    // The role row is about the opponent's role: once the player owns it (count above zero)
	    // the button is disabled.
	    if (otherRoleInfo.Count > 0) {
	        rlRole.spFlagSelf.spriteName = "tzjg_gou";

	        rlRole.spButton.color = clsButtonDisable;
	        rlRole.button.isEnabled = false;
	        rlRole.labButton.text = "已拥有";
	        rlRole.button.onClick.Clear();
	    }
	    else {
            rlRole.spFlagSelf.spriteName = "tzjg_x";

	        rlRole.spButton.color = clsButtonNormal;
	        rlRole.button.isEnabled = true;
	        rlRole.labButton.text = "去购买";
	    }
	    rlRole.spFlagSelf.MakePixelPerfect();
        //装备
	    int equipId = EquipmentManager.instance.GetEquipidByRole(selfRoleInfo.itemId);
	    Item equipItem = ItemManager.instance.GetItem(equipId);
	    rlEquip.labName.text = equipItem.name;
        rlEquip.spFlagOther.spriteName = "tzjg_gou";
	    rlEquip.spFlagOther.MakePixelPerfect();

	    // Owned and at max level disables the button, owned below max offers an upgrade, and not
	    // owned offers a purchase.
	    if (equipItem.Count > 0) {
	        if (EquipmentManager.instance.IsCruEquipMaxLevel(equipId)) {
	            rlEquip.spFlagSelf.spriteName = "tzjg_gou";
	            rlEquip.labButton.text = "已满级";
	            rlEquip.spButton.color = clsButtonDisable;
	            rlEquip.button.isEnabled = false;
	            rlEquip.button.onClick.Clear();
	        }
	        else {
	            rlEquip.spFlagSelf.spriteName = "tzjg_x";
	            rlEquip.spButton.color = clsButtonNormal;
	            rlEquip.button.isEnabled = true;
	            rlEquip.labButton.text = "去升级";
	        }
	    }
	    else {
	        rlEquip.spFlagSelf.spriteName = "tzjg_x";
	        rlEquip.spButton.color = clsButtonNormal;
	        rlEquip.button.isEnabled = true;
	        rlEquip.labButton.text = "去购买";
	    }
	    rlEquip.spFlagSelf.MakePixelPerfect();
        //武器
	    int weaponId = UIWeaponManager.instance.GetWeaponIdByRole(selfRoleInfo.itemId);
	    Item weaponItem = ItemManager.instance.GetItem(weaponId);
        rlFort.spFlagOther.spriteName = "tzjg_gou";
        rlFort.spFlagOther.MakePixelPerfect();

	    // The weapon row has no ownership check; it depends only on whether the weapon can still
	    // be upgraded.
	    if (!UIWeaponManager.instance.CanWeaponUpgrade(weaponId)) {
	        rlFort.spFlagSelf.spriteName = "tzjg_gou";
	        rlFort.spButton.color = clsButtonDisable;
	        rlFort.button.isEnabled = false;
	        rlFort.labButton.text = "已满级";
	        rlFort.button.onClick.Clear();

	    }
	    else {
	        rlFort.spFlagSelf.spriteName = "tzjg_x";
	        rlFort.spButton.color = clsButtonNormal;
	        rlFort.button.isEnabled = true;
	        rlFort.labButton.text = "去升级";
	    }
	    rlFort.spFlagSelf.MakePixelPerfect();
        //角色等级
	    rlLevel.labMsgSelf.text = "" + selfRoleInfo.Level;

	    if (needUpdateNPCData) {
	        // Unity's integer Random.Range excludes the upper bound, so the opponent level shown
	        // is 2 to 5.
	        rlLevel.labMsgOther.text = "" + UnityEngine.Random.Range(2, 6);
	    }

	    RoleAttr attr = RoleManager.instance.getRoleAttr(selfRoleInfo.itemId);
	    // The role counts as maxed once its level reaches the number of level entries; with 10
	    // entries, level 10 disables the button.
	    if (selfRoleInfo.Level >= attr.levelInfoIds.Count) {
	        rlLevel.spButton.color = clsButtonDisable;
	        rlLevel.button.isEnabled = false;
	        rlLevel.labButton.text = "已满级";
	        rlLevel.button.onClick.Clear();
	    }
	    else {
	        rlLevel.spButton.color = clsButtonNormal;
	        rlLevel.button.isEnabled = true;
	        rlLevel.labButton.text = "去升级";
	    }
        //VIP等级
	    rlVIP.labMsgSelf.text = "特权" + VipManager.instance.getVipLevel();

	    // The upper bound is excluded, so the opponent VIP number is 1 to 3.
	    if (needUpdateNPCData) 
	        rlVIP.labMsgOther.text = "特权" + UnityEngine.Random.Range(1, 4);

	    // VIP level 3 or higher disables the button; levels 1 and 2 offer an upgrade and 0 offers
	    // a purchase.
	    if (VipManager.instance.getVipLevel() >= 3) {
	        rlVIP.spButton.color = clsButtonDisable;
	        rlVIP.button.isEnabled = false;
	        rlVIP.labButton.text = "已拥有";
	        rlVIP.button.onClick.Clear();
	    }
	    else {
	        rlVIP.spButton.color = clsButtonNormal;
	        rlVIP.button.isEnabled = true;
	        if (VipManager.instance.getVipLevel() > 0)
	            rlVIP.labButton.text = "去升级";
	        else
	            rlVIP.labButton.text = "去购买";
	    }

	    // Models are built once per showing. After OnClose destroys them, Unity's overloaded null
	    // check treats these references as null, so the next showing builds fresh ones.
	    if (rlSelfModel == null) {
	        rlSelfModel = FillRoleModel(tranModelSelf, selfRoleInfo.itemId, false);
	    }

	    if (rlOtherModel == null)
	        rlOtherModel = FillRoleModel(tranModelOther, otherRoleInfo.itemId, true);

	    // Cleared here so event-driven refreshes keep the opponent numbers rolled for this
	    // showing.
	    needUpdateNPCData = false;
    }
    /// <summary>
    /// Takes the role model from RoleManager, moves it to the UI layer, and parents it at the
    /// anchor's origin, turned 180 degrees on Y and scaled 120 times. It then adds a
    /// UIAnimatorControl to play the select animation.
    /// </summary>
    private GameObject FillRoleModel(Transform tran, int roleId,bool isSelf)
    {
		GameObject model = RoleManager.instance.getRoleModel (roleId);
		NGUITools.SetLayer(model, LayerMask.NameToLayer("UI"));
		model.transform.parent = tran;
		model.transform.localEulerAngles = new Vector3 (0, 180, 0);
		model.transform.localPosition = Vector3.zero;
		model.transform.localScale = 120f * Vector3.one;

		UIAnimatorControl animControl = model.AddComponent<UIAnimatorControl> ();
		if (animControl != null) {
		    animControl.PlaySelect(roleId - 100,isSelf, true, false);
		}
		return model;
    }

    /// <summary>
    /// Asks for confirmation, then buys the opponent's role through its unlock pay config; nothing
    /// is bought if the dialog returns false.
    /// </summary>
    private void OnBuyRole()
    {
        collectItemId = otherRoleInfo.itemId;
        RoleAttr role = RoleManager.instance.getRoleAttr(otherRoleInfo.itemId);
        Item item = ItemManager.instance.GetItem(otherRoleInfo.itemId);
        PayConfigItem config = PayConfigManager.getPayConfig(role.unlockPayConfigId);

        NoticeUI.Show("是否立即购买" + item.name + "?", delegate(bool result) {
            if (result) {
                PayTools.BuyItem(otherRoleInfo.itemId, 
                    role.unlockPayConfigId, 1, PayPos.POS_ACTIVITY_REWEAPON, null);
            }
        }, config, true, 0, "确定");
    }

    private void OnBuyEquip() {
        int equipid = EquipmentManager.instance.GetEquipidByRole(selfRoleInfo.itemId);
        EquipmentUI.Show(equipid, 1500, EquipmentUI.EnterEquipType.normal);
    }

    private void OnBuyFort() {
        int weaponId = UIWeaponManager.instance.GetWeaponIdByRole(selfRoleInfo.itemId);
        collectItemId = weaponId;
        WeaponUI.Show(weaponId, PayPos.POS_ACTIVITY_REWEAPON, EnterWeaponFrom.Normal, 1500);
    }

    private void OnLevelUp() {
        collectItemId = selfRoleInfo.itemId;
        UpgradeUI.Show(GameDataManager.getCurrentRoleId(), EnterUpgradeUIReason.Resurrect, 2000, null);
    }

    private void OnBuyVIP() {
        collectItemId = (int)ItemID.VIP;

        UI_VIPShowPanel.Show();
    }

    /// <summary>
    /// Continue and close take the same path.
    /// </summary>
    public void OnContinue() {
        OnClose();
    }
    /// <summary>
    /// Unregisters the handlers added in ShowPage before hiding, so later item events no longer
    /// redraw this panel, then loads the menu scene with OnMenuLoaded as its callback.
    /// </summary>
    public void OnClose() {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChanged);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgraded);
        GameEventDispatcher.removeListener("OnEquipmentUpgradeEvent", OnEquipeUpgraded);
        Destroy(rlSelfModel);
        Destroy(rlOtherModel);
        UIManager.instance.HidePanel(Name);
        LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
    }
    void OnMenuLoaded()
    {
        // Sends ZoomIn to the object named Start once the menu scene has loaded.
        GameObject.Find("Start").SendMessage("ZoomIn");
    }
    /// <summary>
    /// Any item upgrade redraws every row and clears the recorded target.
    /// </summary>
    private void OnItemUpgraded(object sender, GameEvent evt) {
        
        ItemUpgradeEvent thisEvent = (ItemUpgradeEvent)evt;
        Item item = ItemManager.instance.GetItem(thisEvent.itemId);

        RefreshPage();
        collectItemId = -1;
    }

    private void OnItemCountChanged(object sender, GameEvent evt) {
        ItemCountChangeEvent thisEvent = (ItemCountChangeEvent)evt;
        Item item = ItemManager.instance.GetItem(thisEvent.itemId);

        // Gold and diamond changes are ignored, so a change in currency alone does not redraw the
        // rows.
        if ((thisEvent.itemId == ItemID.GOLD) || (thisEvent.itemId == ItemID.DIAMOND))
            return;

        RefreshPage();
        collectItemId = -1;
    }
    private void OnEquipeUpgraded(object sender, GameEvent evt) {
        OnEquipmentUpgradeEvent thisEvent = (OnEquipmentUpgradeEvent)evt;

        RefreshPage();
        collectItemId = -1;
    }
}

/// <summary>
/// Serializable so each row's widgets can be assigned in the Inspector as one grouped field.
/// </summary>
[Serializable]
public class UIActivityCompetitionResultLineItem {
    public UILabel labName;//商品标题

    /// <summary>
    /// Opponent side: the level and VIP rows use the text, while the role, equipment and weapon
    /// rows use the flag.
    /// </summary>
    public UILabel labMsgOther;
    public UISprite spFlagOther;

    /// <summary>
    /// Player side, split across the rows in the same way as the opponent side.
    /// </summary>
    public UILabel labMsgSelf;
    public UISprite spFlagSelf;

    public UIButton button;//按钮
    public UISprite spButton;//按钮背景
    public UILabel labButton;//按钮信息
}
