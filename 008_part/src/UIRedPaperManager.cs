/*
 * Tracks a staged red-packet timer and daily play counts in saved player values keyed by the
 * current date. AddTodayLevel advances the stage and schedules the next opening after a wait from
 * timeOfWait. ShowTime, when called repeatedly, reports the remaining time as hh:mm:ss or marks
 * the activity open through RedPaperTimeEvent. The instance survives scene loads.
 */
using System;
using UnityEngine;

/// <summary>
/// 记录红包活动的进度
/// </summary>
public class UIRedPaperManager : MonoBehaviour
{
    private static UIRedPaperManager instance;

    public static UIRedPaperManager Instance
    {
        get
        {
            return instance;
        }
    }

    // 记录当前关卡阶段
    private int currentLevel = 0;
    // 记录下一阶段的时间
    private DateTime nextTime;
    // 记录是否开启领取红包的时间
    private bool isActivityOpen = false;

    public Action<bool, string> RedPaperTimeEvent;

    /// <summary>
    /// The wait before the next opening, in seconds, is timeOfWait[stage - 1]. It is 300 after
    /// stage 1 and rises to 21600 for stages 9 and 10.
    /// </summary>
    private int[] timeOfWait = new int[]{300, 600, 900, 1800, 3600, 7200 , 10800, 18000 , 21600, 21600};

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        InitRedPaper();
    }

    private void InitRedPaper()
    {
        // Fires only if a handler is already attached at Awake, passing open with no time text.
        if(RedPaperTimeEvent != null)
        {
            RedPaperTimeEvent(true, "");
        }
    }

    private DateTime Parse(string timeStr)
    {
        // Falls back to the current time for an empty or unparseable string.
        DateTime d = DateTime.Now;
        if (string.IsNullOrEmpty(timeStr))
            return d;

        if (!DateTime.TryParse(timeStr, out d))
        {
            d = DateTime.Now;
        }
        return d;
    }

    private int GetTodayLevel()
    {
        DateTime t = DateTime.Now;
        // The key is year_month_day without zero padding, so the stored value is separate for each
        // calendar day.
        string key = t.Year + "_" + t.Month + "_" + t.Day;
        return PlayerUtils.GetInt("redpaper_level_" + key, 0);
    }

    public void AddTodayLevel()
    {
        currentLevel ++;
        DateTime t = DateTime.Now;
        string key = t.Year + "_" + t.Month + "_" + t.Day;
        PlayerUtils.Save("redpaper_level_" + key, currentLevel);

        isActivityOpen = false;
        // currentLevel has just been incremented, so stage 1 reads index 0, a 300-second wait.
        nextTime = DateTime.Now.AddSeconds(timeOfWait[currentLevel-1]);
        // ToLongTimeString stores only the time of day, without the date.
        PlayerUtils.Save("nextRedpaperTime", nextTime.ToLongTimeString());
    }

    public const int MAX_START_TIMES = 10;

    public bool CanStart()
    {
        return GetTodayPlayTimes() < MAX_START_TIMES;
    }

    public int GetTotalPlayTimes()
    {
        DateTime t = DateTime.Now;
        string key = t.Year + "_" + t.Month + "_" + t.Day;
        // This "all" counter is also keyed by today's date.
        return PlayerUtils.GetInt("___redpaper_play_for_all___"+ key, 0);
    }

    public int GetTodayPlayTimes()
    {
        DateTime t = DateTime.Now;
        string key = t.Year + "_" + t.Month + "_" + t.Day;
        return PlayerUtils.GetInt("___redpaper_play_for_today___" + key, 0);
    }

    public void AddTodayPlayTimes()
    {
        DateTime t = DateTime.Now;
        string key = t.Year + "_" + t.Month + "_" + t.Day;
        PlayerUtils.Save("___redpaper_play_for_today___" + key , GetTodayPlayTimes()+1);
        PlayerUtils.Save("___redpaper_play_for_all___" + key, GetTotalPlayTimes() + 1);
    }

    /// <summary>
    /// This always returns true, whatever the private isActivityOpen field that ShowTime uses
    /// holds.
    /// </summary>
    public bool IsActivityOpen
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// 显示红包倒计时
    /// </summary>
    public void ShowTime()
    {
        if (isActivityOpen)
            return;

        //失效后，返回第一关
        TimeSpan t = nextTime - DateTime.Now;
        // When nextTime falls on a different day of the month, the stage restarts at 0 and
        // AddTodayLevel moves it to 1 with a 300-second wait. A never-set nextTime has day 1, so
        // this happens on any other day.
        if(nextTime.Day != DateTime.Now.Day)
        {
            currentLevel = 0;
            AddTodayLevel();
            t = nextTime - DateTime.Now;
        }

        // For example, 3,725,000 ms left gives h 1, m 2 and s 5, reported as 01:02:05. Zero or
        // less opens the activity, and later ShowTime calls return early until AddTodayLevel
        // closes it again.
        int totalTime = (int)t.TotalMilliseconds;
        if (totalTime <= 0)
        {
            isActivityOpen = true;
            if(RedPaperTimeEvent != null)
            {
                RedPaperTimeEvent(isActivityOpen,"");
            }
        }
        else
        {
            isActivityOpen = false;
            int h = totalTime / 1000 / 60 / 60;
            int m = totalTime / 1000 / 60 % 60;
            int s = totalTime / 1000 % 60;
            if (RedPaperTimeEvent != null)
            {
                RedPaperTimeEvent(isActivityOpen, h.ToString("D2") + ":" + m.ToString("D2") + ":" + s.ToString("D2"));
            }
        }
    }
}
