/*
 * Keeps a daily activity score and daily reward chests, storing all state through PlayerUtils.
 * Awake loads the source and chest lists. AddActivityValue adds a source's points to today's
 * score, bumps that source's daily completion count, stamps its date and raises an
 * ActiveValueChangeEvent. Resets happen on read: getters compare stored dates with today and treat
 * stale values as zero or unclaimed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class ActiveValueManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened manager.
    /// </summary>
    public static ActiveValueManager instance;
    void Awake()
    {
        instance = this;
        initialize();
    }
    List<ActiveValueSrcConfig> pSrcConfigs;
    List<ActiveValueRewardConfig> pRewardConfigs;

    const string SAVEKEY_ACTIVEVALUE = "ActiveValue";
    const string SAVEKEY_ACTIVEVALUE_REFRESHTIME = "RefreshActiveValueTime";
    /// <summary>
    /// Chest and per-source keys are prefixes with the id appended, giving one stored entry per id.
    /// </summary>
    const string SAVEKEY_GETCHEST_STATUS = "AvaiableChestId__";
    const string SAVEKEY_GETCHEST_TIME = "GetChestTime__";
    const string SAVEKEY_LASTENTERTIME = "LastEnterDate";
    const string SAVEKEY_SRCCOMPLETECOUNT = "ActiveValueCompleteSrc__";
    const string SAVEKEY_LASTREFRESHTIMEOFACTSRC_ = "RefreshActOfSrc_";
    const string SAVEKEY_FIRST_SELECT_LEVEL = "IsFirstSelectLevel";

    void initialize()
    {
        // Both loads share a callback that reruns this whole method when either config name is
        // reported.
        FileUtil.loadConfig<List<ActiveValueSrcConfig>>("ActiveValueSrcConfig",ref pSrcConfigs, loadCfgCallback);
        FileUtil.loadConfig<List<ActiveValueRewardConfig>>("ActiveValueRewardConfig", ref pRewardConfigs, loadCfgCallback);

        // Parsing creates items through ItemManager.instance, which must already exist when this
        // Awake runs.
        foreach (var config in pRewardConfigs)
        {
            config.ParseData();
        }
    }
    void loadCfgCallback(string name)
    {
        if(name == "ActiveValueSrcConfig"
            || name == "ActiveValueRewardConfig")
        {
            initialize();
        }
    }
    #region 活跃值相关
    /// <summary>
    /// 活跃值
    /// </summary>
    public int ActiveValue
    {
        get
        {
            // Returns the saved total only if its stored date is today; an earlier date or the
            // year-one default reads as 0.
            int value = 0;
            DateTime dic = RefreshActiveValueTime;
            DateTime now = DateTime.Now;

            if (now.Year == dic.Year
                && now.Month == dic.Month
                && now.Day == dic.Day)
            {
                value = PlayerUtils.GetInt(SAVEKEY_ACTIVEVALUE,0);
            }
            else
            {
                value = 0;
            }
            return value;
        }
        set
        {
            // Stamping today's date keeps the new value readable until the day ends.
            PlayerUtils.Save(SAVEKEY_ACTIVEVALUE, value);
            RefreshActiveValueTime = DateTime.Now;
        }
    }
    DateTime RefreshActiveValueTime
    {
        get
        {
            // Stored as a short date string, so the time of day is dropped.
            string save_value = PlayerUtils.GetString(SAVEKEY_ACTIVEVALUE_REFRESHTIME,new DateTime().ToShortDateString());
            return DateTime.Parse(save_value);
        }
        set
        {
            PlayerUtils.Save(SAVEKEY_ACTIVEVALUE_REFRESHTIME,value.ToShortDateString());
        }
    }

    public void SetChestStatus(int chestId)
    {
        // The full timestamp lets HasGotChest clear the claim flag on a later day.
        PlayerUtils.Save(SAVEKEY_GETCHEST_STATUS + chestId.ToString(), 1);
        PlayerUtils.Save(SAVEKEY_GETCHEST_TIME + chestId.ToString(),System.DateTime.Now.ToString());
    }

    public bool HasGotChest(int chestId)
    {

        string save = SAVEKEY_GETCHEST_TIME + chestId.ToString();
        string save_time = PlayerUtils.GetString(save, DateTime.MinValue.ToString());

        DateTime save_datetime = DateTime.Parse(save_time);
        DateTime now = System.DateTime.Now;

        // Any earlier stored date trips at least one of these comparisons, so the flag is cleared
        // before it is read and claims reset daily; a chest never claimed parses as
        // DateTime.MinValue and reads as unclaimed.
        if(now.Year > save_datetime.Year || now.Month > save_datetime.Month || now.Day > save_datetime.Day)
        {
            //重置宝箱状态
            PlayerUtils.Save(SAVEKEY_GETCHEST_STATUS + chestId.ToString(), 0);
        }
           
        return PlayerUtils.GetInt(SAVEKEY_GETCHEST_STATUS + chestId.ToString(),0) > 0;
    }

    public List<ActiveValueSrcConfig> GetPtSources()
    {
        return pSrcConfigs;
    }

    public List<ActiveValueRewardConfig> GetPtRewards()
    {
        return pRewardConfigs;
    }

    /// <summary>
    /// Returns the first match by RewardId, or null if none matches.
    /// </summary>
    public ActiveValueRewardConfig GetPtRewradConfig(int chestId)
    {
        foreach (var c in pRewardConfigs)
        {
            if(c.RewardId == chestId)
            {
                return c;
            }
        }
        return null;
    }

    public List<int> GetAvailableChestIds()
    {
        List<int> ids = new List<int>();
        foreach (var c in pRewardConfigs)
        {
            // Example: a score of 250 with chests needing 100, 200 and 300 yields the first two,
            // unless they are already claimed.
            if(ActiveValue >= c.NeedValue && !HasGotChest(c.RewardId))
            {
                ids.Add(c.RewardId);
            }
        }
        return ids;
    }

    public void AddActivityValue(ActiveValueSrcID srcId)
    {
        int value = 0;

        // An unknown source leaves value at 0: no points and no event, but its count and date
        // still update.
        foreach (var c in pSrcConfigs)
        {
            if(c.SourceID == (int)srcId)
            {
                value = c.SourceValue;
                break;
            }
        }
        // A stale day reads as 0, so yesterday's 300 plus a 12-point source gives 12.
        ActiveValue += value;
        // Must come before setSrcRefreshTime: getCompleteCount checks the old date, so a previous
        // day's count resets to 0 and becomes 1.
        setCompleteCount(srcId);
        setSrcRefreshTime((int)srcId,DateTime.Now);
        if (value > 0)
        {
            ActiveValueChangeEvent evt = new ActiveValueChangeEvent((int)srcId,value);
            GameEventDispatcher.dispatcherEvent(null, evt);
        }
    }
   

    //判断今天是不是第一次打开游戏
    public bool IsFirstEnterToday()
    {
        DateTime now = System.DateTime.Now;
        DateTime last = LastEnterDate;

        // Any earlier stored date makes this true, and the year-one default makes a first launch
        // true.
        if(now.Year > last.Year || now.Month > last.Month || now.Day >last.Day)
        {
            return true;
        }
        return false;
    }
    public DateTime LastEnterDate
    {
        get
        {
            string save_value = PlayerUtils.GetString(SAVEKEY_LASTENTERTIME, DateTime.MinValue.ToShortDateString());
            DateTime date = DateTime.Parse(save_value);
            return date;
        }
        set
        {
            PlayerUtils.Save(SAVEKEY_LASTENTERTIME,value.ToShortDateString());
        }
    }

    private void setCompleteCount(ActiveValueSrcID srcId)
    {
        int count = getCompleteCount(srcId);
        count++;
        PlayerUtils.Save(SAVEKEY_SRCCOMPLETECOUNT + srcId,count);
    }

    private int getCompleteCount(ActiveValueSrcID srcId)
    {
        int count;
        DateTime last = getSrcRefreshTime((int)srcId);
        DateTime now = System.DateTime.Now;

        // The saved count is read only when each of year, month and day of now is at most the
        // stored date's; a date from an earlier day gives 0.
        if (now.Year <= last.Year && now.Month <= last.Month && now.Day <= last.Day)
        {
            count = PlayerUtils.GetInt(SAVEKEY_SRCCOMPLETECOUNT + srcId, 0);
        }
        else
        {
            count = 0;
        }
        return count;
    }

    public bool IsCompleteActivity(ActiveValueSrcID srcId)
    {
        bool rst = false;
        // -1 means the source is absent from config, giving false. Example: AvailableCount 3 with
        // 3 completions today gives true.
        int availableCount = -1;

        int hasComplete = getCompleteCount(srcId);

        foreach (var c in pSrcConfigs)
        {
            if (c.SourceID == (int)srcId)
            {
                availableCount = c.AvailableCount;
                break;
            }
        }

        if(availableCount != -1)
        {
            rst = hasComplete >= availableCount;
        }

        return rst;
    }

    public bool IsCompleteActivity(int srcId)
    {
        ActiveValueSrcID id = (ActiveValueSrcID)srcId;
        return IsCompleteActivity(id);
    }

    private void setSrcRefreshTime(int srcId, DateTime refreshTime)
    {
        PlayerUtils.Save(SAVEKEY_LASTREFRESHTIMEOFACTSRC_ + srcId, refreshTime.ToShortDateString());
    }

    private DateTime getSrcRefreshTime(int srcId)
    {
        string save_value = PlayerUtils.GetString(SAVEKEY_LASTREFRESHTIMEOFACTSRC_ + srcId, DateTime.MinValue.ToShortDateString());
        return DateTime.Parse(save_value);
    }
    #endregion

    public bool IsFirstSelectLevel
    {
        get
        {
            // A missing key or 0 means not yet selected; any assignment, true or false, stores 1,
            // so this then reads false.
            return PlayerUtils.GetInt(SAVEKEY_FIRST_SELECT_LEVEL, 0) == 0;
        }
        set
        {
            PlayerUtils.Save(SAVEKEY_FIRST_SELECT_LEVEL, 1);
        }
    }
    

    /// <summary>
    /// Editor menu action that writes sample configs: sources 1 to 6 worth 11 to 16 points, and
    /// chests 1 to 4 needing 100 to 400.
    /// </summary>
    [ContextMenu("创建活跃值配置文件")]
    public void CreateActiveCfg()
    {
        List<ActiveValueSrcConfig> list = new List<ActiveValueSrcConfig>();
        for (int i = 0; i < 6; i++)
        {
            ActiveValueSrcConfig config = new ActiveValueSrcConfig();
            config.SourceID = i + 1;
            config.SourceDescription = "活跃值来源描述";
            config.SourceValue = 11 + i;
            list.Add(config);
        }
        FileUtil.writeConfigToFile<List<ActiveValueSrcConfig>>("ActiveValueSrcConfig", list);

        List<ActiveValueRewardConfig> list1 = new List<ActiveValueRewardConfig>();
        for (int i = 0; i < 4; i++)
        {
            ActiveValueRewardConfig config = new ActiveValueRewardConfig();
            config.RewardId = i + 1;
            config.NeedValue = (i+1) * 100;
            config.Rewards = "1_10,2_100";
            list1.Add(config);
        }
        FileUtil.writeConfigToFile<List<ActiveValueRewardConfig>>("ActiveValueRewardConfig", list1);
    }
    /// <summary>
    /// Editor menu action adding 100 to today's score.
    /// </summary>
    [ContextMenu("添加活跃值")]
    public void TestActive()
    {
        ActiveValue += 100;
    }


}
