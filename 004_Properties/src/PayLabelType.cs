using UnityEngine;

/// <summary>
/// 关于数字文本显示的枚举
/// </summary>
public enum PayLabelType 
{
    /// <summary>
    /// Starts at 1, so a zero value matches no member.
    /// </summary>
    购买物品 = 1,
    升级物品 = 2,
    一键升级物品 = 3,
    大礼包 = 4,
}
