/*
 * Holds the VIP level table loaded from a config file and answers level, price, buff, reward and
 * resurrection queries from it. The table is sorted by level, so level n is at index n-1. The
 * player's level is the Level of the VIP item, and it counts as 0 whenever that item's count is 0.
 * The start date, daily claim flags and resurrection usage are persisted through PlayerUtils keys.
 * Initialize must run before the queries, and SetVipInf must run before the model, sound and hook
 * methods, which forward to that interface.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class VipHelp {

    /// <summary>
    /// Takes comma-separated "a_b" integer pairs passed to CloneItem, so "1_5,2_3" yields two
    /// items. An empty or malformed entry throws in int.Parse or the index.
    /// </summary>
    public static List<Item> changeStringToItems(string str) {
        List<Item> list = new List<Item>();
        var strs = str.Split(',');
        foreach (var temp in strs) {
            var arr = temp.Split('_');
            Item item = ItemManager.instance.CloneItem(int.Parse(arr[0]), int.Parse(arr[1]));
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Keeps empty entries, so "a##b" gives three strings.
    /// </summary>
    public static List<string> changeStringToStrings(string str) {
        List<string> list = new List<string>();
        list.AddRange(str.Split('#'));
        return list;
    }

    /// <summary>
    /// Midnight of the local date. Its Ticks form the per-day suffix of the claim keys.
    /// </summary>
    public static DateTime getToday() {
        DateTime time = DateTime.Now;
        return new DateTime(time.Year, time.Month, time.Day);
    }
}

public enum VipBuff {
    Coin_Add, Classic_Model_Score_Add, Prop_Time_Add
}
[Serializable]
public class VipLevelMessage : IComparable {
    /// <summary>
    /// vip等级
    /// </summary>
    public int level;
    /// <summary>
    /// vip等级名
    /// </summary>
    public string name;
    /// <summary>
    /// vip注入价格
    /// </summary>
    public int price;
    /// <summary>
    /// vip等级有效天数
    /// </summary>
    public int time;
    /// <summary>
    /// 每日奖励
    /// </summary>
    public string Daily_Props_Str;
    /// <summary>
    /// vip 增加额外属性
    /// </summary>
    public string Act_Attributes_Str;
    /// <summary>
    /// 显示的属性列表
    /// </summary>
    public string Show_Attributes_Str;
    /// <summary>
    /// 等级图标
    /// </summary>
    public string IconName;
    /// <summary>
    /// VIP名图
    /// </summary>
    public string vipNameSpriteName;
    /// <summary>
    /// 广告价格名
    /// </summary>
    public string adPriceSpriteName;
    /// <summary>
    /// 赠送角色unitID
    /// </summary>
    public int rewardPackageModelId;
    /// <summary>
    /// 每日免费复活次数
    /// </summary>
    public int dailyResurrectCount;

    [NonSerialized]
    private List<Item> _Vip_Props;
    [NonSerialized]
    private List<String> _Vip_Show_Attrs;
    [NonSerialized]
    private string _Coin_Add;
    [NonSerialized]
    private string _Score_Add;
    [NonSerialized]
    private string _Prop_Time_Add;

    /// <summary>
    /// Must run before the getters. Each Act_Attributes_Str pair is "type_value", with type a
    /// VipBuff ordinal (0, 1 or 2). Other types are ignored, a repeated type keeps its last value,
    /// and a buff that never appears stays null.
    /// </summary>
    public void analyzeData() {
        InitData();

        _Vip_Props = VipHelp.changeStringToItems(Daily_Props_Str);//每日赠送物品
        _Vip_Show_Attrs = VipHelp.changeStringToStrings(Show_Attributes_Str);//展示属性 

        var attrs = Act_Attributes_Str.Split(',');
        foreach (var temp in attrs) {
            var arrs = temp.Split('_');
            int type = int.Parse(arrs[0]);
            string value = arrs[1];
            if (type == (int)VipBuff.Coin_Add) {
                _Coin_Add = value;
            } else if (type == (int)VipBuff.Classic_Model_Score_Add) {
                _Score_Add = value;
            } else if (type == (int)VipBuff.Prop_Time_Add) {
                _Prop_Time_Add = value;
            }
        }
    }

    public string showMessage() {
        return "特权等级为：" + level + "级\t" + "名称是：" + name + "\t" + "价格：" +
            price + "\t" + Daily_Props_Str + "\t" + Act_Attributes_Str;

    }

    private void InitData() {
        _Vip_Props = new List<Item>();
        _Vip_Show_Attrs = new List<String>();
    }

    public List<Item> getVipProps() {
        return _Vip_Props;
    }

    public List<string> getVipShowAttrs() {
        return _Vip_Show_Attrs;
    }

    public string getCoinAdd() {
        return _Coin_Add;
    }

    public string getScoreAdd() {
        return _Score_Add;
    }

    public string getPropTimeAdd() {
        return _Prop_Time_Add;
    }

    /// <summary>
    /// Orders by level alone, so Sort in LoadConfig puts levels in ascending order. Any other
    /// object type throws.
    /// </summary>
    public int CompareTo(object obj) {
        VipLevelMessage other = obj as VipLevelMessage;
        if (other == null)
            throw new ArgumentException("Object is not a VipLevelMessage");
        return level.CompareTo(other.level);
    }

}

public interface VipInterface {
    void PlayUISelect(GameObject player);
    GameObject GetModelById(int id);
    void OnVIPLevelUp();
    void PlayVIPSound(int index);
    bool ShowValidateUI();
}

public class VipManager : MonoBehaviour {
    //vip属性文件名
    private const string VIP_MESSAGE_FILE_NAME = "VipLevelMessage";
    //vip创建时间
    private const string CREATE_VIP_TIME = "Create_Vip_Time";
    //vip每日奖励领取状态
    private const string VIP_MESSAGE_PREFIX = "VIP_Prefix";

    //vip创建时间戳
    private DateTime create_vip;
    //vip等级信息
    private List<VipLevelMessage> vipLevelMessages;

    private string[] levelNames;

    private VipManager() {
    }

    public void SetVipInf(VipInterface inf) {
        vipInf = inf;
    }

    public string getVIPNameByLevel(int level) {
        return vipLevelMessages[level - 1].name;
    }

    //得到vip等级的数量
    public int getVIPLevelNumber() {
        return vipLevelMessages.Count;
    }

    //通过等級找显示信息
    public VIPPanelShowMessage getVIPShowMessage(int level) {
        // Level 0 maps to the first entry, so non-VIP players see level 1's data. Each call builds
        // a new wrapper.
        if (level == 0) {
            level++;//等于0的时候 要筛选第一个
        }
        return new VIPPanelShowMessage(vipLevelMessages[level - 1]);
    }

    public string getLevelIconName(int levelID) {
        return vipLevelMessages[levelID - 1].IconName;
    }

    // 获取VIP每日免费复活次数
    public int GetVipRessurectCount(int level = -1) {
        // -1 stands for the current level, and level 0 gets no free resurrections.
        if (level == -1) {
            level = getVipLevel();
        }
        if (level == 0) {
            return 0;
        }

        return vipLevelMessages[level - 1].dailyResurrectCount;
    }
    // 获取今日已使用的免费复活次数
    public int TodayFreeResurrectCount {
        get {
            return PlayerUtils.GetInt("UITodayFreeResurrectCount", 0);
        }
        set {
            PlayerUtils.Save("UITodayFreeResurrectCount", value);
        }
    }
    // 获取上次免费复活时间
    public DateTime LastFreeResurrectTime {
        get {
            string key = "UILastFreeResurrectTime";
            string time = PlayerUtils.GetString(key, DateTime.MinValue.Ticks.ToString());
            long t = long.Parse(time);
            return new DateTime(t);
        }
        set {
            PlayerUtils.Save("UILastFreeResurrectTime", value.Ticks.ToString());
        }
    }
    // 今天可以使用免费的VIP特权复活了么
    public bool CanVipResurrectToday() {
        // Non-VIP players never qualify. Otherwise this is true while today's count is under the
        // level's allowance, or when the last use fell on an earlier day. Day 365 of one year
        // against day 1 of the next passes through the Year test, and the unset default of
        // DateTime.MinValue always passes. The count is not reset here.
        int curLevel = getVipLevel();
        DateTime now = DateTime.Now;
        DateTime last = LastFreeResurrectTime;
        if (curLevel <= 0)
            return false;
        if (TodayFreeResurrectCount < GetVipRessurectCount() || last.DayOfYear < now.DayOfYear || last.Year < now.Year) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Non-VIP players get "0". VIP players get their level's parsed string, which is null when
    /// that level lacks the buff; the two methods below work the same way.
    /// </summary>
    public string getBuffCoinAdd() {
        if (getVipLevel() <= 0) {
            return "0";
        }
        return vipLevelMessages[getVipLevel() - 1].getCoinAdd();
    }

    public string getBuffScoreAdd() {
        if (getVipLevel() <= 0) {
            return "0";
        }
        return vipLevelMessages[getVipLevel() - 1].getScoreAdd();
    }

    public string getBuffPropTimeAdd() {
        if (getVipLevel() <= 0) {
            return "0";
        }
        return vipLevelMessages[getVipLevel() - 1].getPropTimeAdd();
    }

    /// <summary>
    /// 获取VIP升级价格
    /// </summary>
    /// <returns></returns>
    public int GetVipUpgradePrice() {
        // Index getVipLevel() is the entry one level above the current one, so level 0 reads level
        // 1's price and level 2 reads level 3's. The showcase panel checks hasNextLevel first.
        int level;
        if (getVipLevel() <= 0) {
            level = 0;
        } else {
            level = getVipLevel();
        }
        return vipLevelMessages[level].price;
    }


    //vip升级
    public bool levelUp() {
        // A VIP item with count 0 first gets one unit so its Level counts. Level then rises by
        // one, and today's claim flag resets to 0 so the new level can claim today. The start date
        // restarts, and the alert, role unlock and save follow in that order.
        Item item = ItemManager.instance.GetItem(ItemID.VIP);
        if (item.Count <= 0) {
            ItemManager.instance.AddItem(item.itemId, 1);
        }
        ItemManager.instance.UpgradeItem(ItemID.VIP, 1);
        create_vip = VipHelp.getToday();

        PlayerUtils.Save(VIP_MESSAGE_PREFIX + create_vip.Ticks, 0);
        ShowGetVipMessage();
        UnlockRole();
        Save();
        return true;
    }

    //vip升到特定等级
    public void VipLevelUpToLevel(int _toLevel) {
        // Does the same bookkeeping as levelUp but sets an absolute level and skips the alert and
        // the role unlock.
        Item item = ItemManager.instance.GetItem(ItemID.VIP);
        if (item.Count == 0)
            ItemManager.instance.AddItem(ItemID.VIP, 1);

        ItemManager.instance.UpgradeItemTo(ItemID.VIP, _toLevel);
        create_vip = VipHelp.getToday();

        PlayerUtils.Save(VIP_MESSAGE_PREFIX + create_vip.Ticks, 0);
        Save();
    }

    private void ShowGetVipMessage() {
        string vipName = getVIPNameByLevel(getVipLevel());
        UIManager.instance.showAlertTip("恭喜你成为" + vipName);
    }

    public void OnUpgradeVip() {
        PaymentManager.instance.StartBuyItem(-1, (int)ItemID.VIP, instance.getVipLevel() + 1, OnBuyVipResult);
    }

    public void OnBuyVipResult(bool result, int param1, int param2) {
        if (result) {
            levelUp();
        }
    }

    // vip升级后解锁角色
    public void UnlockRole() {
        // Grants the level's model unit only when the player owns none, and raises its Level to 1
        // if it is still 0 or less.
        int level = getVipLevel();
        var msg = getVIPShowMessage(level);
        int unitId = msg.modelId;
        Debug.Log("解锁" + unitId);
        if (ItemManager.instance.GetItem(unitId).Count <= 0) {
            ItemManager.instance.AddItem(unitId, 1);
            if (ItemManager.instance.GetItem(unitId).Level <= 0)
                ItemManager.instance.UpgradeItemTo(unitId, 1);
        }
    }

    //获得award日期和当前日期之间的天数差
    #region vip等级获得
    public int getVipRemainTime() {
        // Days left are the configured time minus the whole days since the start date, floored at
        // 0. A 30-day level started 10 days ago leaves 20.
        if (getVipLevel() > 0) {
            DateTime today = VipHelp.getToday();//当前日期
            int remain = (int)(today - create_vip).TotalDays;
            remain = vipLevelMessages[getVipLevel() - 1].time - remain;
            return remain >= 0 ? remain : 0;
        } else {
            return 0;
        }
    }

    //vip等级获取
    public int getVipLevel() {
        // Reading the level has a side effect: a zero count resets and saves Level 0.
        Item item = ItemManager.instance.GetItem(ItemID.VIP);
        if (item.Count > 0) {
            return item.Level;
        } else {
            item.Level = 0;
            item.Save();
            return 0;
        }
    }

    //修改等级
    private void modifyVipLevel() {
        int level = getVipLevel();
        // Only timed levels (time > 0) expire. Once their days run out, one VIP item is used, and
        // at a count of 0 getVipLevel returns 0.
        if (level > 0 && vipLevelMessages[level - 1].time > 0 && getVipRemainTime() <= 0) {
            ItemManager.instance.UseItem(ItemID.VIP, 1);
        }
    }
    #endregion

    //是否有可达的下一等级
    public bool hasNextLevel() {
        // True for every level below the table size, including 0.
        if (getVipLevel() == vipLevelMessages.Count) { //最高级
            return false;
        } else {
            return true;
        }
    }

    public int GetRemainLevel() {
        return vipLevelMessages.Count - getVipLevel();
    }

    //保存时间戳
    private void Save() {
        PlayerUtils.Save(CREATE_VIP_TIME, create_vip.Ticks.ToString());
    }

    //读取时间戳
    private void Load() {
        create_vip = new DateTime(long.Parse(PlayerUtils.GetString(CREATE_VIP_TIME, new DateTime(2014, 1, 1).Ticks.ToString())));
    }

    //判断今天是否可以领取奖励
    public bool isTodayCanGetDailyReward() {
        // A missing key reads as 0, so a day with no recorded claim is claimable.
        int status = PlayerUtils.GetInt(VIP_MESSAGE_PREFIX + VipHelp.getToday().Ticks, 0);
        return status == 0 ? true : false;
    }

    //领取今日奖励
    public List<Item> getDailyReward() {
        // Requires level 1 or above. Writing 1 under today's key blocks claims until the date
        // changes.
        List<Item> rewards = vipLevelMessages[getVipLevel() - 1].getVipProps();
        foreach (Item item in rewards) {
            ItemManager.instance.AddItem(item.itemId, item.Count);
        }
        PlayerUtils.Save(VIP_MESSAGE_PREFIX + VipHelp.getToday().Ticks, 1);
        Save();//保存奖励领取状态
        return rewards;
    }

    public void Initialize() {
        // The list must exist before LoadConfig clears and fills it. Load then restores the start
        // date.
        vipLevelMessages = new List<VipLevelMessage>();
        levelNames = new string[3];
        LoadConfig();//等级配置表
        Load();
    }

    public void LoadConfig() {
        List<VipLevelMessage> configData = new List<VipLevelMessage>();
        // Passing OnCfgUpdate makes a later update of this file reload the table. Clearing the
        // list first makes a reload replace the entries instead of adding to them.
        bool loadSucc = FileUtil.loadConfig(VIP_MESSAGE_FILE_NAME, ref configData, OnCfgUpdate);
        vipLevelMessages.Clear();
        foreach (VipLevelMessage vipmes in configData) {
            vipmes.analyzeData();
            vipLevelMessages.Add(vipmes);
        }
        // Sorting makes index level-1 valid. modifyVipLevel then checks expiry against the
        // durations just loaded.
        vipLevelMessages.Sort();
        modifyVipLevel();//修改level
    }

    private void OnCfgUpdate(string cfgName) {
        if (cfgName == VIP_MESSAGE_FILE_NAME) {
            LoadConfig();
        }
    }

    [ContextMenu("创建vip配置文件")]
    public void CreateVipConfig() {
        // Editor helper: sets rewardPackageModelId to 101, 102, … in sorted order and writes the
        // table back to the file.
        List<VipLevelMessage> list = vipLevelMessages;
        for (int i = 0; i < list.Count; i++) {
            list[i].rewardPackageModelId = 101 + i;
        }
        FileUtil.writeConfigToFile(VIP_MESSAGE_FILE_NAME, list);
    }
    #region 外部插入
    private static VipManager _instance;
    public static VipManager instance {
        get {
            return _instance;
        }
    }

    void Awake() {
        _instance = this;
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    private VipInterface vipInf;
    public void PlayUISelect(GameObject player) {
        vipInf.PlayUISelect(player);
    }

    public GameObject GetModelById(int id) {
        // Ids below 850 come from the interface, others from the equipment manager.
        if (id < 850) {
            return vipInf.GetModelById(id);
        }
        return EquipmentManager.instance.GetEquipModel(id);
    }

    public void OnVIPLevelUp() {
        vipInf.OnVIPLevelUp();
    }

    public void PlayVIPSound(int index) {
        vipInf.PlayVIPSound(index);
    }

    public bool ShowValidateUI() {
        return vipInf.ShowValidateUI();
    }
    #endregion
}
