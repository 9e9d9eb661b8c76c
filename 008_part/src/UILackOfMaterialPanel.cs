/*
 * Offers two fixed-price material purchases when the player lacks materials. One buys a random
 * material and the other buys id 1603. A successful buy opens the material panel with a copy of
 * the item.
 */
using UnityEngine;

public class UILackOfMaterialPanel : MonoBehaviour {
    private const string Name = "UILackOfMaterialPanel";
    private static UILackOfMaterialPanel instance = null;

    /// <summary>
    /// Fixed pay config ids for the random and the fixed-material purchase.
    /// </summary>
    private int priceIdR = 67;
    private int priceIdW = 68;
    public PriceItem PriceRandom;
    public PriceItem PriceWN;
    private void Awake()
    {
        instance = this;
    }

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();

    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    private void initPage()
    {
        PriceRandom.Refresh(priceIdR);
        PriceWN.Refresh(priceIdW);
    }

    /// <summary>
    /// Kept in fields because the purchase callback receives only a success flag.
    /// </summary>
    int curBuyMatId;
    int curBuyMatNum;

    public void OnBtnRanClick()
    {
        // The int overload of Random.Range excludes the maximum, so the id is 1600 to 1603.
        curBuyMatId = UnityEngine.Random.Range(1600,1604);
        curBuyMatNum = 1;
        PayTools.BuyItem(curBuyMatId, priceIdR, curBuyMatNum, PayPos.RankLackOfMetarial, buyMatResult);
    }

    void buyMatResult(bool success)
    {
        if (success)
        {
            // A copy of the purchased id and amount is shown, not the stored item.
            Item item = ItemManager.instance.CloneItem(curBuyMatId, curBuyMatNum);

            UIGetMaterialPanel.Show(item, 0);
        }
    }

    public void OnBtnWNClick()
    {
        curBuyMatId = 1603;
        curBuyMatNum = 1;
        PayTools.BuyItem(curBuyMatId, priceIdW, curBuyMatNum, PayPos.RankLackOfMetarial, buyMatResult);
    }

    public void OnClose()
    {
        Hide();
    }
}
