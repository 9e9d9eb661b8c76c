/*
 * Bundles a request code, charge id and flags, title, price type, gift type and a bool result
 * callback.
 */
using System;

public class MonthGiftCallbackParam
{
    public int reqCode;
    public int chargeId;
    public bool isGiftCharge;
    public string title;
    public int monthPriceType;
    public MonthGiftTypeEnum giftType;
    public Action<bool> OnPlayerCallback;
}
