/*
 * Holds the list of rank-range rewards for the activity. It is first filled from the locally
 * cached config when the singleton is built, and is replaced by OnGotServerRewardData when server
 * data arrives. GetPrefectReward maps a rank to the first matching range and falls back to
 * EMPTY_REWARD. Setting NextRewardTime stores a countdown in seconds, fixes an absolute collection
 * time from it and broadcasts whether collection is open; CanCollection and the countdown label
 * read that state. LastCollectionTime keeps a timestamp in player storage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using LitJson;
/// <summary>
/// 活动排行奖励管理
/// </summary>
public class UIActivityRewardManager
{
	/// <summary>
	/// Created lazily by Instance. The constructor is private, so every caller shares one reward
	/// list.
	/// </summary>
	private static UIActivityRewardManager instance;
	//库里保存排行榜配置的文件名
	const string ActivityRewardCfgName = "ActivityRewardCfg";
	//奖励领取的时间
	DateTime canGetRewardTime;
	//所有奖励
	List<ActivityRewardItem> rewards = new List<ActivityRewardItem>();
	//空奖励
	public ActivityRewardItem EMPTY_REWARD = new ActivityRewardItem(){ id = -1, fromRank= 1,toRank=99999, rewardItemStrs = "-1_-1,-1_-1,-1_-1,-1_-1"};

	/// <summary>
	/// Seconds until collection, as last set. A negative value marks the reward as not collectable.
	/// </summary>
	long getRewardTime = 0;
	/// <summary>
	/// LoadCfg fills rewards from the cache. Every EMPTY_REWARD entry has id -1, so after Init its
	/// item list is empty.
	/// </summary>
	private UIActivityRewardManager() 
	{
		LoadCfg();
		EMPTY_REWARD.Init();
	}
	
	public static UIActivityRewardManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UIActivityRewardManager();
			}
			return instance;
		}
	}

	public void Initialize()
	{}

	/// <summary>
	/// load配置
	/// </summary>
	/// <param name="datas"></param>
	public void OnGotServerRewardData(List<object> datas)
	{
		if (datas!= null)
		{
			int dataLen = datas.Count;
			// An empty list leaves the earlier rewards in place; only a non-empty one replaces
			// them.
			if (dataLen>0)
			{
				rewards.Clear();
			}
			for (int i = 0; i < dataLen; i++)
			{
				// Each element must be a dictionary with id, num and reward keys. Otherwise Parse
				// throws after the list was cleared, and the remaining elements are not added.
				var data = datas[i] as Dictionary<string,object>;
				var res = Parse(data);
				rewards.Add(res);
			}
		}
	}

	public static ActivityRewardItem Parse(Dictionary<string, object> rewardObj)
	{
		var res = new ActivityRewardItem();
		res.id = int.Parse(rewardObj["id"].ToString());
		// "num" is a single rank or a range. For example, "3-10" gives fromRank 3 and toRank 10,
		// and "5" sets both to 5.
		string rank = rewardObj["num"].ToString();
		string[] ranks = rank.Split(new char[]{'-'});
		if (ranks.Length > 1) {
			res.fromRank = int.Parse(ranks[0]);
			res.toRank = int.Parse(ranks[1]);
		} else {
			res.fromRank = res.toRank =int.Parse(ranks[0]);
		}

		var rewardArr = rewardObj["reward"] as List<object>;
		int cnt = rewardArr.Count;
		for(int i=0;i<cnt;i++)
		{
			// Each entry gets a trailing comma, so ["101_2","205_1"] becomes "101_2,205_1,". Init
			// then skips the empty last piece.
			res.rewardItemStrs += rewardArr[i].ToString() + ",";
		}

		res.Init();

		return res;
	}
		
	/// <summary>
	/// 加载本本配置
	/// </summary>
	private void LoadCfg()
	{
		//读取本地的缓存配置
		List<ActivityRewardItem> curCfg = new List<ActivityRewardItem>();
		// OnCfgUpdated is handed to the loader. When it is called with this config name, LoadCfg
		// runs again and rebuilds the list.
		FileUtil.loadConfig<List<ActivityRewardItem>>(ActivityRewardCfgName, ref curCfg, OnCfgUpdated,false);
			
		// An empty or missing cache keeps whatever rewards are already held.
		if (curCfg != null && curCfg.Count > 0)
		{
			rewards.Clear();
			int dataLen = curCfg.Count;
				
			for (int i = 0; i < dataLen; i++)
			{
				ActivityRewardItem curItem = curCfg[i];
				curItem.Init();

				rewards.Add(curItem);
			}
		}
	}

	private void OnCfgUpdated(string cfgName)
	{
		if (cfgName == ActivityRewardCfgName)
		{
			LoadCfg();
		}
	}

	/// <summary>
	/// Ranges are checked in list order, so with overlapping ranges the earlier entry wins. A rank
	/// that matches none gets EMPTY_REWARD.
	/// </summary>
	public ActivityRewardItem GetPrefectReward(int rank) {
		int cnt = rewards.Count;
		for (int i=0;i<cnt;i++) {
			var rewards_t = rewards[i];
			if (rewards_t.fromRank <= rank &&
			    rewards_t.toRank >= rank) {
				return rewards_t;
			}
		}
		//找不到则返回空
		return EMPTY_REWARD;
	}
		
	public List<ActivityRewardItem> GetAllRewards()
	{
		return rewards;
	}

	public long NextRewardTime{
		get{
			return getRewardTime;
		}
		set{
			getRewardTime = value;
			// The countdown is anchored to local time now; setting 3600 opens collection one hour
			// later. Listeners receive CanCollection as it stands right after the change.
			canGetRewardTime = DateTime.Now.AddSeconds(value);
			GameEventDispatcher.dispatcherEvent("OnRewardCollectionTimeChanged", new OnRewardCollectionTimeChanged(CanCollection));
		}
	}
	public DateTime GetCanRewadTime(){
		return canGetRewardTime;
	}

	public DateTime LastCollectionTime
	{
		get{
			// A missing or unparsable stored value yields the current time.
			string time =PlayerUtils.GetString("last_reward_refresh_time", "");
			var dt = DateTime.Now;
			if (!string.IsNullOrEmpty(time)) {
				try{
					dt = DateTime.Parse(time);
				}catch(Exception){
					dt = DateTime.Now;
				}
			}

			return dt;
		}
		set{
			string time="";
			int y = value.Year;
			int m = value.Month;
			int d = value.Day;
			int h = value.Hour;
			int mn = value.Minute;
			int s = value.Second;
			// Stored without zero padding as year-month-day hour:minute:second, which the getter
			// reads back with DateTime.Parse.
			time = y + "-" + m + "-" + d + " " + h + ":" + mn + ":" + s;
			PlayerUtils.Save("last_reward_refresh_time", time);
		}
	}

	/// <summary>
	/// False while NextRewardTime is negative. Otherwise true once the stored collection time is
	/// now or already past.
	/// </summary>
	public bool CanCollection
	{
		get{
			//不可领取
			if (NextRewardTime < 0) return false;
			//判断下时间
			return instance.GetCanRewadTime().Subtract(DateTime.Now).TotalSeconds<=0;
		}
	}

	/// <summary>
	/// Writes four default entries under the name LoadCfg reads. Each has id 0, ranks 0 to 10 and
	/// no items.
	/// </summary>
	public static void CreateDefaultAcitivityRewardCfg()
	{
		List<ActivityRewardItem> cfg = new List<ActivityRewardItem>();
		cfg.Add(new ActivityRewardItem());
		cfg.Add(new ActivityRewardItem());
		cfg.Add(new ActivityRewardItem());
		cfg.Add(new ActivityRewardItem());
		FileUtil.writeConfigToFile<List<ActivityRewardItem>>(ActivityRewardCfgName, cfg, false);
	}
}
