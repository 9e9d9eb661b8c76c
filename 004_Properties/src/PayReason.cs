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
}
