/// <summary>
/// Declares the integer-backed enums that UI code uses as named codes for activities, currencies,
/// shop items, panels, props, sounds and tutorial steps. The explicit values are what get stored
/// and compared, so they matter more than the order of the members. Several enums give two names
/// the same value, leave gaps in their numbering, start above zero or use negative numbers. None of
/// them holds state or logic.
/// </summary>
public enum ActivityStatus
{
    开启 = 0,
    未开启 = 1,
    已过期 = 2,
}

public enum ActivityType
{
    争霸赛 = 0,
    玩具赛 = 1,
    话费赛 = 2,
    /// <summary>
    /// Alias of 争霸赛, so both names are the value 0 and compare equal, and converting 0 to a string
    /// yields only one of the two names.
    /// </summary>
    ActivityType_Competition = 争霸赛,
}

public enum BeastRewardItemBg
{
    /// <summary>
    /// Numbering starts at 1, so an unassigned field of this type holds 0, which matches no named
    /// member.
    /// </summary>
    绿色 = 1,
    蓝色 = 2,
    紫色 = 3,
    金色 = 4,
    预设 = 5,
}

public enum BuyCoinType
{
    /// <summary>
    /// The number in each name is not its value: the underlying values are just 0, 1 and 2.
    /// </summary>
    Coin_10000 = 0,
    Coin_30000 = 1,
    Coin_60000 = 2,
}

public enum BuyDiamondType
{
    Type_2_d20 = 0,
    Type_6_d70 = 1,
    Type_12_d180 = 2,
    Type_d20_shark2 = 3,
    Type_d20_magnet4 = 4,
    Type_d20_shield4 = 5,
    Type_30_d600 = 6,
}

public enum ChestGiftIDs
{
    免费礼包 = 1,
    奥特曼家族 = 2,
    武器大礼包 = 3,
    宠物大礼包 = 4,
    黄金VIP = 5,
    白金VIP = 6,
    钻石VIP = 7,
    普通礼包 = 8,
}

public enum ChestServerInfo
{
    显示通关奖励宝箱 = 1,
    显示加速带倒计时礼包 = 2,
    显示游戏内宝箱 = 3,
}

public enum ConsumePosition
{
    /// <summary>
    /// None is -1 and no member is 0, so an unassigned ConsumePosition field holds 0 rather than
    /// None, and code that tests for None must set it explicitly.
    /// </summary>
    None = -1,
    UnLock_Role = 1,
    Unlock_Weapon = 2,
    Upgrade_Role = 3,
    Upgrade_Weapon = 4,
    Buy_Prop = 5,
    Buy_Physical = 6,
    Buy_Physical_Forever = 7,
    Resurrect = 8,
    Unlock_Level = 9,
    OneKey_Role = 10,
    OneKey_Weapon = 11,
    Coin_Shop = 12,
    Prop_Shop = 13,
    Game_Run = 14,
    Lottery = 15,
    Level_Star = 16,
    Note_Unlock_Role = 17,
    Colelct_Weapon = 18,
    Game_Level_Resurrect = 19,
    Quick_MAX_UI = 20,
}

public enum CurrencyType
{
    /// <summary>
    /// Values overlap: Coin and Apple are both 2, and Diamond and Peach are both 1. A stored 1 or 2
    /// cannot tell which name was meant, and one switch cannot list both names of a pair as
    /// separate cases.
    /// </summary>
    Coin = 2,
    Diamond = 1,
    Melon = 0,
    Peach = 1,
    Apple = 2,
    RMB = 3,
}

public enum EndlessType
{
    BossMode = 1,
    CollectMode = 2,
}

[System.Serializable]
public enum EnterActivityFrom
{
    选人界面 = 0,
    选关界面 = 1,
}

public enum EnterGifType
{
    fight = 1,
    family = 2,
}

public enum EnterLockRoleRrom
{
    level = 1,
    normal = 2,
    gamerun = 3,
    endless = 4,
    towerEndless = 5,
}

public enum EnterPauseType
{
    PauseSuccess = 1,
    PauseFail = 2,
}

public enum EnterRewardShowFrom
{
    normal = 1,
    resultPanel = 2,
}

public enum EnterRoleWeapon
{
    RolePanel = 0,
    GameRunPanel = 1,
}

public enum EnterUpgradeUIReason
{
    Normal = 0,
    Level_Model = 1,
    Resurrect = 2,
}

public enum EnterWeaponFrom
{
    Game = 0,
    Normal = 1,
}

public enum GameModel
{
    NormalType = 1,
    LevelModel = 2,
    活动 = 3,
    怪兽大乱斗 = 4,
    无尽模式 = 5,
    无尽塔防模式 = 6,
    CatchNpc = 7,
}

public enum Gesture
{
    Left = 0,
    Right = 1,
    Up = 2,
    Down = 3,
    Click = 4,
    ShowTip = 5,
    None = 6,
    PanRight = 7,
}

public enum GetPointType
{
    前往获取 = 0,
    直接购买 = 1,
}

public enum GiftPushPageId
{
    无 = 0,
    主界面 = 1,
    选人界面 = 2,
    选关界面 = 3,
    复活界面 = 4,
    结算界面 = 5,
}

public enum IosThirdADType
{
    home键 = 0,
    主界面 = 1,
    暂停界面 = 2,
    选人界面 = 3,
    结算界面 = 4,
    装备界面 = 5,
    宠物界面 = 6,
    武器界面 = 7,
    死亡复活 = 8,
}

