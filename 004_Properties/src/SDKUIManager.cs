using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于不同SDK对特定游戏界面元素（目前只有按钮）的显示与否及显示效果进行控制类
/// </summary>
public class SDKUIController
{
	private const string CFG_NAME = "uicontrollerCfg";

	/// <summary>
	/// 初始化
	/// </summary>
	public static void Initialize()
	{
		LoadConfig ();
	}
	/// <summary>
	/// 可强制导入按钮的渠道
	/// </summary>
	public static void AddLegalButtonChannels(GameChannel channel)
	{
		mLegalButtonChannels.Add (channel);
	}

	#region Cfg
	/// <summary>
	/// 读取本地和配置文件的内容
	/// </summary>
	private static void LoadConfig()
	{
		// OnUpdated is passed so a later config update reloads this file. Updates for other config
		// names are ignored.
		FileUtil.loadConfig<UIControllerConfig>(CFG_NAME, ref config, OnUpdated);
	}
	/// <summary>
	/// 当配置更新之后会回调
	/// </summary>
	/// <param name="cfgName">Cfg name.</param>
	private static void OnUpdated (string cfgName)
	{
		if (CFG_NAME == cfgName)
		{
			LoadConfig ();
		}
	}
	#endregion

	#region 费用从PayConfig中取
	/// <summary>
	/// 背包页面道具价格取自PayConfig.json
	/// </summary>
	/// <returns>The item buy money.</returns>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="count">Count.</param>
	public static float FindItemBuyMoney (int itemId, int count)
	{
		// -1 means no charge config was found, and callers must read a negative price as
		// unavailable.
		chargeConfig charge = PaymentManager.instance.getChargeConfig (ChargeType.EquipUnlock, itemId, count);
		if (charge != null) {
			return charge.money;
		}
		return -1;
	}
	/// <summary>
	/// 背包页面道具升级价格取自PayConfig.json
	/// </summary>
	/// <returns>The item upgrade money.</returns>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="count">Count.</param>
	public static float FindItemUpgradeMoney (int itemId, int count)
	{
		chargeConfig charge = PaymentManager.instance.getChargeConfig (ChargeType.EquipUpgrade, itemId, count);
		if (charge != null) {
			return charge.money;
		}
		return -1;
	}
	/// <summary>
	/// 背包页面道具速度升级价格取自PayConfig.json
	/// </summary>
	/// <returns>The item quick upgrade money.</returns>
	/// <param name="itemId">Item identifier.</param>
	public static float FindItemQuickUpgradeMoney (int itemId)
	{
		chargeConfig charge = PaymentManager.instance.getChargeConfig (ChargeType.EquipQuickUpgrade, itemId);
		if (charge != null) {
			return charge.money;
		}
		return -1;
	}
	/// <summary>
	/// 弹出宝箱费用取自PayConfig.json
	/// </summary>
	/// <returns>The gift money.</returns>
	/// <param name="giftTag">Gift tag.</param>
	public static float FindGiftMoney (string giftTag)
	{
		// Any failure, including a null result from getChargeItem, ends in -1. Only the first
		// content entry's price is used.
		try {
			ChargeItem charge = PaymentManager.instance.FindChargeItemByTag (giftTag);
			if (charge != null && charge.content != null && charge.content.Count > 0) {
				int cid = charge.content [0].chargeId;
				chargeConfig con = PaymentManager.instance.getChargeItem (cid);
				return con.money;
			}
		} catch (Exception ex) {
		}
		return -1;
	}
	#endregion

