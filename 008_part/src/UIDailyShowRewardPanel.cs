using System.Collections.Generic;
using UnityEngine;

public class UIDailyShowRewardPanel : MonoBehaviour
{
    private const string Name = "UIDailyShowRewardPanel";

    private static UIDailyShowRewardPanel instance;

    public GameObject Container;

    public GameObject RewardPrefab;

    public UIGrid RewardGrid;

    public UILabel TitleLbl;

    private List<Item> rewardsList;

    private CallBack_Void callback_V;

    private bool addItem;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public static void Show(List<Item> rewards, bool addItem, CallBack_Void callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name);
#if UNITY_EDITOR
        if (instance == null) instance = GameObject.Find(Name).GetComponent<UIDailyShowRewardPanel>();
#endif
        instance.initPage(rewards, addItem, callback);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }


    void initPage(List<Item> rewards, bool addItem, CallBack_Void callback = null)
    {
        MusicManager.instance.PlayOpenCard();
        rewardsList = rewards;
        callback_V = callback;
        this.addItem = addItem;
        if (addItem) TitleLbl.text = "获得奖励";
        else TitleLbl.text = "可能获得";
        createReward();
    }

	void createReward()
    {
        int random = Random.Range(1, 6);
        for (int i = 0; i < rewardsList.Count; i++)
        {
			if (addItem) {
				random = Random.Range(1, 6);
				ItemManager.instance.AddItem(rewardsList[i].itemId, rewardsList[i].Count);
			}
            GameObject beastRewardlbj = NGUITools.AddChild(Container, RewardPrefab);
			beastRewardlbj.GetComponent<BeastRewardItem>().Show(rewardsList [i], (BeastRewardItemBg)random);
        }
        if (rewardsList.Count < 4)
            RewardGrid.cellWidth = 200;
        else
            RewardGrid.cellWidth = 170;
        RewardGrid.Reposition();
    }

    public void OnClose()
    {
        if (addItem)
        {
            string getInfo = "获得";
            foreach (var item in rewardsList)
            {
                getInfo += item.name + "×" + item.Count + "\n";
            }
            UIManager.instance.showAlertTip(getInfo);
        }
        Container.transform.DeleteAllChild();
        Hide();
        if (callback_V != null)
        {
            callback_V();
        }
    }
}
