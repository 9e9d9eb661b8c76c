/*
 * Shows one login-reward slot that becomes claimable once today's activity join count reaches its
 * threshold, and grants its items once per day. RefreshPage reads the config by RewardId and picks
 * one of three looks. GetRewardClik repeats the same checks, grants the items, marks the reward as
 * taken and refreshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIActivityLoginRewardConfig
{
	public int rewardId;
	public int loginInCount;
	public string desrection;
	public string rewardItems;
}


public class UIActivityLoginRewardItem : MonoBehaviour
{
	public int RewardId;
	public UISprite iconBac;
	public UISprite icon;
	public GameObject particle;
	public UILabel desLabel;
	public GameObject getSymbol;

	private UIActivityLoginRewardConfig loginConfig;

	/// <summary>
	/// Redraws every time the slot becomes active, so its state matches the latest join count.
	/// </summary>
	void OnEnable()
	{
		RefreshPage ();
	}

	public void RefreshPage(){
		loginConfig = UIActivityManager.Instance.GetLoginReward (RewardId);

		desLabel.text = loginConfig.desrection;
		// Below the threshold the slot looks locked; reached and unclaimed it is highlighted with
		// the particle; once claimed it shows the taken symbol.
		if (UIActivityManager.Instance.TodayJoinActivityCount < loginConfig.loginInCount) {
			iconBac.spriteName = "sqdl_wp_di_1";
			particle.gameObject.SetActive(false);
			getSymbol.SetActive(false);
			canGetReward = false;
		} else {
			if (!UIActivityManager.Instance.GetTodayGetLoginReward(RewardId)) {
				getSymbol.SetActive(false);
				iconBac.spriteName = "sqdl_wp_di";
				particle.gameObject.SetActive(true);
				canGetReward = true;
			} else {
				getSymbol.SetActive(true);
				iconBac.spriteName = "sqdl_wp_di_1";
				particle.gameObject.SetActive(false);
				canGetReward = false; 
			}
		}
	}

	private bool canGetReward = false;

	public void GetRewardClik(){
		if (UIActivityManager.Instance.TodayJoinActivityCount < loginConfig.loginInCount) {
			// Reports how many more challenges are needed: a threshold of 3 with 1 join shows 2.
			UIManager.instance.showAlertTip ("再挑战" + (loginConfig.loginInCount - UIActivityManager.Instance.TodayJoinActivityCount) + "次可领取奖励.");
		} else if (UIActivityManager.Instance.GetTodayGetLoginReward(RewardId)) {
			UIManager.instance.showAlertTip ("奖励已领取，明天可以继续领取.");
		} else {
			List<Item> rItems = ConfigAnalyse.ChangeStringToItems(loginConfig.rewardItems);
			foreach(Item item in rItems)
			{
				ItemManager.instance.AddItem(item.itemId, item.Count);
			}
			RewardItemsShowPanel.Show(rItems, EnterRewardShowFrom.normal);

			// Marked before the refresh so the slot switches to its claimed look.
			UIActivityManager.Instance.SetTodayGetLoginReward(RewardId, 1);
			RefreshPage();
		}
	}
}
