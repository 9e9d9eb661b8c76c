/*
 * Drives one UI row for a single role property. Init stores the role, property id and pay
 * position, then RefreshPage reloads the config from RolePropertyManager.instance and fills the
 * name, level, price and unlock labels and the lock state. Update eases the progress slider toward
 * sliderValue, and OnUpgrade spends the price or starts a purchase and retries.
 * ItemCountChangeEvent, subscribed in Awake and removed in OnDestroy, recomputes the slider
 * through ShowUpgrade.
 */
using UnityEngine;
using System;

/// <summary>
/// 角色属性预设体的
/// </summary>
public class RolePropertyPrefab : MonoBehaviour
{
    public int propertyId = 0;

    private RolePropertyConfig roleProConf;
    /// <summary>
    /// 数据类
    /// </summary>
    private RoleProperty rolePro;
    #region 引用
    /// <summary>
    /// 属性的名字的label
    /// </summary>
    public UILabel NameLabel;
    /// <summary>
    /// 属性的等级的label
    /// </summary>
    public UILabel levelLabel;
    public GameObject lockObject;
    public GameObject upgradeObject;
    public UISprite upgradeSprite;
    public UISlider upgradeSlider;
    public UISprite priceIcon;
    public UILabel priceLabel;
    private Item priceItem;
    public UILabel unlockLabel;
    #endregion

    #region 变量
    private float sliderValue = 0;
    private int roleId;

    private bool isFirstIn = true;

    private PayPos mPagePos;
    #endregion

    public void Init(int roleId, int propertyId , PayPos pos)
    {
        this.roleId = roleId;
        this.mPagePos = pos;
        this.propertyId = propertyId;
        RefreshPage();
    }


    /// <summary>
    /// 刷新页面
    /// </summary>
    public void RefreshPage()
    {
        roleProConf = RolePropertyManager.instance.GetRoleProperty(roleId);
        rolePro = roleProConf.GetRoleProperty(propertyId , -1);
        
        RefreshLockItem();

        // Formatting by id: 0 shows the raw value; 2 shows value times 100 as an integer percent,
        // so 1.5 gives 150%; the rest show value times 1000 with a point before the last digit, so
        // 0.052 gives 52 and then "5.2%".
        if (propertyId == 0)
        {
            NameLabel.text = rolePro.Name + ":" + (rolePro.value);
        }
        else if (propertyId == 2)
        {
            NameLabel.text = rolePro.Name + ":" + ((int)(rolePro.value * 100f)) + "%";
        }
        else
        {
            string tmp = ((int)(rolePro.value * 1000f)) + "";

            tmp = tmp.Insert(tmp.Length - 1, ".");
            NameLabel.text = rolePro.Name + ":" + tmp + "%";
        }
        levelLabel.text = rolePro.level + "";

        priceItem = rolePro.GetPriceItem();

        priceLabel.text = priceItem.Count + "";
        priceIcon.spriteName = priceItem.spriteName;

        unlockLabel.text = rolePro.unlockLevel + "";

        // The slider target is set here only on the first refresh after each enable; later targets
        // come from Update and ShowUpgrade.
        if (isFirstIn)
        {
            sliderValue = (float)roleProConf.GetUpgradeCount(rolePro.id) / (float)rolePro.upgradeCount;
            isFirstIn = false;
        }
    }

    void Awake()
    {
        // The static instance points to whichever row woke last.
        instance = this;

        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    public void OnItemCountChange(object sender, GameEvent evt)
    {
        if(!gameObject.activeSelf){
            return;
        }
        ShowUpgrade();
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void Update()
    {
        // Moves the bar a fraction of Time.deltaTime * 3 toward the target each frame. Near full
        // it stays at 1 at max level; otherwise it restarts from 0 toward the fresh progress
        // ratio, so a level-up shows as a full bar that empties and refills.
        upgradeSlider.value = Mathf.Lerp(upgradeSlider.value, sliderValue, Time.deltaTime * 3f);
        if (upgradeSlider.value >= 0.99f)
        {
            if (roleProConf.GetPropertyLevel(rolePro.id) >= roleProConf.MaxLvel)
            {
                sliderValue = 1;
                upgradeSlider.value = 1;
                return;
            }
            sliderValue = (float)roleProConf.GetUpgradeCount(rolePro.id) / (float)rolePro.upgradeCount;
            upgradeSlider.value = 0;
        }
    }

    void OnDisable()
    {
    }
    void OnEnable()
    {
        isFirstIn = true;
    }

    public void OnUpgrade()
    {
        LogSender.SaveIntentPayInfo(PayReason.SetBlackSmith, 1005 + propertyId, (rolePro.level + 1), roleId, mPagePos, "");
        // A property level may not pass the role level.
        if (rolePro.level >= roleProConf.GetRoleLevel())
        {
            UIManager.instance.showAlertTip("属性已达到最高等级请升级人物");
            return;
        }
        if (ItemManager.instance.GetItem(priceItem.itemId).Count >= priceItem.Count)
        {
            // Fight value and progress are credited before the items are spent; the check uses the
            // current stock of the price item.
            roleProConf.AddFightValue(priceItem.Count);
            roleProConf.AddUpgradeCount(1, rolePro.id);

            ItemManager.instance.UseItem(priceItem.itemId, priceItem.Count);

            RefreshPage();
        }
        else
        {
            // Without enough items, a purchase of exactly the price is started, and a successful
            // one calls OnUpgrade again.
            PaymentManager.instance.StartBuyItem(-1, priceItem.itemId, priceItem.Count , (bool result , int param1 , int param2)=>{
                if(result){
                    OnUpgrade();
                }
            });
        }
    }
    /// <summary>
    /// 展示升级界面
    /// </summary>
    public void ShowUpgrade()
    {
        roleProConf = RolePropertyManager.instance.GetRoleProperty(roleId);
        int upgradeCount = roleProConf.GetUpgradeCount(propertyId);
        // Divides by the upgradeCount of the level loaded by the previous refresh, then reloads
        // the row.
        sliderValue = (float)upgradeCount / (float)rolePro.upgradeCount;

        RefreshPage();
    }
    private void RefreshLockItem()
    {
        // Locked while the unlock level exceeds the role level; the lock and upgrade objects are
        // never shown together.
        var flag = rolePro.unlockLevel > roleProConf.GetRoleLevel();
        lockObject.SetActive(flag);
        upgradeObject.SetActive(!flag);
    }

    #region 单例
    public static RolePropertyPrefab instance;
    #endregion
}
