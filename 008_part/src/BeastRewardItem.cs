/*
 * Fills a reward cell with an item's icon capped via SetMaxScale(90), a count shown as ×Count, and
 * a background sprite. The one-argument Show uses di_jin for item ids 1040 through 1044 inclusive
 * and di_zi otherwise. The two-argument Show maps each BeastRewardItemBg member to its own sprite,
 * and 预设 falls back to that same id rule.
 */
using UnityEngine;

public class BeastRewardItem : MonoBehaviour
{
	public UISprite RewardIcon;
	public UILabel RewardCount;
	public UISprite RewardBg;

	public void Show(Item item)
	{
		RewardIcon.spriteName = item.spriteName;
		RewardIcon.SetMaxScale (90);
		RewardCount.text = "×"+item.Count;
		if(item.itemId >= 1040 && item.itemId <= 1044)
		{
			RewardBg.spriteName = "di_jin";
		}
		else
		{
			RewardBg.spriteName = "di_zi";
		}
	}

	public void Show(Item item,BeastRewardItemBg bgIcon)
	{
		RewardIcon.spriteName = item.spriteName;
		RewardIcon.SetMaxScale (90);
		RewardCount.text = "×"+item.Count;

		string bgName = "";
		switch(bgIcon)
		{
		case BeastRewardItemBg.绿色:
			bgName = "di_lv";
			break;
		case BeastRewardItemBg.蓝色:
			bgName = "di_lan";
			break;
		case BeastRewardItemBg.紫色:
			bgName = "di_zi";
			break;
		case BeastRewardItemBg.金色:
			bgName = "di_jin";
			break;
		case BeastRewardItemBg.预设:
			if(item.itemId >= 1040 && item.itemId <= 1044)
			{
				bgName = "di_jin";
			}
			else
			{
				bgName = "di_zi";
			}
			break;
		}
		RewardBg.spriteName = bgName;
	}

}
