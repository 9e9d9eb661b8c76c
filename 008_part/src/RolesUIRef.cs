/*
 * Serializable groups of NGUI widget references, split into pay, button, bottom and top areas, so
 * that each area can be assigned as one nested block on a component in the Unity inspector. The
 * classes hold only fields and contain no logic.
 */
using System;
using UnityEngine;

/// <summary>
/// [Serializable] lets Unity show and save this plain class as a nested field of whatever component
/// holds it.
/// </summary>
[Serializable]
public class RolesUIPayArea
{
    public GameObject rlContent;
    public GameObject rlFragment;
    public UILabel labPrice;
    public UILabel labPriceInFragment;
    public UISprite spCurrency;
    public UISprite spFragment;
    public GameObject rlCurrency;
    public UILabel labFragment; 
}

[Serializable]
public class RolesButtonArea
{
    public GameObject rlContent;
    public UIButton buttonBuy;
    public LuckButton luckButton;
    public UIButton buttonUpgrade;
    public GameObject rlNums;
    public UILabel labNums;
    public UIButton buttonRide;
    public UIButton buttonPet;
    public GameObject buttonLight; 
}

[Serializable]
public class RolesBottomArea
{
    public GameObject rlContent;
    public UILabel labSkill;
    public UILabel labDesc;
    public UIButton buttonStart;
    public UILabel labLevel;
    public UISprite qualitySprite;
    /// <summary>
    /// The array size comes from the inspector, and nothing here fixes or checks it.
    /// </summary>
    public UISprite[] nodes;

    public UISprite equipSprite;
    public GameObject equipPrefab;
    public GameObject equipBtn;

    public UI_SpriteLabel fightValue;

    //武器显示
    public UISprite weaponSprite;
}

[Serializable]
public class RolesTopArea
{
    public GameObject rlContent;
    public UILabel labTitle;
    public UILabel labCoin;
    public UILabel labDiamond;

    //生命和受伤
    public UISprite[] lifes;
    public UISprite[] hurts;

    public UI_TaskItem task;
}
