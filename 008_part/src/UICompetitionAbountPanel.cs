/*
 * Opens the competition rules panel at depth 2000 and hides it through UIManager.
 */
using UnityEngine;

public class UICompetitionAbountPanel : MonoBehaviour
{
	private const string Name = "CompetitionAbountPanel";

	public UILabel content;

	/// <summary>
	/// 页面显示接口
	/// </summary>
	public static void Show()
	{
		UIManager.instance.ShowPanel(Name, 2000);
	}

	void OnEnable(){
		// Refreshed on each enable from the UIPKActivityRule server parameter, with the built-in
		// rules text passed as the second argument.
		content.text = ServerData.GetStringParam("UIPKActivityRule","1.玩家每天可以挑战10次对手。\n\n2.挑战成功后，玩家的名次会得到提升，不同名次的玩家对应的奖励也会不同。\n\n3.玩家每隔 3天可以领取固定的排名奖励。\n\n4.每挑战一次可获得一个胜点，胜点可用于胜点抽奖。\n\n5.每天连胜可获得额外胜点奖励，连胜次数越多，额外获得的胜点也越多。");
	}

	public void OnClose()
	{
		UIManager.instance.HidePanel(Name, true);
	}


}
