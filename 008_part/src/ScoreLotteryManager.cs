/*
 * Builds, saves and restores a nine-slot lottery board from a config list that FileUtil loads.
 * Initialize sorts the configs into six pools by Tag. refreshRewards fills the board slot by slot
 * with weighted draws from those pools and saves the chosen OrderNums as a comma-separated string.
 * On later launches setRewards rebuilds the board from that string. Progress between sessions
 * lives in PlayerUtils keys: the next draw index, the opened positions with their OrderNums, a
 * multiplier, a free-refresh flag and a daily competition win count; Awake runs Initialize first
 * because both board builders read lotteryConfigs.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;


public class ScoreLotteryManager:MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other components, such as the reward cards, reach the manager through it.
    /// </summary>
    public static ScoreLotteryManager instance;

    private List<ScoreLotteryConfig> lotteryConfigs;

    /// <summary>
    /// One pool per tag, rebuilt on each Initialize; getUnselectedReward removes already drawn
    /// entries from these lists, so they shrink during a refresh.
    /// </summary>
    private List<ScoreLotteryConfig> rewardsA;
    private List<ScoreLotteryConfig> rewardsB;
    private List<ScoreLotteryConfig> rewardsC;
    private List<ScoreLotteryConfig> rewardsD;
    private List<ScoreLotteryConfig> rewardsE;
    private List<ScoreLotteryConfig> rewardsF;

    [HideInInspector]
    public bool rewardChanged;

    /// <summary>
    /// Chance, for each of slots 0 to 7 and while fewer than two E entries have been drawn, of
    /// filling the slot from the E pool instead of its usual pool.
    /// </summary>
    public float NumProbability = 0.5f;

    /// <summary>
    /// Comma-separated OrderNums of the current board in slot order; an empty string means no board
    /// has been saved.
    /// </summary>
    public string RewardOrderNum
    {
        get
        {
            return PlayerUtils.GetString("RewardOrderNum", "");
        }
        set
        {
            PlayerUtils.Save("RewardOrderNum", value);
        }
    }

    private List<ScoreLotteryConfig> rewardsList=new List<ScoreLotteryConfig>();

    /// <summary>
    /// Number of E entries drawn in the current refresh; refreshRewards stops offering E once this
    /// reaches two.
    /// </summary>
    private int NumAppearCount = 0;

    /// <summary>
    /// Maps a RewardItemID to how many board slots already use it in the current refresh (1 or 2);
    /// non-E entries whose item has reached 2 are skipped.
    /// </summary>
    private Dictionary<int, int> itemAppearDic = new Dictionary<int, int>();

    private void Awake()
    {
        instance = this;
        rewardChanged = false;
        Initialize();
        Debug.Log("物品序号：【" + RewardOrderNum+ "】");
        // An empty saved string means there is no board yet, so a new one is drawn; otherwise the
        // saved one is restored.
        if (RewardOrderNum == "")
        {
            refreshRewards();
        }
        else
        {
            setRewards();
        }
        initGotRewardInfo();
    }

    /// <summary>
    /// Restores rewardsList by matching each saved OrderNum against the configs, keeping the saved
    /// order; a number that matches several configs adds each of them, and one that matches none
    /// adds nothing.
    /// </summary>
    private void setRewards()
    {
        rewardsList.Clear();
        int[] arr = new int[rewardsList.Count];
        ConfigAnalyse.StrToIntArry(RewardOrderNum,ref arr);
        for (int i = 0; i < arr.Length;i++ )
        {
            for (int j = 0; j < lotteryConfigs.Count;++j )
            {
                if (lotteryConfigs[j].OrderNum == arr[i])
                {
                    rewardsList.Add(lotteryConfigs[j]);
                }
            }
        }
    }

    /// <summary>
    /// With refresh false this only returns the current board; with true it reloads the configs,
    /// clears the opened-position records, draws a new board and sets rewardChanged.
    /// </summary>
    public List<ScoreLotteryConfig> GetLatestRewards(bool refresh)
    {
        if (refresh)
        {
            rewardChanged = true;
            Initialize();
            // These are nulled because initGotRewardInfo returns early on the empty record saved
            // next and would otherwise leave the old arrays in place.
            posIndex = null;
            reward = null;
            PlayerUtils.Save("GotRewardPosInfo", "");
            initGotRewardInfo();
            refreshRewards();
        }
        return rewardsList;
    }

    #region Initialize

    /// <summary>
    /// The callback given to loadConfig runs Initialize again when the ScoreLotteryConfig config is
    /// reported, which rebuilds all six pools; an entry whose tag is not A to F goes into no pool.
    /// </summary>
    private void Initialize()
    {
        FileUtil.loadConfig<List<ScoreLotteryConfig>>("ScoreLotteryConfig",ref lotteryConfigs, (cfgName) => 
        {
            if (cfgName == "ScoreLotteryConfig")
            {
                Initialize();
            }
        }, false);
        rewardsA = new List<ScoreLotteryConfig>();
        rewardsB = new List<ScoreLotteryConfig>();
        rewardsC = new List<ScoreLotteryConfig>();
        rewardsD = new List<ScoreLotteryConfig>();
        rewardsE = new List<ScoreLotteryConfig>();
        rewardsF = new List<ScoreLotteryConfig>();
        for (int i = 0; i < lotteryConfigs.Count; i++)
        {
            switch (lotteryConfigs[i].Tag)
            {
                case "A":
                    rewardsA.Add(lotteryConfigs[i]);
                    break;
                case "B":
                    rewardsB.Add(lotteryConfigs[i]);
                    break;
                case "C":
                    rewardsC.Add(lotteryConfigs[i]);
                    break;
                case "D":
                    rewardsD.Add(lotteryConfigs[i]);
                    break;
                case "E":
                    rewardsE.Add(lotteryConfigs[i]);
                    break;
                case "F":
                    rewardsF.Add(lotteryConfigs[i]);
                    break;
            }
        }
    }

    public DateTime LastRefreshTime
    {
        get
        {
            // With no stored time this falls back to the current time.
            string timeStr = PlayerUtils.GetString("ScoreLotteryRefreshTime", DateTime.Now.ToString());
            return DateTime.Parse(timeStr);
        }

        set
        {
            PlayerUtils.Save("ScoreLotteryRefreshTime", value.ToString());
        }
    }
    #endregion

    #region Reward
    /// <summary>
    /// For slots 0 to 7, while fewer than two E entries are drawn, a roll below NumProbability
    /// takes an E entry. Otherwise slots 0–1 draw from A, 2–4 from B, 5–6 from C, 7 from D, and 8
    /// from F. If slot 7 holds an E entry, slot 8 draws from D or F with even odds. Example: with
    /// NumProbability 0.5, a roll of 0.3 at slot 3 puts an E entry there instead of a B entry.
    /// </summary>
    private void refreshRewards()
    {

        NumAppearCount = 0;
        rewardsList.Clear();
        itemAppearDic.Clear();
        for (int i = 0; i < lotteryConfigs.Count; i++)
        {
            // IsAppear on the shared config objects marks what this refresh has drawn, so all
            // flags are cleared to make every entry eligible again.
            lotteryConfigs[i].IsAppear = false;
        }

        for (int i = 0; i < 9; i++)
        {
            bool isOne = false;
            if (NumAppearCount < 2 && i < 8)
            {
                float probability = UnityEngine.Random.Range(0f, 1f);
                if (probability < NumProbability)
                {
                    rewardsList.Add(getUnselectedReward(rewardsE));
                    isOne = true;
                }
            }
            if (!isOne)
            {
                if (i < 2)
                {
                    rewardsList.Add(getUnselectedReward(rewardsA));
                }
                else if (i < 5)
                {
                    rewardsList.Add(getUnselectedReward(rewardsB));
                }
                else if (i < 7)
                {
                    rewardsList.Add(getUnselectedReward(rewardsC));
                }
                else if (i == 7)
                {
                    rewardsList.Add(getUnselectedReward(rewardsD));
                }
                else if (i == 8)
                {
                    // Index 7 is still the slot-7 entry here because nulls are only removed after
                    // the loop; a null in slot 7 leads to a draw from F.
                    if (rewardsList[7] != null && rewardsList[7].Tag == "E")
                    {
                        int num = UnityEngine.Random.Range(0, 100);
                        List<ScoreLotteryConfig> rList = (num < 50) ? rewardsD : rewardsF;
                        rewardsList.Add(getUnselectedReward(rList));
                    }
                    else
                    {
                        rewardsList.Add(getUnselectedReward(rewardsF));
                    }
                }
            }
        }
        // A pool with no eligible entry yields null, so the board can end up with fewer than nine
        // entries; SetCurRewardIndex wraps on rewardsList.Count for that reason.
        rewardsList.RemoveAll(r => r == null);
        string orderNumStr = "";
        for (int i = 0; i < rewardsList.Count; i++)
        {
            orderNumStr += rewardsList[i].OrderNum.ToString();
            if (i < (rewardsList.Count - 1))
            {
                orderNumStr += ",";
            }
        }
        RewardOrderNum = orderNumStr;
    }

    /// <summary>
    /// First walks the pool backwards, so RemoveAt does not shift entries not yet visited, dropping
    /// drawn entries and adding up the Probability of the rest. It returns null when no E entry is
    /// left and every remaining item is already used twice. Then it rolls between 0 and that total
    /// and subtracts weights until the roll reaches zero or less: with weights 0.8 and 0.8, a roll
    /// of 1.0 lands on the second. If it lands on an item already used twice, it rolls again.
    /// </summary>
    private ScoreLotteryConfig getUnselectedReward(List<ScoreLotteryConfig> rlist)
    {

        float totalProbability = 0;
        bool hasCandidate = false;
        for (int i = rlist.Count - 1; i >= 0; i--)
        {
            if (rlist[i].IsAppear)
            {
                rlist.RemoveAt(i);
            }
            else
            {
                totalProbability += rlist[i].Probability;
                if (rlist[i].Tag == "E" || itemIdsAvailable(rlist[i].RewardItemID))
                {
                    hasCandidate = true;
                }
            }
        }
        if (!hasCandidate)
        {
            return null;
        }
        bool isRepeat = false;
        do
        {
            float probability = UnityEngine.Random.Range(0f, totalProbability);
            for (int i = 0; i < rlist.Count; i++)
            {
                probability -= rlist[i].Probability;
                if (probability <= 0)
                {
                    if (rlist[i].Tag == "E")
                    {
                        // Counts toward the cap of two E entries that refreshRewards checks.
                        NumAppearCount++;
                        rlist[i].IsAppear = true;
                        return rlist[i];
                    }
                    else
                    {
                        if (itemIdsAvailable(rlist[i].RewardItemID))
                        {
                            isRepeat = true;
                            rlist[i].IsAppear = true;
                            // Records the item so that one board shows it at most twice.
                            setItemIds(rlist[i].RewardItemID);
                            return rlist[i];
                        }
                    }
                }
            }

        } while (!isRepeat);
        return null;
    }

    /// <summary>
    /// The first use stores 1 and any later use stores 2.
    /// </summary>
    private void setItemIds(int _itemID)
    {
        if (itemAppearDic.ContainsKey(_itemID))
        {
            itemAppearDic[_itemID] = 2;
        }
        else
        {
            itemAppearDic.Add(_itemID, 1);
        }
    }

    /// <summary>
    /// True for an item not used yet or used once.
    /// </summary>
    private bool itemIdsAvailable(int _itemID)
    {
        bool flag = true;
        if (itemAppearDic.ContainsKey(_itemID))
        {
            flag = itemAppearDic[_itemID] < 2 ? true : false;
        }
        return flag;
    }

    /// <summary>
    /// An index of 9 or more, or -1, advances the stored index by one and wraps to 0 at
    /// rewardsList.Count; any other value is stored as given. Example: with nine rewards, a stored
    /// 8 advances to 0.
    /// </summary>
    public void SetCurRewardIndex(int index=-1)
    {
        if (index!=-1&&index < 9)
        {
            PlayerUtils.Save("CurRewardIndex", index);
        }
        else
        {
            int curIndex = PlayerUtils.GetInt("CurRewardIndex", 0);
            curIndex++;
            if (curIndex >= rewardsList.Count)
            {
                curIndex = 0;
            }
            PlayerUtils.Save("CurRewardIndex", curIndex);
        }
    }

    public int GetCurRewardIndex()
    {
        return PlayerUtils.GetInt("CurRewardIndex", 0);
    }

    /// <summary>
    /// Appends "position_orderNum" to the stored list, giving for example "0_12,4_7".
    /// </summary>
    public void AddGotRewards(int positionIndex,int rewardNum)
    {
        string posInfo = PlayerUtils.GetString("GotRewardPosInfo", "");
        if (posInfo != "")
        {
            posInfo += ",";
        }
        posInfo += positionIndex + "_" + rewardNum;

        PlayerUtils.Save("GotRewardPosInfo", posInfo);
    }

    private int[] posIndex;
    private int[] reward;
    /// <summary>
    /// Parses the stored list into the parallel posIndex and reward arrays; on an empty list it
    /// returns at once and leaves both arrays as they were.
    /// </summary>
    private void initGotRewardInfo()
    {
        string info = PlayerUtils.GetString("GotRewardPosInfo", "");
        if(info=="")
        {
            return;
        }
        string[] gotInfo = info.Split(',');
        posIndex = new int[gotInfo.Length];
        reward = new int[gotInfo.Length];
        for (int i = 0; i < gotInfo.Length; ++i)
        {
            string[] posItemInfo = gotInfo[i].Split('_');
            posIndex[i] = int.Parse(posItemInfo[0]);
            reward[i] = int.Parse(posItemInfo[1]);
        }
    }

    /// <summary>
    /// Parses again on every call, so records added since Awake are included.
    /// </summary>
    public int[] GetHasGotInfo(bool isPosIndex)
    {
        initGotRewardInfo();
        if (isPosIndex)
        {
            return posIndex;
        }
        else
        {
            return reward;
        }
    }

    public int MultipleNum
    {
        get
        {
            return PlayerUtils.GetInt("RewardMultipleNum", -1);
        }
        set
        {
            PlayerUtils.Save("RewardMultipleNum", value);
        }
    }

    public bool ShowFreeRefresh
    {
        get
        {
            return PlayerUtils.GetInt("ShowFreeRefreshBtn", 0)==1;
        }
        set
        {
            int show = value == true ? 1 : 0;
            PlayerUtils.Save("ShowFreeRefreshBtn", show);
        }
    }

    #endregion

    #region competition
    /// <summary>
    /// Returns the stored count only when CompetitionWinTime falls on today's date, otherwise 0;
    /// the setter does not update that time.
    /// </summary>
    public int winCount
    {
        get
        {
            DateTime time = CompetitionWinTime;
            DateTime now = DateTime.Now;
            if(now.Year == time.Year&&now.Month==time.Month&&now.Day==time.Day)
            {
                return PlayerUtils.GetInt("CompetitionWinCount", 0);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerUtils.Save("CompetitionWinCount", value);
        }
    }

    public DateTime CompetitionWinTime
    {
        get
        {
            // The default is DateTime.MinValue, so winCount reads 0 until a win time is saved.
            string str = PlayerUtils.GetString("CompetitionWinTime", DateTime.MinValue.ToString());
            return DateTime.Parse(str);
        }
        set
        {
            PlayerUtils.Save("CompetitionWinTime", value.ToString());
        }
    }
    #endregion

    /// <summary>
    /// Editor context-menu action that writes twelve identical tag-A entries as the
    /// ScoreLotteryConfig file.
    /// </summary>
    [ContextMenu("创建积分抽奖数据配置文件")]
    public void CreateConfig()
    {
        List<ScoreLotteryConfig> rewards = new List<ScoreLotteryConfig>();
        for (int i = 0; i < 12; i++)
        {
            ScoreLotteryConfig reward = new ScoreLotteryConfig();
            reward.RewardItemID = 2;
            reward.IconName = "shop_cash2";
            reward.RewardCount = 20;
            reward.Probability = 0.8f;
            reward.Tag = "A";
            rewards.Add(reward);
        }
        FileUtil.writeConfigToFile<List<ScoreLotteryConfig>>("ScoreLotteryConfig", rewards,false);
    }
}
