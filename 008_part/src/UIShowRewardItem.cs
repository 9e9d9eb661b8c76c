/*
 * Fills one reward cell: ids 1600 to 1602 take their sprite from ExtendAtlas and all others from
 * MainAtlas. The sprite is capped at size 80 and the label shows the count.
 */
using System;
using UnityEngine;

public class UIShowRewardItem : MonoBehaviour {

    public UISprite itemSprite;
    public UILabel itemLabel;
    public UIAtlas MainAtlas;
    public UIAtlas ExtendAtlas;

    public void Init(Item reward)
    {
        if (reward.itemId >= 1600 && reward.itemId <= 1602)
            itemSprite.atlas = ExtendAtlas;
        else
            itemSprite.atlas = MainAtlas;
        itemSprite.spriteName = reward.spriteName;
        itemSprite.SetMaxScale(80);
        itemLabel.text = "" + (reward.Count);
    }
}
