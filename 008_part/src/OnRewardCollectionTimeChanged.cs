/*
 * A GameEvent built with the EVT_TAG tag that carries one isTimeReach flag.
 */
using UnityEngine;

public class OnRewardCollectionTimeChanged : GameEvent
{
    public bool isTimeReach;
    public const string EVT_TAG = "OnRewardCollectionTimeChanged";
    public OnRewardCollectionTimeChanged(bool isTimeReach)
        : base(EVT_TAG)
    {
        this.isTimeReach = isTimeReach;
    }
}
