/*
 * Lists SDK choices, with None first so the enum default is None.
 */
using UnityEngine;

public enum SDKType  
{
    None,
    Qihoo,
    Baidu,
    WanDouJia,
    QQ,
    PPS,
    AnZhi,
    Momo,
    LeTV,
}
