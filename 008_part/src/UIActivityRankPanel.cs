/*
 * Shows the activity leaderboard in a scrollable grid. Show places the panel above the current top
 * panel unless a depth is given, and ShowPage stores the close callback and resets the scroll
 * position. OnGetGameRank rebuilds the rows from a JSON response. The scroll buttons move the
 * SpringPanel target two rows at a time within the list's bounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIActivityRankPanel : MonoBehaviour
{
	private const string Name = "ActivityRankPanel";
	private static UIActivityRankPanel instance;
	public Transform DragPanel;
	public UIGrid grid;
	/// <summary>
	/// Row objects created by OnGetGameRank and kept so DestroyRankItem can remove them; null when
	/// there are no rows.
	/// </summary>
	UnityEngine.GameObject[] rankItemList;

	private UIPanel panel;
	private SpringPanel sPane;
	private CallBack_Void_B OnCloseCallbac;

	void Awake()
	{
		instance = this;
		sPane = DragPanel.GetComponent<SpringPanel> ();
		panel = DragPanel.GetComponent<UIPanel> ();

	}
	public static void Show(CallBack_Void_B callback, int depth = 0)
	{
		if (depth <= 0) {
			// Without an explicit depth, the panel goes 100 above the current top panel.
			depth = UIManager.instance.GetTopPanelZ() + 100;
		}
		UIManager.instance.ShowPanel(Name, depth);

		instance.ShowPage (callback);
	}

	void ShowPage(CallBack_Void_B callback)
	{
		OnCloseCallbac = callback;
		// Position, clip offset and spring target are reset together; otherwise the spring would
		// pull the list back to its old target.
		DragPanel.transform.localPosition = Vector3.zero;
		DragPanel.transform.GetComponent<UIPanel> ().clipOffset = Vector3.zero;
		DragPanel.GetComponent<SpringPanel> ().target = Vector3.zero;
		if (UIActivityManager.Instance.IsRankLitDirty) {
		}
	}

	private DateTime lastUpdateData = DateTime.Now;


	/// <summary>
	/// Expects a JSON object whose data member is an object of row objects, and marks every row as
	/// not the player's.
	/// </summary>
	private void OnGetGameRank(string data)
	{
		DestroyRankItem ();

		// This local list shadows the field, which is why the field is reached through this.
		List<ActivityRankItem> rankItemList = new List<ActivityRankItem>();
		var dict = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
		var datas = dict["data"] as Dictionary<string, object>;
		IEnumerator ie = ((Dictionary<string, object>)datas).Keys.GetEnumerator();
		while (ie.MoveNext()){
			ActivityRankItem rankItem = UIActivityManager.ParseRankItem(datas[ie.Current.ToString()] as Dictionary<string, object>);
			rankItem.isMine = false;
			rankItemList.Add(rankItem);
		}

		if (rankItemList != null && rankItemList.Count > 0) {
			GameObject itemPrefab = (GameObject)Resources.Load("UI/Item/ActivityRankItem",typeof(GameObject));
			ActivityRankItem item = null;
			int count = rankItemList.Count;
			this.rankItemList = new GameObject[count];
			for(int i = 0; i < count; i ++) {
				item = rankItemList[i];
				GameObject obj = (GameObject)GameObject.Instantiate(itemPrefab) as GameObject;
				this.rankItemList[i] = obj;
				obj.name = "item" + i;
				obj.SetActive(true);
				obj.transform.parent = grid.transform;
				obj.transform.localScale = Vector3.one;
				UIActivityRankItem rankItem = obj.GetComponent<UIActivityRankItem>();
				rankItem.BindData(rankItemList[i]);

			}
		}
		grid.repositionNow = true;
		grid.Reposition ();
		// Turning the drag panel off and on again runs its components' disable and enable handlers
		// after the new layout.
		DragPanel.gameObject.SetActive (false);
		DragPanel.gameObject.SetActive (true);
	}
	public void DestroyRankItem()
	{
		if (this.rankItemList != null) {
			for(int i=0;i<this.rankItemList.Length;i++){
				GameObject.Destroy(this.rankItemList[i]);
			}
			this.rankItemList = null;
		}
	}
	
	public void OnClose()
	{
		// Reports true to the caller before hiding.
		if (OnCloseCallbac != null) {
			OnCloseCallbac(true);
		}
		UIManager.instance.HidePanel(Name);
	}

	public void ShowReward(){
		UIActivityRewardPanel.Show (null, 2000);
	}

	public void ScorllDown(){
		// Moves the target two rows down in y, clamped at 0, the position ShowPage resets to.
		Vector3 target = sPane.target - new Vector3 (0, grid.cellHeight * 2, 0);
		if (target.y < 0) {
			target.y = 0;
		}
		sPane.target = target;
		sPane.enabled = true;
	}

	public void ScrollUp(){
		// Without rows there is no bound to clamp to, so nothing moves.
		if (rankItemList == null) {
			return;
		}
		Vector3 target = sPane.target + new Vector3 (0, grid.cellHeight * 2, 0);
		// The upper bound is the content height minus the visible clip height: 10 rows of 100 with
		// a 400 clip give 600.
		int delta = (int)(grid.cellHeight * rankItemList.Length - panel.finalClipRegion.w);
		if (target.y > delta) {
			target.y = delta;
		}
		sPane.target = target;
		sPane.enabled = true;
	}
}
