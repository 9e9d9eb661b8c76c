/*
 * Displays a list of rewards in a popup. Show opens the panel, and initPage rebuilds one
 * StarRewardItem per reward under Container, repositions the grid and plays the scale-in tween.
 * The OK button hides the panel and then runs the callback.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIStarRewardsPanel : MonoBehaviour  {

	private const string Name = "UIStarRewardsPanel";
	private static UIStarRewardsPanel instance;
	public GameObject Container;
	public GameObject RewardPrefab;
	public UIGrid Grid;
	public TweenScale TsCurve;
	
	private List<Item> tempRewards = new List<Item>();
	private CallBack_Void closeCallback;
	
	void Awake(){
		instance = this;
	}

	public static void Show(List<Item> rewards, CallBack_Void callback = null, int depth = 0){
		UIManager.instance.ShowPanel (Name, depth);
		instance.initPage (rewards,callback);
	}
	
	public static void Hide(){
		UIManager.instance.HidePanel (Name, true);
	}
	
	private void initPage(List<Item> rewards, CallBack_Void callback){
		closeCallback = callback;
		// Clear empties whichever list was held before. After an earlier Show, that is the list
		// the previous caller passed in.
		tempRewards.Clear ();
		tempRewards = rewards;
		createRewards ();
		TsCurve.ResetToBeginning ();
		TsCurve.PlayForward ();
	}
	
	private void createRewards(){
		// Old items are deleted so that repeated Show calls do not accumulate icons.
		Container.transform.DeleteAllChild ();
		for (int i = 0; i < tempRewards.Count; i++) {
			GameObject obj = NGUITools.AddChild (Container, RewardPrefab);
			StarRewardItem item = obj.GetComponent<StarRewardItem>();
			item.Show(tempRewards[i]);
		}
		Grid.Reposition ();
	}
	
	public void OnBtnOkClick(){
		Hide ();
		if (closeCallback != null) {
			closeCallback();
		}
	}
}
