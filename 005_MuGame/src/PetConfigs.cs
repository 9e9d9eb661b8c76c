/*
 * Holds the pet tables and fills each one from its config file through FileUtil.loadConfig, with
 * no reload callback and external copies preferred.
 */
using System.Collections.Generic;

/// <summary>
/// 宠物的配置表: 宠物、食物、加成、技能、等级, 各自来自一个配置文件
/// </summary>
public class PetConfigs
{
    /// <summary>
    /// The tables start empty, so a config that is absent or fails to parse leaves an empty table
    /// rather than null.
    /// </summary>
    public List<PetConfig> m_PetConfigArr = new List<PetConfig>();
    public PetFood[] m_PetFoodArr = new PetFood[0];
    public PetBuff[] m_PetBuffArr = new PetBuff[0];
    public PetSkill[] m_PetSkillArr = new PetSkill[0];
    public PetLevel[] m_PetLevelArr = new PetLevel[0];

    // 宠物的总数
    public int m_TotalPetCount;

    public void Load()
    {
        FileUtil.loadConfig("petConfig", ref m_PetConfigArr, null, false);
        FileUtil.loadConfig("petFoodConfig", ref m_PetFoodArr, null, false);
        FileUtil.loadConfig("petBuffConfig", ref m_PetBuffArr, null, false);
        FileUtil.loadConfig("petSkillConfig", ref m_PetSkillArr, null, false);
        FileUtil.loadConfig("petLevelConfig", ref m_PetLevelArr, null, false);
        // Counted after loading, so it reflects the loaded petConfig list.
        m_TotalPetCount = m_PetConfigArr.Count;
    }
}
