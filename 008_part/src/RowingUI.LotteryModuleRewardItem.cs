/*
 * Serializable pair of NGUI sprite and label showing one lottery reward.
 */
using UnityEngine;

[System.Serializable]
public class LotteryModuleRewardItem
{
	public UISprite spLogo;
	public UILabel labName;
}
