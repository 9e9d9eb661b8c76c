/*
 * Names five role properties; their underlying values are 0 through 4 in this order.
 */
using UnityEngine;
public enum RolePropertyId
{
    attack,
    critRate,
    critDemage,
    propDuration,
    coinAdition
}
