/*
 * Shows one upgradable property of a role: its value, level, next price, lock state and a progress
 * slider. Init stores the role and page and calls RefreshPage, which reloads the config data and
 * fills the labels. OnUpgrade either spends items or starts a purchase. Update eases the slider
 * toward sliderValue and rolls over to a new level when the bar fills. isFirstIn is reset in
 * OnEnable and decides whether RefreshPage sets the slider from stored progress.
 */
using UnityEngine;
using System;

public class RolePropertyItem : MonoBehaviour
{
    public int propertyId;
    RolePropertyConfig roleProConf;
    RoleProperty rolePro;
    /// <summary>
    /// Target fill that the slider eases toward each frame; a value of 1 means the current level is
    /// complete.
    /// </summary>
    float sliderValue = 0;

    public UILabel NameLabel;
    public UILabel levelLabel;

    public GameObject lockObject;
    public GameObject upgradeObject;
    public UISprite upgradeSprite;
    public UISlider upgradeSlider;
    public UISprite priceIcon;
    public UILabel priceLabel;
    Item priceItem;
    public UILabel unlockLabel;

    bool isFirstIn = true;

    //升级动画
    void Update()
    {
        // The bar closes 6 × deltaTime of the remaining gap each frame, which is about a tenth of
        // the gap per frame at 60 fps.
        upgradeSlider.value = Mathf.Lerp(upgradeSlider.value, sliderValue, Time.deltaTime * 6);
        //等级升级
        if (upgradeSlider.value >= 0.99f)
        {
            // A full bar at max level is pinned at 1, so the rollover below does not run again.
            if (roleProConf.GetPropertyLevel(rolePro.id) >= roleProConf.MaxLvel)
            {
                sliderValue = 1;
                upgradeSlider.value = 1;
                return;
            }
            transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
            iTween.ShakePosition(gameObject, new Vector3(0.05f, 0, 0), 0.38f);

            // The new level starts from its stored progress, e.g. 2 upgrades done of 5 needed
            // gives 0.4, while the bar itself snaps back to 0.
            sliderValue = ((float)roleProConf.GetUpgradeCount(rolePro.id) / (float)rolePro.upgradeCount);
            upgradeSlider.value = 0;
            // rolePro is re-read so the level label shows the config's new level.
            rolePro = roleProConf.GetRoleProperty(propertyId);
            levelLabel.text = rolePro.level + "";

        }
    }

    void OnEnable()
    {
        // The next RefreshPage will then take the slider target from stored progress instead of
        // keeping the animated one.
        isFirstIn = true;
    }

    int roleId;
    PayPos pageId;
    /// <summary>
    /// Must run before any other use, because every later method relies on the roleProConf and
    /// rolePro that RefreshPage loads; the row shown comes from the propertyId field.
    /// </summary>
    public void Init(int roleId, int propertyId,PayPos pageId)
    {
        this.roleId = roleId;
        this.pageId = pageId;
            RefreshPage();
    }

    public void ShowUpgradeAni()
    {
        // An inactive row keeps its slider target, since Update does not run on it.
        if (!gameObject.activeSelf)
        {
            return;
        }

        sliderValue = 1;
    }

    void RefreshPage()
    {
        roleProConf = RolePropertyManager.instance.GetRoleProperty(roleId);
        rolePro = roleProConf.GetRoleProperty(propertyId);
        RefreshLockItem();
        // Id 0 shows the raw value and id 2 shows a whole percent, e.g. 0.25 gives 25%; the other
        // ids show a percent with one decimal, e.g. 0.125 → 125 → "12.5%".
        if (propertyId == 0)
        {
            NameLabel.text = rolePro.Name + ":" + rolePro.value;
        }
        else if (propertyId == 2)
        {
            NameLabel.text = rolePro.Name + ":" + (int)(rolePro.value * 100) + "%";
        }
        else
        {
            string ss = ((int)(rolePro.value * 1000)) + "";
            ss = ss.Insert(ss.Length - 1, ".");
            NameLabel.text = rolePro.Name + ":" + ss + "%";
        }

        levelLabel.text = rolePro.level + "";
        priceItem = rolePro.GetPriceItem();
        priceLabel.text = priceItem.Count + "";
        priceIcon.spriteName = priceItem.spriteName;
        unlockLabel.text = rolePro.unlockLevel + "";

        // Only the first refresh after enabling sets the slider from progress; later refreshes
        // leave the target alone unless the property is at max level.
        if (isFirstIn)
        {
            sliderValue = ((float)roleProConf.GetUpgradeCount(rolePro.id) / (float)rolePro.upgradeCount);
            isFirstIn = false;
        }
        else
        {
            if (roleProConf.GetPropertyLevel(rolePro.id) >= roleProConf.MaxLvel)
            {
                sliderValue = 1;
                upgradeSlider.value = 1;
                return;
            }
        }
    }


    void OnDisable()
    {

    }

    public void OnUpgrade()
    {
        // The intent is logged before any check, so it is recorded even when the upgrade is
        // refused.
        LogSender.SaveIntentPayInfo(PayReason.EquipGem, 1005 + propertyId, rolePro.level +1,roleId,pageId);
        // A property cannot pass the role level. At level 30 or more only a tip is shown;
        // otherwise the player is sent to XPStoneUI when item 950 is held, or to its buy panel.
        if (rolePro.level >= roleProConf.GetRoleLevel())
        {
            //属性达最大等级
            if (rolePro.level >= 30)
            {
                UIManager.instance.showAlertTip("人物已满级");
            }
            //升级人物
            else
            {
                UIManager.instance.showAlertTip("属性已达到最高等级请升级人物");
                Item xpStone = ItemManager.instance.GetItem(950);
                if (xpStone.Count > 0)
                {
                    XPStoneUI.Show(false);

                }
                else
                {
                    //打开经验石购买界面
                    UIManager.instance.ShowPanel("XPStoneBuyPanel",
                        UIManager.instance.GetTopPanelZ() + 1000);
                }
            }
            return;
        }
        //升级
        if (ItemManager.instance.GetItem(priceItem.itemId).Count >= priceItem.Count)
        {
            roleProConf.AddFightValue(priceItem.Count);
            sliderValue += (1f / rolePro.upgradeCount);
            roleProConf.AddUpgradeCount(1, rolePro.id);
            ItemManager.instance.UseItem(priceItem.itemId, priceItem.Count);
            if (roleProConf.GetPropertyLevel(rolePro.id) >= roleProConf.MaxLvel)
            {
                sliderValue = 1;
                upgradeSlider.value = 1;
            }
            RefreshPage();

        }
        else
{
                // Without enough items a purchase starts, and OnLackOfCurrency reruns the whole
                // upgrade when it succeeds.
                PaymentManager.instance.StartBuyItem(-1, priceItem.itemId, priceItem.Count, OnLackOfCurrency);
        }
    }

    public void OnLackOfCurrency(bool result,int cid,int num)
    {
        if (result)
        {
            OnUpgrade();
        }
    }

    void RefreshLockItem()
    {
        // The row is locked while its unlock level is above the role level; the lock and upgrade
        // objects are shown opposite to each other.
        bool isLocked = rolePro.unlockLevel > roleProConf.GetRoleLevel();
        lockObject.SetActive(isLocked);
        upgradeObject.SetActive(!isLocked);
    }
}
