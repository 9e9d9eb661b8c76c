/*
 * A persistent singleton that the UI calls to load scenes, pause or resume play, handle revives,
 * manage roles and read the current run's scores. Game-state calls forward to the UIInterface set
 * by SetUIInterface. In-run display calls forward to GameRunUI.instance or
 * UIEndlessGamePanel.instance when those exist. Many flags are persisted through PlayerUtils on
 * each access, and run data is read from GameDataManager.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏和UI之间的接口：场景切换、游戏状态、角色、本局数据
/// </summary>
public class LTUIInterface : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last object to wake becomes the instance.
    /// </summary>
    public static LTUIInterface instance;

    public const int MENU_SCENE_INDEX = 1;
    public const int GAME_SCENE_INDEX = 2;
    public const int ENDLESS_SCENE_INDEX = 3;
    public const int TOWER_ENDLESS_SCENE_INDEX = 4;
    public const int DALUANDOU_SCENE_INDEX = 5;

    public delegate void OnMenuSceneLoaded();

    public UIInterface mInf;

    /// <summary>
    /// Kept after a load starts so GetLevelLoadProgress can report it.
    /// </summary>
    AsyncOperation levelLoading;
    bool isStoreOpenOnGame = false;

    public bool IsFirstEnterGame = true;
    public bool isCameraMove = false;
    /// <summary>
    /// Reads and writes PlayerUtils on every access, so the value is shared across scenes and
    /// sessions.
    /// </summary>
    public int UIGameDifficulty
    {
        get { return PlayerUtils.GetInt("UIGameDifficulty"); }
        set { PlayerUtils.Save("UIGameDifficulty", value); }
    }
    public bool HasChooseDifficult
    {
        get { return PlayerUtils.GetInt("HasChooseDifficult") == 1; }
        set { PlayerUtils.Save("HasChooseDifficult", value ? 1 : 0); }
    }
    public bool IsMute = false;
    public EndlessType CurEndlessType = EndlessType.BossMode;
    public bool EnterElectriyBuyUIFromGame = false;
    public bool IsTestPet = false;
    public bool IsCallUltraTutorial = false;
    public bool IsTowerTutorial = false;
    public bool HasQihuLogin = false;
    public bool SkillAvailable = true;
    public bool UIIsTaskFirst = true;
    public bool IsRoleTakeWeapon = false;
    public int TowerPropBuyCount;

    void Awake()
    {
        instance = this;
        // Keeps this object alive through the scene loads it starts itself.
        DontDestroyOnLoad(gameObject);
    }

    public void SetUIInterface(UIInterface inf)
    {
        mInf = inf;
    }

    #region 状态
    /// <summary>
    /// 开场CG是否已经播放过
    /// </summary>
    public bool IsCgStartPlay
    {
        get { return PlayerUtils.GetInt("IsCgStartPlay") == 1; }
        set { PlayerUtils.Save("IsCgStartPlay", value ? 1 : 0); }
    }

    public bool HasGaveRoleReward
    {
        get { return PlayerUtils.GetInt("HasGaveRoleReward") == 1; }
        set { PlayerUtils.Save("HasGaveRoleReward", value ? 1 : 0); }
    }

    public string SetNickName
    {
        get { return PlayerUtils.GetString("SetNickName", ""); }
        set { PlayerUtils.Save("SetNickName", value); }
    }

    public GameModel gameModel
    {
        // Stored as an int in GameDataManager and cast back to GameModel on read.
        get { return (GameModel)GameDataManager.getVali(G_DataType.GAME_MODEL); }
        set { GameDataManager.setVal(G_DataType.GAME_MODEL, (int)value); }
    }

    /// <summary>
    /// 本局已复活的次数，0为首次复活
    /// </summary>
    public int IsFirstResurrect
    {
        // Despite the name this is the revive count: 0 means no revive yet in this run.
        get { return GameDataManager.getVali(G_DataType.Resurrect_Count); }
    }

    public int AcquriedToyCardDistance
    {
        // This and acquriedToyCard need SetUIInterface to have been called first.
        get { return mInf.acquiredToyCardDistance; }
        set { mInf.acquiredToyCardDistance = value; }
    }

    public Item acquriedToyCard
    {
        get { return mInf.acquiredToyCard; }
        set { mInf.acquiredToyCard = value; }
    }

    public void SetNewPlayerGift()
    {
        PlayerUtils.Save("NewPlayerGift", 1);
    }

    public bool IsGetNewPlayerGift()
    {
        return PlayerUtils.GetInt("NewPlayerGift") == 1;
    }
    #endregion

    #region 场景
    public void GotoMenuScene(OnMenuSceneLoaded callback)
    {
        StartCoroutine(LoadScene(MENU_SCENE_INDEX, callback));
    }

    public void GotoGameScene()
    {
        LoadGameSceneUI.Show(true);
        StartCoroutine(LoadScene(GAME_SCENE_INDEX, null));
    }

    public void GotoEndlessScene(EndlessType type)
    {
        CurEndlessType = type;
        StartCoroutine(LoadScene(ENDLESS_SCENE_INDEX, null));
    }

    public void GotoTowerEndlessScene()
    {
        StartCoroutine(LoadScene(TOWER_ENDLESS_SCENE_INDEX, null));
    }

    public void GotoDaluandouScene()
    {
        StartCoroutine(LoadScene(DALUANDOU_SCENE_INDEX, null));
    }

    IEnumerator LoadScene(int index, OnMenuSceneLoaded callback)
    {
        // Loads by build index; the callback runs only after the load has finished.
        levelLoading = Application.LoadLevelAsync(index);
        yield return levelLoading;
        if (callback != null)
        {
            callback();
        }
    }

    public float GetLevelLoadProgress()
    {
        if (levelLoading == null)
        {
            // Returns 0 until a scene load has started.
            return 0;
        }
        return levelLoading.progress;
    }
    #endregion

    #region 游戏状态
    public bool PauseGame()
    {
        // The game-state methods below all forward to mInf, so they need SetUIInterface first.
        return mInf.PauseGame();
    }

    public void ResumeGame()
    {
        mInf.ResumeGame();
    }

    public void SaveGameStateAndPause()
    {
        mInf.SaveGameStateAndPause();
    }

    public void ReverseGameState()
    {
        mInf.ReverseGameState();
    }

    public bool IsGameRunState()
    {
        return mInf.IsGameRunState();
    }

    public bool IsRowing()
    {
        return mInf.getIsRowing();
    }

    public void PlayerResurrection()
    {
        mInf.Resurrection();
    }

    /// <summary>
    /// 首次复活免费，之后购买复活（第二次1个，以后2个）
    /// </summary>
    public void PayPlayerResurrection(PayPos pos, CallBack_Void_B callback = null)
    {
        // The first revive is free and counted at once.
        if (IsFirstResurrect == 0)
        {
            GameDataManager.addVal(G_DataType.Resurrect_Count, 1);
            PlayerResurrection();
            if (callback != null)
            {
                callback(true);
            }
            return;
        }
        // The second revive costs 1 REVIVE item and later ones cost 2. The count only rises when
        // the purchase succeeds.
        int count = IsFirstResurrect == 1 ? 1 : 2;
        PaymentManager.instance.StartBuyItem(-1, (int)ItemID.REVIVE, count, delegate(bool result, int cid, int num)
        {
            if (result)
            {
                GameDataManager.addVal(G_DataType.Resurrect_Count, 1);
                PlayerResurrection();
            }
            if (callback != null)
            {
                callback(result);
            }
        });
    }

    public void PayResurrect(PayPos pos)
    {
        // A failed or cancelled purchase ends the run through ShowGameOver.
        PayPlayerResurrection(pos, delegate(bool result)
        {
            if (!result)
            {
                ShowGameOver();
            }
        });
    }

    public void PlayPetAnim(int petIndex)
    {
        mInf.PlayChoiceAnima(petIndex);
    }
    #endregion

    #region 角色
    public void SelectRole(int roleId)
    {
        // Stored both persistently and in GameDataManager for the current session.
        PlayerUtils.Save("selected_role_id", roleId);
        GameDataManager.setVal(G_DataType.SELECTED_ROLE_ID, roleId);
    }

    public int GetSelectedRoleId()
    {
        int id = PlayerUtils.GetInt("selected_role_id", 100);
        // Defaults to 100, and values below 100 are shifted up, so a saved 3 returns 103.
        return (id >= 100 ? id : (id + 100));
    }

    public void UnlockRole(int roleId, bool isShow = true)
    {
        Item role = ItemManager.instance.GetItem(roleId);
        // Adds the role only if none is held and raises it to level 1 only if it is at 0, so
        // repeated calls change nothing.
        if (role.Count == 0)
        {
            ItemManager.instance.AddItem(roleId, 1);
        }
        if (role.Level == 0)
        {
            ItemManager.instance.UpgradeItemTo(roleId, 1);
        }
    }

    public void UpgradeRole(int roleId)
    {
        ItemManager.instance.UpgradeItem(roleId, 1);
    }

    public int GetRoleLevel(int roleId)
    {
        return ItemManager.instance.GetItem(roleId).Level;
    }
    #endregion

    #region 本局数据
    public int GetPlayerRunScore()
    {
        return (int)DynamicData.RunScore;
    }

    public int GetPlayerRunScoreAdd()
    {
        // Truncates toward zero: score 1234 with rate 0.15 gives 185.
        return (int)(GetPlayerRunScore() * GameDataManager.getValf(G_DataType.Score_Add_Rate));
    }

    public int GetPlayerRunScoreWithAdd()
    {
        return GetPlayerRunScore() + GetPlayerRunScoreAdd();
    }

    int GetPlayerSingleRoundCurrency(ItemID id)
    {
        if (id == ItemID.Diamond)
        {
            return GameDataManager.getVali(G_DataType.Diamond_Collectdion);
        }
        // Any ID other than Diamond reads the coin collection.
        return GameDataManager.getVali(G_DataType.Coin_Collection);
    }

    public int GetPlayerSingleRoundCurrencyAdd(ItemID id)
    {
        if (id == ItemID.Diamond)
        {
            // Diamonds get no bonus; only coins use Coin_Add_Rate.
            return 0;
        }
        return (int)(GetPlayerSingleRoundCurrency(id) * GameDataManager.getValf(G_DataType.Coin_Add_Rate));
    }

    public int GetPlayerSingleRoundCurrencyWithAdd(ItemID id)
    {
        return GetPlayerSingleRoundCurrency(id) + GetPlayerSingleRoundCurrencyAdd(id);
    }

    public int GetPlayerDebris()
    {
        return GameDataManager.getVali(G_DataType.Collect_Fragment);
    }

    public string GetPlayerRunTime()
    {
        return mInf.getPlayerRunTime();
    }

    /// <summary>
    /// 本局获得的卡片数量
    /// </summary>
    public int GetItemTotalCount()
    {
        return GameDataManager.getVali(G_DataType.Card);
    }

    public int GetNextCardDistance()
    {
        // Integer Random.Range excludes the maximum, so the result falls in [min, max).
        return Random.Range(GameDataManager.getVali(G_DataType.Card_Min_Distance), GameDataManager.getVali(G_DataType.Card_Max_Distance));
    }
    #endregion

    #region 界面
    public int GetTopDepth()
    {
        return UIManager.instance.GetTopPanelZ();
    }

    public void OpenStoreUIOnGame()
    {
        // The flag lets CloseStoreUI resume only a game that this method paused.
        isStoreOpenOnGame = true;
        PauseGame();
        // Placed 100 above the current top panel so it shows over the game UI.
        UIManager.instance.ShowPanel("StorePanel", GetTopDepth() + 100);
    }

    public void CloseStoreUI()
    {
        if (isStoreOpenOnGame)
        {
            isStoreOpenOnGame = false;
            ResumeGame();
        }
    }

    /// <summary>
    /// 打开界面的统计
    /// </summary>
    public void UIOpenPageId(int pageId)
    {
        Debug.Log("UIOpenPageId : " + pageId);
    }

    /// <summary>
    /// 360渠道的打折页面
    /// </summary>
    public void OpenQhDiscountPage(int pageId)
    {
        Debug.Log("OpenQhDiscountPage : " + pageId);
    }
    #endregion

    #region PK活动
    public Texture[] pkActivityLogos = new Texture[3];

    /// <summary>
    /// 下载PK活动的横幅 (UIActivityManager.bannerPaths)
    /// </summary>
    public void InitPKLogo()
    {
        StartCoroutine(LoadPKLogos(UIActivityManager.Instance.bannerPaths));
    }

    IEnumerator LoadPKLogos(string[] paths)
    {
        // Downloads one banner at a time, at most as many as the three texture slots. Empty paths
        // are skipped, and a failed download leaves that slot unchanged.
        for (int i = 0; i < paths.Length && i < pkActivityLogos.Length; i++)
        {
            if (string.IsNullOrEmpty(paths[i]))
            {
                continue;
            }
            WWW www = new WWW(paths[i]);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                pkActivityLogos[i] = www.texture;
            }
        }
    }
    #endregion

    #region 角色
    public int GetRoleMaxLevel()
    {
        return RoleManager.instance.GetRoleMaxLevel();
    }
    #endregion

    #region 商店与推送
    /// <summary>
    /// 商店里购买道具 (道具的类型就是物品ID)
    /// </summary>
    public void PayBuyPropInStore(PropType type, PayPos pos)
    {
        PaymentManager.instance.StartBuyItem(PaymentCallMode.CHANNEL, (int)type, 1);
    }

    public void ShowPushXPanel()
    {
        PushXPanel.Show();
    }
    #endregion

    #region 幸运礼包的倒计时
    /// <summary>
    /// Thirty times TimeUtils.SECONDS_PER_MINUTE.
    /// </summary>
    public const int LUCK_TOTAL_TIME = 30 * TimeUtils.SECONDS_PER_MINUTE;

    public bool GetLuckIsOpen(UILuckType type)
    {
        // Always true for every type.
        return true;
    }

    public bool GetLastTimeOpen(UILuckType type)
    {
        // Each UILuckType has its own key, built from its integer value.
        return PlayerUtils.GetInt("LuckLastTimeOpen" + (int)type, 0) == 1;
    }

    public void SetLastTimeOpen(bool open, UILuckType type)
    {
        PlayerUtils.Save("LuckLastTimeOpen" + (int)type, open ? 1 : 0);
    }

    public int GetLuckTotalTime()
    {
        return LUCK_TOTAL_TIME;
    }

    public System.DateTime GetLuckBeginTime(UILuckType type)
    {
        // Stored as a tick count string; with nothing saved, the "0" default gives DateTime with
        // zero ticks.
        return new System.DateTime(long.Parse(PlayerUtils.GetString("LuckBeginTime" + (int)type, "0")));
    }

    public void SetLuckBeginTime(System.DateTime time, UILuckType type)
    {
        PlayerUtils.Save("LuckBeginTime" + (int)type, time.Ticks.ToString());
    }
    #endregion

    /// <summary>
    /// 测试宠物的界面
    /// </summary>
    public void ShowTestPetPanl()
    {
        UIManager.instance.ShowPanel(TestPet.Name);
    }

    #region 游戏中的界面（GameRunUI）
    public void OnPlayerHurt(int curLife)
    {
        // Uses SendMessage, so GameRunUI must have a method named OnPlayerHurt. The methods below
        // do nothing when no GameRunUI exists.
        if (GameRunUI.instance != null)
            GameRunUI.instance.SendMessage("OnPlayerHurt", curLife);
    }

    public void SetCrossPosition(Vector3 pos, bool load, bool flash)
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.SetCroseePosition(pos, load, flash);
    }

    public void SetIsShowCross(bool show)
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.cross.SetActive(show);
    }

    public void ShowWaterView(float time)
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.ShowWaterAnima(time);
    }

    public void ShowBulletDamage(int damage, Vector3 position, bool isCrit, Transform target)
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.ShowBulletDamage(damage, position, isCrit);
    }

    public void ShowMonsterRewardAni(int itemId, int count, Vector3 worldPosition)
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.ShowMonsterRewardAni(itemId, count, worldPosition);
    }

    public void ShowElectricCollectAni(int pickId, int count)
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.PlayElectricAni(pickId);
    }

    public void ShowCallNpcTutorial()
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.ShowCallGuidObj();
    }

    public void BuyMonsterModelCoin()
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.BuyMonsterModelCoin();
    }

    public void AddCoinUseInDaLuanDou(int cost)
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.AddCoinUseInDaLuanDou(cost);
    }

    /// <summary>
    /// 没有复活：结算本局（关卡模式：关卡失败的结果提示）
    /// </summary>
    public void ShowGameOver()
    {
        // The revive panel is hidden in both branches.
        UIManager.instance.HidePanel("ResurrectPanel");
        if (GameControl.Instance != null && GameControl.Instance.isLevelMode)
        {
            // Level mode ends through LevelModelManager with a failed result and leaves the run
            // panel in place.
            LevelModelManager.Instance.LevelEnd(false);
            return;
        }
        UIManager.instance.HidePanel("GameRunPanel");
        // Otherwise the run panel is swapped for the game-over panel above the top depth.
        UIManager.instance.ShowPanel("GameOverPanel", GetTopDepth() + 100);
    }
    #endregion

    #region 游戏中的怪物与Boss（GameRunUI）
    public void UpdateBossBlood(float curHealth, float maxHealth)
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.UpdateBossBlood(curHealth, maxHealth);
    }

    public void ShowTowerAlert(int waveId, int monsterNum, int maxWave)
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.ShowTowerAlertLabel(waveId, monsterNum, maxWave);
    }

    public void ShowBossGuidUI()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.mGuidUI.gameObject.SetActive(true);
            // Shows BOSS_GUID_TIP in the guide widget after activating it.
            GameRunUI.instance.mGuidUI.ShowTip(BOSS_GUID_TIP);
        }
    }

    public void CloseBossGuidUI()
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.mGuidUI.gameObject.SetActive(false);
    }

    public const string BOSS_GUID_TIP = "击破Boss身上的攻击点，Boss就会受伤";

    public void SetEnemyPosition(int distance)
    {
        if (GameRunUI.instance != null)
        {
            // A distance of zero or less hides the enemy marker, but the distance is still passed
            // on.
            GameRunUI.instance.SetEnemyShow(distance > 0);
            GameRunUI.instance.ShowTargetEnemy(distance);
        }
    }

    public void ResetCoinUseInDaLuanDou()
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.ResetCoinUseInDaLuanDou();
    }

    public void PlayBossAttact()
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.PlayHurtParticle();
    }

    public void HideSkillBtn()
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.HideSkillBtn();
    }

    public void ChangeTarget()
    {
        if (GameRunUI.instance != null)
            GameRunUI.instance.ShowTowerSkillModel();
    }
    #endregion

    #region 无尽模式的宠物Boss（UIEndlessGamePanel）
    public void SetEndlessBossHealth(float curHealth, float maxHealth)
    {
        // Endless boss calls go to UIEndlessGamePanel and do nothing when it is absent.
        if (UIEndlessGamePanel.instance != null)
            UIEndlessGamePanel.instance.UpdateBossHealth(curHealth, maxHealth);
    }

    public void ShowBossHurtInfo(BossHurtInfo info)
    {
        if (UIEndlessGamePanel.instance != null)
            UIEndlessGamePanel.instance.ShowBossHurtInfo(info);
    }
    #endregion
}
