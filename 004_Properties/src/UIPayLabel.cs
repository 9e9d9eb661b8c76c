using UnityEngine;


/// <summary>
/// Shows a price note on the attached UILabel. Every BindData overload builds or looks up a
/// PayConfigItem and funnels into BindData(PayConfigItem), which stores it and calls Validate,
/// which hands the label, item, colours and currency flag to SDKUIController.TryShowPayAnnotate.
/// </summary>
public class UIPayLabel : MonoBehaviour
{
    public Color32 obviousCls = Color.white;
    public Color32 legalCls = Color.white;
    
    public bool needShowCurrency=false;
    
    private UILabel mLabel;
    private PayConfigItem payItem;
    /// <summary>
    /// Lazy getter, so Validate still finds the label if BindData is called before Awake.
    /// </summary>
    private UILabel label
    {
        get
        {
            if (mLabel == null)
            {
                mLabel = GetComponent<UILabel>();
            }

            return mLabel;
        }
    }

    private void Awake()
    {
        mLabel = GetComponent<UILabel>();
    }

    /// <summary>
    /// 根据礼包key绑定文本
    /// </summary>
    /// <param name="giftTag"></param>
    public void BindData(string giftTag)
    {
        float money = SDKUIController.FindGiftMoney(giftTag);
        BindData(money);
    }
    /// <summary>
    /// 根据商品类型绑定文本
    /// </summary>
    /// <param name="itemId">商品的itemid</param>
    /// <param name="nums">购买或升级的次数</param>
    /// <param name="type">商品的类型，判断是否购买或升级</param>
    public void BindData(int itemId, int nums, PayLabelType type)
    {
        // Stays -1 for 大礼包 or any other value without a case, and -1 is then passed on as the
        // money amount.
        float payCnt = -1;
        switch (type)
        {
                case PayLabelType.购买物品 :
                    payCnt = SDKUIController.FindItemBuyMoney(itemId, nums);
                    break;
                case PayLabelType.升级物品 :
                    payCnt = SDKUIController.FindItemUpgradeMoney(itemId, nums);
                    break;
                case PayLabelType.一键升级物品 :
                    payCnt = SDKUIController.FindItemQuickUpgradeMoney(itemId);
                    break;
        }
        BindData(payCnt); 
    }

    public void BindData(int diamond, int coin, float money)
    {
        PayConfigItem item = new PayConfigItem();
        item.priceInCoin = coin;
        item.priceInDiamond = diamond;
        // Money is truncated to an int here: 6.9 becomes 6.
        item.priceInMoney = (int)money; 
        BindData(item);
    }

    /// <summary>
    /// 直接运用money
    /// </summary>
    /// <param name="money"></param>
    public void BindData(float money)
    {
        // Only the money price is set; coin and diamond keep the PayConfigItem defaults.
        PayConfigItem item = new PayConfigItem();
        item.priceInMoney = money;
        BindData(item);
    }

    public void BindData(PayConfigItem payItem)
    {
        this.payItem = payItem;
        Validate();
    }

    private void Validate()
    {
        SDKUIController.TryShowPayAnnotate(this.label, payItem, obviousCls, needShowCurrency);
    }
}
