/*
 * Singleton that loads the KillBeastConfig list in Awake and keeps the beast game's progress in
 * PlayerUtils storage. The stored values are the current beast index and health, the refresh-cycle
 * index, reward and tutorial flags, and recovery and last-entry times. Properties read and write
 * storage on every access, so progress persists across sessions. Config lookups match BeastId
 * against CurBeastIndex plus one: stored indices start at 0 while ids start at 1. CreateCfg is a
 * context-menu helper that writes a five-entry sample config.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class KillBeastManager : MonoBehaviour
{
	public static KillBeastManager instance;
	List<KillBeastConfig> beastConfigs;
	[UniName("刷新时间(小时)")]public float[] RefreshTimeHour;

	void Awake()
	{
		instance = this;
		initialize ();
	}

	void initialize()
	{
		// loadCfgCallback calls initialize again when the KillBeastConfig load reports in, so the
		// parse loop can run more than once.
		FileUtil.loadConfig<List<KillBeastConfig>> ("KillBeastConfig", ref beastConfigs, loadCfgCallback);
		foreach (var item in beastConfigs) {
			item.ParseData ();
		}
	}

	void loadCfgCallback(string name)
	{
		if (name == "KillBeastConfig") {
			initialize ();
		}
	}

	public int CurBeastIndex
	{
		get{ 
			return PlayerUtils.GetInt ("CurBeastIndex", 0);
		}
		// Indices at or past the end wrap to 0, so advancing from the last beast returns to the
		// first; negative values are stored as given.
		set{if (value >= beastConfigs.Count) {
				value =  0;
			}
			PlayerUtils.Save ("CurBeastIndex", value);
		}
	}

	public int CurBeastHealth
	{
		// With no saved value, falls back to the full health of the entry at position
		// CurBeastIndex in the list.
		get{ return PlayerUtils.GetInt ("CurBeastHealth", beastConfigs [CurBeastIndex].BeastHealth);}
		set{PlayerUtils.Save ("CurBeastHealth", value);}
	}

	public DateTime LastRecoverTime
	{
		get{ 
			string tempTime = PlayerUtils.GetString ("LastRecoverTime", DateTime.Now.ToString());
			return DateTime.Parse (tempTime);
		}

		set{ 
			string recoverTimeStr = value.ToString ();
			PlayerUtils.Save ("LastRecoverTime", recoverTimeStr);
		}
	}

	public int CycleTimeIndex
	{
		get{ 
			// -1 means no cycle has been chosen yet; GetRefreshCycleTime returns 0 for it.
			return PlayerUtils.GetInt ("RefreshCycleTimeIndex", -1);
		}
		set{ 
			int index = value;
			// Clamps to the last entry of RefreshTimeHour.
			if (index >= RefreshTimeHour.Length) {
				index = RefreshTimeHour.Length - 1;
			}
			PlayerUtils.Save ("RefreshCycleTimeIndex", index);
		}
	}

	public bool HasGotCurReward
	{
		get{ 
			return PlayerUtils.GetInt ("HasGotCurReward", 0) > 0 ? true : false;
		}
		set{ 
			if (value) {
				PlayerUtils.Save ("HasGotCurReward", 1);
			} else {
				PlayerUtils.Save ("HasGotCurReward", 0);
			}

		}
	}

	public bool StartRefreshTimeCount
	{
		get{ 
			bool flag = PlayerUtils.GetInt ("StartRefreshTimeCount", 0) > 0 ? true : false;
			return flag;
		}
		set{
			if (value) {
				PlayerUtils.Save ("StartRefreshTimeCount", 1);
			} else {
				PlayerUtils.Save ("StartRefreshTimeCount", 0);
			}

		}
	}

	public bool BeastTutorialEnd
	{
		get{ 
			bool flag = PlayerUtils.GetInt ("BeastTutorialEnd", 0) > 0 ? true : false; 
			return flag;
		}
		// Any assignment, even false, stores 1, so the flag can only be switched on.
		set{ 
			PlayerUtils.Save ("BeastTutorialEnd", 1);
		}
	}

	public bool ShowEnterTips
	{
		get{ 
			bool flag = PlayerUtils.GetInt ("ShowEnterTips", 0) == 0 ? true : false; 
			return flag;
		}
		set{ 
			// ShowEnterTips reads true until anything is assigned; any assignment stores 1 and
			// makes it read false.
			PlayerUtils.Save ("ShowEnterTips", 1);
		}
	}

	public KillBeastConfig GetBeastConfig()
	{
		// Example: CurBeastIndex 0 matches BeastId 1; null is returned when no entry has that id.
		int curBeastIndex = CurBeastIndex + 1;
		foreach (var item in beastConfigs) {
			if (item.BeastId == curBeastIndex) {
				return item;
			}
		}
		return null;
	}

	public KillBeastConfig GetNextBeastConfig()
	{
		// Example with five configs: index 1 looks for BeastId 3; index 4 gives 5, which wraps to
		// 0 and finds BeastId 1.
		int curBeastIndex = CurBeastIndex + 1;
		if (curBeastIndex >= beastConfigs.Count) {
			curBeastIndex = 0;
		}

		foreach (var item in beastConfigs) {
			if (item.BeastId == (curBeastIndex+1)) {
				return item;
			}
		}
		return null;
	}

	public int GetRefreshCycleTime()
	{
		int index = CycleTimeIndex;
		// A stored index above the array is clamped to its last entry.
		if (index >= RefreshTimeHour.Length) {
			index = RefreshTimeHour.Length - 1;
		}
		if (index != -1) {
			float cycleTimeH = RefreshTimeHour [index];
			// Converts hours to milliseconds: 1.5 hours gives 1.5 × 3600 × 1000 = 5,400,000.
			float cycleTimeM = cycleTimeH * 60 * 60 * 1000;
			return (int)cycleTimeM;
		} else {
			return 0;
		}
	}

	public bool IsFirstEnterBeastToday()
	{
		DateTime lastenterTime = LastEnterBeastGame;
		DateTime curTime = DateTime.Now;
		// True when the current year, month or day-of-month number is greater than the stored one,
		// each compared on its own.
		if (curTime.Year > lastenterTime.Year ||
			curTime.Month > lastenterTime.Month ||
			curTime.Day > lastenterTime.Day) {
			return true;
		} else {
			return false;
		}
	}

	public DateTime LastEnterBeastGame
	{
		get{
			// Only the short date is stored; with nothing saved the default is DateTime.MinValue,
			// so the first check reports a new day.
			string timeStr = PlayerUtils.GetString ("LastEnterBeastGame", DateTime.MinValue.ToShortDateString());
			DateTime lastTime = DateTime.Parse (timeStr);
			return lastTime;
		}
		set{ 
			PlayerUtils.Save ("LastEnterBeastGame", value.ToShortDateString ());
		}
	}

	[ContextMenu("创建打怪兽配置文件")]
	public void CreateCfg()
	{
		List<KillBeastConfig> beastCfgs = new List<KillBeastConfig> ();
		// Sample entries get ids 1 to 5, 20 health each and the same reward string.
		for (int i = 0; i < 5; i++) {
			KillBeastConfig cfg = new KillBeastConfig ();
			cfg.BeastId = i+1;
			cfg.BeastName = "怪物名称" + (i + 1);
			cfg.BeastIcon = "怪物图片";
			cfg.BeastHurtIcon = "怪物受伤图片";
			cfg.BeastHealth = 20;
			cfg.BeastQuality = "S";
			cfg.KillReward = "1_60,2_500,20_2";
			beastCfgs.Add (cfg);
		}
		FileUtil.writeConfigToFile<List<KillBeastConfig>> ("KillBeastConfig", beastCfgs);
	}
}
