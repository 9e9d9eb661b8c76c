/*
 * Tracks daily sign-in progress in player storage and serves the matching reward list. Awake loads
 * SignInConfig and splits it by RewardType, and GetRewardsConfig picks the one-time or looping
 * list from the stored SignInRewardType. The day count rises to at most 7, and the last sign-in
 * date is stored as a short date string that CanSignInNow and GetTodayIndex compare with today.
 * ResetSignDays zeroes the count and switches to the looping list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SignInManager : MonoBehaviour
{
    public static SignInManager instance;

    public List<SignInConfig> configList;
    public List<SignInConfig> rewardsOnce;
    public List<SignInConfig> rewardsLoop;

    void Awake()
    {
        instance = this;
        Initialize();
    }

    void Initialize()
    {
        // The callback re-runs Initialize, reloading and re-splitting the lists, when loadConfig
        // reports SignInConfig.
        FileUtil.loadConfig<List<SignInConfig>>("SignInConfig", ref configList, (string cfgName) =>
        {
            if (cfgName == "SignInConfig")
            {
                Initialize();
            }
        });
        rewardsOnce = new List<SignInConfig>();
        rewardsLoop = new List<SignInConfig>();
        // Any RewardType other than 1 goes to the looping list.
        foreach (var item in configList)
        {
            if (item.RewardType == 1)
            {
                rewardsOnce.Add(item);
            }
            else
            {
                rewardsLoop.Add(item);
            }
        }
    }

    public List<SignInConfig> GetRewardsConfig()
    {
        if (SignInRewardType == 1)
        {
            return rewardsOnce;
        }
        else
        {
            return rewardsLoop;
        }
    }
    /// <summary>
    /// 设置连续签到/循环签到天数
    /// </summary>
    public void SetSignDays()
    {
        // Example: a stored 6 becomes 7, and a stored 7 stays 7. The date is saved after the
        // count.
        int days = GetSignDays();
        days++;
        if (days > 7)
        {
            days = 7;
        }
        PlayerUtils.Save("PlayerSignInDays", days);
        //记录当前签到时间
        signDate = DateTime.Now;
    }

    #region Property

    /// <summary>
    /// 每月签到日期
    /// </summary>
    public DateTime signDate
    {
        get
        {
            string key = "SignInDate";
            // With nothing stored, the default is DateTime.MinValue's short date, which never
            // matches today.
            string value = PlayerUtils.GetString(key, DateTime.MinValue.ToShortDateString());
            return DateTime.Parse(value);
        }
        set
        {
            string key = "SignInDate";
            PlayerUtils.Save(key, value.ToShortDateString());
        }
    }

    public int GetSignDays()
    {
        return PlayerUtils.GetInt("PlayerSignInDays", 0);
    }

    public bool CanSignInNow()
    {
        string lastDay = signDate.ToShortDateString();
        string today = DateTime.Now.ToShortDateString();
        // At 7 days no further sign-in is allowed until ResetSignDays clears the count.
        if (today == lastDay || GetSignDays() == 7)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public int GetTodayIndex()
    {
        string lastDay = signDate.ToShortDateString();
        string today = DateTime.Now.ToShortDateString();
        // Gives today's zero-based slot. With 3 days stored and today already signed it returns 2,
        // the slot just claimed; with 3 days and today not yet signed it returns 3.
        if (today == lastDay)
        {
            return GetSignDays() - 1;
        }
        else
        {
            return GetSignDays();
        }
    }

    public int SignInRewardType
    {
        // Defaults to 1, the one-time list, until ResetSignDays sets it to 0.
        get { return PlayerUtils.GetInt("SignInRewardType", 1); }
        set
        {
            PlayerUtils.Save("SignInRewardType", value);
        }
    }
    #endregion
    public void ResetSignDays()
    {
        PlayerUtils.Save("PlayerSignInDays", 0);
        SignInRewardType = 0;
    }

    [ContextMenu("创建签到配置文件")]
    public void CreateCfg()
    {
        List<SignInConfig> configValue = new List<SignInConfig>();
        for (int i = 0; i < 7; i++)
        {
            SignInConfig item = new SignInConfig();
            item.RewardId = 2;
            item.RewardCount = 1;
            item.RewardSpriteName = "icon_shoujiwu_yidaijinbi";
            configValue.Add(item);
        }
        FileUtil.writeConfigToFile<List<SignInConfig>>("SignInConfig", configValue);
    }
}
