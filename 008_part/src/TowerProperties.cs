/*
 * Serializable group of cooldown lengths, each defaulting to 2, paired with the sprites that
 * display them.
 */
using System;
using UnityEngine;
[Serializable]
public class TowerProperties
{
    public float MissileCD = 2f;

    public UISprite MissileCdIcon;

    public float SuperShieldCD = 2f;

    public UISprite SuperShieldCdIcon;

    public float SuperBombCD = 2f;

    public UISprite SuperBombCdIcon;

    public float MonsterMissileCD = 2f;

    public UISprite MonsterMissileCdIcon;
}
