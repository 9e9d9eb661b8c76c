//描述:推送项对象
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// One config row per level, loaded as a list from PushItemConfig by UIPushManager. It describes
/// what to promote for push positions 0, 1 and 2.
/// </summary>
public class PushItem
{
    public int levelId;//所在关卡
    /// <summary>
    /// When true, the position 0 push ignores beforePushType and befroeDes and picks a random
    /// eligible type instead.
    /// </summary>
    public bool isRandom;
    /// <summary>
    /// Works like isRandom, but for every position other than 0.
    /// </summary>
    public bool isResultRandom;
    public int beforePushType;//关前推送类型
    public int successPushType;//胜利推送类型
    public int failPushType;//失败推送类型
    public int roleId;//人物编号
    public int petId;//怪兽类型
    public int levelDegree;//难度
    public int propertyId;//人物属性类型
    /// <summary>
    /// Copied into the message only for card pushes.
    /// </summary>
    public int priceId;//物品价格ID列表

    public string befroeDes;//关前描述
    public string successDes; //胜利描述 
    public string failDes; //失败描述
    public string cardDes;//激活卡牌难度的描述

    /// <summary>
    /// The message under construction. GetPushType and GetPushId overwrite its positionDes when
    /// they substitute a random type or item, so they rely on GetPushMessage having created it
    /// first.
    /// </summary>
    PushMessage pm;
    /// <summary>
    /// Takes the configured type and text for the position, optionally swaps in a random type, and
    /// resolves a default item id. It then checks the type against the types eligible right now and
    /// the item against the items eligible right now. Returns null when no type applies.
    /// </summary>
    public PushMessage GetPushMessage(int position)
    {
        pm = new PushMessage();
        if(position == 0)
        {
            pm.pushType = (PushBuyType)beforePushType;
            pm.positionDes = befroeDes;
        }
        else if (position == 1)
        {
            pm.pushType = (PushBuyType)successPushType;
            pm.positionDes = successDes;
        }
        else if (position == 2)
        {
            pm.pushType = (PushBuyType)failPushType;
            pm.positionDes = failDes;
        }
        // Any position other than 0, including values outside 0 to 2, falls under isResultRandom.
        if (position == 0)
        {
            if (isRandom == true)
            {
                pm.pushType = GetPushType();
                pm.positionDes = GetPositionDes(pm.pushType);
            }
        }
        else
        {
            if (isResultRandom == true)
            {
                pm.pushType = GetPushType();
                pm.positionDes = GetPositionDes(pm.pushType);
            }
        }
        

        // The default item id is resolved before the none check. For types that GetItemID does not
        // list, it is 0.
        pm.itemIdOrDegree = GetItemID((int)pm.pushType);
        if (pm.pushType == PushBuyType.none)
        {
            return null;
        }

        // This is the second eligibility pass. A configured type that is still available is kept;
        // otherwise a random available type replaces it and positionDes is rewritten to match.
        // None comes back only when the candidate list is empty.
        pm.pushType = GetPushType((int)pm.pushType);

        if (pm.pushType == PushBuyType.none)
        {
            return null;
        }

        // Only card pushes carry a price and a card description.
        if (pm.pushType == PushBuyType.card)
        {
            pm.cardDes = cardDes;
            pm.priceId = priceId;
        }
        // Keeps the item id if it is among the ids eligible right now for the type, otherwise
        // picks one at random. Example: a role push whose configured roleId is no longer locked
        // gets a random locked role id instead.
        pm.itemIdOrDegree = GetPushId((int)pm.pushType, pm.itemIdOrDegree);

        return pm;
    }

    /// <summary>
    /// Maps a type to its stock promo text. Returns null for none and for any type not in the
    /// switch.
    /// </summary>
    public string GetPositionDes(PushBuyType type)
    {
        switch (type)
        {
            case PushBuyType.weapon:
                return "奥特战士应该有属于自己的武器！";
            case PushBuyType.role:
                return "你需要一个强力的奥特曼!";
            case PushBuyType.card:
                return "购买后可降低游戏难度!";
            case PushBuyType.property:
                return "培养人物属性，可提升综合能力。";
            case PushBuyType.weaponLevel:
                return "升级神光棒，提升作战能力。";
            case PushBuyType.equip:
                return "奥特战士应该有属于自己的装备!";
            case PushBuyType.roleLevel:
                return "升级人物可大幅提升战斗力。";
            case PushBuyType.eggPet:
                return "主人我好喜欢你。";
            case PushBuyType.evelutePet:
                return "主人我好想要新衣服。";
            case PushBuyType.specialWeapon:
                return "对炮台攻击力有加成，能力超越极限！";
            case PushBuyType.power:
                return "特权每天可领取大量奖励!";
            case PushBuyType.weaponUpgrade:
                return "升级武器，提升作战能力。";
        }

        return null;
    }


    /// <summary>
    /// 获取需要的推送类型
    /// </summary>
    public PushBuyType GetPushType(int pushType = -1)
    {
        // The candidate list is rebuilt from live game state on every call, so results can change
        // between calls.
        List<int> type = GetRandomType();
        if (type == null || type.Count == 0)
        {
            return PushBuyType.none;
        }

        // Example: with candidates [1, 3, 6], a request of 3 returns 3 unchanged. A request of 2
        // returns 1, 3 or 6 at random and replaces positionDes.
        if (pushType != -1)
        {
            if (type.Contains(pushType))
            {
                return (PushBuyType)pushType;
            }
            else
            {
                // Integer Random.Range excludes its upper bound, so i is a valid index into type.
                int i = Random.Range(0, type.Count);
                pm.positionDes = GetPositionDes((PushBuyType)type[i]);

                return (PushBuyType)type[i];
            }
        }
        else
        {
            int i = Random.Range(0, type.Count);
            pm.positionDes = GetPositionDes((PushBuyType)type[i]);

            return (PushBuyType)type[i];
        }
    }

