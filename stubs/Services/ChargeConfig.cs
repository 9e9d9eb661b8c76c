// Stand-in for the billing SDK's charge data (PaymentSystem): chargeConfig, ChargeItem, ChargeItemContent, ChargeType and PaymentCallMode.
using System.Collections.Generic;

// One charge point of the shipped list (Resources/config/chargeConfig.xml).
public class chargeConfig
{
    public int chargeId;
    public ChargeType type;
    public int itemId;
    public int count;
    public string tag = "";
    public float money;
    public string desc = "";
    public string content = "";
    public string validateMessage = "";
    public int isGift;
}

// The charge points that sell one item or one tagged pack.
public class ChargeItem
{
    public int itemId;
    public string tag = "";
    public List<ChargeItemContent> content = new List<ChargeItemContent>();
}

public class ChargeItemContent
{
    public int chargeId;
    public int count;
}

public enum ChargeType
{
    Item,
    Gift,
    ChargeGift,
    Package,
    Month,
    PackMonthly,
    EquipUnlock,
    EquipUpgrade,
    EquipQuickUpgrade,
    GIFT = Gift,
}

// Request codes the store passes as StartBuyItem's first argument.
public static class PaymentCallMode
{
    public const int CHANNEL = 1;
    public const int CHANNEL_SHOP_ITEM = 2;
}
