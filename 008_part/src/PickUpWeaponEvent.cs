/*
 * Defines a game event carrying the picked-up role weapon's id under the tag "PickUpWeaponEvent".
 */
using UnityEngine;

public class PickUpWeaponEvent : GameEvent
{
    public const string Evt_Tag = "PickUpWeaponEvent";
    public int RoleWeaponId;

    public PickUpWeaponEvent(int roleWeaponId)
        : base(Evt_Tag)
    {
        RoleWeaponId = roleWeaponId;
    }
}
