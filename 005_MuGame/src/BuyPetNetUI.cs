/*
 * Sells a capture net for 20 diamonds and, once it is paid, starts opening the selected pet's egg.
 * When the diamonds cannot be spent, it starts the pet payment flow with OnBuy as the callback.
 * OpenEggCallback closes the loading panel and tells the pet panel to continue opening.
 */
using UnityEngine;

/// <summary>
/// 购买宠物网
/// </summary>
public class BuyPetNetUI : MonoBehaviour
{
	public static string Name = "BuyPetNetPanel";
	const int REQUEST_CODE = 100;
	
	/// <summary>
	/// 关闭
	/// </summary>
	public void OnClose()
	{		
		UIManager.instance.HidePanel(Name);
	}
		
	/// <summary>
	/// 购买网
	/// </summary>
	public void OnBuy()
	{
		//BI日志：购买网计费点
		LogSender.SaveIntentPayInfo(PayReason.BUY_NET, 70, 1, -1, PayPos.Pet, "");

		// On success the pet panel refreshes its net count and records the paid net for the
		// selected pet before the egg opens.
		if (PetManager.SharedPetManager().UseItem(ItemID.Diatnd, 20))
		{			
			UIManager.instance.GetPanel(PetUI.Name).SendMessage("UpdateNetNum");
			UIManager.instance.GetPanel(PetUI.Name).SendMessage("SaveHavePayNetForPet",PetManager.SharedPetManager().GetSelectedPetId());
			// 模型没加载完成的话，则打开Loading
			if( !PetRewardManager.SharedPetRewardManager().OpenEgg( 
				PetManager.SharedPetManager().GetSelectedPetId(),OpenEggCallback))
			{
				// The loading panel, at depth 500, stays up until OpenEggCallback hides it.
				UIManager.instance.ShowPanel(LoadingPetAssetUI.Name, 500);
			}
			OnClose();
			return;
		}

        // Passing OnBuy as the callback lets the purchase run again after the payment flow.
        PetManager.SharedPetManager().mPetInf.StartPay(PetPayReason.Buy_Pet_Net, 1, 70, OnBuy);
	}
	
	//购买完成的回掉
	private void onPayEnd(bool result, int moneyCount, int requestCode)
	{
        Debug.Log("pet net onPayEnd");
		// Handles only a matching request code, and gives feedback only on failure.
		if (REQUEST_CODE == requestCode)
		{
			if (result)
			{
			}
			else
			{
				UIManager.instance.showAlertTip("支付失败");
			}
		}
	}
		
	/// <summary>
	/// 打蛋模型加载这次后，会进行打开模拟
	/// </summary>
	public void OpenEggCallback()
	{
		//打开了。
		UIManager.instance.HidePanel(LoadingPetAssetUI.Name);
		//调用主UI连续打开
		UIManager.instance.GetPanel(PetUI.Name).SendMessage("continueOpenEgg");
	}
}
