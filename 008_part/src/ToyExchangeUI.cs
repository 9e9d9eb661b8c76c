/*
 * Shows how many of each of four toy cards the player holds, every time the panel is enabled, and
 * opens the exchange page through the SDK. CM builds see an exchange label instead of the button,
 * so exactly one of the two is visible.
 */
using UnityEngine;
using LitJson;

public class ToyExchangeUI : MonoBehaviour
{
    public UILabel toyCard1Num;
    public UILabel toyCard2Num;
    public UILabel toyCard3Num;
    public UILabel toyCard4Num;
    public UILabel exchangeLabel;
    public UIButton exchageButton;

    void OnEnable()
    {
        toyCard1Num.text = ItemManager.instance.GetItem(ItemID.TOY_0).Count.ToString() + "张";
        toyCard2Num.text = ItemManager.instance.GetItem(ItemID.TOY_1).Count.ToString() + "张";
        toyCard3Num.text = ItemManager.instance.GetItem(ItemID.TOY_2).Count.ToString() + "张";
        toyCard4Num.text = ItemManager.instance.GetItem(ItemID.TOY_3).Count.ToString() + "张";

        exchangeLabel.gameObject.SetActive(AldeniaManager.instance.aldeniaSDK.IsCM());
        exchageButton.gameObject.SetActive(!AldeniaManager.instance.aldeniaSDK.IsCM());
    }


    public void OnExchange()
    {
        AldeniaManager.instance.aldeniaSDK.openOldRank("", "exchange");
    }


    /// <summary>
    /// 本页面的关闭函数
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel("ToyExchangePanel", false);
    }
}
