/*
 * Keeps one lazily created store of activity rank data, plus counters saved on the device.
 * ParseData fills the store from a JSON server reply: it rebuilds rankItems and rankMaps, sets the
 * player's own entry and the open flag, then calls the callback stored by GetActivityRankData.
 * Panels read the store through GetRankData, GetSelfRankData and GetChanllenges, which picks three
 * opponents. Daily counters and login reward flags are saved through PlayerUtils, and LoginIn
 * resets them once per day; tuning values come from ServerData with defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class UIActivityManager {
    private static UIActivityManager instance;
    /// <summary>
    /// Holds a list and a userId lookup of the same entries; ParseData keeps the two in step, with
    /// the player's own entry in both.
    /// </summary>
    private ActivityRankData mRankData = new ActivityRankData();
    private List<int> rankedData = new List<int>();
    private List<UIActivityLoginRewardConfig> loginConfigs = new List<UIActivityLoginRewardConfig>();

    /// <summary>
    /// Starts true, so the activity counts as open until a reply says otherwise.
    /// </summary>
    private bool isActivityOpen = true;
    public string[] bannerPaths = new string[3];

    private ActivityRankData mVirsual = new ActivityRankData();
    private Dictionary<int, int> mViralRankScoreMap = new Dictionary<int, int>();
    private Dictionary<int, int> mViralRankAttackMap = new Dictionary<int, int>();
    private CallBack_Void_B OnGotActivityRankDataCallback = null;

    private bool isRankListDataDirty = true;

    public static UIActivityManager Instance {
        get {
            if (instance == null)
                instance = new UIActivityManager();

            return instance;
        }
    }

    public int selfUserId;

    public void Initialize() {
        UIActivityRewardManager.Instance.Initialize();
        UIAvatarManager.Initialize();

        // Passing null replaces any earlier stored callback, so the next reply notifies nobody.
        GetActivityRankData(null);
    }

    #region 好友推荐

    void Start() {
    }

    public bool IsNeedUpdateUserInfo {
        get { return ServerData.GetBoolParam("isNeedUpdateUserInfo", true); }
    }

    public int Avatarid {
        set { PlayerUtils.Save("user_avatar_id____", value); }
        get { return PlayerUtils.GetInt("user_avatar_id____", 1); }
    }

    /// <summary>
    /// Online with no data, this stores the callback for the next reply and returns null; offline
    /// it goes on with whatever list is held.
    /// </summary>
    public List<ActivityRankItem> GetChanllenges(CallBack_Void_B callback) {
        if (PaymentManager.instance.paymentSdk.isHaveInternet) {
            if (!HaveData()) {
                GetActivityRankData(callback);
                return null;
            }
        }


        // With three or fewer entries the held list itself is returned, not a copy.
        if (mRankData.rankItems.Count <= 3) {
            return mRankData.rankItems;
        }
        var allData = new List<ActivityRankItem>();

        var size = mRankData.rankItems.Count;
        for (var i = 0; i < size; i++) {
            // Prefers entries ranked ahead of the player: with self rank 40, entries at 12 and 39
            // qualify and one at 41 does not.
            if (mRankData.rankItems[i].rank < mRankData.selfRank.rank) {
                allData.Add(mRankData.rankItems[i]);
            }
        }

        if (allData.Count < 3) {
            // Tops the pool up to three entries in list order, skipping ones already taken, so the
            // draw below has three to pick from when the list holds more than three.
            for (var i = 0; allData.Count < 3 && i < mRankData.rankItems.Count; i++) {
                if (!allData.Contains(mRankData.rankItems[i])) {
                    allData.Add(mRankData.rankItems[i]);
                }
            }
        }

        var rlt = new List<ActivityRankItem>();
        // Draws three distinct entries by removing each pick; the int Random.Range excludes its
        // upper bound, so the index stays valid.
        for (var i = 0; i < 3; i++) {
            var index = Random.Range(0, allData.Count);
            rlt.Add(allData[index]);
            allData.RemoveAt(index);
        }

        allData.Clear();

        return rlt;
    }

    public bool HaveData() {
        if ((mRankData == null)
            || (mRankData.rankItems == null)
            || mRankData.rankItems.Count <= 0) {
            return false;
        }

        return true;
    }

    public ActivityRankData GetVirsualRankData() {
        return mRankData;
    }

    /// <summary>
    /// Builds a made-up entry for a given rank, with score and attack between those of the nearest
    /// listed entries on either side of that rank.
    /// </summary>
    private ActivityRankItem FindPerfectRank(int rank, ActivityRankData data) {
        var rlt = new ActivityRankItem();
        rlt.rank = rank;

        ActivityRankItem up = null, down = null;

        // Smallest positive and largest non-positive rank gaps seen so far; the starting values
        // only act as sentinels.
        var selfRank = 9999;
        var selfRank2 = -9999;

        var size = data.rankItems.Count;

        // With fewer than two entries there is nothing to bracket, so 500 to 2999 is added to the
        // last entry of the main list.
        if (size < 2) {
            rlt.score = Random.Range(500, 3000) + mRankData.rankItems[mRankData.rankItems.Count - 1].score;
            rlt.attack = Random.Range(500, 3000) + mRankData.rankItems[mRankData.rankItems.Count - 1].attack;
            return rlt;
        }

        for (var i = 0; i < size; i++) {
            // A positive gap is a worse-ranked entry, kept in down when it is the closest; a zero
            // or negative gap is an entry at or ahead of the rank, kept in up. For rank 10 with
            // entries at 8, 9 and 12, up is 9 and down is 12.
            var j = data.rankItems[i].rank - rank;
            if (j > 0) {
                if (j < selfRank) {
                    selfRank = j;
                    down = data.rankItems[i];
                }
            }
            else {
                if (j > selfRank2) {
                    selfRank2 = j;
                    up = data.rankItems[i];
                }
            }
        }

        if (down == null) {
            down = data.rankItems[Random.Range(0, data.rankItems.Count)];
        }

        if (up == null) {
            up = data.rankItems[Random.Range(0, data.rankItems.Count)];
        }

        int sDown = down.score, sUp = up.score;
        int aDown = down.attack, aUp = up.attack;

        int random = Random.Range(0, 100);

        // About one time in ten, an attack above 1000 drops by up to 999; at 1000 or less,
        // Random.Range(0, 0) returns 0 and nothing changes.
        if (random < 10) {
            var rand = aDown > 1000 ? 1000 : 0;
            aDown -= Random.Range(0, rand);
        }

        random = Random.Range(0, 100);
        // Two further one-in-ten rolls each raise an upper bound by up to a tenth, which widens
        // the range.
        if (random < 10) {
            aUp += Random.Range(0, aUp / 10);
        }

        random = Random.Range(0, 100);
        if (random < 10) {
            sUp += Random.Range(0, sUp / 10);
        }

        // The int Random.Range excludes sUp and returns sDown when the two bounds are equal.
        rlt.score = Random.Range(sDown, sUp);
        rlt.attack = Random.Range(aDown, aUp);

        return rlt;
    }

    #endregion

    #region 真实数据

    public void IgnoreRanks() {
        if (mRankData.rankItems.Count <= 6) {
            GetActivityRankData(null);
        }
    }

    /// <summary>
    /// Only stores the callback; ParseData calls it with true after a successful parse, or with
    /// false for an empty reply.
    /// </summary>
    public void GetActivityRankData(CallBack_Void_B callback) {
        OnGotActivityRankDataCallback = callback;
    }

    public void ParseData(string data) {
        if (string.IsNullOrEmpty(data) == false) {
            Debug.Log("data=="+data);
            try {
                // Both collections are emptied before parsing, so a reply that throws midway
                // leaves them partly filled and the callback is not called.
                mRankData.rankItems.Clear();
                mRankData.rankMaps.Clear();

                var jsonDic = Json.Deserialize(data) as Dictionary<string, object>;

                var status = int.Parse(jsonDic["status"].ToString());
                // Status 1 and -101 both count as open; any other code closes the activity.
                if (status != 1 && status != -101) {
                    isActivityOpen = false;
                }
                else {
                    isActivityOpen = true;
                }

                var obj = jsonDic["data"] as Dictionary<string, object>;
                var o = jsonDic["data"] as Dictionary<string, object>;
                selfUserId = int.Parse(obj["id"].ToString());

                if (obj.ContainsKey("banners")) {
                    var banners = obj["banners"] as List<object>;
                    for (var i = 0; i < banners.Count; i++) {
                        bannerPaths[i] = banners[i].ToString();
                    }

                    LTUIInterface.instance.InitPKLogo();
                }

                if (obj.ContainsKey("reward")) {
                    var myRewards = obj["reward"] as List<object>;

                    if (myRewards != null) {
                        UIActivityRewardManager.Instance.OnGotServerRewardData(myRewards);
                    }
                }

                var rankData = obj["fightRank"] as Dictionary<string, object>;

                var rks = rankData.Keys;

                var enumerator = rks.GetEnumerator();
                while (enumerator.MoveNext()) {
                    // Each fightRank value is one entry; rankMaps.Add throws on a repeated uid,
                    // and that lands in the outer catch.
                    var rd = ParseRankItem(rankData[enumerator.Current.ToString()] as Dictionary<string, object>);
                    rd.isMine = false;
                    mRankData.rankItems.Add(rd);
                    mRankData.rankMaps.Add(rd.userId, rd);
                }

                var myRank = o["myRank"] as Dictionary<string, object>;
                var rank = new ActivityRankItem();
                rank.isMine = true;
                // The player's own avatar comes from the choice saved on the device, not from the
                // server.
                rank.avatarId = Avatarid;

                try {
                    rank.userId = int.Parse(myRank["uid"].ToString());
                    rank.attack = int.Parse(myRank["fight"].ToString());
                    rank.score = int.Parse(myRank["score"].ToString());
                    rank.rank = int.Parse(myRank["rank"].ToString());
                    rank.nickName = myRank["nickname"].ToString();
                }
                catch (System.Exception e) {
                    // If the player's own data is missing or malformed, placeholders stand in:
                    // rank 9999 and score 0, with the nickname taken from the SDK.
                    Debug.LogError("解析自己数据的时候报错 ：" + e.Message);
                    rank.userId = 99999;
                    rank.attack = 0;
                    rank.score = 0;
                    rank.rank = 9999;
                    rank.nickName = AldeniaManager.instance.aldeniaSDK.getNickName();
                }

                ActivityRankItem listedSelf;
                // If the player also appears in fightRank, that copy is dropped, so the list holds
                // a single self entry, the one marked isMine.
                if (mRankData.rankMaps.TryGetValue(rank.userId, out listedSelf)) {
                    mRankData.rankItems.Remove(listedSelf);
                }
                mRankData.rankItems.Add(rank);
                mRankData.rankMaps[rank.userId] = rank;
                mRankData.selfRank = rank;

                long endTime = long.Parse(obj["endTime"].ToString());

                if (OnGotActivityRankDataCallback != null) {
                    OnGotActivityRankDataCallback(true);
                }
            }
            catch (System.Exception e) {
                Debug.LogError("解析竞技场数据出错了 : " + e.Message);
            }
        }
        else {
            if (OnGotActivityRankDataCallback != null) {
                OnGotActivityRankDataCallback(false);
            }
        }
    }

    public static ActivityRankItem ParseRankItem(Dictionary<string, object> dic) {
        var rd = new ActivityRankItem();
        rd.attack = int.Parse(dic["fight"].ToString());
        rd.score = int.Parse(dic["score"].ToString());
        rd.rank = int.Parse(dic["rank"].ToString());
        rd.nickName = dic["nickname"].ToString();
        rd.userId = int.Parse(dic["uid"].ToString());
        int maxAvatarId = UIAvatarManager.GetAllAvatars().Count;
        // Maps userId into 1..maxAvatarId twice: with 5 avatars, uid 7 gives 7 % 5 + 1 = 3, then
        // (3 + 5) % 5 + 1 = 4.
        rd.avatarId = (rd.userId % maxAvatarId + 1);
        rd.avatarId = (rd.avatarId + maxAvatarId) % maxAvatarId + 1;
        return rd;
    }

    public ActivityRankItem GetSelfRankData() {
        return mRankData.selfRank;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public ActivityRankItem GetRankData(int userId) {
        if (mRankData.rankMaps.ContainsKey(userId)) {
            return mRankData.rankMaps[userId];
        }

        return null;
    }

    public ActivityRankData GetActivityRankData() {
        return mRankData;
    }

    public int GetVSUnLockRolrRate {
        get { return ServerData.GetIntParam("useUnlockRoleRateInVS", 70); }
    }

    public Item ChanllengePrice {
        get {
            // The format is type_id_quality; the default "1_5_3" gives item type 1, id 5 and
            // quality 3, the same item used when fewer than three parts are found.
            var cost = ServerData.GetStringParam("chanllengePrice", "1_5_3");
            var cC = cost.Split('_');
            var type = -1;
            var iid = -1;
            var quality = -1;

            if (cC.Length < 3) {
                var item = ItemManager.instance.CloneItem(1, 5);
                item.quality = 3;

                return item;
            }

            type = int.Parse(cC[0]);
            iid = int.Parse(cC[1]);
            quality = int.Parse(cC[2]);

            var pItem = ItemManager.instance.CloneItem(type, iid);
            pItem.quality = quality;

            return pItem;
        }
    }

    public bool IsRankLitDirty {
        get { return isRankListDataDirty; }
        set { isRankListDataDirty = value; }
    }

    public bool HasUpdateUserInfo {
        get { return PlayerUtils.GetInt("has_update_user_info", 0) == 1; }
        set { PlayerUtils.Save("has_update_user_info", value ? 1 : 0); }
    }

    public int CanCompetitionTimeTotal {
        get { return ServerData.GetIntParam("getCompetitionTimesTotal", 10); }
    }

    //已进行的PK次数
    public int HasCompetitionTimes {
        get {
            // The key carries the local Year_Month_Day without padding, so each day starts from 0
            // without any explicit reset.
            var value = "";
            var dt = System.DateTime.Now;
            value = dt.Year + "_" + dt.Month + "_" + dt.Day;
            return PlayerUtils.GetInt("hasCompetitionTimes_" + value, 0);
        }
        set {
            var dateValue = "";
            var dt = System.DateTime.Now;
            dateValue = dt.Year + "_" + dt.Month + "_" + dt.Day;
            PlayerUtils.Save("hasCompetitionTimes_" + dateValue, value);
        }
    }

    public ActivityStatus IsActivityOpen {
        get { return isActivityOpen ? ActivityStatus.开启 : ActivityStatus.未开启; }
    }

    public int TodayGetLoginRewardCount {
        set { PlayerUtils.Save("TodayGetLoginRewardCount", value); }
        get { return PlayerUtils.GetInt("TodayGetLoginRewardCount", -1); }
    }

    public void SetTodayGetLoginReward(int rewardId, int isLogin) {
        PlayerUtils.Save("UITodayGetLoginReward" + rewardId, isLogin);
    }

    public bool GetTodayGetLoginReward(int rewardId) {
        return PlayerUtils.GetInt("UITodayGetLoginReward" + rewardId, 0) != 0;
    }

    public int TodayJoinActivityCount {
        set { PlayerUtils.Save("UITodayJoinActivityCount", value); }
        get { return PlayerUtils.GetInt("UITodayJoinActivityCount", 0); }
    }

    public void LoginIn() {
        var now = System.DateTime.Now;
        var uiLastLoginInTime = UIActivityLoginTime;
        // Resets when the saved day falls earlier in the year or the saved year is earlier, so a
        // last login on a later day of a past year still triggers the reset.
        if (uiLastLoginInTime.DayOfYear < now.DayOfYear || uiLastLoginInTime.Year < now.Year) {
            UIActivityLoginTime = now;
            TodayJoinActivityCount = 0;
            //更新领取奖励信息
            for (int i = 0; i < loginConfigs.Count; i++) {
                SetTodayGetLoginReward(loginConfigs[i].rewardId, 0);
            }
        }
    }

    public void WriteLoginRewardConifgToFile() {
        // Appends four sample configs, with ids 1 to 4 and login counts 0, 2, 4 and 6, to the
        // loaded list before writing the list out.
        for (var i = 0; i < 4; i++) {
            var config = new UIActivityLoginRewardConfig();
            config.rewardId = i + 1;
            config.loginInCount = i * 2;
            config.desrection = "挑战" + i + "次";
            config.rewardItems = "1_3,2_100";
            loginConfigs.Add(config);
        }

        FileUtil.writeConfigToFile("UIActivityLoginRewardConfig", loginConfigs);
    }

    public void LoadLoginConfig() {
        // OnCfgUpdateResult reloads this config when an update is reported for it.
        FileUtil.loadConfig("UIActivityLoginRewardConfig", ref loginConfigs, OnCfgUpdateResult);
    }

    public UIActivityLoginRewardConfig GetLoginReward(int _id) {
        foreach (var config in loginConfigs) {
            if (config.rewardId == _id) {
                return config;
            }
        }
        return null;
    }

    private void OnCfgUpdateResult(string cfgName) {
        if (cfgName == "UIActivityLoginRewardConfig") {
            LoadLoginConfig();
        }
    }

    public System.DateTime UIActivityLoginTime {
        get {
            // With nothing saved, the default is DateTime.MinValue, so the first LoginIn always
            // resets.
            var time = PlayerUtils.GetString("UIActivityLoginTime", System.DateTime.MinValue.Ticks.ToString());
            return new System.DateTime(long.Parse(time));
        } set { PlayerUtils.Save("UIActivityLoginTime", value.Ticks.ToString()); }
    }

    public string GetRankReward {
        get { return ServerData.GetStringParam("rankRewardData", "24|1_1_10"); }
    }


    #endregion

    #region 联合模式下的方法

    public void CatchNPC(int npcID) {
        if (UIActivityGamePanel.instance != null)
            UIActivityGamePanel.instance.ShowCatchUpRole(npcID);
    }


    public ActivityRankItem GetRandomData() {
        // Throws when the list is empty.
        return mRankData.rankItems[Random.Range(0, mRankData.rankItems.Count)];
    }

    #endregion
}

public class ActivityRankData {
    public ActivityRankItem selfRank;
    public int chanllengeTimesTotal;
    public int chanllengeTimesRemain;
    public long TimeRemain;

    public List<ActivityRankItem> rankItems = new List<ActivityRankItem>();
    public Dictionary<int, ActivityRankItem> rankMaps = new Dictionary<int, ActivityRankItem>();
}

/// <summary>
/// One ranked player; lower rank numbers are better places.
/// </summary>
public class ActivityRankItem {
    public int userId;
    public bool isMine;
    public string nickName;
    public int attack;
    public int score;
    public int rank;
    public int avatarId;
}