    /// <summary>
    /// Collects the numeric type codes worth promoting right now. Each is added when its manager
    /// reports something left to unlock, level up or buy, and callers cast the codes to
    /// PushBuyType.
    /// </summary>
    List<int> GetRandomType()
    {
        List<int> type = new List<int>();

        if (RoleManager.instance.IsAllRoleUnlock() == false)
        {
            type.Add(1);
        }
        // Unlike the checks around it, type 2 is added when the current role is already at max
        // level.
        if (RoleManager.instance.IsCruRoleMaxLevel() == true)
        {
            type.Add(2);
        }
        if (EquipmentManager.instance.IsGetAllEquip() == false)
        {
            type.Add(3);
        }
        if (EquipmentManager.instance.IsCruEquipMaxLevel() == false && EquipmentManager.instance.IsGetCurrentEquip())
        {
            type.Add(4);
        }
        if (UIWeaponManager.instance.IsCurWeaponMaxEvoLevel() == false)
        {
            type.Add(5);
        }
        if (PetManager.SharedPetManager().IsAllPetGot() == false)
        {
            type.Add(6);
        }
        if (PetManager.SharedPetManager().IsAllPetEvoleToMax() == false)
        {
            type.Add(7);
        }
        if (VipManager.instance.hasNextLevel() == true)
        {
            type.Add(102);
        }
        // Selected role ids below 100 are shifted up by 100 before the property check, so 5 and
        // 105 are checked the same way.
        int id = LTUIInterface.instance.GetSelectedRoleId();
        if (id < 100)
        {
            id += 100;
        }
        if (RolePropertyManager.instance.IsRolePropertyMaxLevel(id) == false)
        {
            type.Add(201);
        }
        if (RoleWeaponManager.instance.IsAllWeaponGot() == false)
        {
            type.Add(8);
        }
        if (RoleWeaponManager.instance.CurWeaponCanEvo())
        {
            // The weapon id is role id minus 100 plus 300, so role 102 gives weapon 302. Type 9 is
            // offered only if that weapon is owned.
            int weaponId = GameDataManager.getCurrentRoleId() - 100 + 300;
            if (RoleWeaponManager.instance.HasGotWeapon(weaponId))
            {
                type.Add(9);
            }
        }

        return type;
    }
    
    #region 得到推送内容信息ById
    /// <summary>
    /// Validates itemid against the ids still eligible for pushType. When there is no eligible list
    /// (an unlisted type, or a null or empty result), itemid is returned unchanged.
    /// </summary>
    public int GetPushId(int pushType, int itemid)
    {
        List<int> itemids = new List<int>();
        switch (pushType)
        {
            case 1://人物编号
                itemids = RoleManager.instance.GetLockedRoleIds();
                break;
            case 2://精炼
                itemids.Add(GameDataManager.getCurrentRoleId());
                break;
            case 3://防具
                itemids = EquipmentManager.instance.GetLockedEquipId();
                break;
            case 4://防具升级
                itemids.Add(EquipmentManager.instance.GetEquipidByRole(GameDataManager.getCurrentRoleId()));
                break;
            case 5://神光棒
                itemids.Add(UIWeaponManager.instance.GetCurWeaponId());
                break;
            case 6://怪兽
                itemids = PetManager.SharedPetManager().GetLockedIds();
                break;
            case 7://怪兽升级
                itemids = PetManager.SharedPetManager().GetUnMaxPetIds();
                break;
            case 101://激活卡牌
                itemids.Add(ModelLevelManager.instance.CurLevelID);
                break;
            case 102://特权卡
                itemids.Add(803);
                break;
            case 201://属性
                itemids = RolePropertyManager.instance.GetUnmaxProperty(LTUIInterface.instance.GetSelectedRoleId());
                break;
            case 8://武器
                itemids = RoleWeaponManager.instance.GetLockedRoleWeaponId();
                break;
            case 9://武器升级
                itemids.Add(GameDataManager.getCurrentRoleId() - 100 + 300);
                break;
        }
        if (itemids == null || itemids.Count == 0)
        {
            return itemid;
        }
        else
        {
            if (itemids.Contains(itemid))
            {
                return itemid;
            }
            else
            {
                // A substituted item also resets positionDes to the stock text for its type.
                pm.positionDes = GetPositionDes((PushBuyType)pushType);
                int i = Random.Range(0, itemids.Count);
                return itemids[i];
            }
        }

    }
    #endregion

    #region 得到推送内容信息ByID
    /// <summary>
    /// 得到推送id
    /// </summary>
    /// <param name="pushType"></param>
    /// <returns></returns>
    public int GetItemID(int pushType)
    {
        switch (pushType)
        {
            case 1://人物编号
                return roleId;
            case 2://精炼
                return GameDataManager.getCurrentRoleId();
            case 3://防具
            case 4://防具升级
                return EquipmentManager.instance.GetEquipidByRole(GameDataManager.getCurrentRoleId());
            case 5://神光棒
                return UIWeaponManager.instance.GetCurWeaponId();
            case 6://怪兽
                return 31;
            case 7://怪兽升级
                return GameDataManager.getCurrentPetId();
            case 101://激活卡牌
                return levelDegree;
            case 102://特权卡
                return 803;
            case 201:
            case 202:
            case 203:
            case 204:
            case 205://属性
                return propertyId;
            case 8:
            case 9://武器
                return GameDataManager.getCurrentRoleId() - 100 + 300;
            default:
                return 0;
        }
    }
    #endregion
}
