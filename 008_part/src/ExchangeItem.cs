/*
 * Shows one entry of the exchange list and handles its purchase. Show fills the icon and labels
 * from a ShakeGiftConfig and keeps the config and an optional callback. OnExchangeClick then
 * spends ShakeScore on that config, so Show must run first. The click branches on item id:
 * fragments 1040–1044 and role weapons 100–106 are granted directly only while not owned. If
 * already owned, the player is offered a fixed coin amount through two confirmation panels; any
 * other id is granted directly.
 */
using UnityEngine;
using System;

public class ExchangeItem : MonoBehaviour {

    public UISprite IconSp;
    public UILabel CountLb;
    public UILabel NameLb;
    public UILabel NeedScoreLb;

    /// <summary>
    /// CoinCountLess is paid instead of a fragment whose pet is already owned, and CoinCountMore
    /// instead of an owned weapon.
    /// </summary>
    public int CoinCountLess = 2000;
    public int CoinCountMore = 10000;

    ShakeGiftConfig tempConfig;
    CallBack_Void clickCallback;

    public void Show(ShakeGiftConfig giftConfig, CallBack_Void callback = null)
    {
        tempConfig = giftConfig;
        clickCallback = callback;

        IconSp.spriteName = giftConfig.GiftIcon;
        IconSp.SetMaxScale(96);
        CountLb.text = "×" + giftConfig.GiftCount;
        NameLb.text = giftConfig.GiftName;
        NeedScoreLb.text = giftConfig.NeedScore + "积分";
    }

    public void OnExchangeClick()
    {
        int score = ShakeGiftManage.instance.ShakeScore;
        // With too little score, shows a tip and returns without spending anything or invoking the
        // callback.
        if (score < tempConfig.NeedScore)
        {
            UIManager.instance.showAlertTip("积分不足,快去摇礼物赚积分吧！");
            return;
        }
        else
        {
            #region
            Item tempItem = ItemManager.instance.GetItem(tempConfig.GiftItemId);
            if (tempItem.itemId >= 1040 && tempItem.itemId <= 1044)//General fragment
            {
                // Fragment ids map to pet ids by a fixed offset, 1040 to 31 through 1044 to 35, so
                // ownership is checked on the pet item, not the fragment.
                int realPetId = tempItem.itemId - 1040 + 31;
                Item checkItem = ItemManager.instance.GetItem(realPetId);
                if (checkItem.Count == 0)
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "积分兑换界面", "兑换成功", "兑换物品ID及数量__" + tempConfig.GiftItemId + "_" + tempConfig.GiftCount);
                    ShakeGiftManage.instance.ShakeScore -= tempConfig.NeedScore;
                    ItemManager.instance.AddItem(tempConfig.GiftItemId, tempConfig.GiftCount);
                    UIManager.instance.showAlertTip("成功兑换 " + tempConfig.GiftName + "×" + tempConfig.GiftCount);

                    // After granting fragments, if the player now holds at least the pet's charge
                    // cost, that many fragments are consumed and the pet is added. For example, a
                    // cost of 10 with 10 held converts all of them into one pet.
                    PetAttribute attr = PetManager.SharedPetManager().GetPetAttribute(realPetId);
                    ItemManager manager = ItemManager.instance;
                    if (manager.GetItem(tempItem.itemId).Count >= attr.GetChargeCostItem().Count)
                    {
                        manager.UseItem(tempItem.itemId, attr.GetChargeCostItem().Count);
                        manager.AddItem(realPetId, 1);
                    }
                }
                else
                {
                    string msg = "你已拥有" + checkItem.name + ",是否继续兑换？";
                    // Score is deducted and coins added only inside the second panel's callback;
                    // declining the first panel changes nothing.
                    UIGetCoinPanel.Show(msg, (result) =>
                    {
                        if (result)
                        {
                            string tips = "已将奖励兑换为" + CoinCountLess + "金币";
                            UIExchangeTipsPanel.Show(tips, (res) =>
                            {
                                AldeniaManager.instance.logSender.SendPageLog(false, "积分兑换界面", "兑换成功", "兑换物品ID及数量__" + (int)ItemID.金币 + "_" + CoinCountLess);
                                ShakeGiftManage.instance.ShakeScore -= tempConfig.NeedScore;
                                ItemManager.instance.AddItem(ItemID.金币, CoinCountLess);
                                UIManager.instance.showAlertTip("成功兑换" + CoinCountLess + "金币");
                            });
                        }
                    });
                }
            }
            else if (tempItem.itemId >= 100 && tempItem.itemId <= 106)//Role weapon
            {
                // A weapon counts as owned when its own item count is above 0.
                if (tempItem.Count == 0)
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "积分兑换界面", "兑换成功", "兑换物品ID及数量__" + tempConfig.GiftItemId + "_" + tempConfig.GiftCount);
                    ShakeGiftManage.instance.ShakeScore -= tempConfig.NeedScore;
                    ItemManager.instance.AddItem(tempConfig.GiftItemId, tempConfig.GiftCount);
                    UIManager.instance.showAlertTip("成功兑换 " + tempConfig.GiftName + "×" + tempConfig.GiftCount);
                }
                else
                {
                    string msg = "你已拥有" + tempItem.name + ",是否继续兑换？";
                    UIGetCoinPanel.Show(msg, (result) =>
                    {
                        if (result)
                        {
                            string tips = "已将奖励兑换为" + CoinCountMore + "金币";
                            UIExchangeTipsPanel.Show(tips, (res) =>
                            {
                                AldeniaManager.instance.logSender.SendPageLog(false, "积分兑换界面", "兑换成功", "兑换物品ID及数量__" + (int)ItemID.金币 + "_" + CoinCountMore);
                                ShakeGiftManage.instance.ShakeScore -= tempConfig.NeedScore;
                                ItemManager.instance.AddItem(ItemID.金币, CoinCountMore);
                                UIManager.instance.showAlertTip("成功兑换" + CoinCountMore + "金币");
                            });
                        }
                    });
                }
            }
            else //others item
            {
                AldeniaManager.instance.logSender.SendPageLog(false, "积分兑换界面", "兑换成功", "兑换物品ID及数量__" + tempConfig.GiftItemId + "_" + tempConfig.GiftCount);
                ShakeGiftManage.instance.ShakeScore -= tempConfig.NeedScore;
                ItemManager.instance.AddItem(tempConfig.GiftItemId, tempConfig.GiftCount);
                UIManager.instance.showAlertTip("成功兑换 " + tempConfig.GiftName + "×" + tempConfig.GiftCount);
            }
            #endregion
            // Runs on every path with enough score, including the coin branches where only a
            // confirmation panel has been opened so far.
            if (clickCallback != null)
            {
                clickCallback();
            }
        }
    }
}
