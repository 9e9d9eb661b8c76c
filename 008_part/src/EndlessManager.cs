/*
 * Runs a persistent singleton that loads four config tables in Awake and splits them into typed
 * lists. It then answers queries about endless-mode bosses, clear-reward chests, in-game gift
 * packs and a rebuild plan. Player counters such as boss kills, the daily kill count, the gift
 * index and the build level are read and written through PlayerUtils under fixed string keys, so
 * they survive restarts. Display switches combine inspector flags with a comma-separated server
 * parameter. Every query method depends on loadConfigs having run first, because all lists and the
 * boss distance array are built there.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EndlessManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so it is valid only after this component has awakened; a second instance's
    /// Awake overwrites it.
    /// </summary>
    public static EndlessManager instance;

    [UniName("无尽入口")]
    public bool ShowEnter = false;

    /// <summary>
    /// When true, IsPushChests returns true without reading the server parameter.
    /// </summary>
    [UniName("关卡模式推送通关奖励(宝箱)")]
    public bool PushChests = true;
    /// <summary>
    /// When true, both IsShowGameChest and IsShowSpeedUpGift return true without reading the server
    /// parameter.
    /// </summary>
    [UniName("游戏内宝箱礼包")]
    public bool ShowGameChest = false; 
    [UniName("加速时倒计时礼包")]
    public bool SpeedUpGift = false;
    [UniName("重建入口")]
    public bool ShowRebuildEnter = false;

    void Awake()
    {
        instance = this;
        // Unity runs every Awake in a loaded scene before any Start, so the lists exist before
        // other objects' Start methods can query them.
        loadConfigs();
    }

    void Start()
    {
        // Keeps the manager and its loaded lists alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    List<EndlessBossConfig> bossConfigs;
    List<ChestRewardConfig> ChestConfigs;
    List<LevelChestGiftConfig> GiftConfigs;
    /// <summary>
    /// Filled by loadConfigs from GiftConfigs by Type: 0 goes to TypeAList, 1 to TypeBList, and any
    /// other value to TypeCList.
    /// </summary>
    List<LevelChestGiftConfig> TypeAList;
    List<LevelChestGiftConfig> TypeBList;
    List<LevelChestGiftConfig> TypeCList;

    List<RebuildPlanConfig> buildConfigs;
    /// <summary>
    /// Filled by loadConfigs: BuildType 1 goes to buildTypeAList, and every other value goes to
    /// buildTypeBList.
    /// </summary>
    List<RebuildPlanConfig> buildTypeAList;
    List<RebuildPlanConfig> buildTypeBList;

    /// <summary>
    /// Reads each table through FileUtil, then calls InitData on every entry so its reward strings
    /// are parsed into Item lists before any getter uses them. Each derived list and the distance
    /// array is newly allocated, so running this again rebuilds them instead of appending.
    /// </summary>
    void loadConfigs()
    {
        // If FileUtil invokes loadCfgCallback with one of these four names, this whole method runs
        // again and rebuilds everything together.
        FileUtil.loadConfig("EndlessBossConfig", ref bossConfigs, loadCfgCallback);
        FileUtil.loadConfig("ChestRewardConfig", ref ChestConfigs, loadCfgCallback);
        FileUtil.loadConfig("LevelChestGiftConfig", ref GiftConfigs, loadCfgCallback);
        FileUtil.loadConfig("RebuildPlanConfig", ref buildConfigs, loadCfgCallback);

        // BossDistances mirrors bossConfigs by index; for example, three bosses give an array of
        // length 3, and BossDistances[1] comes from the second config.
        BossDistances = new float[bossConfigs.Count];
        for (int i = 0; i < bossConfigs.Count; i++)
        {
            bossConfigs[i].InitData();
            BossDistances[i] = bossConfigs[i].BossDistance;
        }

        foreach (ChestRewardConfig cfg in ChestConfigs)
        {
            cfg.InitData();
        }

        TypeAList = new List<LevelChestGiftConfig>();
        TypeBList = new List<LevelChestGiftConfig>();
        TypeCList = new List<LevelChestGiftConfig>();
        foreach (LevelChestGiftConfig cfg in GiftConfigs)
        {
            cfg.InitData();
            if (cfg.Type == 0)
                TypeAList.Add(cfg);
            else if (cfg.Type == 1)
                TypeBList.Add(cfg);
            else
                TypeCList.Add(cfg);
        }

        buildTypeAList = new List<RebuildPlanConfig>();
        buildTypeBList = new List<RebuildPlanConfig>();
        foreach (RebuildPlanConfig cfg in buildConfigs)
        {
            cfg.InitData();
            if (cfg.BuildType == 1)
            {
                buildTypeAList.Add(cfg);
            }
            else
            {
                buildTypeBList.Add(cfg);
            }
        }
    }

    /// <summary>
    /// Any one of the four table names triggers a full reload; other names are ignored.
    /// </summary>
    void loadCfgCallback(string cfgName)
    {
        if (cfgName == "EndlessBossConfig"
           || cfgName == "ChestRewardConfig"
           || cfgName == "LevelChestGiftConfig"
           || cfgName == "RebuildPlanConfig")
        {
            loadConfigs();
        }
    }

    #region 第三方数据请求
    private bool showDailyRewardFlag = false;
    /// <summary>
    /// Daily counter: the getter returns the saved count only when the saved date is today's
    /// calendar day and returns 0 otherwise, so the count resets at midnight without a write. The
    /// setter saves the value and stamps today's date.
    /// </summary>
    public int KillEnemyCount
    {
        get
        {
            DateTime saveDay = RefreshKillCountTime;
            DateTime value = DateTime.Now;
            int count = 0;
            if (value.Year == saveDay.Year
               && value.Month == saveDay.Month
               && value.Day == saveDay.Day)
            {
                count = PlayerUtils.GetInt("KillEnemyCount", 0);
            }
            return count;
        }
        set
        {
            PlayerUtils.Save("KillEnemyCount", value);
            RefreshKillCountTime = DateTime.Now;
        }
    }

    /// <summary>
    /// The date is stored as a short date string and parsed back with DateTime.Parse. With nothing
    /// saved, the default is DateTime.MinValue's short date, which never equals today, so
    /// KillEnemyCount reads 0.
    /// </summary>
    private DateTime RefreshKillCountTime
    {
        get
        {
            string key = "RefreshKillCountTime";
            string saveStr = PlayerUtils.GetString(key, DateTime.MinValue.ToShortDateString());
            return DateTime.Parse(saveStr);
        }
        set
        {
            PlayerUtils.Save("RefreshKillCountTime", value.ToShortDateString());
        }
    }

    /// <summary>
    /// Plain accessor over a field held only in memory, so it starts false on every run.
    /// </summary>
    public bool ShowDailyReward
    {
        get
        {
            return showDailyRewardFlag;
        }
        set
        {
            showDailyRewardFlag = value;
        }
    }
    #endregion

    #region tip
    /// <summary>
    /// Returns true until the tip is marked as seen. The setter ignores its value and always stores
    /// 1, so any assignment makes the getter return false from then on.
    /// </summary>
    public bool EndlessTipsFlag
    {
        get
        {
            return PlayerUtils.GetInt("EndlessTipsFlag", 0) == 0;
        }
        set
        {
            PlayerUtils.Save("EndlessTipsFlag", 1);
        }
    }
    #endregion

    #region BossConfig

    /// <summary>
    ///  获取Boss数量
    /// </summary>
    public int GetBossCount()
    {
        return bossConfigs.Count;
    }
    /// <summary>
    ///  根据Id获取Boss配置文件
    /// </summary>
    public EndlessBossConfig GetBossCfgById(int bossId)
    {
        foreach (EndlessBossConfig cfg in bossConfigs)
        {
            if (cfg.BossId == bossId)
            {
                return cfg;
            }
        }
        return null;
    }
    /// <summary>
    ///  返回Boss奖励
    /// </summary>
    public Item GetBossReward(int bossId)
    {
        int count = getKillBossCount(bossId);
        EndlessBossConfig cfg = GetBossCfgById(bossId);
        return cfg.GetCurReward(count);
    }
    /// <summary>
    ///  更新Boss击杀奖励次数
    /// </summary>
    public void UpdateKillBossCount(int bossId)
    {
        // The key is "KillBossCount__" plus the id, so boss 2 uses KillBossCount__2; each call
        // adds one.
        int count = getKillBossCount(bossId);
        PlayerUtils.Save("KillBossCount__" + bossId, count + 1);
    }

    private int getKillBossCount(int bossId)
    {
        return PlayerUtils.GetInt("KillBossCount__" + bossId, 0);
    }

    /// <summary>
    /// After a reset, GetBossReward starts again from the first normal reward.
    /// </summary>
    public void ResetKillBossCount(int bossId)
    {
        PlayerUtils.Save("KillBossCount__" + bossId, 0);
    }

    float[] BossDistances;

    /// <summary>
    /// Any out-of-range index, negative or too large, is clamped to the last entry. With 3 entries,
    /// index 5 or -1 both return BossDistances[2].
    /// </summary>
    public float GetBossDistance(int index)
    {
        if(index<0||index>=BossDistances.Length)
            index = BossDistances.Length - 1;
        return BossDistances[index];
    }
    #endregion

    #region 推送通关奖励
    /// <summary>
    ///  获取默认奖励
    /// </summary>
    public List<Item> GetPushChestRewards()
    {
        int index = UnityEngine.Random.Range(0, ChestConfigs.Count);
        List<Item> checkList = new List<Item>();

        List<Item> rewards = ChestConfigs[index].GetNormalRewards();
        Item viprewards = ChestConfigs[index].GetVIPReward();
        for (int i = 0; i < 6; i++)
        {
            checkList.Add(rewards[i]);
        }
        checkList.Add(viprewards);

        return checkList;
    }

    /// <summary>
    /// The inspector flag short-circuits; otherwise the server parameter decides.
    /// </summary>
    public bool IsPushChests()
    {
        if (PushChests) return true;
        return checkServerValue(ChestServerInfo.显示通关奖励宝箱);
    }

    public bool IsShowSpeedUpGift()
    {
        if (ShowGameChest) return true;
        return checkServerValue(ChestServerInfo.显示加速带倒计时礼包);
    }

    public bool IsShowGameChest()
    {
        if (ShowGameChest) return true;
        return checkServerValue(ChestServerInfo.显示游戏内宝箱);
    }

    /// <summary>
    /// Reads the server parameter ATMPushChestInfo as comma-separated integers and returns true
    /// when any entry equals the enum member's numeric value. For example, "1,3" matches members
    /// whose values are 1 or 3. A missing or empty parameter returns false, and a non-numeric entry
    /// makes int.Parse throw.
    /// </summary>
    private bool checkServerValue(ChestServerInfo serverInfo)
    {
        bool flag = false;
        string serverInfos = ServerData.GetStringParam("ATMPushChestInfo");
        if (string.IsNullOrEmpty(serverInfos))
            return false;

        string[] infos = serverInfos.Split(',');
        for (int i = 0; i < infos.Length; i++)
        {
            if (int.Parse(infos[i]) == (int)serverInfo)
            {
                flag = true;
                break;
            }
        }

        return flag;
    }
    #endregion

    #region 推送宝箱
    /// <summary>
    /// Saved progress through TypeAList. The setter caps the value at TypeAList.Count, one past the
    /// last entry, which GetChestGiftCfg treats as finished. For example, with 5 entries, setting 9
    /// saves 5.
    /// </summary>
    public int LevelChestGiftIndex
    {
        get
        {
            return PlayerUtils.GetInt("LevelChestGiftIndex", 0);
        }
        set
        {
            if (value >= TypeAList.Count) value = TypeAList.Count;
            PlayerUtils.Save("LevelChestGiftIndex", value);
        }
    }

    /// <summary>
    /// An index below TypeAList.Count returns that A entry, so A gifts are offered in list order;
    /// once they are used up, each call picks a B or C gift through checkGiftCfg.
    /// </summary>
    public LevelChestGiftConfig GetChestGiftCfg(int index)
    {
        LevelChestGiftConfig cfg = new LevelChestGiftConfig();
        if (index < TypeAList.Count)
        {
            cfg = TypeAList[index];
        }
        else
        {
            cfg = checkGiftCfg();
        }
        return cfg;
    }

    /// <summary>
    /// Searches all gift configs whatever their Type; returns null when no GiftID matches.
    /// </summary>
    public LevelChestGiftConfig GetChestGiftCfgByID(int giftID)
    {
        foreach (LevelChestGiftConfig cfg in GiftConfigs)
        {
            if (cfg.GiftID == giftID)
            {
                return cfg;
            }
        }
        return null;
    }


    /// <summary>
    /// Collects TypeBList entries whose GiftID matches one of the six ChestGiftIDs cases and whose
    /// condition currently holds; a B entry with any other ID is never a candidate. The three VIP
    /// cases require VIP levels 0, 1 and 2 respectively, so at most one of them qualifies at a
    /// time.
    /// </summary>
    private LevelChestGiftConfig checkGiftCfg()
    {
        List<LevelChestGiftConfig> checkList = new List<LevelChestGiftConfig>();

        foreach (LevelChestGiftConfig cfg in TypeBList)
        {
            switch ((ChestGiftIDs)cfg.GiftID)
            {
                case ChestGiftIDs.奥特曼家族:
                    if (!RoleManager.instance.IsAllRoleUnlock() && !RoleManager.instance.IsRoleGiftHasBuy())
                    {
                        checkList.Add(cfg);
                    }
                    break;
                case ChestGiftIDs.武器大礼包:
                    if (!RoleWeaponManager.instance.IsAllWeaponGot() && !RoleWeaponManager.instance.IsWeaponGiftHasBuy())
                    {
                        checkList.Add(cfg);
                    }
                    break;
                case ChestGiftIDs.宠物大礼包:
                    if (!PetManager.SharedPetManager().IsAllPetGot())
                    {
                        checkList.Add(cfg);
                    }
                    break;
                case ChestGiftIDs.黄金VIP:
                    if (VipManager.instance.getVipLevel() == 0)
                    {
                        checkList.Add(cfg);
                    }
                    break;
                case ChestGiftIDs.白金VIP:
                    if (VipManager.instance.getVipLevel() == 1)
                    {
                        checkList.Add(cfg);
                    }
                    break;
                case ChestGiftIDs.钻石VIP:
                    if (VipManager.instance.getVipLevel() == 2)
                    {
                        checkList.Add(cfg);
                    }
                    break;
            }
        }

        LevelChestGiftConfig resCfg = new LevelChestGiftConfig();
        // Picks uniformly among the qualifying B gifts. If none qualify, it picks a random C gift;
        // if TypeCList is also empty, the indexing throws.
        if (checkList.Count > 0)
        {
            int radomIndex = UnityEngine.Random.Range(0, checkList.Count);
            resCfg = checkList[radomIndex];
        }
        else//B类礼包购买完了，随机C类
        {
            int radomIndex = UnityEngine.Random.Range(0, TypeCList.Count);
            resCfg = TypeCList[radomIndex];
        }
        return resCfg;
    }

    /// <summary>
    /// The setter ignores its value and always stores 1, so once assigned, the flag reads true
    /// permanently.
    /// </summary>
    public bool IsGet2RMBGift
    {
        get
        {
            return PlayerUtils.GetInt("IsGet2RMBGift", 0) == 1;
        }
        set
        {
            PlayerUtils.Save("IsGet2RMBGift", 1);
        }
    }
    #endregion

    #region 重建光之国
    /// <summary>
    /// Persisted under HomeRebuildLevel; any value above 0 switches GetBuildCfg to the first
    /// non-type-1 plan.
    /// </summary>
    public int BuildLevel
    {
        get
        {
            return PlayerUtils.GetInt("HomeRebuildLevel", 0);
        }
        set
        {
            PlayerUtils.Save("HomeRebuildLevel", value);
        }
    }

    public int BuildCount
    {
        get
        {
            return PlayerUtils.GetInt("HomeRebuildCount", 0);
        }
        set
        {
            PlayerUtils.Save("HomeRebuildCount", value);
        }
    }

    /// <summary>
    /// At BuildLevel 0 or below, returns the type-1 plan whose PlanId equals index + 1 (index 0
    /// gives PlanId 1), or null if there is none. At any level above 0, it returns
    /// buildTypeBList[0] regardless of index.
    /// </summary>
    public RebuildPlanConfig GetBuildCfg(int index)
    {
        RebuildPlanConfig resCfg = null;
        if (BuildLevel > 0)
        {
            resCfg = buildTypeBList[0];
        }
        else
        {
            int checkId = index + 1;
            foreach (RebuildPlanConfig cfg in buildTypeAList)
            {
                if (cfg.PlanId == checkId)
                {
                    resCfg = cfg;
                    break;
                }
            }
        }
        return resCfg;
    }

    /// <summary>
    /// Returns the type-1 plan's BuildPercent by list position. Once buildIndex reaches the list's
    /// count it returns 1.0; for example, with five plans, index 5 gives 1.0.
    /// </summary>
    public float GetBuildPercent(int buildIndex)
    {
        float resPer = 1.0f;
        if (buildIndex < buildTypeAList.Count)
        {
            resPer = buildTypeAList[buildIndex].BuildPercent;
        }
        return resPer;
    }
    #endregion

    /// <summary>
    /// Checked in order: iOS always returns false, then an IsGeneralControl value of 1 forces false
    /// and 0 forces true, and any other value defers to the SDK's UseValidateUI.
    /// </summary>
    public bool IsShowValidateUI()
    {
        if (DataController.IsIos) return false;
        if (DataController.instance.IsGeneralControl() == 1) return false;
        if (DataController.instance.IsGeneralControl() == 0) return true;
        return AldeniaManager.instance.aldeniaSDK.UseValidateUI();
    }

    #region 创建本地配置
    /// <summary>
    /// Editor context-menu helpers that write sample tables through FileUtil.writeConfigToFile,
    /// under the same names loadConfigs reads.
    /// </summary>
    [ContextMenu("创建Boss配置表")]
    public void CreateBossCfg()
    {
        // This local list shadows the bossConfigs field, so the loaded configs stay untouched.
        List<EndlessBossConfig> bossConfigs = new List<EndlessBossConfig>();
        for (int i = 0; i < 3; i++)
        {
            EndlessBossConfig cfg = new EndlessBossConfig();
            cfg.BossId = i + 1;
            cfg.BossName = "Boss名称--" + (i + 1);
            cfg.BossIcon = "PET1";
            cfg.BossDistance = 1000.0f;
            cfg.PetId = 31;
            cfg.PetFragmentId = 1040;
            cfg.NormalRewards = "1040_1,1040_2,1040_3";
            cfg.RandomRewards = "1_2,1_4,1_6,1_8";
            bossConfigs.Add(cfg);
        }
        FileUtil.writeConfigToFile("EndlessBossConfig", bossConfigs);
    }

    [ContextMenu("创建开箱子奖励配置表")]
    public void CreateChestRewardCfg()
    {
        List<ChestRewardConfig> rewardConfigs = new List<ChestRewardConfig>();
        // Writes three chests, each with six normal rewards and one VIP reward, which is what
        // GetPushChestRewards indexes.
        for (int i = 0; i < 3; i++)
        {
            ChestRewardConfig cfg = new ChestRewardConfig();
            cfg.NormalRewards = "2_100,2_100,2_100,2_100,2_100,2_100";
            cfg.VIPReward = "1_10";
            rewardConfigs.Add(cfg);
        }
        FileUtil.writeConfigToFile("ChestRewardConfig", rewardConfigs);
    }

    [ContextMenu("创建游戏内宝箱礼包配置表")]
    public void CreateLevelChestCfg()
    {
        List<LevelChestGiftConfig> configs = new List<LevelChestGiftConfig>();

        for (int i = 0; i < 10; i++)
        {
            LevelChestGiftConfig cfg = new LevelChestGiftConfig();
            cfg.GiftID = i + 1;
            // The first seven entries get Type 1 and the rest Type 2. With no Type 0 entries,
            // TypeAList is empty after loading, so GetChestGiftCfg goes straight to checkGiftCfg.
            cfg.Type = i < 7 ? 1 : 2;
            cfg.Rewards = "1_10,2_100";
            cfg.PriceId = 0;
            cfg.TitleIconName = "Gift_Title";
            cfg.GiftName = "礼包名称";
            configs.Add(cfg);
        }
        FileUtil.writeConfigToFile("LevelChestGiftConfig", configs);
    }

    [ContextMenu("创建重建光之国配置表")]
    public void CreateRebuildCfg()
    {
        List<RebuildPlanConfig> cfgs = new List<RebuildPlanConfig>();
        for (int i = 0; i < 6; i++)
        {
            RebuildPlanConfig cfg = new RebuildPlanConfig();
            cfg.PlanId = i + 1;
            // The first five plans are BuildType 1 with BuildPercent 0.2, 0.4, 0.6, 0.8 and 1.0;
            // the sixth is type 2 and becomes buildTypeBList[0].
            cfg.BuildType = (i < 5) ? 1 : 2;
            cfg.BuildMaterials = "1600_1,1601_1,1602_1";
            cfg.BuildPercent = 0.2f * (i + 1);
            cfg.BuildRewards = "2_100";
            cfgs.Add(cfg);
        }
        FileUtil.writeConfigToFile("RebuildPlanConfig", cfgs);
    }
    #endregion
}

#region Boss类型配置
/// <summary>
/// One boss row as read from the config table; InitData must run before GetCurReward to parse the
/// reward strings into Item lists.
/// </summary>
public class EndlessBossConfig
{
    public int BossId;
    public String BossName;
    public String BossIcon;
    public float BossDistance;
    public int PetId;
    public int PetFragmentId;
    public String NormalRewards;
    public String RandomRewards;

    public void InitData()
    {
        normalRewards = ConfigAnalyse.ChangeStringToItems(NormalRewards);
        randomRewards = ConfigAnalyse.ChangeStringToItems(RandomRewards);
    }

    List<Item> normalRewards = new List<Item>();
    List<Item> randomRewards = new List<Item>();

    /// <summary>
    /// An rIndex below the normal reward count returns normalRewards[rIndex]; at or beyond that
    /// count, it picks uniformly from randomRewards. The sample "1040_1,1040_2,1040_3" gives fixed
    /// rewards for counts 0 to 2, then random ones.
    /// </summary>
    public Item GetCurReward(int rIndex)
    {
        if (rIndex < normalRewards.Count)
        {
            return normalRewards[rIndex];
        }
        else
        {
            int index = UnityEngine.Random.Range(0, randomRewards.Count);
            return randomRewards[index];
        }
    }
}
/// <summary>
/// Pairs a world position with a damage number.
/// </summary>
public class BossHurtInfo
{
    public Vector3 ShowWorldPos;
    public int HurtNum;
}
#endregion

#region 宝箱
/// <summary>
/// One chest's reward set; InitData parses both strings, and GetPushChestRewards uses six normal
/// rewards plus one VIP reward from it.
/// </summary>
public class ChestRewardConfig
{
    public string NormalRewards;
    public string VIPReward;

    public void InitData()
    {
        normals = ConfigAnalyse.ChangeStringToItems(NormalRewards);
        vips = ConfigAnalyse.ChangeStringToItems(VIPReward);
    }

    List<Item> normals = new List<Item>();
    List<Item> vips = new List<Item>();

    public List<Item> GetNormalRewards()
    {
        return normals;
    }

    public Item GetVIPReward()
    {
        // Only the first parsed VIP item is used; if VIPReward parses to an empty list, this
        // throws.
        return vips[0];
    }
}
#endregion

#region open gift
/// <summary>
/// One gift pack row; loadConfigs sorts it by Type into the A, B or C list, and GetRewards returns
/// the parsed Rewards string.
/// </summary>
public class LevelChestGiftConfig
{
    public int GiftID;
    public int Type;
    public string Rewards;
    public int PriceId;
    public string TitleIconName;
    public string GiftName;

    List<Item> rList = new List<Item>();
    public void InitData()
    {
        rList = ConfigAnalyse.ChangeStringToItems(Rewards);
    }
    public List<Item> GetRewards()
    {
        return rList;
    }
}
#endregion

#region 重建光之国

public class RebuildPlanConfig
{
    public int PlanId;
    public int BuildType;
    public string BuildMaterials;
    public float BuildPercent;
    public string BuildRewards; 
    /// <summary>
    /// These fields have no initializer, so both getters return null until InitData runs.
    /// </summary>
    private List<Item> buildMats;
    private List<Item> buildRewards;

    public void InitData()
    {
        buildMats = ConfigAnalyse.ChangeStringToItems(BuildMaterials);
        buildRewards = ConfigAnalyse.ChangeStringToItems(BuildRewards);
    }

    public List<Item> GetBuildMats()
    {
        return buildMats;
    }

    public List<Item> GetBuildRewards()
    {
        return buildRewards;
    }

}
#endregion
