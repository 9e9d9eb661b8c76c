/*
 * Decides whether a special purchase prompt replaces the normal one. OnShowGift returns false
 * unless DataController reports special control. Otherwise it builds a price message from the
 * charge config, shows DialogUISpecial with the caller's callback and returns true. OnStart always
 * returns false.
 */
using UnityEngine;

public class OnStartPayListenerImp : OnStartPayListener
{
    /// <summary>
    /// 开始购买整门道具时，会回调这个函数，显示一个gift气泡，允许关闭提示
    /// </summary>
    public bool OnShowGift(int chargeId, string title, string message, System.Action<bool> callback)
    {
        UnityEngine.Debug.LogError("走到特殊用户了");
        if (!DataController.instance.IsSpecialControl())
        {
            return false;
        }

        //shopItem 礼包
        chargeConfig item = PaymentManager.instance.getChargeItem(chargeId);
        string price = "";
        string msg = "";
        string ReasonString = "";
        price = DataController.instance.GetChinesePrice(item.money);
        // With a special-user buy item pending, the template names the short currency (coins if
        // the charge description mentions them, diamonds otherwise). Its slots are filled as {0}
        // price, {1} charge description and {2} reason verb plus item name.
        if (PayTools.Is_ShowSpecialUserBuyItem)
        {
            //设置提示为 购买XXX
            if (item.desc.Contains("金币"))
            {
                msg = "{2}金币不足\n                    是否花费{0}购买{1}";
            }
            else
            {
                msg = "{2}钻石不足\n                    是否花费{0}购买{1}";
            }
            Item buyItem = ItemManager.instance.GetItem(PayTools.SpecialUser_BuyItemID);
            // UPGRADE_EXPENSE gives the upgrade verb; ITEM_EXCHANGE and every other reason give
            // the buy verb.
            switch (PayTools.SpecialUser_PayReason)
            {
                case PayReason.ITEM_EXCHANGE:
                    ReasonString = "购买";
                    break;
                case PayReason.UPGRADE_EXPENSE:
                    ReasonString = "升级";
                    break;
                default:
                    ReasonString = "购买";
                    break;
            }

            msg = string.Format(msg, price, item.desc, ReasonString + buyItem.name);
        }
        else
        {
            msg = "是否花费{0}购买{1}";
            msg = string.Format(msg, price, item.desc);
        }
        UnityEngine.Debug.LogError("特殊用户应该出来");
        DialogUISpecial.Show(title, msg, callback);
        // Runs only after the message has already read PayTools' special-user fields.
        PayTools.InitShowSpecialUserBuyItem();
        return true;
    }

    /// <summary>
    /// 开始进入游戏的购买道具时，会回调这个函数，显示一个gift气泡，允许关闭提示，允许放弃购买
    /// </summary>
    public bool OnStart(int chargeId, System.Action<bool, bool> callback)
    {
        return false;
    }
}
