/*
 * Holds one weapon's imbue row: one-key price ID, and experience and damage lists. ParseData turns
 * the strings into arrays. GetBuffDamage and GetBuffExpOfLevel map an imbue level to a clamped
 * index, so out-of-range levels read the first or last entry.
 */
using System;

[Serializable]
public class WeaponBuffConfig
{
    //武器附魔配置
    public int RoleWeaponID;            //对应武器的ID
    public int OneKeyPriceId;           //一键附魔所消耗的道具
    public string ExpOfLevel;           //附魔成功后可获得的经验
    public string Damage;               //武器上限伤害提升

    private int[] expOfLevels;
    private int[] damages;

    public void ParseData()
    {
        ConfigAnalyse.StrToIntArry(ExpOfLevel, ref expOfLevels);
        ConfigAnalyse.StrToIntArry(Damage, ref damages);
    }

    /// <summary>
    /// Receives imbue level + 1. With 4 entries, imbue 1 gives index 0, imbue 4 gives index 3, and
    /// imbue 5 (argument 6) clamps to 3.
    /// </summary>
    private int getArryIndexOfLevel(int imbueLevel)
    {
        int index = 0;
        if (imbueLevel < 2)
        {
            index = 0;
        }
        else if (imbueLevel - 1 > expOfLevels.Length)
        {
            index = expOfLevels.Length - 1;
        }
        else
        {
            index = imbueLevel - 2;
        }
        return index;
    }

    /// <summary>
    /// Maps level 1 to index 0. With 5 entries, level 5 gives index 4, and any level of 0 or below
    /// gives index 0.
    /// </summary>
    private int getArryIndexOfDamage(int imbueLevel)
    {
        int index;
        if (imbueLevel <= 0)
        {
            index = 0;
        }
        else if (imbueLevel >= damages.Length)
        {
            index = damages.Length - 1;
        }
        else
        {
            index = imbueLevel - 1;
        }
        return index;
    }

    public int GetBuffExpOfLevel(int imbueLevel)
    {
        return expOfLevels[getArryIndexOfLevel(imbueLevel + 1)];
    }

    public int GetBuffDamage(int imbueLevel)
    {
        return damages[getArryIndexOfDamage(imbueLevel)];
    }
}
