/*
 * A seven-day sign-in panel. Awake creates one reward slot under each entry of Positions. Show
 * hides the main content, waits in the initContext coroutine, then fills the slots from
 * SignInManager. Signing in advances the day count and grants that day's reward; some items the
 * player already owns are turned into gold instead. It then refreshes the slots, adds activity
 * value and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

public class UISignInPanel : MonoBehaviour
{

	const string Name = "UISignInPanel";
	static UISignInPanel instance;

    public GameObject RewardPrefab;
	public UIButton BtnSignIn;
	public UILabel BtnName;
	public Transform[] Positions;
	public UILabel LabTips;
	public GameObject btnClose;

	public GameObject ClickBg;
	public GameObject MainContext;

	public int CoinCountLess = 2000;
	public int CoinCountMore = 10000;
	[UniName("延迟弹出时间(秒)")]
	public float DelayTime = 2f;
	/// <summary>
	/// The wait used by the next initContext run: DelayTime when Show asked for a delay, otherwise
	/// zero.
	/// </summary>
	float tempDelay=0f;

    public GameObject RoleReward;
    public GameObject RoleGotIcon;

	private List<SignInConfig> rewardConfigs ;
	private List<SignInRewardItem> rewards;

	void Awake()  //Unity 生命周期
	{
		instance = this;
        rewards = new List<SignInRewardItem>();
        // Slots start hidden until refreshReward shows them; rewards[i] lines up with Positions[i]
        // and with rewardConfigs[i].
        for (int i = 0; i < Positions.Length; i++) {
            GameObject rewardObj = Instantiate(RewardPrefab);
            rewardObj.transform.parent = Positions[i];
            rewardObj.transform.localPosition = Vector3.zero;
            rewardObj.transform.localRotation = Quaternion.identity;
            rewardObj.transform.localScale = Vector3.one;
            SignInRewardItem w = rewardObj.GetComponent<SignInRewardItem>();
			rewards.Add(w);
			rewards[i].gameObject.SetActive (false);
        }
    }

	public static void Show( bool delay,bool canClose, int depth=0)
	{
		UIManager.instance.ShowPanel(Name,depth);
		instance.waitForContext(delay,canClose);

	}

	public static void Hide()
	{
		// Stops a pending delayed fill so it cannot reactivate the content after hiding.
		instance.StopCoroutine("initContext");
		UIManager.instance.HidePanel(Name);
	}

	void waitForContext(bool delay,bool canClose){
		if(btnClose!=null)
			btnClose.gameObject.SetActive (canClose);

		this.tempDelay = delay?DelayTime:0;
		ClickBg.SetActive (true);
		MainContext.SetActive (false);
		// The coroutine is started by name so Hide and OnClose can stop it with the same string.
		StartCoroutine ("initContext");
	}

	IEnumerator initContext(){
		yield return new WaitForSeconds (tempDelay);
		ClickBg.SetActive (false);
		MainContext.SetActive (true);

		instance.refreshReward ();
	}

	void refreshReward()
	{
		bool got = false;
		SignInManager mgr = SignInManager.instance;

		// After seven days, the count restarts once the stored sign date is no longer today.
		if (mgr.GetSignDays () == 7 && mgr.signDate.ToShortDateString () != DateTime.Now.ToShortDateString ()) {
			mgr.ResetSignDays ();
		}

        rewardConfigs = mgr.GetRewardsConfig();
		int signDays = mgr.GetSignDays();
		int index = mgr.GetTodayIndex ();
        for (int j = 0; j < rewards.Count; j++)
        {
			// Slots before signDays are marked claimed; e.g. signDays 3 marks slots 0 to 2, and
			// the slot at GetTodayIndex is flagged as today.
			if (j < signDays) {
				got = true;
			} else {
				got = false;
			}
			rewards [j].gameObject.SetActive (true);
			rewards[j].Show(rewardConfigs[j],got,(j==index));
            // This is set on every pass, so only the last slot's reward id decides whether
            // RoleReward shows.
            RoleReward.SetActive(rewardConfigs[j].RewardId == 103);
        }
			
		if (mgr.CanSignInNow ()) {
			BtnSignIn.isEnabled = true;
			BtnName.text = "签  到";
		} else {
			BtnSignIn.isEnabled = false;
			BtnName.text = "已签到";
		}
		
			
        if (signDays == 7)
        {
            LabTips.text="恭喜您已获得全部签到奖励!";
            if (RoleReward.activeSelf)
            {
                RoleGotIcon.SetActive(true);
            }
        }
        else
        {
            // signDays indexes the next unclaimed day; e.g. after 2 days the tip shows config
            // index 2.
            Item item1 = ItemManager.instance.GetItem(rewardConfigs[signDays].RewardId);
			if (mgr.CanSignInNow ()) {
				LabTips.text = "今日签到可获得:" + item1.name + "×" + rewardConfigs[signDays].RewardCount;
			} else {
				LabTips.text = "明日签到可获得:" + item1.name + "×" + rewardConfigs[signDays].RewardCount;
			}
        }
    }
	public void OnSignInClick()
    {
        SignInManager.instance.SetSignDays();
        // After SetSignDays the count includes today, so one less is today's config index; e.g. a
        // count of 4 uses rewardConfigs[3].
        int index = SignInManager.instance.GetSignDays() - 1;
        if (index >= 0)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "签到界面", "签到成功", "签到天数__" + SignInManager.instance.GetSignDays());
            Item item = ItemManager.instance.GetItem(rewardConfigs[index].RewardId);
            if (item.itemId >= 1040 && item.itemId <= 1044)
            {
                // Maps 1040–1044 onto item ids 31–35; e.g. 1042 checks item 33.
                Item pet = ItemManager.instance.GetItem(item.itemId - 1040 + 31);
                // When the mapped item is not owned, the reward is added, and the mapped item is
                // added too once the reward's count reaches GetChargeCostItem's count.
                if (pet.Count == 0)
                {
                    ItemManager.instance.AddItem(rewardConfigs[index].RewardId, rewardConfigs[index].RewardCount);
                    UIManager.instance.showAlertTip("获得" + item.name + "×" + rewardConfigs[index].RewardCount);
                    PetAttribute attr = PetManager.SharedPetManager().GetPetAttribute(pet.itemId);
                    if (ItemManager.instance.GetItem(item.itemId).Count >= attr.GetChargeCostItem().Count)
                    {
                        ItemManager.instance.AddItem(pet.itemId, 1);
                    }
                }
                else
                {
                    string chatTips = "你已拥有" + pet.name + ",奖励已兑换为" + CoinCountLess+"金币";

                    // The gold is credited in the callback, whatever result it passes.
                    UIGetCoinPanel.Show(chatTips, delegate(bool result) {
                        ItemManager.instance.AddItem(ItemID.Gold, CoinCountLess);

                    });
                }
            }
            else if ((item.itemId >= 100 && item.itemId <= 106) || (item.itemId >= 850 && item.itemId <= 856))
            {
                // Items in these ranges are granted only when none are owned; otherwise they
                // become CoinCountMore gold.
                if (item.Count == 0)
                {
                    ItemManager.instance.AddItem(rewardConfigs[index].RewardId, rewardConfigs[index].RewardCount);
                    UIManager.instance.showAlertTip("获得" + item.name + "×" + rewardConfigs[index].RewardCount);
                }
                else
                {
                    string chatTips = "你已拥有" + item.name + ",奖励已兑换为" + CoinCountMore + "金币";

                    UIGetCoinPanel.Show(chatTips, delegate (bool result)
                    {
                        ItemManager.instance.AddItem(ItemID.Gold, CoinCountMore);

                    });
                }
            }
            else
            {
                ItemManager.instance.AddItem(rewardConfigs[index].RewardId, rewardConfigs[index].RewardCount);
                UIManager.instance.showAlertTip("获得" + item.name + "×" + rewardConfigs[index].RewardCount);
            }

        }
        refreshReward();

        // Activity value is credited on every click, whichever branch ran.
        ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.sign_in);
        UIManager.instance.HidePanel(Name);

    }
	public void OnClose(){
		// The handler does nothing when the close button is missing or hidden, as when Show was
		// called with canClose false.
		if(btnClose!=null && btnClose.activeSelf){
			StopCoroutine("initContext");
			UIManager.instance.HidePanel(Name);
		}
	}

}
