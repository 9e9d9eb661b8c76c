/*
 * Keeps a static registry of in-game prop buttons: PropItems are added per type, used by type, and
 * cleared or reset together. Each PropItem runs its own cooldown, shown as the fill of its logo
 * sprite. When none are owned, it offers a purchase that pauses the game, pays in RMB or another
 * item, and on success retries the use.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropManger
{
    /// <summary>
    /// Keyed by type so UseProp finds a single item. A duplicate type throws in Add before the list
    /// is touched, which keeps both collections in step.
    /// </summary>
    static Dictionary<PropType, PropItem> propItems = new Dictionary<PropType, PropItem>();

    public static List<PropItem> items = new List<PropItem>();
    public static void Clear()
    {
        propItems.Clear();
        items.Clear();
    }
    public static void AddPropItem(PropItem item)
    {
        propItems.Add(item.type, item);
        items.Add(item);
    }

    /// <summary>
    /// Silently ignores types that were never registered.
    /// </summary>
    public static void UseProp(PropType type)
    {
        if (propItems.ContainsKey(type))
        {
            propItems[type].Use();
        }
    }

    /// <summary>
    /// Zeroing timeRemain ends the shield cooldown; isCDing clears on that item's next Update call.
    /// </summary>
    public static void DestroyShield()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].itemId == ItemID.ShieldItem)
            {
                items[i].timeRemain = 0;
            }
        }
    }

    public static void Reset()
    {
        int l = items.Count;
        for (int i = 0; i < l; i++)
        {
            items[i].Reset();
        }
    }
}
public class PropItem
{
    /// <summary>
    /// 冷却时间
    /// </summary>
    public float cdTime;

    /// <summary>
    /// 剩余时间
    /// </summary>

    public float timeRemain;

    public bool isCDing;

    public PropType type;

    public ItemID itemId;

    public UISprite spLogo;

    public UILabel labPropNum;

    /// <summary>
    /// Counts down by the elapsed time and shows the remainder as a fill. For example, cdTime 10
    /// with 4 left gives a fill of 0.4.
    /// </summary>
    public void Update(float timeDelay)
    {
        timeRemain -= timeDelay;
        if (timeRemain <= 0)
        {
            isCDing = false;
        }
        spLogo.fillAmount = timeRemain / cdTime;
    }

    /// <summary>
    /// Does nothing unless the game is running, the roleLimit flag is not 1 and no cooldown is
    /// active.
    /// </summary>
    public void Use()
    {
        bool isRunning = LTUIInterface.instance.mInf.IsGameRunState();
        if (!isRunning)
        {
            return;
        }
        //禁止使用道具，不扣导具
        if (GameDataManager.getVali(G_DataType.roleLimit, false) == 1)
        {
            return;
        }
        if (isCDing)
        {
            return;
        }
        if (ItemManager.instance.GetItem(itemId).Count > 0)
        {
            // UseProp may set cdTime through ref. The item is deducted and the cooldown started
            // only when it returns true.
            if (LTUIInterface.instance.mInf.UseProp(type, ref cdTime))
            {
                ItemManager.instance.UseItem((int)type, 1);
                GameDataManager.addCostItem(itemId, 1);
                timeRemain = cdTime;
                isCDing = true;
                Refresh();
            }
        }
        else
        {
            // Offers 4 magnets or 2 of any other prop, priced by the pay config whose id is the
            // item's price field. The game stays paused until the dialog or the purchase finishes.
            int nums = type == PropType.Magnet ? 4 : 2;
            Item item = ItemManager.instance.GetItem(itemId);
            int costItemId = item.price;
            LogSender.SaveIntentPayInfo(PayReason.買道具, (int)itemId, -1, -1, PayPos.道具界面, "");
            LTUIInterface.instance.PauseGame();
            PayConfigItem payconfigItem = PayConfigManager.getPayConfig(costItemId);
            PayPrice payPrice = PayTools.GetPrice(costItemId);
            NoticeUI.Show("是否立即购买" + nums + "个" + item.name + "?", new CallBack_Void_B((bool result) =>
            {
                if (result)
                {
                    BuyProp((int)itemId, payPrice, nums);
                }
                else
                {
                    LTUIInterface.instance.ResumeGame();
                }
            }), payconfigItem, true, 0, "确定");
        }
    }

    /// <summary>
    /// RMB prices go straight to the payment flow. Otherwise the currency item is spent; if there
    /// is not enough, lessBuyNum of it is bought and the purchase is retried.
    /// </summary>
    void BuyProp(int buyItemId, PayPrice price, int nums)
    {
        if (price.payType == PayType.RMB)
        {
            PaymentManager.instance.StartBuyItem(-1, buyItemId, nums, BuyPropResult);
        }
        else
        {
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                ItemManager.instance.AddItem(buyItemId, nums);
                BuyPropResult(true, -1, -1);
            }
            else
            {
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, (result, cid, num) =>
                {
                    if (result)
                    {
                        BuyProp(buyItemId, price, nums);
                    }
                    else
                    {
                        LTUIInterface.instance.ResumeGame();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Resumes the game, then on success calls Use again so the newly bought prop is used at once.
    /// </summary>
    void BuyPropResult(bool result, int cid, int num)
    {
        LTUIInterface.instance.ResumeGame();
        if (result)
        {
            Use();
        }
    }

    public void Refresh()
    {
        labPropNum.text = ItemManager.instance.GetItem(itemId).Count.ToString();
    }

    /// <summary>
    /// Clears the cooldown and the fill, then refreshes the count label.
    /// </summary>
    public void Reset()
    {
        spLogo.fillAmount = 0;
        isCDing = false;
        timeRemain = 0;
        Refresh();
    }

}
