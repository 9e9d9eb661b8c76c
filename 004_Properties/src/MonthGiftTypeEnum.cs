/*
 * Card types for monthly gifts, 0 meaning none; CM and CU are aliases sharing values 3 and 2.
 */
using UnityEngine;

public enum MonthGiftTypeEnum
{
    无 = 0,     //没有卡或者其他卡
    电信 = 1,
    联通 = 2,
    移动 = 3,
    CM = 移动,
    CU = 联通,
}
