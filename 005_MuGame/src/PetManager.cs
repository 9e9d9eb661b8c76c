/*
 * Keeps pet configuration, per-pet attributes and the pet items held by ItemManager together, and
 * runs feeding and evolution on them. SharedPetManager builds one instance on first use; the
 * constructor loads PetConfigs, raises each pet item to its configured initial level and restores
 * the selected pet from PlayerUtils. Most methods take a pet ID that may be an item ID or a
 * zero-based index and normalise it through GetPetIndex. They then read config strings, the cached
 * PetAttribute and the ItemManager item for that pet. Feeding and evolution change the
 * PetAttribute and call its Save, and evolution also dispatches PetUpgradeChangeEventTag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宠物管理器: 宠物配置和宠物物品(31起)的数量、等级、进化
/// 宠物ID可以是物品ID(31起), 也可以是从0开始的序号
/// </summary>
public class PetManager
{
    /// <summary>
    /// PlayerUtils key under which SetSelectedPetId persists the selection, so it survives
    /// restarts.
    /// </summary>
    private const string KEY_SELECTED_PET = "PetManager.m_SelectedPetId";

    private static PetManager m_Instance;

    public PetInf mPetInf;

    public PetConfigs m_PetConfigs;

    // 上船的宠物, -1为没有
    public int m_OnBoatPetId = -1;

    // 图鉴中的宠物模型是否加载
    public bool IsPetAtlasLoad = false;

    /// <summary>
    /// One lazily created attribute object per config index, filled by GetPetAttribute.
    /// </summary>
    private PetAttribute[] m_PetAttributes;

    private int m_SelectedPetId = -1;

    private PetManager()
    {
        // ItemManager.instance must already exist here, because the loop below reads every pet
        // item.
        m_PetConfigs = new PetConfigs();
        m_PetConfigs.Load();
        m_PetAttributes = new PetAttribute[m_PetConfigs.m_TotalPetCount];
        for (int i = 0; i < m_PetConfigs.m_TotalPetCount; i++)
        {
            PetConfig config = m_PetConfigs.m_PetConfigArr[i];
            Item petItem = ItemManager.instance.GetItem(config.m_PetId);
            // Only raises the level, so a pet already above its configured start level keeps its
            // progress.
            if (petItem.Level < config.m_InitLevel)
            {
                petItem.Level = config.m_InitLevel;
            }
        }
        // Falls back to -1 when nothing has been saved, matching the "no selection" value of the
        // field.
        m_SelectedPetId = PlayerUtils.GetInt(KEY_SELECTED_PET, -1);
    }

    public static PetManager SharedPetManager()
    {
        if (m_Instance == null)
        {
            m_Instance = new PetManager();
        }
        return m_Instance;
    }

    /// <summary>
    /// Must be called after construction to bind the PetInf. It also recomputes the boarded pet
    /// from the attributes.
    /// </summary>
    public void Initialize(PetInf petInf)
    {
        mPetInf = petInf;
        m_OnBoatPetId = -1;
        for (int i = 0; i < m_PetConfigs.m_TotalPetCount; i++)
        {
            // Passes the index i, which GetPetIndex leaves unchanged. The first pet in config
            // order marked on board wins, and what is stored is its item ID, not the index.
            if (GetPetAttribute(i).m_IsOnBoat)
            {
                m_OnBoatPetId = m_PetConfigs.m_PetConfigArr[i].m_PetId;
                break;
            }
        }
    }

    // 物品ID转成序号
    private int GetPetIndex(int petId)
    {
        // IDs at or above ItemID.宠物1 are item IDs and are shifted to an index; smaller values are
        // already indices. For example ItemID.宠物1 + 2 and 2 both give index 2.
        return petId >= (int)ItemID.宠物1 ? petId - (int)ItemID.宠物1 : petId;
    }

    private PetConfig GetPetConfig(int petId)
    {
        return m_PetConfigs.m_PetConfigArr[GetPetIndex(petId)];
    }

    public PetAttribute GetPetAttribute(int petId)
    {
        int index = GetPetIndex(petId);
        // Both ID forms resolve to the same slot, so every caller shares one PetAttribute per pet.
        if (m_PetAttributes[index] == null)
        {
            m_PetAttributes[index] = new PetAttribute(m_PetConfigs.m_PetConfigArr[index]);
        }
        return m_PetAttributes[index];
    }

    public int GetSelectedPetId()
    {
        return m_SelectedPetId;
    }

    public void SetSelectedPetId(int petId)
    {
        m_SelectedPetId = petId;
        PlayerUtils.Save(KEY_SELECTED_PET, petId);
    }

    public Item GetPetItem(int petId)
    {
        return ItemManager.instance.GetItem(GetPetConfig(petId).m_PetId);
    }

    public Item GetItemById(int itemId)
    {
        return ItemManager.instance.GetItem(itemId);
    }

    public Item GetItemById(ItemID itemId)
    {
        return ItemManager.instance.GetItem(itemId);
    }

    public Item CloneItem(int itemId, int count)
    {
        return ItemManager.instance.CloneItem(itemId, count);
    }

    public void AddItem(int itemId, int count)
    {
        ItemManager.instance.AddItem(itemId, count);
    }

    public bool UseItem(int itemId, int count)
    {
        return ItemManager.instance.UseItem(itemId, count);
    }

    public bool UseItem(ItemID itemId, int count)
    {
        return ItemManager.instance.UseItem(itemId, count);
    }

    public int GetPetCount()
    {
        return m_PetConfigs.m_TotalPetCount;
    }

    /// <summary>
    /// 是否拥有了全部宠物
    /// </summary>
    public bool IsAllPetGot()
    {
        return GetLockedIds().Count == 0;
    }

    /// <summary>
    /// 没有拥有的宠物的物品ID
    /// </summary>
    public List<int> GetLockedIds()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < m_PetConfigs.m_TotalPetCount; i++)
        {
            // Ownership means an item count above zero; the result holds item IDs in config order.
            if (GetPetItem(i).Count <= 0)
            {
                ids.Add(m_PetConfigs.m_PetConfigArr[i].m_PetId);
            }
        }
        return ids;
    }

    /// <summary>
    /// 已拥有但没有进化到最高级的宠物的物品ID
    /// </summary>
    public List<int> GetUnMaxPetIds()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < m_PetConfigs.m_TotalPetCount; i++)
        {
            PetAttribute attr = GetPetAttribute(i);
            // A pet counts only if it is owned and its evolution level is below the attribute's
            // maximum.
            if (GetPetItem(i).Count > 0 && attr.m_EvoLevel < attr.GetMaxEvoLevel())
            {
                ids.Add(attr.m_Config.m_PetId);
            }
        }
        return ids;
    }

    public bool IsAllPetEvoleToMax()
    {
        return GetUnMaxPetIds().Count == 0;
    }

    /// <summary>
    /// 游戏中推送的宠物: 第一个没有拥有的宠物, 都有了为-1
    /// </summary>
    public int GetPushPetID()
    {
        List<int> ids = GetLockedIds();
        // Because GetLockedIds keeps config order, this is the earliest unowned pet in the config
        // array.
        return ids.Count > 0 ? ids[0] : -1;
    }

    /// <summary>
    /// 物品是宠物时返回宠物ID, 否则-1
    /// </summary>
    public int TryConvertToPetId(int itemId)
    {
        for (int i = 0; i < m_PetConfigs.m_TotalPetCount; i++)
        {
            // Returns the item ID itself, not the index, and only when it matches a configured
            // pet.
            if (m_PetConfigs.m_PetConfigArr[i].m_PetId == itemId)
            {
                return itemId;
            }
        }
        return -1;
    }

    public PetBuff GetPetBuff(int petId)
    {
        int buffId = GetPetConfig(petId).m_BuffId;
        // Linear search; the first entry with a matching ID wins, and null means no buff has that
        // ID.
        foreach (PetBuff buff in m_PetConfigs.m_PetBuffArr)
        {
            if (buff.m_Id == buffId)
            {
                return buff;
            }
        }
        return null;
    }

    public PetSkill GetPetSkill(int petId)
    {
        int skillId = GetPetConfig(petId).m_SkillId;
        // Same lookup rule as GetPetBuff: first matching skill or null.
        foreach (PetSkill skill in m_PetConfigs.m_PetSkillArr)
        {
            if (skill.m_Id == skillId)
            {
                return skill;
            }
        }
        return null;
    }

    public PetLevel GetPetLevls(int levelId)
    {
        foreach (PetLevel level in m_PetConfigs.m_PetLevelArr)
        {
            // Matches on levelId and returns the first hit, or null.
            if (level.levelId == levelId)
            {
                return level;
            }
        }
        return null;
    }

    #region 食物
    public PetFood GetPetFoodByItemId(int itemId)
    {
        // Looks a food up by the item it consumes; GetPetFoodByFoodId does the same by food ID.
        // Both return null when nothing matches.
        foreach (PetFood food in m_PetConfigs.m_PetFoodArr)
        {
            if (food.m_ItemId == itemId)
            {
                return food;
            }
        }
        return null;
    }

    public PetFood GetPetFoodByFoodId(int foodId)
    {
        foreach (PetFood food in m_PetConfigs.m_PetFoodArr)
        {
            if (food.m_FoodId == foodId)
            {
                return food;
            }
        }
        return null;
    }

    public Item GetPetFoodItem(PetFood food)
    {
        return ItemManager.instance.GetItem(food.m_ItemId);
    }

    /// <summary>
    /// 宠物在该等级喂养一次需要的食物, 配置格式为 食物物品ID_数量
    /// </summary>
    public FoodPack GetPetFoodPack(int petId, int level)
    {
        // Entries are comma separated and chosen by 1-based level. For "40_2,41_3", level 2 gives
        // item 40? No: level 2 reads "41_3", giving item 41 and count 3. Level must be at least 1.
        string[] packs = GetPetConfig(petId).m_FoodPackByLevel.Split(',');
        string[] pack = packs[level - 1].Trim().Split('_');
        return new FoodPack(int.Parse(pack[0]), int.Parse(pack[1]));
    }

    /// <summary>
    /// 喂养当前宠物: 消耗食物, 增加经验, 经验满了升级
    /// </summary>
    public FeedResult FeedCurrentPet()
    {
        int petId = GetSelectedPetId();
        PetAttribute attr = GetPetAttribute(petId);
        int level = GetPetItem(petId).Level;
        // Checks run before any food is spent: the absolute cap first, then the cap of the current
        // evolution stage.
        if (level >= attr.GetMaxLevel())
        {
            return FeedResult.ReachToMaxLevel;
        }
        int levelLimit = GetLevelLimit(attr);
        if (level >= levelLimit)
        {
            return FeedResult.EvoLimited;
        }
        FoodPack foodPack = GetPetFoodPack(petId, level);
        // Food is consumed before experience is added; a failed UseItem leaves exp and level
        // unchanged.
        if (!UseItem(foodPack.mFood.m_ItemId, foodPack.mCount))
        {
            return FeedResult.InsufficientFood;
        }
        attr.m_Exp += foodPack.mFood.m_Exp * foodPack.mCount;
        string[] exps = attr.m_Config.m_StrExpByLevel.Split(',');
        int newLevel = level;
        // Each entry of the comma-separated list is the exp needed to leave level n, at index n-1,
        // and leftover exp carries over. For example, level 3, limit 5, gain 250, needs 100 then
        // 120: 250→150 at level 4, 150→30 at level 5, then the limit stops the loop with 30 kept.
        while (newLevel < levelLimit && attr.m_Exp >= int.Parse(exps[newLevel - 1]))
        {
            attr.m_Exp -= int.Parse(exps[newLevel - 1]);
            newLevel++;
        }
        if (newLevel != level)
        {
            // Level is only written when it changed, but the attribute is saved either way so the
            // added exp persists.
            attr.Level = newLevel;
        }
        attr.Save();
        return FeedResult.Success;
    }

    // 当前进化等级下可以达到的最高等级
    private int GetLevelLimit(PetAttribute attr)
    {
        // Before the last evolution the cap is the current stage's evolution target, never above
        // the max level; after it, only the max level applies.
        if (attr.m_EvoLevel < attr.GetMaxEvoLevel())
        {
            return Mathf.Min(attr.GetEvoTargetLevel(attr.m_EvoLevel), attr.GetMaxLevel());
        }
        return attr.GetMaxLevel();
    }
    #endregion

    #region 等级和进化
    /// <summary>
    /// Sets the selected pet's level directly, with no food, exp or cap checks.
    /// </summary>
    public void CurPetLevelUpTo(int level)
    {
        PetAttribute attr = GetPetAttribute(GetSelectedPetId());
        attr.Level = level;
        attr.Save();
    }

    /// <summary>
    /// 等级和进化都到了最高
    /// </summary>
    public bool IsPetMaxLevel(int petId)
    {
        PetAttribute attr = GetPetAttribute(petId);
        // Both conditions are needed: a pet at max level but not fully evolved still returns
        // false.
        return GetPetItem(petId).Level >= attr.GetMaxLevel() && attr.m_EvoLevel >= attr.GetMaxEvoLevel();
    }

    /// <summary>
    /// 等级到了当前进化的要求, 可以进化
    /// </summary>
    public bool IsPetEvolvable(int petId)
    {
        PetAttribute attr = GetPetAttribute(petId);
        // Only checks level against the current stage's target; fragment cost is handled by
        // PetEvolve.
        return attr.m_EvoLevel < attr.GetMaxEvoLevel() && GetPetItem(petId).Level >= attr.GetEvoTargetLevel(attr.m_EvoLevel);
    }

    /// <summary>
    /// 下一次进化的要求: 进化等级_需要的宠物等级_需要的碎片数量, 已经最高时为null
    /// </summary>
    public PetEvolutionData GetNextPetEvoData(int petId, int evoLevel)
    {
        PetAttribute attr = GetPetAttribute(petId);
        if (evoLevel >= attr.GetMaxEvoLevel())
        {
            return null;
        }
        // The price list is read with evoLevel - 1, so evolution levels here start at 1: level 1
        // reads the first price.
        string[] counts = attr.m_Config.m_StrEvolutionLevelPrice.Split(',');
        return new PetEvolutionData(evoLevel + 1, attr.GetEvoTargetLevel(evoLevel), int.Parse(counts[evoLevel - 1]));
    }

    /// <summary>
    /// 进化: 普通进化消耗碎片, 高级进化(已经付费)不消耗
    /// </summary>
    public EvoResult PetEvolve(int petId, EvoMode mode)
    {
        PetAttribute attr = GetPetAttribute(petId);
        PetEvolutionData evoData = GetNextPetEvoData(petId, attr.m_EvoLevel);
        // Qualification is checked before anything is spent, so a failed check costs no fragments.
        if (evoData == null || GetPetItem(petId).Level < evoData.m_RequiredLevel)
        {
            return EvoResult.NonQualified;
        }
        // Only EvoMode.Normal spends upgrade fragments; any other mode evolves without a charge.
        if (mode == EvoMode.Normal && !UseItem(attr.m_Config.upgradeFragmentId, evoData.m_RequiredCount))
        {
            return EvoResult.InsufficientPet;
        }
        // Advances exactly one stage per call.
        attr.m_EvoLevel = evoData.m_EvolutionLevel;
        OnPetEvolved(attr);
        return EvoResult.Success;
    }

    /// <summary>
    /// 直接进化到最高级
    /// </summary>
    public EvoResult PetEvolveToMax(int petId)
    {
        PetAttribute attr = GetPetAttribute(petId);
        int maxEvoLevel = attr.GetMaxEvoLevel();
        // The level required by the last stage is the target of stage max - 1; the pet is lifted
        // to it if lower, and no fragments are used.
        int requiredLevel = attr.GetEvoTargetLevel(maxEvoLevel - 1);
        if (GetPetItem(petId).Level < requiredLevel)
        {
            attr.Level = requiredLevel;
        }
        attr.m_EvoLevel = maxEvoLevel;
        OnPetEvolved(attr);
        return EvoResult.Success;
    }

    private void OnPetEvolved(PetAttribute attr)
    {
        // Saves before dispatching, so listeners that read the pet see the stored state. The event
        // carries the item ID.
        attr.Save();
        PetUpgradeChangeEvent e = new PetUpgradeChangeEvent(attr.m_Config.m_PetId);
        GameEventDispatcher.dispatcherEvent("PetUpgradeChangeEventTag", e);
    }

    /// <summary>
    /// 进化后的文字描述, 配置以$分隔, 第一项是进化到2级
    /// </summary>
    public string GetPetEvoDescription(int petId, int evoLevel)
    {
        string[] descriptions = GetPetConfig(petId).m_DescriptionOnEvo.Split('$');
        // Evolution level 2 maps to the first entry; levels below 2 or past the list return an
        // empty string.
        int index = evoLevel - 2;
        if (index >= 0 && index < descriptions.Length)
        {
            return descriptions[index].Trim();
        }
        return "";
    }

    /// <summary>
    /// 开蛋后宠物长大一岁
    /// </summary>
    public void UpdatePetAge(PetAttribute attr)
    {
        // Increments the age by one and saves at once.
        attr.m_Age++;
        attr.Save();
    }
    #endregion
}
