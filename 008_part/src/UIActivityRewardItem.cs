/*
 * Fills one reward-table row with the rank range it covers and up to one node per reward item,
 * hiding the nodes left over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIActivityRewardItem : MonoBehaviour
{
	public GameObject rlSingleRank;
	public UILabel labSingleRank;
	public GameObject rlMulRank;
	public UILabel labMulRank;
	public List<UIActivityRewardItemNode> nodes;
	private ActivityRewardItem mBindData;

	public void BindData(ActivityRewardItem item)
	{
		mBindData = item;
		// A range such as 4 to 10 shows as 4 ~ 10; a single rank shows just the number.
		if (item.fromRank == item.toRank)
        {
			rlSingleRank.SetActive(true);
			labSingleRank.text = item.fromRank + "";
			rlMulRank.SetActive(false);
		} else {
			rlMulRank.SetActive(true);
			labMulRank.text = item.fromRank + " ~ " + item.toRank;
			rlSingleRank.SetActive(false);
		}
		// With 4 nodes and 2 rewards, nodes 0 and 1 are filled and the second loop hides nodes 2
		// and 3; rewards beyond the node count are not shown.
		int i = Mathf.Min (nodes.Count, item.getRewardItems().Count);
		int j = 0;
		UIActivityRewardItemNode node;
		for (; j < i; j++) {
			node = nodes [j];
			node.rlContent.SetActive (true);
			Item irem = item.getRewardItems()[j];
			node.itemId = irem.itemId;
			node.spLogo.spriteName = irem.spriteName;
			node.labCount.text = "x" + irem.Count;
		}

		i = nodes.Count;
		for (; j < i; j++) {
			node = nodes[j];
			node.rlContent.SetActive(false);
		}
    
	}

	public void ShowRewardDescrition(int itemid)
	{
        // Shows the item's description in a tip window.
        TipUI.Show("提示", ItemManager.instance.GetItem(itemid).description, null);
	}
}


public class UIActivityRewardItemNode : MonoBehaviour
{
	public int itemId;
	public GameObject rlContent;
	public UILabel labCount;
	public UISprite spLogo;
}
