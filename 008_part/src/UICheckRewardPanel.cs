/*
 * Shows the score lottery's prize board. Awake creates one reward slot per entry in Positions and
 * fills the reward list in shuffled order. Each Show marks which prizes have already been won. The
 * shuffle is redone only when ScoreLotteryManager flags that its rewards changed, so otherwise the
 * order stays the same between openings.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICheckRewardPanel : MonoBehaviour {

	private const string Name = "UICheckRewardPanel";
	private static UICheckRewardPanel instance;
	
	public Vector3[] Positions;
	public GameObject RewardPrefab;
	public Transform RewardContainer;

	private int []hasGotNumInfo;
	private List<ScoreRewardItem> rewardItems = new List<ScoreRewardItem>();
	private List<ScoreLotteryConfig> rewards = new List<ScoreLotteryConfig>();

	// Use this for initialization
	void Awake () {
		instance = this;
		// Slot i later shows rewards[i], so the reward list needs at least as many entries as
		// Positions.
		for (int i = 0; i < Positions.Length; i++)
		{
			GameObject go = GameObject.Instantiate(RewardPrefab);
			go.transform.parent = this.RewardContainer;
			go.transform.localPosition = Positions[i];
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			ScoreRewardItem sri = go.GetComponent<ScoreRewardItem>();
			this.rewardItems.Add(sri);
		}
		this.rearrangeRewards();
	}
	
	public static void Show(int depth = 0)
	{
		UIManager.instance.ShowPanel(Name, depth);
		instance.InitPage();
	}
	
	public static void Hide()
	{
		UIManager.instance.HidePanel(Name);
	}
	
	private void InitPage(){
		if (ScoreLotteryManager.instance.rewardChanged)
		{
			this.rearrangeRewards();
			ScoreLotteryManager.instance.rewardChanged = false;
		}
		
		// A null or empty result shows every prize as not yet won. Otherwise a prize counts as won
		// when its OrderNum appears in the array.
		hasGotNumInfo = ScoreLotteryManager.instance.GetHasGotInfo(false);
		bool hasGot = false;
		for (int i = 0; i < this.rewardItems.Count; i++)
		{
			if (hasGotNumInfo != null && hasGotNumInfo.Length >0)
			{
				hasGot = false;
				for (int j = 0; j < hasGotNumInfo.Length; j++)
				{
					if (this.rewards[i].OrderNum == hasGotNumInfo[j])
					{
						hasGot = true;
						break;
					}
				}
				this.rewardItems[i].Show(this.rewards[i],true,hasGot);
			}
			else
			{
				this.rewardItems[i].Show(this.rewards[i],true,false);
			}
		}
	}

	private void rearrangeRewards()
	{
		this.rewards.Clear();
		// 从配置里面取出所有奖品
		List<ScoreLotteryConfig> allRewards = ScoreLotteryManager.instance.GetLatestRewards(false);
		for (int i = 0; i < allRewards.Count; i ++)
		{
			rewards.Add(allRewards[i]);
		}
		// 添加之后再随机交换其位置
		for (int i = 0; i < rewards.Count; i++)
		{
			// Each position swaps with a random index across the whole list, which may lie before
			// or after i.
			int index = UnityEngine.Random.Range(0, rewards.Count);
			if (index == i)
			{
				continue;
			}
			else
			{
				ScoreLotteryConfig item = rewards[i];
				rewards[i] = rewards[index];
				rewards[index] = item;
			}
		}
	}
	
	public void OnClose()
	{
		Hide();
	}
}
