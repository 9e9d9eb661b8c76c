/*
 * Reasons attached to a payment; the first four have explicit values 1 to 4, the rest count upward
 * implicitly, and UPGRADE is an alias of Upgrade.
 */
using UnityEngine;

/// <summary>
/// 付费原因
/// </summary>
public enum PayReason
{
    Buy = 1, //购买
    Unlock_Level = 2,//解锁关卡
    Upgrade_Weapon = 3,//升级武器
    Upgrade_Role = 4,//升级角色
    /// <summary>
    /// Takes the value 5 by implicit numbering; inserting a member above shifts the value of every
    /// member below it.
    /// </summary>
    BUY_NET,
    BuyItem,
    Buy_VIP_Level,
    Equip,
    EquipGem,
    GetPreferGift,
    Host,
    INGAME_PURCHASE,
    ITEM_EXCHANGE,
    InterfaceClick,
    Item,
    KEY_PAY_BUY,
    Neiwai,
    PRIVILEGE,
    Pay,
    Pet,
    SetBlackSmith,
    Store,
    TYPE_GIFT,
    UI,
    UPGRADE_EXPENSE,
    Upgrade,
    UpgradeRolePropPay,
    VIP,
    VIP_CHANGE,
    WeaponUpgrade,
    宠物升级,
    战争浴火_幸运大转盘,
    買道具,
    购买宠物,
    音效不足界面,
    FREQTIMES,
    UPGRADE = Upgrade,
}
