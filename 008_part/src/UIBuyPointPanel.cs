/*
 * Shows a prompt for buying points with a price display and reports the player's choice through a
 * callback taking a flag and a number. Each button sends a page log, calls back and hides the
 * panel.
 */
using UnityEngine;
using LitJson;

public class UIBuyPointPanel : MonoBehaviour
{
	private const string Name = "UIBuyPointPanel";
	private static UIBuyPointPanel instance;
	/// <summary>
	/// Set by either accepting button so that OnClose does not report a cancel after a choice was
	/// made. showPage resets it.
	/// </summary>
	private bool flag = false;
	public UILabel Message;
	public PriceItem price;
	public delegate void callback_V_BI(bool b,int i);
	private callback_V_BI closeCallback;
	
	void Awake()
	{
		instance = this;
	}
	
	public static void Show(string msg, callback_V_BI callback, int depth = 0)
	{
		UIManager.instance.ShowPanel(Name, depth);
		instance.showPage(msg, callback);
	}
	
	private void showPage(string msg, callback_V_BI callback)
	{
		flag = false;
		Message.text = msg;
		closeCallback = callback;
		price.Refresh((int)PointType.Buy_Malb);
	}
	
	public void OnConfim()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "胜点抽奖界面", "购买180胜点按钮", "");
		flag = true;
		if (closeCallback != null)
		{
			// OnConfim reports (true,1). GotoCompetition reports (true,0), and OnClose reports
			// (false,0).
			closeCallback(true,1);
		}
		
		UIManager.instance.HidePanel(Name);
	}
	
	public void OnClose()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "胜点抽奖界面", "关闭提示按钮", "关闭购买胜点提示");
		if (!flag)
		{
			if (closeCallback != null)
			{
				closeCallback(false,0);
			}
		}

		UIManager.instance.HidePanel(Name);
	}

	public void GotoCompetition()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "胜点抽奖界面", "前往获取按钮", "");

		flag = true;
		if (closeCallback != null)
		{
			closeCallback(true,0);
		}

		UIManager.instance.HidePanel(Name);
	}
}
