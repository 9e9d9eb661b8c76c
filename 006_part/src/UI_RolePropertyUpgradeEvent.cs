/*
 * Game event tagged with Evt_Tag that carries the id of the upgraded role property.
 */
using UnityEngine;

/// <summary>
/// 人物属性升级事件
/// </summary>
public class UI_RolePropertyUpgradeEvent : GameEvent {
    public const string Evt_Tag = "RolePropertyUpgradeEvent";
    /// <summary>
    /// 升级的属性类型，
    /// </summary>
    public int propertyId;

    public UI_RolePropertyUpgradeEvent(int _propertyId)
        : base(Evt_Tag) {
        propertyId = _propertyId;
    }
}
