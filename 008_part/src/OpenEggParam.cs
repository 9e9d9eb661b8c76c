/*
 * Settings for one OpenEggUI session. After each paid draw, OpenEggUI compares canContinue's
 * result with OpenEggStatus_CanUnlock cast to int. On a match it spends count fragments of
 * fragmentId when both are positive, then calls OnResult(true). fragmentId also replaces reward id
 * 0 in OpenEggManager's draws.
 */
using System;

/// <summary>
/// 一次开蛋的参数：抽哪个物品的碎片，需要多少个解锁
/// </summary>
public class OpenEggParam
{
    public enum OpenEggReason
    {
        OpenEggReason_DebugTest,
        OpenEggReason_OpenEquip,
        OpenEggReason_OpenWeapon,
    }

    public enum OpenEggStatus
    {
        OpenEggStatus_Can,          //可以继续抽
        OpenEggStatus_CanUnlock,    //碎片足够，可以解锁
        OpenEggStatus_IsUnlock,     //已经解锁
    }

    public int itemId;
    public int fragmentId;
    public int count;
    public bool isOnlyOnce;
    public OpenEggReason reason;

    //返回 OpenEggStatus
    public Func<int> canContinue;
    //解锁结果
    public Action<bool> OnResult;

    public OpenEggParam(int itemId, int fragmentId, int count, bool isOnlyOnce, OpenEggReason reason)
    {
        this.itemId = itemId;
        this.fragmentId = fragmentId;
        this.count = count;
        this.isOnlyOnce = isOnlyOnce;
        this.reason = reason;
    }
}
