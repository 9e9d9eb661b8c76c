/*
 * Holds one row of the gift config as loaded by GiftManager. init splits GiftContent on commas,
 * and Iitem looks up the ItemManager entry for itemID on first use and caches it.
 */
using System;

/// <summary>
/// 配置文件GiftCfg中每一行数据
/// </summary>
public class GiftAttr
{
    public int itemID;//为每种商品的唯一性编号（在充值界面和一些UI框里的用途），区别于物品成功购买后返还给玩家的itemID
    public int unlockPayID;//对应的1~6元解锁礼包内商品的id，门槛为0，0表示任何时候都有，1开始则存在购买门槛（玩家曾购买该id对应的付费点）
    public string packageTag;//兑换码（运营用），区别于itemID，区分不同渠道的相同礼包或不同礼包属性的字母
    public int isGiftItemOnce;//礼包系统限制（首次领取）
    public string GiftContent;//获得物资
    public string GiftFirstBuy;//首次额外奖励
    public int isBuyOnce;//是否只能购买一次

    private Item m_Item;//对应的在itemManage中的数据
    private string[] m_GiftContents;
    private int m_ContentCount = 0;
    public string channelTag = "CM";//渠道判断（LT、CT）

    public void init()
    {
        if (!string.IsNullOrEmpty(GiftContent))
        {
            m_GiftContents = GiftContent.Split(new char[] { ',' });
        }
    }

    public Item Iitem
    {
        get
        {
            // Cached after the first lookup, so later changes to itemID do not change the returned
            // item.
            if (m_Item == null)
                m_Item = ItemManager.instance.GetItem(itemID);
            return m_Item;
        }
    }

    /// <summary>
    /// false 为显示领取,true 显示已经兑换领取
    /// </summary>
    /// <returns></returns>
    public bool isGet()
    {
        // True once the player holds at least one of the item with this itemID.
        return Iitem.Count > 0;
    }
}
