/*
 * Turns a comma-separated list of "id_count" entries into cloned Item objects that callers read
 * through getRewardItems. Each entry that has a positive id and count becomes one Item.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class ActivityRewardItem
{
	public int id = 0;
	public int fromRank = 0;
	public int toRank = 10;

	public string rewardItemStrs = "";
	private List<Item> rewardItems = new List<Item>();

	public List<Item> getRewardItems()
	{
		return rewardItems;
	}

	public void Init()
	{
		//解析成item
		string[] items = rewardItemStrs.Split(new char[]{','});
		int len = items.Length;

		int itemid = -1;
		int itemno = 0;

		for (int i=0;i<len;i++) {
			try{
				Item item=null;
				string itemstr = items[i];
				// Entries without an underscore throw at split[1] and are skipped by the catch.
				// That includes the empty piece after a trailing comma. Failed parses give 0 and
				// are dropped by the check below. Calling Init again appends to the existing list.
				var split = itemstr.Split (new char[]{ '_' });
				int.TryParse(split [0],out itemid);
				int.TryParse(split [1],out itemno);
				if(itemid > 0 && itemno > 0){
					item = ItemManager.instance.CloneItem (itemid,itemno);
				}
				if(item != null)
				{
				  rewardItems.Add(item);
				}
			}catch{}
		}
	}
}
