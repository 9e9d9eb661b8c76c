/*
 * States of a monthly gift with implicit values 0 to 2: not ordered, claimable, claimed.
 */
using UnityEngine;

public enum MonthGiftStatusType
{
    未订购,
    可领取,
    已领取,
}
