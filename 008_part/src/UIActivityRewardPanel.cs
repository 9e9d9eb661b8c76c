/*
 * Builds the activity reward window: one grid row per configured rank reward, plus fixed slots
 * showing what the player's own rank earns, with a countdown from UIActivityRewardTime. Show opens
 * the panel through UIManager and calls ShowPage on the instance set in Awake. ShowPage destroys
 * the previous rows and rebuilds them from UIActivityRewardManager on each call. The arrow buttons
 * move the SpringPanel target two rows at a time. OnClose removes the rows, calls back, detaches
 * the countdown listener and hides the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIActivityRewardPanel : MonoBehaviour
{
	private const string Name = "ActivityRewardPanel";
	private static UIActivityRewardPanel 	instance;
	public List<UIActivityRewardItemNode> selfRewardNodes;//自己可以获得的奖励栏
	public UILabel labMyRank;//我的名次
	public UILabel labTime;//可领取时间
	public UILabel labButton;//领取按钮文本
	public GameObject nodeModel;//道具容器
	public Transform DragPanel;//拖拽面板
	public UIGrid grid;//道具容器grid
	/// <summary>
	/// Holds the rows made by ShowPage so DestroyRankItem can remove them and ScrollUp can size the
	/// scroll range.
	/// </summary>
	private GameObject [] rankItemList;//用作记录道具数量
	private UIPanel panel;
	private SpringPanel sPane;
	public  UIActivityRewardTime timeClock;
	
	CallBack_Void_B onCloseCallback;


	void Awake()
	{
		instance = this;
		sPane = DragPanel.GetComponent<SpringPanel>();
		panel = DragPanel.GetComponent<UIPanel>();
	}

	/// <summary>
	/// 页面显示接口
	/// </summary>
	/// <param name="callback"></param>
	/// <param name="depth"></param>
	public static void Show(CallBack_Void_B callback,int depth=0)
	{
		// A depth of zero or less places the panel 100 above the current top panel.
		if (depth <= 0)
		{
			depth = UIManager.instance.GetTopPanelZ() + 100;
		}
		
		UIManager.instance.ShowPanel(Name, depth);
		// instance is only set in Awake, so this call relies on the panel having been awakened
		// first.
		instance.ShowPage(callback);
	}

	/// <summary>
	/// 页面中显示奖品图片
	/// </summary>
	/// <param name="callback"></param>
	private void ShowPage(CallBack_Void_B callback)
	{
		onCloseCallback = callback;
		timeClock.Init();
		//重置拖拽面板
		DragPanel.transform.localPosition = Vector3.zero;
		DragPanel.transform.GetComponent<UIPanel>().clipOffset = Vector3.zero;
		DragPanel.GetComponent<SpringPanel>().target= Vector3.zero;
		DestroyRankItem();
		List<ActivityRewardItem> cfg = UIActivityRewardManager.Instance.GetAllRewards();

		//显示倒计时
		timeClock.Show(UIActivityManager.Instance.GetSelfRankData() != null);
		///开始创建排名匹配奖励栏
		int itemCnt = cfg.Count;
		rankItemList = new GameObject[itemCnt];
		for (int i=0;i<itemCnt;i++) {
			var cfgItem = cfg[i];
			//生成道具栏
			var go = GameObject.Instantiate(nodeModel);
			rankItemList[i]=go;
			go.name = "reward_"+i;
			go.SetActive(true);
			go.transform.parent = grid.transform;
			go.transform.localScale=Vector3.one;
			var item=go.GetComponent<UIActivityRewardItem>();
			item.BindData(cfgItem);
		}
		grid.repositionNow = true;
		grid.Reposition();

		// Toggling the object off and on makes its components run OnDisable and OnEnable again
		// after the grid is repositioned.
		DragPanel.gameObject.SetActive (false);
		DragPanel.gameObject.SetActive (true);
		//生成玩家自己的奖励栏
		var selfRankData = UIActivityManager.Instance.GetSelfRankData();
		// A player without rank data gets 99999999, which also selects the 暂无 label below.
		int rank  = selfRankData != null ? selfRankData.rank : 99999999;
		var choseRewardItem = UIActivityRewardManager.Instance.GetPrefectReward(rank);
		var itemlist = choseRewardItem.getRewardItems();

		// Fills as many slots as both lists allow. With three items and four slots, three are
		// filled and the fourth is left to the loop below. An item without a positive id shows the
		// coin sprite with "-".
		int count = Mathf.Min(itemlist.Count,selfRewardNodes.Count);
		int j =0;
		for (; j<count; j++) {
			var item = itemlist[j];
			var node = selfRewardNodes[j];
			node.rlContent.SetActive(true);
			if(item.itemId<=0)
			{
				node.spLogo.spriteName = ItemManager.instance.GetItem(ItemID.game_coin_0).spriteName;
				node.labCount.text = "-";
			}
			else{
				node.spLogo.spriteName = item.spriteName;
				node.labCount.text = "x" + item.Count;
			}
		}

		// Reference check against the fallback. A real reward hides the unused slots. EMPTY_REWARD
		// has an empty item list, so every slot shows the coin placeholder.
		bool hasReward = choseRewardItem!= UIActivityRewardManager.Instance.EMPTY_REWARD;
		count = selfRewardNodes.Count;
		for(;j<count;j++)
		{
			var node = selfRewardNodes[j];
			if (hasReward) {
				node.rlContent.SetActive(false);
			}else{
				node.rlContent.SetActive(true);
				node.spLogo.spriteName = ItemManager.instance.GetItem(ItemID.game_coin_0).spriteName;
				node.labCount.text = "-";
			}
		}

		//刷新我的排行榜
		labMyRank.text = rank==99999999? "暂无":rank + "";
	}

	//摧毁玩家曾经创建的排名奖励奖品列表
	public void DestroyRankItem()
	{
		if (rankItemList != null)
		{
			for (int i = 0; i < rankItemList.Length; i++)
			{
				Destroy(rankItemList[i]);
			}
			rankItemList = null;
		}
	}

	/// <summary>
	/// 向下滑动
	/// </summary>
	public void ScorllDown()
	{
		// Moves the target two rows down, clamped so y never drops below 0.
		Vector3 newPos = sPane.target - new Vector3(0, grid.cellHeight * 2, 0);
		if (newPos.y < 0)
		{
			newPos.y = 0;
		}
		
		sPane.target = newPos;
		sPane.enabled = true;
	}
	
	/// <summary>
	/// 向上滑动
	/// </summary>
	public void ScrollUp()
	{
		
		Vector3 newPos = sPane.target + new Vector3(0, grid.cellHeight * 2, 0);
		
		// The upper limit is the total row height minus the visible clip height. For example, 10
		// rows of 100 with a 400-high clip allow y up to 600.
		int count =  (int)(grid.cellHeight * rankItemList.Length - panel.finalClipRegion.w) ;
		
		if (newPos.y > count)
		{
			newPos.y = count;
		}
		
		sPane.target = newPos;
		sPane.enabled = true;
	}

	public void OnClose()
	{
		// Rows are destroyed before the callback runs, and the countdown listener is removed
		// before the panel hides.
		DestroyRankItem();
		if (onCloseCallback != null) {
			onCloseCallback(true);
		}
		timeClock.Hide();
		UIManager.instance.HidePanel(Name);
	}

	public void OnCollection()
	{
		if (UIActivityRewardManager.Instance.CanCollection)
		{
			// Broadcasts false to listeners of the collection event and shows a wait tip.
			// NextRewardTime is not changed here.
			GameEventDispatcher.dispatcherEvent("OnRewardCollectionTimeChanged", new OnRewardCollectionTimeChanged(false));
			UIManager.instance.showAlertTip("请稍等");
		}
		else
		{
			UIManager.instance.showAlertTip("暂时不可领取");
		}

	}

	public void ShowRank()
	{
		// Opens the rank panel at the fixed depth 2100 with no close callback.
		UIActivityRankPanel.Show(null,2100);
	}
}
