/*
 * Defines a game event announcing a picked-up prop by id under the tag "PickUpPropEvent".
 */
using UnityEngine;

public class PickUpPropEvent : GameEvent
{
    public const string Evt_Tag = "PickUpPropEvent";
    public int propId;
    public PickUpPropEvent(int propid) : base(Evt_Tag) 
    {
        propId = propid;
    }
}
