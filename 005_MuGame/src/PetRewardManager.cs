/*
 * Builds the egg-opening data at startup and drives the opening of an egg. Initialize parses
 * openEggConfig into three OpenEggInfo entries of price ids and item and rate lists, then attaches
 * three reward-pack lists from separate config files, all kept in one OpenEggData. OpenEgg records
 * the pet's item and updates its age, then fires the callback at once if the pet model is loaded.
 * Otherwise it waits for PetModelManager's LoadPetAsset download before firing it. Three static
 * properties keep pack indices in player prefs with fixed offsets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 宝箱奖励管理器
/// </summary>
public class PetRewardManager : MonoBehaviour {
    private static PetRewardManager m_Instance;

    /// <summary>
    /// 开蛋数据
    /// </summary>
    OpenEggData m_OpenEggData;

    public void Awake() {
        m_Instance = this;
    }

    public static PetRewardManager SharedPetRewardManager() {
        return m_Instance;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize() {
        // Order matters: InitOpenEggConfig replaces this object with a new one, and the three Load
        // methods then write their lists into that replacement.
        m_OpenEggData = new OpenEggData();
        InitOpenEggConfig();
        LoadEggRewardResult();
        LoadRoleEggRewardResult();
        LoadEvolveRewardResult();
    }
    /// <summary>
    /// 初始化开蛋配置
    /// </summary>
    void InitOpenEggConfig() {
        OpenEggConfig config = new OpenEggConfig();
        FileUtil.loadConfig<OpenEggConfig>("openEggConfig", ref config, null);
        m_OpenEggData = new OpenEggData();
        m_OpenEggData.mEvolveInfo = new OpenEggInfo();
        m_OpenEggData.mRole = new OpenEggInfo();
        m_OpenEggData.mPet = new OpenEggInfo();
        // The normal egg settings fill mRole, super egg fills mPet, and evolve egg fills
        // mEvolveInfo.
        ParseOpenEggInfo(config.normalEggPrice, config.normalEggItems, ref m_OpenEggData.mRole);
        ParseOpenEggInfo(config.superEggPrice, config.superEggItems, ref m_OpenEggData.mPet);
        ParseOpenEggInfo(config.evolveEggPrice, config.evolveEggItems, ref m_OpenEggData.mEvolveInfo);
    }
    /// <summary>
    /// 开蛋数据解析
    /// </summary>
    /// <param name="priceStr"></param>
    /// <param name="items"></param>
    /// <param name="info"></param>
    void ParseOpenEggInfo(string priceStr, string items, ref OpenEggInfo info) {
       
        // The ref target is replaced, so the OpenEggInfo created by the caller is discarded.
        info = new OpenEggInfo();
        string[] normalArr = priceStr.Split(',');
        info.configNormalId = int.Parse(normalArr[0]);
        info.configSuperId = int.Parse(normalArr[1]);
        string[] arr = items.Split(',');
        info.EggItems = new Item[arr.Length];
        info.EggRate = new int[arr.Length];
        for (int i = 0; i < arr.Length; i++) {
            string[] smallArr = arr[i].Split('_');
            info.EggItems[i] = PetManager.SharedPetManager().CloneItem(int.Parse(smallArr[0]), int.Parse(smallArr[1]));
            info.EggRate[i] = int.Parse(smallArr[2]);
        }
    }
    /// <summary>
    /// 获取开蛋数据
    /// </summary>
    /// <returns></returns>
    public OpenEggData GetOpenEggData() {
        return m_OpenEggData;
    }
    /// <summary>
    /// 初始化开蛋奖励配置
    /// </summary>
    public void LoadEggRewardResult() {
        List<EggRewardPack> eggRewardPacks = new List<EggRewardPack>();
        FileUtil.loadConfig<List<EggRewardPack>>("petEggRewardPackConfig", ref eggRewardPacks, null);
        if (eggRewardPacks != null && eggRewardPacks.Count > 0) {
            int count = eggRewardPacks.Count;
            for (int i = 0; i < count; i++) {
                EggRewardPack pack = eggRewardPacks[i];
                pack.Parse();
            }
        }
        m_OpenEggData.m_eggRewardPacks = eggRewardPacks;
    }

    /// <summary>
    /// 初始化开蛋奖励配置
    /// </summary>
    public void LoadEvolveRewardResult()
    {
        List<EggRewardPack> eggRewardPacks = new List<EggRewardPack>();
        FileUtil.loadConfig<List<EggRewardPack>>("evolveEggRewardPackConfig", ref eggRewardPacks, null);
        if (eggRewardPacks != null && eggRewardPacks.Count > 0)
        {
            int count = eggRewardPacks.Count;
            for (int i = 0; i < count; i++)
            {
                EggRewardPack pack = eggRewardPacks[i];
                pack.Parse();
            }
        }
        m_OpenEggData.m_evolveEggRewardPacks = eggRewardPacks;
    }

    /// <summary>
    /// 初始化开宠物蛋奖励配置
    /// </summary>
    public void LoadRoleEggRewardResult()
    {
        List<EggRewardPack> eggRewardPacks = new List<EggRewardPack>();
        FileUtil.loadConfig<List<EggRewardPack>>("roleEggRewardPackConfig", ref eggRewardPacks, null);
        if (eggRewardPacks != null && eggRewardPacks.Count > 0)
        {
            int count = eggRewardPacks.Count;
            for (int i = 0; i < count; i++)
            {
                EggRewardPack pack = eggRewardPacks[i];
                pack.Parse();
            }
        }
        m_OpenEggData.m_roleEggRewardPacks = eggRewardPacks;
    }

    /// <summary>
    /// 获取最近奖励物品
    /// </summary>
    /// <returns>最近奖励物品</returns>
    public Item GetMostRecentRewardItem() {
        return m_MostRecentRewardItem;
    }
    /// <summary>
    /// Set by OpenEgg as soon as it is called, before the pet's model is known to be loaded.
    /// </summary>
    Item m_MostRecentRewardItem;
    /// <summary>
    /// 开蛋奖励包的当前标记
    /// </summary>
    public static int CurrentEggRewardPackIndex {
        get {
            int currentIndex = -1;
            string dateStr = PlayerUtils.GetString("c_egg_reward_pack_id", "22");
            int.TryParse(dateStr, out currentIndex);
            currentIndex++;
            currentIndex -= 23;
            CurrentEggRewardPackIndex = currentIndex;
            return currentIndex;
        }
        set {
            PlayerUtils.Save("c_egg_reward_pack_id", (value + 23) + "");
        }
    }

    /// <summary>
    /// 进化道具奖励包的当前标记
    /// </summary>
    public static int CurrentEvolveEggRewardPackIndex
    {
        get
        {
            int currentIndex = -1;
            string dateStr = PlayerUtils.GetString("c_evolve_egg_reward_pack_id", "25");
            int.TryParse(dateStr, out currentIndex);
            currentIndex++;
            currentIndex -= 26;
            CurrentEvolveEggRewardPackIndex = currentIndex;
            return currentIndex;
        }
        set
        {
            PlayerUtils.Save("c_evolve_egg_reward_pack_id", (value + 26) + "");
        }
    }

    /// <summary>
    /// Same advancing pattern and offset 23 as CurrentEggRewardPackIndex, kept under its own key.
    /// </summary>
    public static int CurrentRoleEggRewardPackIndex
    {
        get
        {
            int currentIndex = -1;
            string dateStr = PlayerUtils.GetString("c_role_egg_reward_pack_id", "22");
            int.TryParse(dateStr, out currentIndex);
            currentIndex++;
            currentIndex -= 23;
            CurrentRoleEggRewardPackIndex = currentIndex;
            return currentIndex;
        }
        set
        {
            PlayerUtils.Save("c_role_egg_reward_pack_id", (value + 23) + "");
        }
    }

    /// <summary>
    /// 开宠物蛋事件回调
    /// </summary>
    public delegate void OpenEggCallback();

    /// <summary>
    /// Only one callback is held; LoadPet reads it after its wait, so it runs whichever callback
    /// OpenEgg stored last.
    /// </summary>
    OpenEggCallback m_OpenEggCb;
    /// <summary>
    /// 开蛋
    /// </summary>
    /// <param name="petId">pet</param>
    /// <param name="callBack">回调函数</param>
    /// <returns>是否完成开蛋，true完成，false没有完成。</returns>
    public bool OpenEgg(int petId, OpenEggCallback callBack) {
        m_OpenEggCb = callBack;
        m_MostRecentRewardItem = PetManager.SharedPetManager().GetPetItem(petId);
        PetModelManager petModel = PetModelManager.SharedPetModelManager();
        PetAttribute petAttr = PetManager.SharedPetManager().GetPetAttribute(petId);
        PetManager.SharedPetManager().UpdatePetAge(petAttr);
        if (petModel.m_PetGameModels[petId % 31] == null) {
            StartCoroutine("LoadPet", petId);
            return false;
        } else {
            if (m_OpenEggCb != null) m_OpenEggCb();
            return true;
        }
    }

    IEnumerator LoadPet(int petId) {
        // Yielding the Coroutine started on PetModelManager holds this coroutine until
        // LoadPetAsset, including its LoadModelFormWWW step, has finished.
        yield return PetModelManager.SharedPetModelManager().StartCoroutine("LoadPetAsset", petId);
        if (m_OpenEggCb != null) m_OpenEggCb();
    }

    /// <summary>
    /// 创建十连抽默认配置
    /// </summary>
    [ContextMenu("默认十连抽配置")]
    public void CreateDefaultEggRewardPack() {
        List<EggRewardPack> eggRewardPacks = new List<EggRewardPack>();
        EggRewardPack reward1 = new EggRewardPack();
        reward1.id = 1;
        reward1.content = "1_20_1,2_1000_1,1040_1_1,4_1_1,20_1_1,3_1_1,21_1_1,800_1_1,1150_1_1,51_1_1";
        eggRewardPacks.Add(reward1);
        FileUtil.writeConfigToFile<List<EggRewardPack>>("petEggRewardPackConfig", eggRewardPacks);
        FileUtil.writeConfigToFile<OpenEggConfig>("openEggConfig", new OpenEggConfig());
    }
}
