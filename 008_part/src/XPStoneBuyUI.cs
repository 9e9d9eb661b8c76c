/*
 * Sells item 950 in quantities of 1 or 15, using price config 29 or 30 depending on the quantity.
 * RefreshBac toggles the two backgrounds, sets priceId and fills the price and button labels from
 * PayConfigManager. BuyXPStone then pays through PaymentManager or by spending another item, and
 * BuyStoneResult shows a tip. OnEnable reapplies the current quantity and positions the buy button
 * for the platform.
 */
using UnityEngine;

public class XPStoneBuyUI : MonoBehaviour
{
    public const string Name = "XPStoneBuyPanel";

    public GameObject bac1;

    public GameObject bac15;

    public UILabel priceLbl;

    public UILabel BtnName;

    public GameObject objIosVideoBtn;
    public GameObject objBuyButton;
    public Vector3 m_AdrBuyButtonPos;
    public Vector3 m_IosBuyButtonPos;

    /// <summary>
    /// Quantity to buy. Only 1 and 15 are set by the buttons, and any value other than 1 uses price
    /// config 30.
    /// </summary>
    private int num = 15;

    private int priceId = 30;

    private void OnEnable()
    {
        RefreshBac();
        CheckIosHandle();
    }

    public void SetNum1()
    {
        num = 1;
        RefreshBac();
    }

    public void SetNum15()
    {
        num = 15;
        RefreshBac();
    }

    private void RefreshBac()
    {
        if (num == 1)
        {
            bac1.SetActive(true);
            bac15.SetActive(false);
            priceId = 29;
        }
        else
        {
            bac15.SetActive(true);
            bac1.SetActive(false);
            priceId = 30;
        }
        PayConfigItem payInfo = PayConfigManager.getPayConfig(priceId);

        // Shows the first positive price in the order money, coin, diamond. If all three are zero,
        // priceLbl keeps its previous text.
        if (payInfo.priceInMoney > 0)
        {
            priceLbl.text = "花费" + payInfo.priceInMoney + "元";
        }
        else if (payInfo.priceInCoin > 0)
        {
            priceLbl.text = "花费" + payInfo.priceInCoin + "金币";
        }
        else if (payInfo.priceInDiamond > 0)
        {
            priceLbl.text = "花费" + payInfo.priceInDiamond + "钻石";
        }

        // In validate-UI mode a money price is spelled out on the button together with num.
        // Otherwise the button shows a fixed label.
        if (EndlessManager.instance.IsShowValidateUI())
        {
            if (payInfo.priceInMoney > 0)
            {
                BtnName.text = payInfo.priceInMoney + "元购买\n经验晶石" + num + "个";
            }
            else
            {
                BtnName.text = "购买";
            }
        }
        else
        {
            BtnName.text = "领取";
        }
    }

    public void BuyXPStone()
    {
        int stoneId = 950;

        PayPrice price = PayTools.GetPrice(priceId);
        // A People price type buys the stones through PaymentManager; any other type spends the
        // price item from inventory.
        if (price.payType == PayType.People)
        {
            PaymentManager.instance.StartBuyItem(-1, stoneId, num, BuyStoneResult);
        }
        else
        {
            bool result = ItemManager.instance.UseItem(price.itemId, price.payNum);
            if(result)
            {
                // Stones are added only after UseItem succeeds. The -1 arguments fill
                // BuyStoneResult's unused id and count parameters.
                ItemManager.instance.AddItem(stoneId, num);
                BuyStoneResult(true, -1, -1);
            }
            else
            {
                // Without enough of the price item, it first buys lessBuyNum of that item and, on
                // success, calls BuyXPStone again to pay with the refilled stock.
                PaymentManager.instance.StartBuyItem(-1, price.itemId,
                    price.lessBuyNum, (bool success, int cid, int nums) =>
                    {
                        if (success)
                        {
                            BuyXPStone();
                        }
                    });
            }
        }
    }

    private void BuyStoneResult(bool result, int cid, int nums)
    {
        if (result)
        {
            UIManager.instance.showAlertTip("经验晶石+" + num);
        }
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    private void CheckIosHandle()
    {
        // On iOS the video button is shown and the buy button moves to m_IosBuyButtonPos; on other
        // platforms the button is hidden and the Android position is used.
        if (DataController.IsIos)
        {
            objIosVideoBtn.SetActive(true);
            objBuyButton.transform.localPosition = m_IosBuyButtonPos;
        }
        else
        {
            objIosVideoBtn.SetActive(false);
            objBuyButton.transform.localPosition = m_AdrBuyButtonPos;
        }
    }

    public void OnClickIosVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false,
              "购买经验晶石界面", "iOS视频按钮", "");
        // Logs the page event, then plays the video with item 950, count 1 and OnClose as the
        // callback.
        IosFreeVideoManager.PlayVideo(IosVideoType.购买经验晶石界面, 950, 1, OnClose);
    }
    
}