public enum IosVideoType
{
    /// <summary>
    /// Every value is negative, from -1 down to -14, so none of them coincides with 0 or any
    /// positive code held in the same int.
    /// </summary>
    视频礼包 = -1,
    选人界面 = -2,
    选关界面 = -3,
    在线奖励 = -4,
    商店界面 = -5,
    金币钻石不足提示界面 = -6,
    购买经验晶石界面 = -7,
    死亡复活界面 = -8,
    关卡详情界面 = -9,
    提示界面 = -10,
    打怪兽界面 = -11,
    StartGame = -12,
    主城界面 = -13,
    暂停界面 = -14,
}

public enum LotteryType
{
    Magnet = 1,
    Shield = 2,
    RideShark = 3,
    /// <summary>
    /// Coin and Diamond sit at 20 and 21, while Debris1 to Debris10 take 4 to 13. The set is not
    /// contiguous, so a loop from the lowest to the highest number would also hit values that are
    /// not members.
    /// </summary>
    Coin = 20,
    Diamond = 21,
    Debris1 = 4,
    Debris2 = 5,
    Debris3 = 6,
    Debris4 = 7,
    Debris5 = 8,
    Debris6 = 9,
    Debris7 = 10,
    Debris8 = 11,
    Debris9 = 12,
    Debris10 = 13,
}

public enum MonsterModelType
{
    话费赛 = 0,
    钻石赛 = 1,
    DaLuanDou = 2,
    Equal = 3,
    Furnace = 4,
    Random = 5,
    /// <summary>
    /// Alias of 话费赛, so Fee and 话费赛 are both 0 and cannot be told apart once stored.
    /// </summary>
    Fee = 话费赛,
}

public enum MusicType
{
    StartGame = 0,
    ScrollLeft = 1,
    ScrollRight = 2,
    Hurt = 3,
    GiftBag = 4,
    Resurrect = 5,
    Die = 6,
    Upgrade = 7,
    UpgradeMax = 8,
    EnterRainbow = 9,
}

public enum OpenChestRewardFrom
{
    ActiveValuePanel = 0,
    KillBeastPanel = 1,
}

public enum OpenDailyRewardFrom
{
    LevelMode = 0,
    EndlessMode = 1,
}

public enum OpenDownloadUIFrom
{
    默认 = 0,
    购买游戏中推送宠物 = 1,
    购买关前或关后推送宠物 = 2,
}

public enum PayReceiveType
{
    待购买 = 0,
    待领取 = 1,
    已领取 = 2,
}

public enum PickPropType
{
    Magnet = 0,
    Flyer = 1,
    Shield = 2,
    PetItem = 3,
    SkillItem = 4,
}

public enum PickUpTypeExtend
{
    /// <summary>
    /// The values are sparse and fixed, from 36 to 162, so members must keep these exact numbers
    /// rather than be renumbered.
    /// </summary>
    积分 = 36,
    金币 = 39,
    钻石 = 40,
    碎片 = 44,
    卡片 = 52,
    宝箱 = 53,
    抽奖券 = 57,
    重建材料A = 160,
    重建材料B = 161,
    重建材料C = 162,
}

public enum PromotionPos
{
    NONE = 0,
    选人界面 = 1,
    关卡选择顶部 = 2,
    关卡选择按钮 = 3,
    复活界面 = 4,
    结算界面 = 5,
}

public enum PromotionType
{
    ICON = 0,
    BANNER = 1,
}

public enum PropType
{
    Magnet = 20,
    /// <summary>
    /// Shield and superShield are both 3, so PropType.Shield == PropType.superShield is true and a
    /// method taking a PropType cannot distinguish them.
    /// </summary>
    Shield = 3,
    StartRideShark = 21,
    DoubleCoin = 4,
    superShield = 3,
    missile = 1300,
    superBomb = 1301,
}

public enum RandomMissionType
{
    None = 0,
    Xiaobai = 1,
    TresureBox = 2,
    CoinBag = 3,
    PropItem = 4,
    PlayerRank = 5,
}

/// <summary>
/// Internal, so it is usable only within its own assembly and cannot appear in the signature of a
/// public member.
/// </summary>
internal enum RotateState
{
    None = 0,
    重置阶段 = 1,
    加速阶段 = 2,
    匀速阶段 = 3,
    减速阶段 = 4,
    降速阶段 = 5,
    调整阶段 = 6,
    旋转结束 = 7,
}

public enum ShowGiftsPushGiftType
{
    奥特家族大礼包 = 1,
    装备大礼包 = 2,
    宠物大礼包 = 3,
    武器大礼包 = 4,
    新手礼包 = 5,
    双礼包 = 6,
    特惠礼包 = 7,
    iOS视频礼包 = 100,
}

public enum ShowGiftsPushPageId
{
    无 = 0,
    主界面 = 1,
    选人界面 = 2,
    宠物界面 = 3,
    武器界面 = 4,
    关卡选择界面 = 5,
    关卡结算界面 = 6,
    天天打怪兽界面 = 7,
    抢红包界面 = 8,
}

public enum SignType
{
    Loop = 0,
    Once = 1,
}

public enum TipModel
{
    none = 0,
    buyPet = 1,
    upgradePet = 2,
    buyRole = 3,
    upgradeRole = 4,
    tip = 5,
}

public enum UILuckType
{
    BuyRole = 1,
    BuyEquip = 2,
    BuyEquipGif = 3,
    UpgradeWeapon = 4,
    BuyVip = 5,
}

public enum UITutorialType
{
    none = 0,
    Shoot = 1,
    missile = 2,
    bomb = 3,
    upgradeWeapon = 4,
    callUltra = 5,
    slectRole = 6,
}

public enum WeaponPageName
{
    武器界面 = 0,
    附魔界面 = 1,
}
