/// <summary>
/// 界面id
/// </summary>
public enum PageIDs
{
    /// <summary>广告界面</summary>
    AD = 1,
    /// <summary>选人界面</summary>
    选人界面 = 2,
    /// <summary>武器界面</summary>
    武器界面 = 3,
    /// <summary>宠物界面</summary>
    宠物界面 = 4,
    /// <summary>坐骑界面</summary>
    坐骑界面 = 5,
    /// <summary>换肤界面</summary>
    换肤界面 = 6,
    /// <summary>选关界面</summary>
    选关界面 = 7,
    /// <summary>
    /// Every member from here on carries an explicit number. A member added without one would take
    /// the previous value plus one and could clash with a later member, so pick an unused number.
    /// </summary>
    关前推送界面 = 8,
    结算推送界面 = 9,
    升级界面 = 10,
    游戏中升级界面 = 11,
    商店界面 = 12,
    十连抽界面 = 13,
    大转盘界面 = 14,
    VIP界面 = 15,
    运行界面 = 16,
    死亡复活界面 = 17,
    提升能力界面 = 18,
    /// <summary>账号升级界面</summary>
    账号升级界面 = 19,
    /// <summary>掉落礼包</summary>
    掉落礼包 = 20,
    /// <summary>大礼包界面</summary>
    大礼包界面 = 21,
    /// <summary>游戏结算界面</summary>
    关卡结算界面 = 22,
    翻牌界面 = 23,
    /// <summary>关卡结算重新开始游戏界面</summary>
    结束重新开始游戏界面 = 24,
    /// <summary>竞技场主菜单界面</summary>
    竞技场主菜单界面 = 30,
    /// <summary>竞技场个人信息界面</summary>
    竞技场个人信息界面 = 31,
    /// <summary>竞技场死亡复活界面</summary>
    竞技场死亡复活界面 = 32,
    /// <summary>竞技场结算界面</summary>
    竞技场结算界面 = 33,
    /// <summary>竞技场购买挑战次数界面</summary>
    竞技场购买挑战次数界面 = 34,
    /// <summary>道具推送礼包界面</summary>
    道具推送礼包界面 = 35,
    /// <summary>奥特曼家族大礼包推送界面</summary>
    奥特曼家族大礼包推送界面 = 36,
    /// <summary>关卡完成后道具礼包推送</summary>
    关卡道具礼包推送界面 = 37,
    /// <summary>购买经验值界面</summary>
    购买经验值界面 = 38,
    /// <summary>结算界面推送购买界面</summary>
    关后推送界面 = 39,
    /// <summary>装备界面</summary>
    装备界面 = 40,
    /// <summary>关卡描述界面</summary>
    关卡描述界面 = 41,
    /// <summary>人物属性升级（原提升能力界面）</summary>
    人物属性升级界面 = 42,
    /// <summary>结算界面</summary>
    结算界面 = 43,
    /// <summary>在线礼包</summary>
    在线礼包 = 44,
    /// <summary>购买体力值</summary>
    购买体力值 = 45,
    /// <summary>武器等级礼包界面</summary>
    武器礼包界面 = 46,
    /// <summary>购买新手礼包界面</summary>
    购买新手礼包 = 47,
    /// <summary>道具大礼包</summary>
    道具大礼包 = 48,
    芯片购买界面 = 49,
    推送一键升级界面 = 50,
    推送x奥特曼界面 = 51,
    推送宠物界面 = 52,
    宠物大礼包推送界面 = 53,
    /// <summary>怪兽大乱斗开始界面</summary>
    怪兽大乱斗开始界面 = 54,
    /// <summary>怪兽大乱斗结算界面</summary>
    怪兽大乱斗结算界面 = 55,
    /// <summary>竞技场抽奖界面</summary>
    竞技场抽奖界面 = 56,
    /// <summary>角色武器界面 购买武器招策划需求去掉FreeBook按钮</summary>
    角色武器界面 = 57,
    /// <summary>无尽模式死亡复活界面</summary>
    无尽模式死亡复活界面 = 58,
    /// <summary>无尽模式结算界面</summary>
    无尽模式结算界面 = 59,
    /// <summary>关卡结束开宝箱界面</summary>
    关卡结束开宝箱界面 = 60,
    /// <summary>
    /// The value jumps from 24 to 30 further up, so numbers here are not contiguous with the member
    /// count. Check the whole enum for a free value before adding one.
    /// </summary>
    购买超值礼包_2元礼包界面 = 61,
    购买福运礼包_10元礼包界面 = 62,
    /// <summary>光之国重建界面</summary>
    重建光之国界面 = 63,
    /// <summary>特惠礼包界面</summary>
    特惠礼包 = 64,
}
