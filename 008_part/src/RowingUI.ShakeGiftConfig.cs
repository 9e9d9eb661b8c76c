/*
 * Serializable settings for one shake-gift reward and its required score.
 */
using System;

[Serializable]
public class ShakeGiftConfig
{
	public int GiftItemId;
	public int GiftType;
    public string GiftName;
    public int GiftCount;
    public string GiftIcon;
    public int NeedScore;
}
