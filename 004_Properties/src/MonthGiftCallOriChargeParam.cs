/*
 * Holds the original and month charge configs, gift type and result callback.
 */
using System;

public class MonthGiftCallOriChargeParam
{
    public chargeConfig oriCInfo;
    public chargeConfig monthCInfo;
    public MonthGiftTypeEnum giftType;
    public Action<bool> OnPlayerCallback;
}
