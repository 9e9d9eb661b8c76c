/*
 * One sign-in reward; RewardType 1 puts it in SignInManager's one-time list.
 */
using UnityEngine;

public class SignInConfig
{
    public string Days;
    public int RewardId;
    public int RewardCount;
    public string RewardSpriteName;
    public int RewardType;
}
