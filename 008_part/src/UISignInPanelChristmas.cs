/*
 * Runs the daily sign-in panel. Awake builds one reward item under each Positions entry. Show
 * opens the panel and calls refreshReward, which reads the reward configs, the signed-day count
 * and today's index from SignInManager. OnSignInClick records a sign-in and grants the reward for
 * the day just signed. For pet pieces, pills and skills, a duplicate is turned into coins. The
 * panel is then refreshed. Show goes through the static instance assigned in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UISignInPanelChristmas : MonoBehaviour {

	public int CoinCountLess = 2000;
	public int CoinCountMore = 10000;

	private const string Name = "UISignInPanelChristmas";
	private static UISignInPanelChristmas instance;

	public GameObject RewardPrefab;

	public UIButton BtnSignIn;
	public UILabel BtnName;
	public Transform[] Positions;

	public UILabel LabTips;
	public string[] TipsText;

	private List<SignInConfig> rewardConfigs;
	private List<SignInRewardItemChristmas> ChristmasRewards;
	/// <summary>
	/// Rewards are created once and start hidden. refreshReward activates each one and fills it on
	/// every Show.
	/// </summary>
	void Awake(){
		instance = this;
		//初始化，为每个位置创建奖励。
		ChristmasRewards = new List<SignInRewardItemChristmas>();
		for (int i=0; i < Positions.Length; i++) {
			GameObject chestGO = Instantiate (RewardPrefab);
			chestGO.transform.parent = Positions[i];
			chestGO.transform.localPosition = Vector3.zero;
			chestGO.transform.localRotation = Quaternion.identity;
			chestGO.transform.localScale = Vector3.one;
			SignInRewardItemChristmas script = chestGO.GetComponent<SignInRewardItemChristmas>();
			ChristmasRewards.Add (script);
			ChristmasRewards[i].gameObject.SetActive (false);
		}
	}
	public static void Show(int depth=0){
		UIManager.instance.ShowPanel (Name, depth);
		instance.refreshReward ();
	}
	public static void Hide(){
		UIManager.instance.HidePanel (Name, false);
	}

	private void refreshReward(){
		bool isShowSignIn = false;
		SignInManager signInManager = SignInManager.instance;
		rewardConfigs = signInManager.GetRewardsConfig ();
		int daySign = signInManager.GetSignDays ();
		int todayIndex = signInManager.GetTodayIndex ();
		// rewardConfigs is indexed by slot, so the config list needs at least as many entries as
		// Positions. Slots before daySign show as signed, and slot 6 (the seventh) gets the
		// last-day flag.
		for (int i=0; i < ChristmasRewards.Count; i++) {
			if (i < daySign) {
				isShowSignIn = true;
			} else {
				isShowSignIn = false;
			}
			ChristmasRewards [i].gameObject.SetActive (true);
			ChristmasRewards [i].Show (rewardConfigs[i], isShowSignIn, (i==todayIndex), i == 6);
		}
		if (signInManager.CanSignInNow()) {
			BtnSignIn.isEnabled = true;
			BtnName.text = "签  到";
		} else {
			BtnSignIn.isEnabled = false;
			BtnName.text = "已签到";
		}
		// Tips are indexed by daySign*2 before signing and daySign*2-1 after. For example, with
		// daySign 2 that is index 4 and then index 3.
		if (TipsText.Length > daySign) {
			if (signInManager.CanSignInNow ()) {
				LabTips.text = TipsText [daySign * 2];
			} else {
				LabTips.text = TipsText [daySign * 2 - 1];
			}
		}

	}

	public void OnSignInClick(){
		SignInManager.instance.SetSignDays();

		// This is the config index of the day just signed. For example, after the third sign-in
		// GetSignDays returns 3, so index 2 is used.
		int i = SignInManager.instance.GetSignDays()-1;
        if (i >= 0)
        {
        //统计老策划需要的统计
        AldeniaManager.instance.logSender.SendPageLog(false, "签到界面", "签到成功", "签到天数__" + SignInManager.instance.GetSignDays());

        Item RewardItem = ItemManager.instance.GetItem (rewardConfigs [i].RewardId);
        // Pet pieces map to pet ids by offset. PetPiece1 maps to id 31 and each later piece adds
        // one.
        if (RewardItem.itemId >= (int)ItemID.PetPiece1 && RewardItem.itemId <= (int)ItemID.PetPiece5) 
        {
            Item pet = ItemManager.instance.GetItem((int)RewardItem.itemId - (int)ItemID.PetPiece1+31);
            // If the pet is not owned, the pieces are added. If the piece count now reaches the
            // pet's charge cost, the pet itself is granted as well. If the pet is owned,
            // CoinCountLess coins are added inside the coin-panel callback, whatever its result
            // flag says.
            if (pet.Count == 0)
            {
                ItemManager.instance.AddItem(rewardConfigs[i].RewardId, rewardConfigs[i].RewardCount);
                UIManager.instance.showAlertTip("获得" + RewardItem.name + "×" + rewardConfigs[i].RewardCount);
                PetAttribute attr = PetManager.SharedPetManager().GetPetAttribute(pet.itemId);
                if (ItemManager.instance.GetItem(RewardItem.itemId).Count >= attr.GetChargeCostItem().Count)
                {
                    ItemManager.instance.AddItem(pet.itemId, 1);
                }
            }
            else
            {
                string text = "你已拥有" + pet.name + ",奖励已兑换为" + CoinCountLess + "金币";
                UIGetCoinPanel.Show(text, (bool  result) =>
                {
                    ItemManager.instance.AddItem(ItemID.Coin, CoinCountLess);
                });
            }
        }
        else if((RewardItem.itemId >= (int)ItemID.Pill1 && RewardItem.itemId <= (int)ItemID.Pill7)||(RewardItem.itemId >= (int)ItemID.Skill1 && RewardItem.itemId <= (int)ItemID.Skill7))
        {
            // Pills and skills grant the item only while none is held. Otherwise they convert to
            // CoinCountMore coins.
            if (RewardItem.Count == 0)
            {
                ItemManager.instance.AddItem(rewardConfigs[i].RewardId, rewardConfigs[i].RewardCount);
                UIManager.instance.showAlertTip("获得" + RewardItem.name + "×" + rewardConfigs[i].RewardCount);
            }
            else
            {
                string text = "你已拥有" + RewardItem.name + ",奖励已兑换为" + CoinCountMore + "金币";
                UIGetCoinPanel.Show(text, (bool  result) =>
                {
                    ItemManager.instance.AddItem(ItemID.Coin, CoinCountMore);
                });
            }
        }
        else
        {
            ItemManager.instance.AddItem(rewardConfigs[i].RewardId, rewardConfigs[i].RewardCount);
            UIManager.instance.showAlertTip("获得" + RewardItem.name + "×" + rewardConfigs[i].RewardCount);
        

        }
        }

		// Refreshing disables the button, changes its label to "already signed" and updates the
		// tip.
		refreshReward ();
	}

	public void OnClose(){
		Hide ();
	}

}