	#region 费用标注
	/// <summary>
	/// 是否显示费用标注
	/// AldeniaManager.instance.aldeniaSDK.isOperators()
	/// 或服务器参数showPayAnnotate为true
	/// </summary>
	/// <value><c>true</c> if need show pay annotate; otherwise, <c>false</c>.</value>
	public static bool NeedShowPayAnnotate
	{
		get { 
			return	AldeniaManager.instance.aldeniaSDK.isOperators ()
				|| ServerData.GetBoolParam ("showPayAnnotate", false); 
		}
	}
	/// <summary>
	/// 尝试显示费用提示信息
	/// </summary>
	/// <param name="label">Label.</param>
	/// <param name="payConfig">Pay config.</param>
	/// <param name="obviousCls">Obvious color.</param>
	/// <param name="showCurrency">If set to <c>true</c> show currency.</param>
	public static void TryShowPayAnnotate (UILabel label, PayConfigItem payConfig, Color32 obviousCls, bool showCurrency)
	{
		if (label != null) {
			string desc = "";
			ItemID type = 0;
			int cnt = -1;
			bool fr = false;
			if (payConfig.priceInCoin > 0) {
				type = ItemID.Coin;
				cnt = payConfig.priceInCoin;
			} else if (payConfig.priceInDiamond > 0) {
				type = ItemID.Diamond;
				cnt = payConfig.priceInDiamond;
			} else if (payConfig.priceInMoney > 0) {
				// pay by money
			} else {
				if (payConfig.priceInFragment > 0 && payConfig.buyInFragmentId > 0) {
					fr = true;
				}
			}
			// 如果道具不是人名币时有钱不够还是显示人名币的值
			if (! (type == ItemID.None)) {
				if (payConfig.priceInMoney > 0) {
					if (! (type == ItemID.None)) {
						if (ItemManager.instance.GetItem (type).Count < cnt) {
							type = ItemID.None;
						}
					}
				}
			}
			if (type != ItemID.None) {
				// The coin or diamond cost is shown only when showCurrency is true.
				if (true == showCurrency && cnt > 0) {
					desc = "花费" + cnt + ItemManager.instance.GetItem (type).name;
				}
			} else if (payConfig.priceInMoney > 0) {
				desc = "花费" + payConfig.priceInMoney + "元";
			}
			label.text = desc;
			// The label shows only for operators, the server flag, a legal-button channel or the
			// Pure channel, and only with a non-empty description.
			if (AldeniaManager.instance.aldeniaSDK.isOperators () || ServerData.GetBoolParam ("showPayAnnotate", false) || isLegalButton () || GameDataManager.getCurrentChannel () == GameChannel.Pure) // pure
			{
				if (!string.IsNullOrEmpty (desc)) {
					label.gameObject.SetActive (true);
					// The highlight colour is applied only outside operator builds. useObvious
					// defaults to true when the server does not send it.
					bool needObvious = !AldeniaManager.instance.aldeniaSDK.isOperators () && ServerData.GetBoolParam ("useObvious", true);
					if (needObvious) {
						label.color = obviousCls;
					}
				} else {
					label.gameObject.SetActive (false);
				}
			} else {
				label.gameObject.SetActive (false);
			}
				
		}
	}
	/// <summary>
	/// 是否可以强制导入（有费用等提示按钮）
	/// </summary>
	/// <returns><c>true</c>, if legal button was ised, <c>false</c> otherwise.</returns>
	public static bool isLegalButton ()
	{
		// A non-empty config list takes precedence and is matched against the channel ID string.
		// mLegalButtonChannels is consulted only when that list is empty. Both failing falls back
		// to isOperators.
		if (config != null && config.legalButtonChannls != null && config.legalButtonChannls.Count > 0) {
			return config.legalButtonChannls.Contains (GameDataManager.getValstr (G_DataType.ChannelID));
		} else if (mLegalButtonChannels.Contains (GameDataManager.getCurrentChannel ())) {
			return true;
		}
		return AldeniaManager.instance.aldeniaSDK.isOperators ();
	}
	/// <summary>
	/// 是否弹出开宝箱的提示信息对话框
	/// </summary>
	/// <value><c>true</c> if is show confim dialog; otherwise, <c>false</c>.</value>
	public static bool IsShowConfimDialog {
		get { 
			if (AldeniaManager.instance.aldeniaSDK.isOperators ()) {
				return true;
			}
			return ServerData.GetBoolParam ("isShowCostConfirm", false);
		}
	}
	#endregion

	/// <summary>
	/// Starting with an empty config lets isLegalButton fall through to the code list before any
	/// config is loaded.
	/// </summary>
	static UIControllerConfig config = new UIControllerConfig();

	/// <summary>
	/// 强制显示按钮的渠道
	/// </summary>
	public static List<GameChannel> mLegalButtonChannels = new List<GameChannel> ();
}
/// <summary>
/// 按钮配置类
/// </summary>
[Serializable]
public class UIControllerConfig
{
	/// <summary>
	/// 渠道列表
	/// </summary>
	public List<string> legalButtonChannls = new List<string> ();
}
