/*
 * Keeps the Christmas shake state in PlayerUtils and picks gifts from the config loaded once in
 * the constructor. The score, remaining count and last shake time are stored under fixed keys.
 * Nothing here changes them on its own, so callers update them after each shake.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 圣诞摇礼物: Resources/config/ShakeGiftConfig中的礼物（GiftType 0为摇出的，1为用积分兑换的），
/// 玩家的积分、剩余的摇动次数和上次摇动的时间
/// </summary>
public class ShakeGiftManage
{
    private static ShakeGiftManage _instance;

    public static ShakeGiftManage instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ShakeGiftManage();
            }
            return _instance;
        }
    }

    private const int ShakeGiftType = 0;
    private const int ExchangeGiftType = 1;

    private List<ShakeGiftConfig> giftConfigs = new List<ShakeGiftConfig>();

    private ShakeGiftManage()
    {
        FileUtil.loadConfig("ShakeGiftConfig", ref giftConfigs, null);
    }

    public int ShakeScore
    {
        get
        {
            return PlayerUtils.GetInt("ShakeGiftScore", 0);
        }
        set
        {
            PlayerUtils.Save("ShakeGiftScore", value);
        }
    }

    /// <summary>
    /// 剩余摇奖次数, 每轮3次
    /// </summary>
    public int AvailabelCount
    {
        get
        {
            // Returns 3 when nothing has been saved.
            return PlayerUtils.GetInt("ShakeGiftAvailabelCount", 3);
        }
        set
        {
            PlayerUtils.Save("ShakeGiftAvailabelCount", value);
        }
    }

    public DateTime LastShakeTime
    {
        get
        {
            // Stored as a tick string, and reads DateTime.MinValue when nothing has been saved. A
            // non-numeric stored value makes long.Parse throw.
            string time = PlayerUtils.GetString("ShakeGiftLastShakeTime", DateTime.MinValue.Ticks.ToString());
            return new DateTime(long.Parse(time));
        }
        set
        {
            PlayerUtils.Save("ShakeGiftLastShakeTime", value.Ticks.ToString());
        }
    }

    public ShakeGiftConfig GetShakeGift()
    {
        List<ShakeGiftConfig> gifts = giftConfigs.FindAll(c => c.GiftType == ShakeGiftType);
        // Picks uniformly among type-0 gifts, since the int Random.Range excludes its maximum.
        // With no such gift, indexing the empty list at 0 throws.
        return gifts[UnityEngine.Random.Range(0, gifts.Count)];
    }

    public List<ShakeGiftConfig> GetExchangeGifts()
    {
        return giftConfigs.FindAll(c => c.GiftType == ExchangeGiftType);
    }
}
