/*
 * Drives the countdown label of the reward window. Show records whether the player has rank data,
 * registers the collection-time listener once and sets isTimeReach from the manager. Each Update
 * recomputes the remaining time from GetCanRewadTime, formats it and, once it reaches zero,
 * broadcasts that collection is open. Hide removes the listener so the next Show adds it again.
 */
using System;
using UnityEngine;

public class UIActivityRewardTime : MonoBehaviour
{
	private 	bool 		   				  	lockTime  	 =  false;
	private 	bool 		   				  	isTimeReach  	 =  false;
	private 	bool 		   				  	hasData ;
	private 	bool 		   				  	hasListener 	 =  false;
	private 	bool 		   				  	tempIsTimeReach;
	private UILabel labTime;

	private long tempIntVal1,tempIntVal2;
	private DateTime lastCollectTime;
	private string tempTime;

	private long day,hour,mini,sen;
	
	/// <summary>
	/// Clears hasData so the label shows "- -" until Show is called with true.
	/// </summary>
	public void Init()
	{
		hasData = false;
	}

	void Awake()
	{
		labTime = GetComponent<UILabel>();
	}
	
	public void Show(bool show)
	{
		hasData = show;
		if (!hasListener)
		{
			GameEventDispatcher.addListener("OnRewardCollectionTimeChanged", OnRewardCollectionTimeChangedEvent);
			hasListener = true;
		}
		//本身定时，不需要情请求服务端
		GetEndTime();
		ResetRewardTime();
	}
	
	public void Hide()
	{
		GameEventDispatcher.removeListener("OnRewardCollectionTimeChanged", OnRewardCollectionTimeChangedEvent);
		hasListener = false;
	}

	private void ResetRewardTime()
	{
		if (UIActivityRewardManager.Instance.CanCollection)
		{
			isTimeReach = true;
		}
		else
		{
			lockTime = false;
			isTimeReach = false;
		}
	}

	void Update()
	{
		UpdateTime();
	}

	/// <summary>
	///时间格式 Update更新：
	///01天 12时10分
	/// 12时 10分 01秒
	/// </summary>
	private void UpdateTime()
	{
		if (hasData)
		{
			if (lockTime)
			{
				return;
			}
			
			DateTime now = DateTime.Now;
			TimeSpan deltaTime = UIActivityRewardManager.Instance.GetCanRewadTime().Subtract(DateTime.Now);
			tempIntVal1 = (long)deltaTime.TotalSeconds;
			// Past the collection time the remainder is clamped to zero, so no negative parts
			// reach the formatting below.
			if (tempIntVal1 < 0)
			{
				tempIntVal1 = 0;
				GetEndTime();
			}

			tempIsTimeReach = tempIntVal1<=0;
			// With standard unit sizes, 90061 seconds splits into 1 day, 1 hour, 1 minute and 1
			// second.
			day = tempIntVal1 / TimeUtils.SECONDS_PER_DAY;
			tempIntVal1 = (int)(tempIntVal1 - day * TimeUtils.SECONDS_PER_DAY);
			
			hour = tempIntVal1 / TimeUtils.SECONDS_PER_HOUR;
			tempIntVal1 = (int)(tempIntVal1 - hour * TimeUtils.SECONDS_PER_HOUR);
			
			mini = tempIntVal1 / TimeUtils.SECONDS_PER_MINUTE;
			tempIntVal1 = (int)(tempIntVal1 - mini * TimeUtils.SECONDS_PER_MINUTE);
			
			// With at least an hour left it shows days, hours and minutes, e.g. "01天01时01分".
			// Otherwise it shows hours, minutes and seconds; in that branch hour is always 0, so
			// 125 seconds gives "00时02分05秒".
			if (day + hour > 0)
			{
				tempTime = (day >= 10 ? day + "" : "0" + day) +"天"
					+ (hour >= 10 ? hour +"" : "0" + hour) +"时"
						+ (mini >= 10 ? mini +"" : "0"+mini)+"分"
						;
			}
			else
			{
				tempTime = (hour > 10 ? hour +"" : "0" + hour) +"时"
						+ (mini >= 10 ? mini +"" : "0"+mini )+"分"
						+ (tempIntVal1 >= 10 ? tempIntVal1 +"" : "0"+tempIntVal1)+"秒"
						;
			}
			
			labTime.text = tempTime;
			// While hasData is set and the time has run out, this broadcasts on every frame.
			if (tempIsTimeReach)
			{
				GameEventDispatcher.dispatcherEvent("OnRewardCollectionTimeChanged", new OnRewardCollectionTimeChanged(true));
			}
		}
		else
		{
			labTime.text = "- -";
		}
	}

	//获取结束时间
	void GetEndTime()
	{

	}
	
	private void OnRewardCollectionTimeChangedEvent(object sender, GameEvent evt)
	{
		OnRewardCollectionTimeChanged e = (OnRewardCollectionTimeChanged)evt;
	}
}
