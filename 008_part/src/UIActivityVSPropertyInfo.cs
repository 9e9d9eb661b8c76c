/*
 * Groups the three labels that one side of the versus screen fills.
 */
using UnityEngine;

[System.Serializable]
public class UIActivityVSPropertyInfo
{
	public UILabel labName;//玩家名字
	public UILabel labAttack;//玩家战斗力
	public UILabel labRank;//玩家名次
}
