/*
 * Shows a price on a label with an optional currency icon. A real-money price shows the number
 * followed by 元 with the icon hidden, a zero price shows 免费, and any other price shows the number
 * with the sprite of the paying item. The int overload first resolves the price id through
 * PayTools.GetPrice and then applies the same rules; for example, a diamond price of 30 shows item
 * 1's sprite and 30.
 */
using UnityEngine;

public class PriceItem : MonoBehaviour
{
    public UILabel num;
    public UISprite icon;

    public void Refresh(PayPrice price)
    {
        if (price.payType == PayType.Money)
        {
            icon.gameObject.SetActive(false);
            num.text = price.payNum + "元";
        }
        else
        {
            if (price.payNum == 0)
            {
                icon.gameObject.SetActive(false);
                num.text = "免费";
            }
            else
            {
                icon.gameObject.SetActive(true);
                icon.spriteName = ItemManager.instance.GetItem(price.itemId).spriteName;
                num.text = "" + price.payNum;
            }
        }
    }

    public void Refresh(int priceId)
    {
        PayPrice price = PayTools.GetPrice(priceId);
        if (price.payType == PayType.Money)
        {
            icon.gameObject.SetActive(false);
            num.text = price.payNum + "元";
        }
        else
        {
            if (price.payNum == 0)
            {
                icon.gameObject.SetActive(false);
                num.text = "免费";
            }
            else
            {
                icon.gameObject.SetActive(true);
                icon.spriteName = ItemManager.instance.GetItem(price.itemId).spriteName;
                num.text = "" + price.payNum;
            }
        }
    }
}
