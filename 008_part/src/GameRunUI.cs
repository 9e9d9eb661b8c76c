/*
 * Runs the in-game HUD: hearts, prop counts, skill buttons with cooldown fills, the aiming cross,
 * the combo counter, wave alerts, the pet push banner, and the coin and fee displays of the
 * GameModel.怪兽大乱斗 mode. Other code reaches it through the static instance set in Awake, through
 * GameEventDispatcher listeners added in Start and removed in OnDestroy, and through public
 * methods bound to buttons. OnEnable rebuilds the HUD each time the panel is shown, and Flush must
 * read the role and life before the avatar and hearts are drawn. Update then advances every
 * cooldown, countdown, slider lerp and idle timer each frame. Purchase flows pause the game, ask
 * through NoticeUI and resume in the payment callbacks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameRunUI : MonoBehaviour
{
    public Camera _camera;
    /// <summary>
    /// Static handle to the most recently awakened instance; other code calls HUD methods through
    /// it instead of holding a reference.
    /// </summary>
    public static GameRunUI instance;
    public Transform Hearts;
    public GameObject hurtPrefan;
    /// <summary>
    /// Half-width of the random box, in UI units, where kill sprites spawn; the x range is
    /// -killRectX up to killRectX - 1 because the integer Random.Range excludes its upper bound.
    /// </summary>
    public int killRectX = 400;
    public int killRectY = 100;
    /// <summary>
    /// Upward distance a kill sprite tweens over 0.2 seconds after it spawns.
    /// </summary>
    public int killMoveDistance = 100;
    public GameObject[] boxObjects;
    public UILabel shieldNum;
    public UILabel magnetNum;
    public UILabel superShieldNum;
    public UILabel missileNum;
    public UILabel monsterMissileNum;
    public UILabel weaponLevel;
    public UILabel monsterWeaponLevel;
    public UILabel superbombNum;
    public UILabel currentCoin;
    public UILabel killMonsterLabel;
    public UISprite magnetSprite;
    public UISprite shieldSprite;
    public UISprite MagnetCDIcon;
    public UISprite ShieldCDIcon;
    public UISprite superShieldCDIcon;
    public UISprite missileCDIcon;
    public UISprite superBompCDIcon;
    public UISprite equipSkillCDIcon;
    public UISprite petSkillCdIcon;
    public UISprite WeaponSkillCDICon;
    /// <summary>
    /// Pet id last read from PetManager in showPetSkill; -1 means no push pet, and Update drives
    /// the show/hide banner cycle only while this is not -1.
    /// </summary>
    private int pushPetId = -1;
    /// <summary>
    /// Screen-pixel point set in OnEnable to mid-width and 40% of the height; MoveToElectricSprite
    /// starts its flying sprite from here.
    /// </summary>
    private Vector3 playerPositionInScreen;
    private Camera Cam;
    public UILabel addCoinLabel;
    private LTUIInterface ltuiInterface;
    public GameObject targetEnemy;
    public UILabel enenyDistance;
    /// <summary>
    /// Multiplies screen pixels into the UI root's coordinate space; both factors are 1280 divided
    /// by the screen height, so a 720-pixel-high screen gives about 1.778.
    /// </summary>
    private float screenXScale;
    private float screenYScale;
    public GameObject cross;
    public GameObject crossSprite;
    public UISprite loadSprite;
    /// <summary>
    /// Seconds a combo stays on screen after the last shooting kill before the count resets to
    /// zero.
    /// </summary>
    public float comboWaitTime = 2f;
    /// <summary>
    /// Peak scale of the combo label during its pop; with the defaults it grows from 1 to 2 over
    /// comboChangeTime and shrinks back to 1 over the same span.
    /// </summary>
    public float comboScale = 2f;
    public float comboChangeTime = 0.2F;
    public LTAlphaAnima blankAnima;
    public LTAlphaAnima waterAnima;

    /// <summary>
    /// Target value that the tower slider lerps toward in Update; the slider itself trails it so
    /// jumps look smooth.
    /// </summary>
    private float towerSliderValue = 0;
    private int curWaveMonsterNum = 0;
    private int curWaveKillMonster = 0;
    /// <summary>
    /// Wave whose tutorial text panel is still pending; set only during the tower tutorial and
    /// reset to -1 once the panel is shown, which stops the wait timer.
    /// </summary>
    private int curWaveId = -1;

    /// <summary>
    /// Target for the monster fee slider, a fraction of 100 computed in RefreshMonsterFee.
    /// </summary>
    private float mosterFeeSliderValue = 0;
    private float gloryProcessValue = 0;

    /// <summary>
    /// maxLife is the role level and sets how many heart slots show, curLife is how many are
    /// filled, and roleId is cached from GameDataManager by Flush.
    /// </summary>
    private int maxLife,
                curLife,
                roleId;

    /// <summary>
    /// Seconds the coin box waits after the coin count-down finishes before it tweens away.
    /// </summary>
    public float coinBoxDelyTime = 1.0f;
    /// <summary>
    /// Rate at which the count-down lerp advances; 1 drains the label from the full coin count to
    /// zero in about one second, 2 in about half.
    /// </summary>
    public float coinLabelChangeSpeed = 1.0f;

    /// <summary>
    /// True once the coin guide or zero-coin box is shown in GameModel.怪兽大乱斗; from then on
    /// RefreshCollectCoin feeds the rotating digits instead of the plain coin label.
    /// </summary>
    private bool isShowMonsterGuid = false;

    private Dictionary<int, GameObject> monsterProps = new Dictionary<int, GameObject>();
    public GameObject PropSkillBtn;
    public UISprite equipSPrite;
    public GameObject petSkillBtn;
    public UISprite petSprite;
    public GameObject WeaponSkllBtn;
    public UISprite WeaponSprite;
    /// <summary>
    /// Snapshot of the tower tutorial flag taken in OnEnable; Update checks it first so the
    /// wave-wait timer only runs for sessions that began in the tutorial.
    /// </summary>
    bool hasTowerToturialCache = false;
    public Transform petModelPos;
    public TweenPosition TpCurvePetBg;
    [HideInInspector]
    public int pickUpId = 0;
    SkeletonAnimation skeAni;
    public Animator pushPetAnimator;
    /// <summary>
    /// Enables the pet push show/hide cycle in Update; OnEnable and FinishSkill set it when the
    /// model level type is above 5, and skill use clears it while no banner is showing.
    /// </summary>
    bool startPush;
    /// <summary>
    /// Seconds per animation loop of the push pet; the first show lasts one loop and every later
    /// show lasts six loops, matching petShowTime * 6.
    /// </summary>
    public float petShowTime = 6;
    public float petHideTime = 8;
    /// <summary>
    /// True while the push banner is on screen; Update counts tempShowTime down in that state and
    /// tempHideTime down otherwise.
    /// </summary>
    bool pushFlag = false;
    /// <summary>
    /// Remaining cooldown seconds for the tower bomb, shield, missile and monster missile buttons;
    /// each is divided by its TowerSkills CD to drive the icon fill.
    /// </summary>
    float tempBombTime = 0;
    float tempShieldTime = 0;
    float tempMissileTime = 0;
    float tempMonsterMissileTime = 0;
    public GuidUI mGuidUI;
    /// <summary>
    /// Number of props registered in InitPropManager; Update walks PropManger.items from index 0 up
    /// to this count, so registration order must match those indices.
    /// </summary>
    private int propCount = 0;
    /// <summary>
    /// Seconds the resume countdown has been visible; Update forces a resume once it reaches 3 in
    /// case the countdown animation does not finish.
    /// </summary>
    private float timeFromPause = 0f;

    /// <summary>
    /// Seconds without touch or mouse input in GameModel.怪兽大乱斗; the countdown label appears past 30
    /// and the game exits past 45.
    /// </summary>
    private float dontTouchTime = 0f;
    public string exitTipContent = "15秒内不发射子弹，自动返回到结算界面";
    private int exitTipIndex = 0;
    private bool isShowExitTip = false;
    bool isLoad = false, isFlash = false;

    int equipId;
    /// <summary>
    /// Full equipment skill cooldown and the seconds left of it; Update shrinks the remainder and
    /// sets the icon fill to remainder over total.
    /// </summary>
    float equipSkillCdTime = 0f;
    float equipRemainTime = 0f;
    /// <summary>
    /// Set when the equipment guide is waiting; the next pet skill press then takes the guided path
    /// that restores time scale and closes the guide.
    /// </summary>
    bool isEquipGuid = false;
    public float petSkillCdTime = 0f;
    float petRemainTime = 0f;
    /// <summary>
    /// Marks that a pet skill hid the endless-mode reward marker, so FinishSkill restores it after
    /// a one second delay instead of at once.
    /// </summary>
    bool usePetFlag = false;
    float weaponSkillCD = 0f;
    float weaponRemainTime = 0f;
    bool isWeaponGuid = false;
    /// <summary>
    /// True from a pet skill until one second after FinishSkill; UseWeaponSkill refuses to fire
    /// while it is set.
    /// </summary>
    bool isPetSkilling = false;
    /// <summary>
    /// Set when a skill hid the endless-mode reward marker; FinishSkill clears it and shows the
    /// marker again.
    /// </summary>
    bool resetFlag = false;
    /// <summary>
    /// Local position under this panel where each hurt effect is placed.
    /// </summary>
    public Vector3 CrawPosition;
    public GameObject killPos;
    public GameObject killSpritePrefab;
    public GameObject normalSkill;
    public GameObject towerSkill;
    public GameObject monsterSkill;
    public GameObject leftSkill;
    bool isClickMissile = false;
    public GameObject callUltraBtn;
    public TweenScale leftCallTs;
    public TweenScale rightCallTs;
    public GameObject missileBtn;
    public GameObject bombBtn;
    public GameObject missileArea;
    public GameObject DriverButton;
    public GameObject comboObject;
    public UI_SpriteLabel comboLabel;
    public GameObject comboRewardPrefab;
    public GameObject towerAlertObj;
    public UILabel towerAlertLabel;
    public GameObject towerSliderObj;
    int nowTowerIndex;
    public UISlider towerSlider;
    public GameObject comboRewardPos;

    int totalWave;
    public int[] waveWaitTime;
    /// <summary>
    /// Seconds since the current tutorial wave began; compared against the matching waveWaitTime
    /// entry.
    /// </summary>
    float timeDistanceFromWave;

    public GameObject monsterFeeObj;
    public UISlider monsterFeeSliser;
    public GameObject gloryInfoObj;
    public UILabel gloryLevelLabel;
    public UILabel gloryNameLabel;
    public UISlider gloryProcess;
    public UILabel monsterFeeLabel;
    public GameObject coinChangeLabel;
    public GameObject coinParentPos;
    public GameObject coinBox;
    public CoinFlashAni coinAni;
    public UILabel monsterGuidLabel;
    public TweenScale[] coinBoxTs;
    public TweenRotation coinBoxTr;

    /// <summary>
    /// Ids already called into the left (pet) and right (role) slots; -1 means the slot is empty,
    /// and ShowCallGuidObj uses them to choose which side to suggest.
    /// </summary>
    int leftRoleId = -1, rightRoleId = -1;
    public GameObject useCallBtnObj;
    public GameObject useLeftCallBtnObj;
    public UISprite callAtmAvatar;
    public UISprite callLeftAtmAvatar;
    public Transform callLeftPetPos;

    /// <summary>
    /// Pet id whose model is being loaded or bought; BuyPetResult and DownloadPetResult call it
    /// into the left slot once its model exists.
    /// </summary>
    int downLoadPetId = -1;

    public UIEndlessGamePanel endlessPanel;

    private int lastCoinNum = -1;
    private bool _changeCoinFlag = false;
    public GameObject ShowCoinNumPrefab;
    /// <summary>
    /// Gate for showCoinCost: cost numbers appear only after the coin box finished its move, or at
    /// once when the player has no coins.
    /// </summary>
    bool coinAniFinish = false;
    public Vector3 CoinNumPos;

    /// <summary>
    /// Toggled on every coin decrease so only every second decrease spawns a floating cost number.
    /// </summary>
    private bool showNumFlag = false;
    /// <summary>
    /// Coin total seen at the last collect event; a lower new total marks a spend.
    /// </summary>
    int lastCoinCount = 0;

    public GameObject CoinNumPrefab;
    public Transform costCoinContainer;
    public UISprite roleAvatar;
    public UILabel waveLabel;
    public UISprite electricSprite;
    public GameObject electricTarget;
    public UISprite leftCallSprite;
    public UISprite rightCallSprite;

    /// <summary>
    /// Kills counted by the current combo; every fifth one spawns a reward sprite.
    /// </summary>
    int comboCount = 0;
    bool isComboShow = false;
    /// <summary>
    /// Seconds since the last shooting kill, recomputed each frame while the combo is visible.
    /// </summary>
    float timeSnap = 0f;

    /// <summary>
    /// Pool of reward fly-up items; hidden entries are reused before a new prefab is instantiated.
    /// </summary>
    private List<MonsterRewardItem> monsterRewardAnis = new List<MonsterRewardItem>();

    /// <summary>
    /// Blocks a second coin purchase prompt while one is open.
    /// </summary>
    private bool IsShowMonsterBuyCoinPanel = false;

    public GameObject monsterPropPrefab;

    public RotateNumAni[] rotateAnis;

    private string monsertGuidContent = "本模式下，子弹消耗等于金币消耗";
    private int monsterIndex = 0;

    public GameObject superBombGuidBtn;
    public UISprite monsterFlag;

    int callNpcGuidId = -1;

    /// <summary>
    /// Coins spent in GameModel.怪兽大乱斗 since the last report; OnPause sends it to the log sender and
    /// resets it.
    /// </summary>
    private int tmpUseCoinNumInDaLuanDou = 0;

    /// <summary>
    /// Running countdowns of the push banner; they start from petShowTime and petHideTime in
    /// OnEnable, and the show countdown is refilled to six loops after each hide.
    /// </summary>
    float tempShowTime;
    float tempHideTime;
    PetAnimsCtrl ani;
    ModelLevelMessage levelMessage;
    public TowerProperties TowerSkills;
    bool firstPushFlag;
    PropItem tmpPropItem;
    public UILabel dontTouchTimeLabel;
    Item equipItem;
    /// <summary>
    /// Static flag set when the weapon upgrade UI opens; while it is true coin collect events are
    /// ignored.
    /// </summary>
    public static bool gameIsPause;
    /// <summary>
    /// Stat type and amount from the last PlayBingGanAni string; they are fields, so a string
    /// without three parts reuses the previous pair.
    /// </summary>
    int g_data_type;
    int g_data_num;
    public GameObject bulletDemage;

    /// <summary>
    /// Runs before Start and OnEnable, so the instance and screen scales are ready for the first
    /// enable; a GAME_MODEL of 3 also brings up the activity panel.
    /// </summary>
    void Awake()
    {
        instance = this;
        screenXScale = 1280f / Screen.height;
        screenYScale = 1280f / Screen.height;
        if (GameDataManager.getVali(G_DataType.GAME_MODEL, false) == 3)
        {
            UIActivityGamePanel.Show();
        }
    }

    /// <summary>
    /// Subscribes to the game events this HUD reacts to, shows or hides snow as the monster type
    /// requests, and registers the HUD props; OnDestroy removes the same six listeners.
    /// </summary>
    void Start()
    {
        GameEventDispatcher.addListener("G_CollectionCoinEvent", OnCoinCollectEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnRoleUpgradeResult);
        GameEventDispatcher.addListener("PickUpPetEvent", OnPickUpPetEvent);
        GameEventDispatcher.addListener(GameEventType.KillMonster, OnKillMonsterEvent);
        GameEventDispatcher.addListener("PickUpWeaponEvent", OnPickUpWeaponEvent);
        SnowEffect.SetActive(MonsterTypeManager.instance.ShowSnowEffect);
        InitPropManager();
    }

    /// <summary>
    /// Clears the prop manager and registers magnet then shield, each bound to its cooldown icon
    /// and count label; propCount grows with each registration so Update can index
    /// PropManger.items.
    /// </summary>
    void InitPropManager()
    {
        PropManger.Clear(); //清除所有道具

        PropItem magnet_prop = new PropItem();  //添加磁铁道具
        magnet_prop.itemId = ItemID.Magnet;
        magnet_prop.type = PropType.Magnet;
        magnet_prop.spLogo = MagnetCDIcon;
        magnet_prop.labPropNum = magnetNum;
        magnet_prop.Reset();
        PropManger.AddPropItem(magnet_prop);
        propCount++;

        PropItem shield_prop = new PropItem();  //添加护盾道具
        shield_prop.itemId = ItemID.Shield;
        shield_prop.type = PropType.Shield;
        shield_prop.spLogo = ShieldCDIcon;
        shield_prop.labPropNum = shieldNum;
        shield_prop.Reset();
        PropManger.AddPropItem(shield_prop);
        propCount++;
    }

    /// <summary>
    /// Removes every listener added in Start so the dispatcher keeps no handlers pointing at a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        GameEventDispatcher.removeListener("G_CollectionCoinEvent", OnCoinCollectEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
        GameEventDispatcher.removeListener("PickUpPetEvent", OnPickUpPetEvent);
        GameEventDispatcher.removeListener(GameEventType.KillMonster, OnKillMonsterEvent);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnRoleUpgradeResult);
        GameEventDispatcher.removeListener("PickUpWeaponEvent", OnPickUpWeaponEvent);
        UIActivityGamePanel.Hide();
    }
    /// <summary>
    /// Rebuilds the HUD each time the panel turns on; order matters because Flush needs
    /// ltuiInterface and levelMessage, and the avatar sprite needs the roleId that Flush caches.
    /// </summary>
    void OnEnable()
    {

        _camera = Camera.main;
        ltuiInterface = LTUIInterface.instance;
        // levelMessage is only fetched for GAME_MODEL 2; elsewhere it keeps its earlier value, and
        // Flush and RefreshSkillBtn treat null as a reason to hide the weapon.
        if (GameDataManager.getVali(G_DataType.GAME_MODEL, false) == 2)
        {
            levelMessage = ModelLevelManager.instance.getModelLevelMessage();
        }
        ltuiInterface.EnterElectriyBuyUIFromGame = true;
        Flush();
        InitHideObeject();
        PropManger.Reset();
        mGuidUI.InitShowCount();
        mGuidUI.InitHasGuid();
        Cam = Camera.main;
        RefreshCollectCoin();
        roleAvatar.spriteName = ItemManager.instance.GetItem(roleId).spriteName;
        // Example: on a 1280x720 screen this is (640, 288), the point that electric pickups fly
        // from.
        playerPositionInScreen = new Vector3(Screen.width / 2f, Screen.height * 2f / 5f, 0);
        InitSkillTransform();
        towerSliderValue = 0;
        RefreshSkillBtn();
        UpdateWeaponLevel();
        InitExitTimeLabel();
        hasTowerToturialCache = ltuiInterface.IsTowerTutorial;
        leftRoleId = -1;
        rightRoleId = -1;
        killMonsterLabel.text = "0";
        currentCoin.text = "0";
        // Push banner timers start from the inspector values and the first show plays a single
        // animation loop.
        tempShowTime = petShowTime;
        tempHideTime = petHideTime;
        pushPetAnimator.enabled = false;
        firstPushFlag = true;
        // Level types above 5 start the pet push cycle right away.
        int type = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        if (type > 5)
        {
            startPush = true;
        }
        // GameModel.怪兽大乱斗 hides the normal and left skill groups, resets the coin animation gate
        // and writes -2 into the MUSIC value; other modes show both groups.
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            normalSkill.SetActive(false);
            leftSkill.SetActive(false);
            coinAniFinish = false;
            GameDataManager.setVal(G_DataType.MUSIC, -2);
        }
        else {
            normalSkill.SetActive(true);
            leftSkill.SetActive(true);
        }
        if (GameDataManager.getVali(G_DataType.GAME_MODEL, false) == 5)
        {
            UIEndlessGamePanel.Show(0);
        }
    }

    /// <summary>
    /// Clears the coin guide flag, stops the minute timer started by name for GameModel.怪兽大乱斗,
    /// hides the endless panel and zeroes all three skill cooldowns so a re-enabled panel starts
    /// clean.
    /// </summary>
    void OnDisable()
    {
        isShowMonsterGuid = false;
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            // StopCoroutine with a string only stops coroutines started with the matching string
            // overload, which is how ShowTowerSkillModel starts AddMonsterTime.
            StopCoroutine("AddMonsterTime");
        }
        if (ltuiInterface.gameModel == GameModel.无尽模式)
        {
            UIEndlessGamePanel.Hide();
        }
        resetSkillCD();
    }

    /// <summary>
    /// Ignores upgrades while the panel is inactive; an upgrade of the current role reruns Flush,
    /// which refreshes hearts from the new level, then rebuilds the road and role.
    /// </summary>
    void OnRoleUpgradeResult(object sender, GameEvent _evt)
    {
        if (!gameObject.activeSelf) return;
        ItemUpgradeEvent evt = (ItemUpgradeEvent)_evt;
        if ((int)evt.itemId == roleId)
        {
            Flush();
            ltuiInterface.mInf.createRoadAndRole(true);
        }
    }

    /// <summary>
    /// Chooses which of the equipment, weapon and pet skill buttons show for the current mode and
    /// level; later checks override earlier ones, so their order decides the result.
    /// </summary>
    public void RefreshSkillBtn()
    {
        int modeltype = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        // One channel places the equipment button at a different local position; every other
        // channel uses the default.
        if (GameDataManager.getCurrentChannel() == GameChannel.AnZhi)
        {
            PropSkillBtn.transform.localPosition = new Vector3(-80, -33, 0);
        }
        else
        {
            PropSkillBtn.transform.localPosition = new Vector3(-89, -382, 0);
        }
        // Negative level types are outside level mode; only the equipment button shows, plus the
        // pet button in 无尽模式 when a pet is selected.
        if (modeltype < 0)
        {
            PropSkillBtn.SetActive(true);
            hidePetSkill();
            if (ltuiInterface.gameModel == GameModel.无尽模式)
            {
                if (PetManager.SharedPetManager().GetSelectedPetId() != -1)
                {
                    petSkillBtn.SetActive(true);
                }
            }
        }
        else
        {
            // Level 1 during the tower tutorial and boss plot levels hide all skill buttons; other
            // levels show them and set up the push pet.
            if ((ModelLevelManager.instance.CurLevelID == 1 && ltuiInterface.IsTowerTutorial) || ModelLevelManager.instance.getModelLevelGameMessage(true).levelType == LevelType.LEVEL_BOSS_PLOT)
            {
                PropSkillBtn.SetActive(false);
                WeaponSkllBtn.SetActive(false);
                hidePetSkill();
            }
            else
            {
                PropSkillBtn.SetActive(true);
                WeaponSkllBtn.SetActive(true);
                showPetSkill();
            }

            // GAME_MODEL 3, a missing level message or level type 9 removes the weapon and pet
            // buttons even if shown above.
            if (GameDataManager.getVali(G_DataType.GAME_MODEL, false) == 3 || levelMessage == null || levelMessage.levelType == 9)
            {
                WeaponSkllBtn.SetActive(false);
                hidePetSkill();
            }
            // Level 4 without a push pet shows the plain pet skill button instead of the pet
            // model.
            if (ModelLevelManager.instance.CurLevelID == 4 && PetManager.SharedPetManager().GetPushPetID() == -1)
            {
                petSkillBtn.SetActive(true);
                petModelPos.gameObject.SetActive(false);
            }

            //检查武器
            int roleWeaponId = roleId - 100 + 300;
            // Level type 2 shows the weapon button only when the weapon is owned; level type 4
            // shows it in every case.
            if (modeltype == 2)
            {
                if (ItemManager.instance.GetItem(roleWeaponId).Count == 0)
                {
                    WeaponSkllBtn.SetActive(false);
                }
                else
                {
                    WeaponSkllBtn.SetActive(true);
                }
            }
            if (modeltype == 4)
            {
                WeaponSkllBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Reads the push pet; with none it shows the plain pet button, otherwise it hides the button
    /// and builds the pet figure on petModelPos. Pet 31 uses a 3D model with PetAnimsCtrl, every
    /// other pet a Spine skeleton.
    /// </summary>
    void showPetSkill() {

        int petId = PetManager.SharedPetManager().GetPushPetID();
        pushPetId = petId;
        GameObject go = null;
        Debug.Log("pushPetId:"+pushPetId);
        if (pushPetId == -1)
        {
            petSkillBtn.SetActive(true);
            petModelPos.gameObject.SetActive(false);
            TpCurvePetBg.gameObject.SetActive(false);
            return;
        }
        Debug.LogError("HIDE2");
        petSkillBtn.SetActive(false);
        petModelPos.gameObject.SetActive(true);
        TpCurvePetBg.gameObject.SetActive(true);
        if (pushPetId == 31)
        {
            go = createModelOrSpine(petModelPos, false, pushPetId);
            ani = go.GetComponent<PetAnimsCtrl>();
            if (ani != null)
                ani.PlayUISelect(pushPetId);
        }
        else
        {
            go = createModelOrSpine(petModelPos, true, pushPetId);
            skeAni = go.GetComponent<SkeletonAnimation>();
            PlaySkeSelect();
        }
        
    }

    /// <summary>
    /// Hides the pet button, the pet model and the banner background together.
    /// </summary>
    void hidePetSkill()
    {
        Debug.LogError("HIDE");
        petSkillBtn.SetActive(false);
        petModelPos.gameObject.SetActive(false);
        TpCurvePetBg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays fixed during this loop and
    /// every child is reached.
    /// </summary>
    public void deleteAllChild(Transform transform)
    {

        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Puts a freshly parented object at its parent's origin with no rotation and unit scale.
    /// </summary>
    public void resetTransform(Transform tf)
    {
        tf.localPosition = Vector3.zero;
        tf.localRotation = Quaternion.identity;
        tf.localScale = Vector3.one;
    }

    /// <summary>
    /// Shows the skill icon of the given pet on the pet skill button.
    /// </summary>
    public void refreshPetSkillSprite(int petId)
    {
        PetAttribute petAttribute = PetManager.SharedPetManager().GetPetAttribute(petId);
        petSprite.spriteName = petAttribute.m_PetSkill.skillSpriteName;
    }

    /// <summary>
    /// Track 0 plays the summon clip once and then queues a looping idle; pet 33 loops a different
    /// idle clip than the rest.
    /// </summary>
    void PlaySkeSelect() {
        if (skeAni != null) {
            skeAni.state.SetAnimation(0, "zhaohuan", false);
            if (pushPetId == 33)
            {
                skeAni.state.AddAnimation(0, "daiji2", true, 0);
            }
            else {
                skeAni.state.AddAnimation(0, "daiji", true, 0);
            }
        }
    }

    /// <summary>
    /// Slides the banner background from x 200 to -91 and starts the loop coroutine; Update calls
    /// this when the hide countdown runs out.
    /// </summary>
    void PlayPushPetShow()
    {
        TpCurvePetBg.from = new Vector3(200, -226, 300);
        TpCurvePetBg.to = new Vector3(-91, -226, 300);
        TpCurvePetBg.ResetToBeginning();
        TpCurvePetBg.PlayForward();

        StartCoroutine("PlayPushPetAni");
    }

    /// <summary>
    /// Waits 1.1 seconds for the slide, then replays the select animation once per petShowTime; the
    /// first show loops once and later shows loop six times, so 6 loops of 6 seconds cover the
    /// 36-second later show window.
    /// </summary>
    IEnumerator PlayPushPetAni()
    {
        yield return new WaitForSeconds(1.1f);
        int loopCount = firstPushFlag? 1 :6;
 
        while(loopCount >0)
        {
            if (pushPetId == 31)
            {
                if (ani != null)
                    ani.PlayUISelect(pushPetId);
            }
            else
            {
                PlaySkeSelect();
            }
            loopCount--;
            yield return new WaitForSeconds(petShowTime);
        }
    }

    /// <summary>
    /// Stops the loop coroutine, slides the banner back out to x 200 and marks the first show as
    /// done, so later shows use six loops.
    /// </summary>
    void PlayPushPetHide()
    {

        StopCoroutine("PlayPushPetAni");
        TpCurvePetBg.from = new Vector3(-91, -226, 300);
        TpCurvePetBg.to = new Vector3(200, -226, 300);
        TpCurvePetBg.ResetToBeginning();
        TpCurvePetBg.PlayForward();
        firstPushFlag = false;
    }

    /// <summary>
    /// Clears the slot, then parents the new figure to it; Spine figures are scaled 75 with no
    /// rotation, 3D models are scaled 80 and turned 180 degrees on Y to face the camera.
    /// </summary>
    GameObject createModelOrSpine(Transform pos, bool isSpine, int petId)
    {
        GameObject spine = null;

        deleteAllChild(pos);
        if (isSpine)
        {
            spine = PetModelManager.SharedPetModelManager().getPetSpine(petId);
            spine.transform.parent = pos;
            resetTransform(spine.transform);
            pos.localRotation = Quaternion.identity;
            pos.localScale = new Vector3(75, 75, 75);
        }
        else
        {
            spine = PetModelManager.SharedPetModelManager().GetPetModel(petId, ModelType.ModelType_Menu);
            spine.transform.parent = pos;
            resetTransform(spine.transform);
            pos.localEulerAngles = new Vector3(0, -180, 0);
            pos.localScale = new Vector3(80, 80, 80);
        }
        return spine;
    }

    /// <summary>
    /// Pushes the two skill groups sideways and hides the pet figure and banner.
    /// </summary>
    public void HideSkillBtn()
    {
        normalSkill.transform.localPosition = new Vector3(170, 0, 0);
        leftSkill.transform.localPosition = new Vector3(-175, 0, 0);
        petModelPos.gameObject.SetActive(false);
        TpCurvePetBg.gameObject.SetActive(false);
        
    }


    /// <summary>
    /// Resets every optional HUD element to hidden, leaves hearts and both call sprites visible,
    /// and in GameModel.怪兽大乱斗 sets the fee slider sprite from the monster config.
    /// </summary>
    void InitHideObeject()
    {
        targetEnemy.SetActive(false);
        mGuidUI.rlContent.SetActive(false);
        cross.SetActive(false);
        DriverButton.SetActive(false);
        comboObject.SetActive(false);
        towerSliderObj.SetActive(false);
        monsterFeeObj.SetActive(false);
        callUltraBtn.SetActive(false);
        pauseTimeObj.SetActive(false);
        rightCallSprite.gameObject.SetActive(true);
        leftCallSprite.gameObject.SetActive(true);
        Hearts.gameObject.SetActive(true);
        gloryInfoObj.SetActive(false);
        superBombGuidBtn.SetActive(false);

        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            MonsterModelConfig monsterConfig = MonsterTypeManager.instance.GetMonsterConfig();
            monsterFlag.spriteName = monsterConfig.SliderSprite;
        }
    }

    /// <summary>
    /// Returns the skill groups to their origin and hides the tower and monster skill sets until
    /// ShowTowerSkillModel tweens them in.
    /// </summary>
    void InitSkillTransform()
    {
        normalSkill.transform.localPosition = Vector3.zero;
        leftSkill.transform.localPosition = Vector3.zero;
        towerSkill.SetActive(false);
        towerSkill.transform.localPosition = Vector3.zero;
        monsterSkill.SetActive(false);
        monsterSkill.transform.localPosition = Vector3.zero;
    }

    public void SetTrail(Vector3 position, int trailId = 0)
    {
    }

    void InitTrail()
    {
    }

    IEnumerator HideTrail(int trailId)
    {
        yield return null;
    }

    void ShowDistancePanel(int miter)
    {
    }

    /// <summary>
    /// Fades the blank overlay over the given seconds; startSpeed is -1/time, so 0.5 seconds gives
    /// -2, the opposite sign of ShowWaterAnima.
    /// </summary>
    public void ShowBlankView(float time)
    {
        if (blankAnima != null)
        {
            blankAnima.startSpeed = -1 / time;
            blankAnima.reset();
            blankAnima.startIntro(false);
        }
    }

    /// <summary>
    /// Plays the water overlay at speed 1/time; the default 0.5 seconds gives 2.
    /// </summary>
    public void ShowWaterAnima(float time = 0.5f)
    {
        if (waterAnima != null)
        {
            waterAnima.startSpeed = 1 / time;
            waterAnima.reset();
            waterAnima.startIntro(false);
        }
    }

    public void HideDistancePanel()
    {

    }

    /// <summary>
    /// Redraws heart slots for a new life value without changing which slots are visible. Example
    /// with maxLife 4 and curLife 3: slots 1 and 2 get the first filled sprite, slot 3 the second,
    /// slot 4 the empty one.
    /// </summary>
    void OnPlayerHurt(int curLife)
    {
        this.curLife = curLife;
        UISprite mUISprite;
        for (int i = 0; i < maxLife; i++)
        {
            mUISprite = Hearts.FindChild("heart" + (i + 1)).GetComponent<UISprite>();
            if (i < curLife)
            {
                if (i < 2)
                {
                    mUISprite.spriteName = "yx_xuetiaolanse";
                }
                else {
                    mUISprite.spriteName = "yx_xuetiaohuangse";
                }

            }
            else
            {
                mUISprite.spriteName = "yx_xuetiaokongdi";
            }
            mUISprite.MakePixelPerfect();
        }
    }

    //播放受伤特效
    public void PlayHurtParticle()
    {
        GameObject effect = Instantiate(hurtPrefan) as GameObject;
        effect.transform.parent = transform;
        effect.transform.localPosition = CrawPosition;
    }

    //刷新界面
    public void Flush()
    {
        roleId = GameDataManager.getCurrentRoleId();
        maxLife = ltuiInterface.GetRoleLevel(roleId);
        curLife = maxLife;
        UpdateHearts();
        UpdatePropNum();
        equipSPrite.spriteName = EquipmentManager.instance.GetEquipSpriteByRole(roleId);
        int petId = GameDataManager.getVali(G_DataType.PET_ID, -1);
        // With no pet selected the pet button still shows pet 31's skill icon.
        if (petId == -1)
        {
            petId = 31;
        }
        PetAttribute petAttribute = PetManager.SharedPetManager().GetPetAttribute(petId);
        petSprite.spriteName = petAttribute.m_PetSkill.skillSpriteName;
        int roleWeaponId = roleId - 100 + 300;
        RoleWeaponConfig weaponConfig = RoleWeaponManager.instance.GetWeaponConfigById(roleWeaponId);
        WeaponSprite.spriteName = weaponConfig.RoleWeaponSkillIcon;
        // && binds tighter than ||, so the weapon is put down when it is unowned, the level
        // message is null, or the level type is 9 or 6.
        if (ItemManager.instance.GetItem(roleWeaponId).Count == 0 || levelMessage == null || levelMessage.levelType == 9 || levelMessage != null && levelMessage.levelType == 6)
        {
            ltuiInterface.mInf.PutDownWeapon();
            ltuiInterface.IsRoleTakeWeapon = false;
        }
        else
        {
            ltuiInterface.mInf.TakeWeapon();
            ltuiInterface.IsRoleTakeWeapon = true;
        }
        int type = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        // GAME_MODEL 3 or 5 and level types 2 or 4 overrule the check above and decide only by
        // ownership.
        if (GameDataManager.getVali(G_DataType.GAME_MODEL, false) == 3 || GameDataManager.getVali(G_DataType.GAME_MODEL, false) == 5 || type == 2 || type == 4)
        {
            if (ItemManager.instance.GetItem(roleWeaponId).Count > 0)
            {
                ltuiInterface.mInf.TakeWeapon();
                ltuiInterface.IsRoleTakeWeapon = true;
            }
            else {
                ltuiInterface.mInf.PutDownWeapon();
                ltuiInterface.IsRoleTakeWeapon = false;
            }
            
        }
    }

    public void ShowBrokenSmoke(Vector3 objPosition)
    {

    }

    /// <summary>
    /// Rewards a random mission; a treasure box adds a box and plays the box animation, the coin
    /// bag and prop cases restart their coroutines by name, and the prop case passes a random type
    /// of 1 to 3.
    /// </summary>
    public void ShowRandomMissionAward(RandomMissionType type)
    {
        switch (type)
        {
            case RandomMissionType.TresureBox:
                {
                    ItemDropMgr.AddBox();
                    PlayBoxAni();
                    UIManager.instance.showAlertTip("获得宝箱");
                    break;
                }
            case RandomMissionType.CoinBag:
                {
                    StopCoroutine("MoveToCoinBagSprite");
                    StartCoroutine("MoveToCoinBagSprite");
                    UIManager.instance.showAlertTip("获得钱袋");
                    break;
                }
            case RandomMissionType.PropItem:
                {
                    StopCoroutine("MoveToPropItemSprite");
                    StartCoroutine("MoveToPropItemSprite", UnityEngine.Random.Range(1, 4));
                    break;
                }
            case RandomMissionType.Xiaobai:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Advances all per-frame HUD state: prop and skill cooldowns while the game runs, the resume
    /// countdown fallback, combo pop and expiry, slider lerps, tutorial wave prompts, idle exit,
    /// the pet push cycle and tower item cooldowns.
    /// </summary>
    void Update()
    {
        float dt = Time.deltaTime;
        if (LTUIInterface.instance.mInf.IsGameRunState())
        {
            // Only props in cooldown are ticked; each PropItem updates its own icon.
            for (int i = 0; i < propCount; i++)
            {
                tmpPropItem = PropManger.items[i];
                if (tmpPropItem.isCDing)
                {
                    tmpPropItem.Update(dt);
                }
            }

            // Example: a 10-second skill cooldown 4 seconds in has a remainder of 6, so the icon
            // fill is 0.6; the branch stops once the remainder drops to zero or below.
            if (equipRemainTime > 0)
            {
                equipRemainTime -= dt;
                equipSkillCDIcon.fillAmount = equipRemainTime / equipSkillCdTime;
            }
            if (petRemainTime > 0)
            {
                petRemainTime -= dt;
                petSkillCdIcon.fillAmount = petRemainTime / petSkillCdTime;
            }
            if (weaponRemainTime > 0)
            {
                weaponRemainTime -= dt;
                WeaponSkillCDICon.fillAmount = weaponRemainTime / weaponSkillCD;
            }
        }
        // A beginCount below 4 means a resume countdown is running; after 3 seconds visible it
        // resumes the game even if the countdown animation has not reached its end.
        if (beginCount < 4 && pauseTimeObj.activeSelf)
        {
            timeFromPause += dt;
            if (timeFromPause >= 3)
            {
                pauseTimeObj.SetActive(false);
                ltuiInterface.ResumeGame();
                beginCount = 4;
                timeFromPause = 0;
            }
        }
        // The combo label pops for two comboChangeTime spans. With 0.2 and scale 2: at 0.1 seconds
        // the scale is 1.5, at 0.2 it is 2, at 0.3 it is 1.5 and at 0.4 it is 1, where it stays
        // until comboWaitTime ends the combo.
        if (isComboShow)
        {
            timeSnap = Time.time - comboStartTime;
            if (timeSnap >= comboWaitTime)
            {
                isComboShow = false;
                comboObject.SetActive(false);
                comboCount = 0;
            }
            else if (timeSnap <= comboChangeTime)
            {
                comboLabel.transform.localScale = Vector3.one * (1f + timeSnap / comboChangeTime * (comboScale - 1));
            }
            else if (timeSnap <= comboChangeTime * 2)
            {
                comboLabel.transform.localScale = Vector3.one * (comboScale - (timeSnap / comboChangeTime - 1) * (comboScale - 1));
            }
        }
        // Moves each slider a fraction of the gap per frame, dt * 3, so it eases toward its target
        // instead of jumping.
        if (towerSliderValue != towerSlider.value)
        {
            towerSlider.value = Mathf.Lerp(towerSlider.value, towerSliderValue, dt * 3);
        }
        if (mosterFeeSliderValue != monsterFeeSliser.value)
        {
            monsterFeeSliser.value = Mathf.Lerp(monsterFeeSliser.value, mosterFeeSliderValue, dt * 3);
        }
        if (gloryProcessValue != gloryProcess.value)
        {
            gloryProcess.value = Mathf.Lerp(gloryProcess.value, gloryProcessValue, dt * 3);
        }
        // During the tower tutorial each wave waits a set time before its text panel appears;
        // waves past the end of waveWaitTime use the last entry, so with three entries wave 5 uses
        // index 2.
        if (hasTowerToturialCache && curWaveId > 0 && ltuiInterface.IsGameRunState() && ltuiInterface.IsTowerTutorial && ltuiInterface.gameModel != GameModel.怪兽大乱斗)
        {
            timeDistanceFromWave += Time.deltaTime;
            float waitTime;
            if (curWaveId > waveWaitTime.Length)
            {
                waitTime = waveWaitTime[waveWaitTime.Length - 1];
            }
            else
            {
                waitTime = waveWaitTime[curWaveId - 1];
            }
            if (timeDistanceFromWave > waitTime)
            {
                mGuidUI.ShowTextPanel((UITutorialType)curWaveId);
                curWaveId = -1;
            }
        }
        // The idle monitor only runs while this panel is the top panel, so time spent in pause or
        // shop panels does not count.
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗 && UIManager.instance.GetTopPanel() == gameObject)
        {
            MonsterModelTouchMonitor();
        }
        // Alternates the push banner: hidden for petHideTime, then shown; the first show lasts
        // petShowTime and later ones petShowTime * 6.
        if (pushPetId != -1 && startPush)
        {
            if (pushFlag != false)
            {
                tempShowTime -= Time.deltaTime;
                if (tempShowTime <= 0)
                {
                    tempShowTime = petShowTime * 6;
                    pushFlag = false;
                    PlayPushPetHide();
                }
            }
            else
            {
                tempHideTime -= Time.deltaTime;
                if (tempHideTime <= 0)
                {
                    tempHideTime = petHideTime;
                    pushFlag = true;
                    PlayPushPetShow();
                }
            }
        }
        // Tower item cooldowns tick down, and the icon fill is remaining time over the full
        // cooldown; the flag clears once time runs out, which re-enables the button.
        if(isCdingBom){
			tempBombTime -= Time.deltaTime;
            TowerSkills.SuperBombCdIcon.fillAmount = tempBombTime / TowerSkills.SuperBombCD;
            if(tempBombTime <= 0){
                isCdingBom = false;
            }
        }
        if(isCdingMiss){
            tempMissileTime -= Time.deltaTime;
            TowerSkills.MissileCdIcon.fillAmount = tempMissileTime / TowerSkills.MissileCD;
            if(tempMissileTime <= 0){
                isCdingMiss = false;
            }
        }
        if(isCdingShie){
            tempShieldTime -= Time.deltaTime;
            TowerSkills.SuperShieldCdIcon.fillAmount = tempShieldTime / TowerSkills.SuperShieldCD;
            if(tempShieldTime <= 0){
                isCdingShie = false;
            }
        }
        if(isCdingMonM){
            tempMonsterMissileTime -= Time.deltaTime;
            TowerSkills.MonsterMissileCdIcon.fillAmount = tempMonsterMissileTime / TowerSkills.MonsterMissileCD;
            if(tempMonsterMissileTime <= 0){
                isCdingMonM = false;
            }
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            weaponRemainTime = 0;
            WeaponSkillCDICon.fillAmount = 0;
            equipRemainTime = 0;
            equipSkillCDIcon.fillAmount = 0;
            petRemainTime = 0;
            petSkillCdIcon.fillAmount = 0;
        }
    }
    /// <summary>
    /// Cooldown flags for bomb, shield, missile and monster missile; the matching use methods
    /// return early while their flag is set.
    /// </summary>
    bool isCdingBom = false, isCdingShie = false, isCdingMiss = false, isCdingMonM = false;
    public Transform KillNumObj;
    public Transform CoinNumObj;
    public GameObject SnowEffect;
    /// <summary>
    /// Any touch or held mouse button resets the idle time; past 30 idle seconds a red countdown of
    /// 45 minus elapsed shows, and past 45 the game exits. Example: 32.6 idle seconds shows 12.
    /// </summary>
    void MonsterModelTouchMonitor()
    {
        int touchCount = Input.touchCount;
        if (touchCount > 0 || Input.GetMouseButton(0))
        {
            dontTouchTime = 0;
            if (dontTouchTimeLabel.gameObject.activeSelf)
            {
                dontTouchTimeLabel.gameObject.SetActive(false);
            }
        }
        else
        {
            bool isShowPayLoading = false;
            if (isShowPayLoading)
            {
                Debug.LogError("付费loding正在展示");
            }
            else {
                dontTouchTime += Time.deltaTime;
            }
            
            if (dontTouchTime > 30)
            {
                if (dontTouchTime > 45)
                {
                    ExitGame();
                    return;
                }
                if (!dontTouchTimeLabel.gameObject.activeSelf)
                {
                    dontTouchTimeLabel.gameObject.SetActive(true);
                }
                Debug.LogError("开始倒计时");
                dontTouchTimeLabel.text = "[-][ff0000]" + (int)(45 - dontTouchTime) + "秒[-]内不发射子弹，自动返回到结算界面";
            }
        }
    }

    /// <summary>
    /// Types exitTipContent into the idle label one character every 0.1 seconds scaled by
    /// Time.timeScale, with isShowExitTip set while typing.
    /// </summary>
    IEnumerator ShowExitTipLabel()
    {
        isShowExitTip = true;
        dontTouchTimeLabel.gameObject.SetActive(true);
        dontTouchTimeLabel.text = "";
        monsterGuidLabel.text = "";
        char[] chars = exitTipContent.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            dontTouchTimeLabel.text += chars[i];
            yield return new WaitForSeconds(0.1f * Time.timeScale);
        }
        isShowExitTip = false;
    }

    /// <summary>
    /// Zeroes the idle timer and hides its label at panel start.
    /// </summary>
    void InitExitTimeLabel()
    {
        dontTouchTime = 0;
        dontTouchTimeLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaves play: hides the pause, level and run panels (and the tutorial panel when active),
    /// pauses, opens the monster result panel in GameModel.怪兽大乱斗 and hides the endless panel in
    /// 无尽模式.
    /// </summary>
    void ExitGame()
    {
        UIManager.instance.HidePanel("GamePausePanel", false);
        ltuiInterface.PauseGame();
        UIManager.instance.HidePanel("ModelLevelGamePanel", false);
        UIManager.instance.HidePanel("GameRunPanel", false);
        if (LTUIInterface.instance.mInf.isTutorial())
        {
            UIManager.instance.HidePanel("TutorialPanel", false);
        }
        if (LTUIInterface.instance.gameModel == GameModel.怪兽大乱斗)
        {

            UIManager.instance.ShowPanel("MonsterModelResultPanel", 0);
        }
        if (LTUIInterface.instance.gameModel == GameModel.无尽模式)
        {
            UIEndlessGamePanel.Hide();
        }

    }

    public void SetEnemyShow(bool isShow)
    {
        targetEnemy.SetActive(isShow);
    }

    /// <summary>
    /// Main camera cached on the first call that finds one; calls made before any main camera
    /// exists return without moving the marker.
    /// </summary>
    Camera mainCamera = null;
    /// <summary>
    /// Places the enemy marker over a world position. Screen x is centred and y shifted by 640
    /// after scaling, so on a 1280x720 screen the centre pixel (640, 360) maps to UI (0, 0).
    /// </summary>
    public void ShowTargetEnemy(Vector3 position, int distance)
    {
        if (mainCamera == null)
        {
            if (Camera.main == null)
            {
                return;
            }
            else
            {
                mainCamera = Camera.main;
            }
        }
        Vector3 screenPosition = mainCamera.WorldToScreenPoint(position);

        targetEnemy.transform.localPosition = new Vector3((screenPosition.x - Screen.width * 0.5f) * screenXScale, screenPosition.y * screenYScale - 640, 0);

        enenyDistance.text = distance + "米";
    }

    /// <summary>
    /// Parks the marker at a fixed spot near the top when no position is given and only updates the
    /// distance text.
    /// </summary>
    public void ShowTargetEnemy(int distance)
    {
        targetEnemy.transform.localPosition = new Vector3(0,350,0);
        enenyDistance.text = distance + "米";
    }

    public void SetCrossShow(bool isShow)
    {
        cross.SetActive(isShow);
    }

    /// <summary>
    /// Swaps the cross between aim and loading sprites only when the load state changes, and moves
    /// it with the same screen-to-UI mapping as the enemy marker.
    /// </summary>
    public void SetCroseePosition(Vector3 pos, bool load, bool flash)
    {
        if (isLoad != load)
        {
            crossSprite.gameObject.SetActive(!load);
            loadSprite.gameObject.SetActive(load);
            isLoad = load;
        }
        if (isFlash != flash)
        {
            isFlash = flash;
        }
        cross.transform.localPosition = new Vector3((pos.x - Screen.width * 0.5f) * screenXScale, pos.y * screenYScale - 640, 0);
    }

    /// <summary>
    /// Same sprite swap as SetCroseePosition without moving the cross.
    /// </summary>
    public void UpdateCross(bool load, bool flash)
    {
        if (isLoad != load)
        {
            crossSprite.gameObject.SetActive(!load);
            loadSprite.gameObject.SetActive(load);
            isLoad = load;
        }
    }

    /// <summary>
    /// Opens the pause menu unless a tutorial or guide content is showing; when PauseGame succeeds
    /// in GameModel.怪兽大乱斗 it also reports coins spent since the last report and resets the tally.
    /// </summary>
    public void OnPause()
    {
        if (ltuiInterface.mInf.isTutorial() || mGuidUI.rlContent.activeSelf)
        {
            return;
        }
        if (LTUIInterface.instance.PauseGame())
        {
            SDKManager.instance.sdkInstance.OnGamePause();
            PauseUI.Show(EnterPauseType.PauseSuccess);
            if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
            {
                AldeniaManager.instance.logSender.sendConsumeLog(GetCoinUseInDaLuanDou(), 2, -1);
                ResetCoinUseInDaLuanDou();
            }
        }
    }

    void UseMagnet()
    {
        PropManger.UseProp(PropType.Magnet);
    }

    void UseShield()
    {
        PropManger.UseProp(PropType.Shield);
    }

    /// <summary>
    /// 使用装备技能
    /// </summary>
    public void UsePropSkill()
    {
        if (pauseTimeObj.activeSelf)
        {
            return;
        }
        if (ltuiInterface.mInf.IsSkilling() || !ltuiInterface.SkillAvailable)
        {
            return;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "游戏运行界面", "使用装备技能按钮", "");
        if (curLife == 0)
        {
            return;
        }
        if (GameDataManager.getVali(G_DataType.MODEL_GUIDE, false) == 1)
            return;
        equipId = EquipmentManager.instance.GetEquipidByRole(GameDataManager.getVali(G_DataType.MODEL_ROLE, false));
        if (equipRemainTime > 0)
        {
            return;
        }
        equipItem = ItemManager.instance.GetItem(equipId);
        // With no equipment owned the game pauses and opens the equipment panel instead of firing.
        if (equipItem.Count <= 0)
        {
            ltuiInterface.PauseGame();
            EquipmentUI.Show(equipId, 0, EquipmentUI.EnterEquipType.gamerun);
        }
        else
        {
            // UseSkill fills equipSkillCdTime by reference, but a success overwrites it with
            // GetCurEquipCD just below, so that value sets the cooldown.
            bool skillResult = LTUIInterface.instance.mInf.UseSkill(4, 1, ref equipSkillCdTime);
            if (skillResult)
            {
                // A skill hides a visible push banner at once and queues a six-loop next show; if
                // no banner is showing the push cycle stops until FinishSkill restarts it.
                if (pushFlag)
                {
                    pushFlag = false;
                    PlayPushPetHide();
                    tempShowTime = petShowTime * 6;
                }
                else
                {
                    startPush = false;
                }
                MusicManager.instance.PlayRoleSkill(GameDataManager.getCurrentRoleIndex());
                equipSkillCdTime = EquipmentManager.instance.GetCurEquipCD();
                equipRemainTime = equipSkillCdTime;
                // If the endless reward marker is visible it is hidden for the skill; resetFlag
                // makes FinishSkill bring it back.
                if (UIEndlessGamePanel.instance != null && UIEndlessGamePanel.instance.IsRewardPosVisible())
                {
                    resetFlag = true;
                    UIEndlessGamePanel.instance.ShowRewardPos(false);
                }
            }

        }
    }

    /// <summary>
    /// 使用宠物技能
    /// </summary>
    public void UsePetSkill()
    {
        if (pauseTimeObj.activeSelf)
        {
            return;
        }
        if ((ltuiInterface.mInf.IsSkilling() || !ltuiInterface.SkillAvailable))
        {
            return;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "游戏运行界面", "使用宠物技能按钮", "");
        if (curLife == 0)
        {
            return;
        }
        int curpetid = GameDataManager.getVali(G_DataType.PET_ID, -1);
        if (GameDataManager.getVali(G_DataType.MODEL_GUIDE, false) == 1)
            return;
        // Guided path: restores time scale 1, starts the cooldown, closes the guide and shows the
        // weapon button again where OnPickUpPetEvent had hidden it.
        if (isEquipGuid)
        {
            isEquipGuid = false;
            Time.timeScale = 1;
            petSkillCdTime = PetManager.SharedPetManager().GetPetAttribute(curpetid).GetSkillCD();
            petRemainTime = petSkillCdTime;
            mGuidUI.Show(false);
            int roleWeaponId = roleId - 100 + 300;
            if (ItemManager.instance.GetItem(roleWeaponId).Count > 0)
            {
                WeaponSkllBtn.SetActive(true);
            }
            else if (GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false) == 4)
            {
                WeaponSkllBtn.SetActive(true);
            }
            
            ltuiInterface.mInf.UsePetSkill();
            isPetSkilling = true;
        }
        else
        {
            if (petRemainTime > 0)
            {
                return;
            }

            // With no pet out, owning pet 31 shows a hint to send a pet out first; without it the
            // press is ignored silently.
            if (curpetid == -1)
            {

                if (ItemManager.instance.GetItem(31).Count > 0)
                {
                    UIManager.instance.showAlertTip("宠物出战后即可使用技能！");
                    return;

                }
                else
                {
                    return;
                }
            }
            else
            {
                ltuiInterface.mInf.UsePetSkill();
                petSkillCdTime = PetManager.SharedPetManager().GetPetAttribute(curpetid).GetSkillCD();
                petRemainTime = petSkillCdTime;
                isPetSkilling = true;
                if (UIEndlessGamePanel.instance != null && UIEndlessGamePanel.instance.IsRewardPosVisible())
                {
                    resetFlag = true;
                    UIEndlessGamePanel.instance.ShowRewardPos(false);
                    usePetFlag = true;
                }
                
            }


        }
    }

    /// <summary>
    /// 使用武器技能
    /// </summary>
    public void UseWeaponSkill()
    {
        if (pauseTimeObj.activeSelf)
        {
            return;
        }
        
        if (ltuiInterface.mInf.IsSkilling() || isPetSkilling || !ltuiInterface.SkillAvailable)
        {
            return;
        }
        if (curLife == 0)
        {
            return;
        }
        if (GameDataManager.getVali(G_DataType.MODEL_GUIDE, false) == 1)
            return;
        if (weaponRemainTime > 0)
        {
            return;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "游戏运行界面", "使用武器技能按钮", "");
        int equipRoleId = GameDataManager.getVali(G_DataType.MODEL_ROLE, false);
        int roleWeaponId = equipRoleId - 100 + 300;
        RoleWeaponConfig weaponConfig = RoleWeaponManager.instance.GetWeaponConfigById(roleWeaponId);
        // Guided path after a weapon pickup: restores time scale, starts the cooldown, closes the
        // guide, equips the weapon and fires without the ownership check.
        if (isWeaponGuid)
        {
            isWeaponGuid = false;
            Time.timeScale = 1;
            weaponSkillCD = weaponConfig.GetCurLevelCD();
            weaponRemainTime = weaponSkillCD;
            mGuidUI.Show(false);
            ltuiInterface.mInf.TakeWeapon();
            ltuiInterface.IsRoleTakeWeapon = true;
            ltuiInterface.mInf.UseWeaponSkill();
        }
        else
        {
            if (ItemManager.instance.GetItem(roleWeaponId).Count > 0)
            {
                if (pushFlag)
                {
                    pushFlag = false;
                    PlayPushPetHide();
                    tempShowTime = petShowTime * 6;
                }
                else
                {
                    startPush = false;
                }
                // The cooldown starts only when the weapon skill reports success.
                if (ltuiInterface.mInf.UseWeaponSkill())
                {
                    weaponSkillCD = weaponConfig.GetCurLevelCD();
                    weaponRemainTime = weaponSkillCD;
                }
                if (UIEndlessGamePanel.instance != null && UIEndlessGamePanel.instance.IsRewardPosVisible())
                {
                    resetFlag = true;
                    UIEndlessGamePanel.instance.ShowRewardPos(false);
                }
            }
            else
            {
                // An unowned weapon pauses the game and opens the weapon panel instead.
                ltuiInterface.PauseGame();
                UIRoleWeaponPanel.Show(roleWeaponId, EnterRoleWeapon.GameRunPanel);
            }

        }
    }

    /// <summary>
    /// Called when a skill ends: restarts the push cycle for level types above 5, starts the
    /// one-second clear of isPetSkilling, and restores the endless reward marker either now or
    /// after a second when a pet skill hid it.
    /// </summary>
    public void FinishSkill()
    {
        Debug.Log("技能施放结束");
        int modelType = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        if ( modelType> 5)
        {
            startPush = true;
        }
        if (isPetSkilling)
        {
            StartCoroutine("delayShowWeaponPanel");
        }
        if (resetFlag)
        {
            resetFlag = false;
            if (usePetFlag)
            {
                StartCoroutine("delayReset");
            }
            else
            {
                UIEndlessGamePanel.instance.ShowRewardPos(true);
            }
        }
    }

    IEnumerator delayShowWeaponPanel()
    {
        yield return new WaitForSeconds(1);
        isPetSkilling = false;
    }

    IEnumerator delayReset()
    {
        yield return new WaitForSeconds(1);
        UIEndlessGamePanel.instance.ShowRewardPos(true);
        usePetFlag = false;
    }

    /// <summary>
    /// Zeroes all three skill cooldowns and their icon fills.
    /// </summary>
    private void resetSkillCD()
    {
        equipRemainTime = 0;
        equipSkillCDIcon.fillAmount = 0;
        petRemainTime = 0;
        petSkillCdIcon.fillAmount = 0;
        weaponRemainTime = 0;
        WeaponSkillCDICon.fillAmount = 0;
    }

    /// <summary>
    /// 显示推送宠物的界面
    /// </summary>
    public void ShowPushPetPanel()
    {
        if (curLife <= 0)
        {
            Debug.Log("游戏已结束");
            return;
        }
        LTUIInterface.instance.PauseGame();
        PushJDPanel.Show(pushPetId, PushJDPanel.EnterPushMode.Normal);
        AldeniaManager.instance.logSender.SendPageLog(false, "游戏运行界面", "点击推送宠物按钮", "");
    }

    //使用魔法核弹
    public void UseMissileClick()
    {
        if (isCdingMonM || isCdingMiss || curLife == 0)
        {
            return;
        }
        int type = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        if (mGuidUI.tutorialType == UITutorialType.missile)
        {
            isClickMissile = true;
            StartCoroutine("MissileCroesAni");
            missileArea.gameObject.SetActive(true);
        }
        else if (IsGuidStopProp())
        {
            UIManager.instance.showAlertTip("引导结束后即可使用");
            return;
        }
        else
        {
            int itemid = (int)ItemID.Missile;
            if (ItemManager.instance.GetItem((int)ItemID.Missile).Count > 0)
            {
                // Fort shooting stops while aiming; UseMissileRelease turns it back on after
                // firing.
                LTUIInterface.instance.mInf.SetFortShoot(false);
                isClickMissile = true;
                StartCoroutine("MissileCroesAni");
                missileArea.gameObject.SetActive(true);
                ItemManager.instance.UseItem(itemid, 1);
                GameDataManager.addCostItem((ItemID)itemid, 1);
            }
            else
            {
                ltuiInterface.PauseGame();
                Item item = ItemManager.instance.GetItem(itemid);
                int payid = item.price;
                PayConfigItem payCofig = PayConfigManager.getPayConfig(payid);
                PayPrice price = PayTools.GetPrice(payid);
                
                LogSender.SaveIntentPayInfo(PayReason.Neiwai, itemid, -1, 4, PayPos.gamerun, "");
                // The answer callback buys with real money when the price type is Rmb; otherwise
                // it spends the in-game currency, and if that fails it stores the pending prop and
                // first buys the currency through LackCurrencyResult.
                NoticeUI.Show("是否立即购买" + 4 + "个" + item.name + "?", (bool result) =>
                {
                    if (result)
                    {
                        if (price.payType == PayType.Rmb)
                        {
                            PaymentManager.instance.StartBuyItem(-1, itemid, 4, OnBuyMissileResult);
                        }
                        else
                        {
                            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
                            {
                                ItemManager.instance.AddItem(itemid, 4);
                                OnBuyMissileResult(true, -1, -1);
                            }
                            else
                            {
                                _superPropId = itemid;
                                _superPropNum = 4;
                                _superPropPrice = price;
                                _superPropCallback = null;
                                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, LackCurrencyResult);
                            }
                        }
                    }
                    else
                    {
                        ltuiInterface.ResumeGame();
                    }
                }, payCofig);
            }
        }
    }

    public void ShowPropPackageResult(bool result, int itemid)
    {
    }

    /// <summary>
    /// Keeps the missile area under the pointer every frame until release clears isClickMissile.
    /// </summary>
    IEnumerator MissileCroesAni()
    {
        while (isClickMissile)
        {
            Vector3 mousePosition = Input.mousePosition;
            missileArea.transform.localPosition = new Vector3((mousePosition.x - Screen.width * 0.5f) * screenXScale, mousePosition.y * screenYScale - 640, 0);
            yield return new WaitForEndOfFrame();
        }
    }

    //使用魔法核弹
    public void UseMissileRelease()
    {
        Vector3 mousePosition = Input.mousePosition;
        if (mGuidUI.tutorialType == UITutorialType.missile)
        {
            //判断黑色区域的x,y长宽比  判断释放是否在里面
            float relX = mousePosition.x;
            float relY = mousePosition.y;
            float minX = mGuidUI.missileRect.x * Screen.width;
            float maxX = mGuidUI.missileRect.width * Screen.width + minX;
            float maxY = Screen.height - mGuidUI.missileRect.y * Screen.height;
            float minY = maxY - mGuidUI.missileRect.height * Screen.height;

            if (relX < minX || relX > maxX || relY < minY || relY > maxY)
            {
                isClickMissile = false;
                missileArea.transform.localPosition = new Vector3(-700, 0, 0);
                missileArea.gameObject.SetActive(false);
                return;
            }
            mGuidUI.EndTowerTutorial();
        }
        // A release without an active aim does nothing, so stray releases cannot fire.
        if (!isClickMissile)
            return;
        isClickMissile = false;
        missileArea.transform.localPosition = new Vector3(-700, 0, 0);
        missileArea.gameObject.SetActive(false);

        MusicManager.instance.PlayUseMagnet();
        ltuiInterface.mInf.UseMissile(mousePosition);
        LTUIInterface.instance.mInf.SetFortShoot(true);
        // The monster mode and other modes keep separate missile cooldowns.
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            tempMonsterMissileTime = TowerSkills.MonsterMissileCD;
            isCdingMonM = true;
        }
        else
        {
            tempMissileTime = TowerSkills.MissileCD;
            isCdingMiss = true;
        }
    }

    void PlayMissileSound()
    {
        MusicManager.instance.PlayMissileBoom();
    }

    /// <summary>
    /// Counts the purchase and resumes whatever the result, so a failed payment still unpauses.
    /// </summary>
    void OnBuyMissileResult(bool result, int cid, int num)
    {
        ltuiInterface.TowerPropBuyCount++;
        ltuiInterface.ResumeGame();
    }

    /// <summary>
    /// 使用超级炸弹
    /// </summary>
    public void UseSuperBomp()
    {
        if (isCdingBom || curLife == 0)
        {
            return;
        }
        int itemid = (int)ItemID.Bomb;
        
        int type = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        // Pressing the bomb also dismisses the bomb hint button.
        CloseSuperBombGuidBtn();
        if (mGuidUI.tutorialType == UITutorialType.bomb)
        {
            MusicManager.instance.PlayUseBomb();
            ltuiInterface.mInf.UseSuperBomp();
            mGuidUI.EndTowerTutorial();
        }
        else if (IsGuidStopProp())
        {
            UIManager.instance.showAlertTip("引导结束后即可使用");
            return;
        }
        else if (ItemManager.instance.GetItem((int)ItemID.Bomb).Count > 0)
        {
            tempBombTime = TowerSkills.SuperBombCD;
            isCdingBom = true;
            MusicManager.instance.PlayUseBomb();
            ltuiInterface.mInf.UseSuperBomp();
            ItemManager.instance.UseItem(itemid, 1);
            GameDataManager.addCostItem((ItemID)itemid, 1);
        }
        else
        {
            ltuiInterface.PauseGame();
            Item item = ItemManager.instance.GetItem((int)ItemID.Bomb);
            int payid = item.price;
            PayConfigItem payCofig = PayConfigManager.getPayConfig(payid);
            PayPrice price = PayTools.GetPrice(payid);
            
            LogSender.SaveIntentPayInfo(PayReason.Neiwai, itemid, -1, 2, PayPos.gamerun, "");
            NoticeUI.Show("是否立即购买" +2+ "个" + item.name + "?", (bool result) =>
            {
                if (result)
                {
                    if (price.payType == PayType.Rmb)
                    {
                        PaymentManager.instance.StartBuyItem(-1, itemid, 2, OnBuyBombResult);
                    }
                    else
                    {
                        if (ItemManager.instance.UseItem(price.itemId, price.payNum))
                        {
                            ItemManager.instance.AddItem(itemid, 2);
                            // After a currency purchase the bomb is fired at once by calling
                            // UseSuperBomp again, which now finds a bomb in stock.
                            OnBuyMissileResult(true, -1, -1);
                            UseSuperBomp();
                        }
                        else
                        {
                            _superPropId = itemid;
                            _superPropNum = 2;
                            _superPropPrice = price;
                            _superPropCallback = UseSuperBomp;
                            PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, LackCurrencyResult);
                        }
                    }
                }
                else
                {
                    ltuiInterface.ResumeGame();
                }
            }, payCofig);
        }
         
    }

    /// <summary>
    /// A purchase waiting on a currency top-up: prop id, amount, price and what to run afterwards.
    /// Only one pending purchase fits, so a second flow would overwrite the first.
    /// </summary>
    private int _superPropId;
    private int _superPropNum;
    private PayPrice _superPropPrice;
    private CallBack_Void _superPropCallback;
    /// <summary>
    /// After a currency top-up succeeds, spends the price, adds the pending props and runs the
    /// stored follow-up such as firing the bomb; failure only resumes.
    /// </summary>
    void LackCurrencyResult(bool result, int cid, int nums)
    {
        ltuiInterface.TowerPropBuyCount++;
        ltuiInterface.ResumeGame();
        if (result)
        {
            ItemManager.instance.UseItem(_superPropPrice.itemId, _superPropPrice.payNum);
            ItemManager.instance.AddItem(_superPropId, _superPropNum);
            if (_superPropCallback != null)
            {
                _superPropCallback();
            }
        }
    }

    /// <summary>
    /// Shared use path for missile, bomb or shield items: the matching tutorial fires and ends the
    /// tutorial, other guides block, owned items fire and are spent, and with none the game pauses
    /// and offers two.
    /// </summary>
    void UsePropsSkill(int _itemid, UITutorialType guidType)
    {
        int itemid = _itemid;
        int type = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        if (mGuidUI.tutorialType == guidType)
        {
            PlaySkillAndMusic(itemid);
            mGuidUI.EndTowerTutorial();
        }
        else if (ltuiInterface.IsTowerTutorial || type != 1 && ltuiInterface.IsCallUltraTutorial)
        {
            UIManager.instance.showAlertTip("引导结束后即可使用");
            return;
        }
        else
        {
            if (ItemManager.instance.GetItem(itemid).Count > 0)
            {
                PlaySkillAndMusic(itemid);
                ItemManager.instance.UseItem(itemid, 1);
                GameDataManager.addCostItem((ItemID)itemid, 1);
            }
            else
            {
                ltuiInterface.PauseGame();
                Item item = ItemManager.instance.GetItem(itemid);
                int payid = item.price;
                PayConfigItem payCofig = PayConfigManager.getPayConfig(payid);
                PayPrice price = PayTools.GetPrice(payid);
                
                LogSender.SaveIntentPayInfo(PayReason.Neiwai, itemid, -1, 2, PayPos.gamerun, "");
                NoticeUI.Show("是否立即购买" + 2 + "个" + item.name + "?", (bool result) =>
                {
                    if (result)
                    {
                        if (price.payType == PayType.Rmb)
                        {
                            PaymentManager.instance.StartBuyItem(-1, itemid, 2, OnBuyBombResult);
                        }
                        else
                        {
                            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
                            {
                                ItemManager.instance.AddItem(itemid, 2);
                                OnBuyMissileResult(true, -1, -1);
                            }
                            else
                            {
                                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, OnBuyBombResult);
                            }
                        }
                    }
                    else
                    {
                        ltuiInterface.ResumeGame();
                    }
                }, payCofig);
            }
        }
    }

    /// <summary>
    /// 引导时停止使用道具
    /// </summary>
    /// <returns></returns>
    bool IsGuidStopProp()
    {
        int type = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        return (ltuiInterface.IsTowerTutorial || type != 1 && ltuiInterface.IsCallUltraTutorial) && ltuiInterface.gameModel != GameModel.怪兽大乱斗;
    }

    /// <summary>
    /// Missiles start aiming instead of firing; bombs and shields fire at once with their sounds.
    /// </summary>
    void PlaySkillAndMusic(int itemId)
    {
        if (itemId == (int)ItemID.Missile)
        {
            isClickMissile = true;
            StartCoroutine("MissileCroesAni");
            missileArea.gameObject.SetActive(true);
        }
        else if (itemId == (int)ItemID.Bomb)
        {
            MusicManager.instance.PlayUseBomb();
            ltuiInterface.mInf.UseSuperBomp();
        }
        else if (itemId == (int)ItemID.Shield)
        {
            MusicManager.instance.PlayUseShield();
            ltuiInterface.mInf.UseSuperShield();
        }
    }

    /// <summary>
    /// State of a purchase carried into BuyPropResult; _useAfterBuy is false for missiles because a
    /// missile needs aiming after it is bought.
    /// </summary>
    private int _buyPropId;
    private PayPrice _buyPropPrice;
    private int _buyPropNums;
    private bool _useAfterBuy;
    private CallBack_Void_B _buyPropCallback;
    /// <summary>
    /// Rmb prices go straight to payment; in-game prices are spent at once, and if that fails the
    /// currency is bought first and this method retries.
    /// </summary>
    void BuyPropItem(int buyItemId, PayPrice price, int nums, CallBack_Void_B callback = null)
    {
        _buyPropId = buyItemId;
        _buyPropPrice = price;
        _buyPropNums = nums;
        _buyPropCallback = callback;
        if (price.payType == PayType.Rmb)
        {
            _useAfterBuy = buyItemId != (int)ItemID.Missile;
            PaymentManager.instance.StartBuyItem(-1, buyItemId, nums, BuyPropResult);
        }
        else
        {
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                _useAfterBuy = false;
                ItemManager.instance.AddItem(buyItemId, nums);
                BuyPropResult(true, -1, nums);
            }
            else
            {
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, (bool result, int cid, int num) =>
                {
                    if (result)
                    {
                        _useAfterBuy = buyItemId != (int)ItemID.Missile;
                        BuyPropItem(buyItemId, price, nums, null);
                    }
                    else
                    {
                        LTUIInterface.instance.ResumeGame();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Success reports whether to use the prop now; failure resumes the game.
    /// </summary>
    void BuyPropResult(bool result, int cid, int num)
    {
        if (result)
        {
            if (_buyPropCallback != null)
            {
                _buyPropCallback(_useAfterBuy);
            }
        }
        else
        {
            ltuiInterface.ResumeGame();
        }
    }

    /// <summary>
    /// Counts the purchase, resumes, and on success fires the bomb.
    /// </summary>
    void OnBuyBombResult(bool result, int cid, int num)
    {
        ltuiInterface.TowerPropBuyCount++;
        ltuiInterface.ResumeGame();
        if (result)
        {
            UseSuperBomp();
        }
    }

    /// <summary>
    /// Blocked during guides; otherwise pauses, sets gameIsPause so coin events are ignored, and
    /// opens the weapon panel for the current role.
    /// </summary>
    public void UpgradeWeapon()
    {
        int type = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        if (IsGuidStopProp())
        {
            UIManager.instance.showAlertTip("引导结束后即可使用");
            return;
        }
        int roleId = GameDataManager.getCurrentRoleId();
        int weaponId = UIWeaponManager.instance.GetWeaponIdByRole(roleId);
        ltuiInterface.PauseGame();
        gameIsPause = true;
        WeaponUI.Show(weaponId, PayPos.gamerun, EnterWeaponFrom.Game);
    }

    //使用超级护盾
    public void UseSuperShield()
    {
        if (isCdingShie || curLife == 0)
        {
            return;
        }
        int itemid = (int)ItemID.Shield;
        int type = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        if (GameDataManager.getVali(G_DataType.MODEL_GUIDE, false) == 1)
            return;
        if (IsGuidStopProp())
        {
            UIManager.instance.showAlertTip("引导结束后即可使用");
            return;
        }
        else if (ItemManager.instance.GetItem((int)ItemID.Shield).Count > 0)
        {
            tempShieldTime = TowerSkills.SuperShieldCD;
            isCdingShie = true;
            MusicManager.instance.PlayUseShield();
            ltuiInterface.mInf.UseSuperShield();
            ItemManager.instance.UseItem(itemid, 1);
            GameDataManager.addCostItem((ItemID)itemid, 1);
        }
        else
        {
            ltuiInterface.PauseGame();
            Item item = ItemManager.instance.GetItem((int)ItemID.Shield);
            int payid = item.price;
            PayConfigItem payCofig = PayConfigManager.getPayConfig(payid);
            PayPrice price = PayTools.GetPrice(payid);
            
            LogSender.SaveIntentPayInfo(PayReason.Neiwai, itemid, -1, 2, PayPos.gamerun, "");
            NoticeUI.Show("是否立即购买" + 2 + "个" + item.name + "?", (bool result) =>
            {
                if (result)
                {
                    if (price.payType == PayType.Rmb)
                    {
                        PaymentManager.instance.StartBuyItem(-1, itemid, 2, OnBuyShieldResult);
                    }
                    else
                    {
                        if (ItemManager.instance.UseItem(price.itemId, price.payNum))
                        {
                            ItemManager.instance.AddItem(itemid, 2);
                            OnBuyMissileResult(true, -1, -1);
                            UseSuperShield();
                        }
                        else
                        {
                            _superPropId = itemid;
                            _superPropNum = 2;
                            _superPropPrice = price;
                            _superPropCallback = UseSuperShield;
                            PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, LackCurrencyResult);
                        }
                    }
                }
                else
                {
                    ltuiInterface.ResumeGame();
                }
            }, payCofig);
        }
    }

    /// <summary>
    /// Lifts the tutorial's target button to depth 15 above the guide overlay and drops buttons
    /// from earlier steps back to 14.
    /// </summary>
    public void ChangeButtonDepth()
    {
        if (mGuidUI.tutorialType == UITutorialType.missile)
        {
            UIManager.SetDepth(15, missileBtn.transform, true, true);
        }
        else if (mGuidUI.tutorialType == UITutorialType.bomb)
        {
            UIManager.SetDepth(15, bombBtn.transform, true, true);
            UIManager.SetDepth(14, missileBtn.transform, false, true);
        }
        else if (mGuidUI.tutorialType == UITutorialType.Shoot)
        {
            UIManager.SetDepth(14, bombBtn.transform, false, true);
            UIManager.SetDepth(14, missileBtn.transform, false, true);
        }
    }

    /// <summary>
    /// Counts the purchase, resumes, and on success raises the shield.
    /// </summary>
    void OnBuyShieldResult(bool result, int cid, int num)
    {
        ltuiInterface.TowerPropBuyCount++;
        ltuiInterface.ResumeGame();
        if (result)
        {
            UseSuperShield();
        }
    }

    void UpdateDiamond()
    {
    }

    /// <summary>
    /// 显示打怪兽的技能模式
    /// </summary>
    public void ShowTowerSkillModel()
    {
        TweenPosition.Begin(normalSkill, 1.5f, new Vector3(470, 0, 0));
        leftSkill.SetActive(false);
        petModelPos.gameObject.SetActive(false);
        Debug.Log("ShowTowerSkillModel");
        if (ltuiInterface.gameModel == GameModel.LevelModel)
        {
            Debug.Log("LevelModel");
            towerSkill.SetActive(true);
            TweenPosition.Begin(towerSkill, 2f, new Vector3(0, 170, 0));
            towerSliderObj.SetActive(true);
            Invoke("ShowCallBtn", 1.1f);
        }
        else if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            Debug.Log("怪兽大乱斗");
            monsterSkill.SetActive(true);
            TweenPosition.Begin(monsterSkill, 2f, new Vector3(0, 280, 0));
            coinBox.SetActive(false);
            monsterFeeObj.SetActive(true);
            Hearts.gameObject.SetActive(false);
            gloryInfoObj.SetActive(true);
            StartCoroutine("AddMonsterTime");
            InitMonsterModerUI();
            if (MonsterTypeManager.instance.GetMonsterModelType() == MonsterModelType.话费赛)
            {
                MusicManager.instance.PlayHundredCanCharge();
            }
            ShowCoinNums(0);
            // Baseline for OnCoinCollectEvent so the first spend after this is detected.
            lastCoinCount = GameDataManager.getVali(G_DataType.COIN, false);
        }
    }

    /// <summary>
    /// Shows the tower skills at their final spot without tweening, once; 无尽塔防模式 calls it at every
    /// wave alert.
    /// </summary>
    public void ConfirmTowerSkillNormal()
    {
        if (!towerSliderObj.activeSelf)
        {
            towerSkill.SetActive(true);
            towerSliderObj.SetActive(true);
            towerSkill.transform.localPosition = new Vector3(0, 170, 0);
            ShowCallBtn();
        }
    }

    /// <summary>
    /// Shows the call buttons only for boss-monster levels in LevelModel, level type 4 or above or
    /// negative, and outside both tutorials; the two scale tweens restart from their start.
    /// </summary>
    public void ShowCallBtn()
    {
        int type = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);

        if (type > 0)
        {
            ModelLevelGameMessage levelMessage = ModelLevelManager.instance.getModelLevelGameMessage(false);
            if (levelMessage.levelType != LevelType.LEVEL_BOSS_MONSTER && ltuiInterface.gameModel == GameModel.LevelModel)
            {
                return;
            }
        }
        if ((type < 4 && type >= 0) || ltuiInterface.IsCallUltraTutorial)
        {
            return;
        }
        if (ltuiInterface.IsTowerTutorial)
        {
            return;
        }
        callUltraBtn.SetActive(true);
        leftCallTs.ResetToBeginning();
        leftCallTs.PlayForward();
        rightCallTs.ResetToBeginning();
        rightCallTs.PlayForward();
    }

    /// <summary>
    /// Calls a helper into a slot and marks it used. Right ids are roles: 102 becomes index 3. Left
    /// ids are pets: 33 becomes index 3. Any pending call tutorial ends here.
    /// </summary>
    public void CallNPCAutom(int roleid, int isRight)
    {
        HideShowCallGuidObj();
        ltuiInterface.ResumeGame();
        if (ltuiInterface.IsCallUltraTutorial)
        {
            ltuiInterface.IsCallUltraTutorial = false;
            mGuidUI.EndTowerTutorial();
        }
        if (isRight == 1)
        {
            ltuiInterface.mInf.CallNPCAutom(isRight, roleid - 100 + 1);
            rightRoleId = roleid;
            rightCallSprite.gameObject.SetActive(false);
        }
        else
        {
            int id = roleid - 31 + 1;
            ltuiInterface.mInf.CallNPCAutom(isRight, id);
            leftCallSprite.gameObject.SetActive(false);
            leftRoleId = roleid;
        }
    }

    public void ShowLeftChoseUltraUI()
    {
        // Opens the chooser only if the game could be paused or the call tutorial is running, then
        // moves the tutorial to its role-select step.
        if (!LTUIInterface.instance.PauseGame() && !ltuiInterface.IsCallUltraTutorial)
        {
            return;
        }
        UltramanChooseUI.Show(0, leftRoleId, rightRoleId, CallNpc);
        if (ltuiInterface.IsCallUltraTutorial)
        {
            mGuidUI.EndTowerTutorial();
            mGuidUI.ShowTextPanel(UITutorialType.slectRole);
        }
    }

    public void ShowRightChoseUltraUI()
    {
        if (!LTUIInterface.instance.PauseGame() && !ltuiInterface.IsCallUltraTutorial)
        {
            return;
        }
        UltramanChooseUI.Show(1, leftRoleId, rightRoleId, CallNpc);
        if (ltuiInterface.IsCallUltraTutorial)
        {
            mGuidUI.EndTowerTutorial();
            mGuidUI.ShowTextPanel(UITutorialType.slectRole);
        }
    }

    public void CallPetFight()
    {
    }

    /// <summary>
    /// 用来买宠物
    /// </summary>
    /// <param name="result"></param>
    public void BuyPetResult(bool result)
    {
        if (result)
        {
            if (PetModelManager.SharedPetModelManager().m_PetGameModels[downLoadPetId - 31] != null)
            {
                ltuiInterface.ResumeGame();
                CallNPCAutom(downLoadPetId, 0);
            }
            else if ((!PetRewardManager.SharedPetRewardManager().OpenEgg(downLoadPetId, DownloadPetResult)))
            {
                DownloadPetUI.Show(OpenDownloadUIFrom.默认, 500);
            }
        }
        else
        {
            ltuiInterface.ResumeGame();
        }
    }

    void DownloadPetResult()
    {
        DownloadPetUI.Hide();
        ltuiInterface.ResumeGame();
        CallNPCAutom(downLoadPetId, 0);
    }

    /// <summary>
    /// Right-side roles are called if owned, in level type 3, or during the call tutorial;
    /// otherwise the unlock view offers them. Left-side pets must be owned and loaded; owned but
    /// unloaded pets go through BuyPetResult, unowned ones through the unlock view.
    /// </summary>
    public void CallNpc(int callId, int isRight)
    {
        Debug.Log("roleid is " + callId + " isRight is " + isRight);
        HideShowCallGuidObj();
        if (isRight == 1)
        {
            if (ItemManager.instance.GetItem(callId).Count > 0 || GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false) == 3 || ltuiInterface.IsCallUltraTutorial)
            {
                CallNPCAutom(callId, isRight);
            }
            else
            {
                LockRoleViewUI.Show(callId, EnterLockRoleRrom.gamerun, UIManager.instance.GetTopPanelZ() + 500, (bool result) =>
                {
                    if (result)
                    {
                        CallNPCAutom(callId, isRight);
                    }
                    else
                    {
                        ltuiInterface.ResumeGame();
                    }
                });
            }
        }
        else
        {
            if (ItemManager.instance.GetItem(callId).Count > 0 && PetModelManager.SharedPetModelManager().IsLoadPetModel(callId))
            {
                CallNPCAutom(callId, isRight);
            }
            else if (ItemManager.instance.GetItem(callId).Count > 0 && !PetModelManager.SharedPetModelManager().IsLoadPetModel(callId))
            {
                downLoadPetId = callId;
                BuyPetResult(true);
            }
            else
            {
                LockRoleViewUI.Show(callId, EnterLockRoleRrom.gamerun, UIManager.instance.GetTopPanelZ() + 500, (bool result) =>
                {
                    if (result)
                    {
                        downLoadPetId = callId;
                        BuyPetResult(true);
                    }
                    else
                    {
                        ltuiInterface.ResumeGame();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Tween pair on the alert object: index 0 slides it in here and index 1 slides it out in
    /// OnTowerAlertHaf, so this method must run first.
    /// </summary>
    TweenPosition[] towertps;
    /// <summary>
    /// Announces a wave and resets wave progress. The label counts completed waves, so wave 3 of 5
    /// shows 2/5 and the slider target is 0.4, clamped at 1.
    /// </summary>
    public void ShowTowerAlertLabel(int weaveId, int monsterNum, int maxWave)
    {
        towertps = towerAlertObj.GetComponents<TweenPosition>();
        towerAlertObj.gameObject.SetActive(true);
        towertps[0].ResetToBeginning();
        towertps[0].PlayForward();
        if (weaveId == maxWave && ltuiInterface.gameModel != GameModel.怪兽大乱斗)
        {
            towerAlertLabel.text = "最后一波敌人即将来临";
        }
        else
        {
            towerAlertLabel.text = "第" + weaveId + "波敌人即将来临";
        }

        if (ltuiInterface.gameModel != GameModel.怪兽大乱斗)
        {
            // Outside GameModel.怪兽大乱斗 a call suggestion appears two seconds after each alert.
            Invoke("ShowCallGuidObj", 2f);
        }
        if (ltuiInterface.gameModel == GameModel.无尽塔防模式) ConfirmTowerSkillNormal();
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗 && !monsterSkill.activeSelf) ShowTowerSkillModel();
        totalWave = maxWave;
        nowTowerIndex = weaveId;
        waveLabel.text = (weaveId - 1) + "/" + maxWave;
        towerSliderValue = (weaveId - 1) / (float)maxWave;
        curWaveKillMonster = 0;
        curWaveMonsterNum = monsterNum;
        if (towerSliderValue >= 1)
        {
            towerSliderValue = 1;
        }
        // In the tower tutorial the wave id and zeroed timer start the wait before the wave's text
        // panel in Update.
        if (ltuiInterface.IsTowerTutorial)
        {
            curWaveId = weaveId;
            timeDistanceFromWave = 0;
        }
    }

    public void OnTowerAlertHaf()
    {
        towertps[1].ResetToBeginning();
        towertps[1].PlayForward();
    }

    public void HideTowerAlertLabel()
    {
        towerAlertObj.SetActive(false);
    }

    public void ShowDriverButton()
    {
        DriverButton.SetActive(true);
    }

    /// <summary>
    /// Calls the weapon; in GameModel.怪兽大乱斗 a player with no coins gets the static coin box at
    /// once, others see the coin box animation after 1.5 seconds.
    /// </summary>
    public void OnDriverClick()
    {
        DriverButton.SetActive(false);
        ltuiInterface.mInf.CallWeapon();
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            int diamond = ItemManager.instance.GetItem((int)ItemID.Coin).Count;
            if (diamond == 0)
            {
                ShowZereCoin();
                coinAniFinish = true;
                return;
            }
            Invoke("ShowMonsterCoinBoxAni", 1.5f);
        }
    }

    /// <summary>
    /// Like ShowCallBtn but allows level type 3, snaps both buttons to full scale, and in the call
    /// tutorial shows its text and voice.
    /// </summary>
    public void ShowCallUltraGuid()
    {
        int type = GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false);
        if (type > 0)
        {
            ModelLevelGameMessage levelMessage = ModelLevelManager.instance.getModelLevelGameMessage(false);
            if (levelMessage.levelType != LevelType.LEVEL_BOSS_MONSTER && ltuiInterface.gameModel == GameModel.LevelModel)
            {
                return;
            }
        }
        if (type < 3)
        {
            return;
        }
        if (ltuiInterface.IsTowerTutorial)
        {
            return;
        }
        callUltraBtn.SetActive(true);
        leftCallTs.transform.localScale = Vector3.one;
        rightCallTs.transform.localScale = Vector3.one;
        if (ltuiInterface.IsCallUltraTutorial)
        {
            mGuidUI.ShowTextPanel(UITutorialType.callUltra);
            MusicManager.instance.PlayCallUltraGuid();
        }
    }

    IEnumerator MoveToBoxSprite()
    {
        yield return null;
    }

    IEnumerator MoveToBingGanSprite(int type)
    {
        yield return null;
    }

    /// <summary>
    /// Flies the electric sprite from the player point toward its target by lerping 3 * dt of the
    /// gap per frame until within 0.02 world units, then hides it.
    /// </summary>
    IEnumerator MoveToElectricSprite()
    {
        Vector3 pos = playerPositionInScreen;
        electricSprite.transform.localPosition = new Vector3(pos.x - Screen.width * 0.5f, pos.y - Screen.height * 0.5f, 0);

        electricSprite.gameObject.SetActive(true);
        Vector3 targetBxPos = electricSprite.transform.InverseTransformPoint(electricTarget.transform.position);

        while (Vector3.Distance(electricSprite.transform.position, electricTarget.transform.position) > 0.02f)
        {
            electricSprite.transform.position = Vector3.Lerp(electricSprite.transform.position, electricTarget.transform.position, Time.deltaTime * 3);
            yield return 1;
        }
        electricSprite.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
    }

    IEnumerator MoveToCoinBagSprite()
    {
        yield return null;
    }


    /// <summary>
    /// Expects three underscore-separated integers: animation type, stat type and amount, and adds
    /// the amount to that stat. Other counts leave type 0 and reuse the last stat pair; a
    /// non-numeric part makes int.Parse throw.
    /// </summary>
    public void PlayBingGanAni(string type_data_num)
    {
        StopCoroutine("MoveToBingGanSprite");
        int type = 0;
        string[] strAry = type_data_num.Split('_');
        if (strAry.Length == 3)
        {
            type = int.Parse(strAry[0]);
            g_data_type = int.Parse(strAry[1]);
            g_data_num = int.Parse(strAry[2]);
        }
        GameDataManager.addVal((G_DataType)g_data_type, g_data_num);
        StartCoroutine("MoveToBingGanSprite", type);
    }

    public void PlayBoxAni()
    {
        StopCoroutine("MoveToBoxSprite");
        StartCoroutine("MoveToBoxSprite");
    }

    /// <summary>
    /// Pickup 11 uses the chip sprite; other ids use the numbered part sprite at id minus 6, so
    /// pickup 8 uses suffix 2.
    /// </summary>
    public void PlayElectricAni(int pickId)
    {
        if (pickId == 11)
        {
            electricSprite.spriteName = "sqdl_xinpian";
        }
        else
        {
            electricSprite.spriteName = "sqdl_yuanjian_" + (pickId - 6);
        }
        StopCoroutine("MoveToElectricSprite");
        StartCoroutine("MoveToElectricSprite");
    }

    void UseProp(PropType type)
    {
        if (type == PropType.Magnet)
            UseMagnet();
        else if (type == PropType.Shield)
            UseShield();
    }

    /// <summary>
    /// Writes every prop count label; the two missile labels share one value.
    /// </summary>
    void UpdatePropNum()
    {
        magnetNum.text = ItemManager.instance.GetItem(ItemID.Magnet).Count.ToString();
        shieldNum.text = ItemManager.instance.GetItem(ItemID.Shield).Count.ToString();
        superbombNum.text = ItemManager.instance.GetItem((int)ItemID.Bomb).Count.ToString();
        superShieldNum.text = ItemManager.instance.GetItem(ItemID.Shield).Count.ToString();
        monsterMissileNum.text = missileNum.text = ItemManager.instance.GetItem((int)ItemID.Missile).Count.ToString();
    }

    /// <summary>
    /// Both weapon level labels get the same text: the evolution level while the weapon can still
    /// upgrade, or the max-level text once it cannot.
    /// </summary>
    public void UpdateWeaponLevel()
    {
        //武器进化判断
        int weaponId = UIWeaponManager.instance.GetCurWeaponId();
        int curLevel = UIWeaponManager.instance.GetEvoLevel(weaponId);
        if (UIWeaponManager.instance.CanWeaponUpgrade(weaponId))
        {
            UILabel temp = monsterWeaponLevel;
            weaponLevel.text = temp.text = "等级 " + curLevel;
        }
        else
        {
            UILabel temp = monsterWeaponLevel;
            weaponLevel.text = temp.text = "已满级";
        }
    }

    /// <summary>
    /// First shows exactly maxLife heart slots among the children named heart1, heart2 and so on,
    /// then fills them as OnPlayerHurt does.
    /// </summary>
    void UpdateHearts()
    {
        maxLife = ltuiInterface.GetRoleLevel(roleId);
        UISprite mUISprite;
        for (int i = 0; i < Hearts.childCount; i++)
        {
            Transform heart = Hearts.FindChild("heart" + (i + 1));
            if (heart != null)
            {
                heart.gameObject.SetActive(i < maxLife);
            }
        }
        for (int i = 0; i < maxLife; i++)
        {
            mUISprite = Hearts.FindChild("heart" + (i + 1)).GetComponent<UISprite>();
            if (i < curLife)
            {
                if (i < 2)
                {
                    mUISprite.spriteName = "yx_xuetiaolanse";
                }
                else
                {
                    mUISprite.spriteName = "yx_xuetiaohuangse";
                }
            }
            else
            {
                mUISprite.spriteName = "yx_xuetiaokongdi";
            }
            mUISprite.MakePixelPerfect();
        }
    }
    void OnClose()
    {
        OnPause();
    }

    /// <summary>
    /// Writes the coin label unless the coin guide took over; once it has, GameModel.怪兽大乱斗 feeds
    /// the drum, and under 1000 coins enables the box's second scale tween, resetting scale when it
    /// stops.
    /// </summary>
    void RefreshCollectCoin()
    {
        int coin = GameDataManager.getVali(G_DataType.COIN, false);
        if (!isShowMonsterGuid)
        {
            currentCoin.text = coin.ToString();
        }
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            if (isShowMonsterGuid)
            {
                ShowCoinNums(coin);
                if (coin < 1000)
                {
                    coinBoxTs[1].enabled = true;
                }
                else
                {
                    if (coinBoxTs[1].enabled)
                    {
                        coinBoxTs[1].enabled = false;
                        coinBox.transform.localScale = Vector3.one;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ignored while gameIsPause; a total lower than the last seen one counts as a spend and may
    /// show a cost number.
    /// </summary>
    public void OnCoinCollectEvent(object sender, GameEvent evt)
    {
        if (!gameIsPause)
        {
            RefreshCollectCoin();
            int curCoinNum = GameDataManager.getVali(G_DataType.COIN, false);
            if (curCoinNum < lastCoinCount)
            {
                showCoinCost();
            }
            lastCoinCount = curCoinNum;
        }
    }

    /// <summary>
    /// Shows nothing until the coin box animation finished; after that every second spend spawns a
    /// floating number with a fixed value of 5.
    /// </summary>
    private void showCoinCost()
    {
        if (!coinAniFinish)
        {
            return;
        }
        showNumFlag = !showNumFlag;
        if (showNumFlag)
        {
            GameObject costCoin = Instantiate(CoinNumPrefab) as GameObject;
            costCoin.transform.parent = costCoinContainer;
            costCoin.transform.localPosition = CoinNumPos;
            costCoin.transform.localRotation = Quaternion.identity;
            costCoin.transform.localScale = Vector3.one;
            CostCoinNum tempCost = costCoin.GetComponent<CostCoinNum>();
            tempCost.ShowCostNum(5);
        }
    }

    public void OnCoinBoxMoveEnd()
    {
        coinAniFinish = true;
    }

    /// <summary>
    /// Prop-tagged items refresh the counts, fee or bamboo refreshes the fee bar, coins in
    /// GameModel.怪兽大乱斗 are copied into the COIN value, and receiving the role's own weapon equips
    /// it.
    /// </summary>
    public void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent itemEvt = (ItemCountChangeEvent)evt;
        Item temp = ItemManager.instance.GetItem(itemEvt.itemId);
        if (temp.tag == "prop")
        {
            UpdatePropNum();
        }
        if (itemEvt.itemId == ItemID.MonsterFee || itemEvt.itemId == ItemID.Bamboo)
        {
            RefreshMonsterFee();
        }
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗 && temp.itemId == (int)ItemID.Coin)
        {
            GameDataManager.setVal(G_DataType.COIN, temp.Count);
        }

        if (temp.tag == "roleWeapon")
        {
            int roleWeaponId = roleId - 100 + 300;
            if (temp.itemId == roleWeaponId)
            {
                ltuiInterface.mInf.TakeWeapon();
            }
        }
    }


    /// <summary>
    /// Pet id 0 opens the pet skill guide: shows the plain pet button, sets isEquipGuid and hides
    /// the weapon button until the guided use. Pet id 5 only shows the pet button.
    /// </summary>
    public void OnPickUpPetEvent(object sender, GameEvent evt)
    {
        PickUpPetEvent pick = (PickUpPetEvent)evt;
        int petId = pick.petId;
        Debug.Log("pick petid is " + petId);
        if (petId == 0)
        {
            petSkillBtn.SetActive(true);
            petModelPos.gameObject.SetActive(false);
            pickUpId = 0;
            mGuidUI.Show(true);
            isEquipGuid = true;
            int roleWeaponId = roleId - 100 + 300;
            if (ItemManager.instance.GetItem(roleWeaponId).Count > 0)
            {
                WeaponSkllBtn.SetActive(false);
            }
            else if (GameDataManager.getVali(G_DataType.MODEL_LEVEL_TYPE, false) == 4)
            {
                WeaponSkllBtn.SetActive(false);
            }
        }
        else if (petId == 5)
        {
            petSkillBtn.SetActive(true);
            petModelPos.gameObject.SetActive(false);
        }
    }

    public void OnPicKUpPropEvent(object sender, GameEvent evt)
    {

    }

    /// <summary>
    /// Opens the weapon skill guide with a zero cooldown so the next press takes the guided path.
    /// </summary>
    public void OnPickUpWeaponEvent(object sender, GameEvent evt)
    {
        Debug.Log("pick up Weapon");
        WeaponSkllBtn.SetActive(true);
        pickUpId = 1;
        mGuidUI.Show(true);
        isWeaponGuid = true;
        weaponSkillCD = 0;
    }

    /// <summary>
    /// Time of the last shooting kill; Update measures the combo pop and expiry from it.
    /// </summary>
    float comboStartTime = 0;

    /// <summary>
    /// Kills that are not shots spawn a kill sprite; shots extend the combo and add one kill's
    /// share of the tower bar. Example: 10 monsters over 4 waves add 0.025 per kill.
    /// </summary>
    public void OnKillMonsterEvent(object sender, GameEvent evt)
    {
        KillMosterEvent eventObj = (KillMosterEvent)evt;
        if (!eventObj.isShoot)
        {
            ShowKillMonsterSprite();
        }
        else
        {
            ShowCombo();
            curWaveKillMonster++;
            towerSliderValue += 1f / (curWaveMonsterNum) / (totalWave);
        }
        killMonsterLabel.text = GameDataManager.getVali(G_DataType.NEW_MONSTER_COUNT, false) + "";
    }

    public void ShowCombo()
    {
        isComboShow = true;
        comboStartTime = Time.time;
        comboCount++;
        comboObject.SetActive(true);
        comboLabel.ShowContent(comboCount + "");
        // Every fifth combo hit spawns a reward whose sprite number is combo count over 5, so hit
        // 10 uses number 2.
        if (comboCount % 5 == 0)
        {
            CreateComboReward(comboCount / 5);
        }
    }

    /// <summary>
    /// Pixel-perfect sizing first, then a 1.2 times enlargement, so the final size follows the
    /// sprite's native size.
    /// </summary>
    public void CreateComboReward(int rewardIndex)
    {
        if (comboRewardPrefab != null)
        {
            GameObject comboReward = NGUITools.AddChild(comboRewardPos, comboRewardPrefab);
            UISprite tempSprite = comboReward.GetComponent<UISprite>();
            tempSprite.spriteName = "txt_dashatesha" + rewardIndex;
            tempSprite.MakePixelPerfect();
            tempSprite.SetDimensions((int)(tempSprite.width * 1.2f), (int)(tempSprite.height * 1.2f));
        }
    }

    public string[] killSpriteName;

    /// <summary>
    /// Spawns a random kill sprite at a random spot in the kill rect, tilted 5 to 14 degrees toward
    /// the side it landed on, then tweens it up by killMoveDistance.
    /// </summary>
    void ShowKillMonsterSprite()
    {
        if (killSpritePrefab == null)
            return;
        GameObject killSpriteInst = NGUITools.AddChild(killPos, killSpritePrefab);
        UISprite spriteTemp = killSpriteInst.GetComponent<UISprite>();
        spriteTemp.spriteName = killSpriteName[UnityEngine.Random.Range(0, killSpriteName.Length)];
        spriteTemp.MakePixelPerfect();
        int randomX = UnityEngine.Random.Range(-killRectX, killRectX);
        int randomY = UnityEngine.Random.Range(-killRectY, killRectY);
        killSpriteInst.transform.localPosition = new Vector3(randomX, randomY, 0);
        int eulerAngle = UnityEngine.Random.Range(5, 15);
        killSpriteInst.transform.localEulerAngles = new Vector3(0, 0, randomX > 0 ? eulerAngle : -eulerAngle);
        TweenPosition.Begin(killSpriteInst, 0.2f, new Vector3(randomX, randomY + killMoveDistance, 0));
    }
    public void DestroyShield()
    {
        PropManger.DestroyShield();
    }

    #region 新增实时的子弹伤害
    /// <summary>
    /// 显示子弹伤害
    /// </summary>
    /// <param name="demage"></param>
    /// <param name="position"></param>
    public void ShowBulletDamage(int demage, Vector3 position, bool isCrit)
    {
        GameObject dmgTmp = NGUITools.AddChild(gameObject, bulletDemage);
        Vector3 touch = _camera.WorldToScreenPoint(position);
        dmgTmp.transform.localPosition = new Vector3((touch.x - Screen.width * 0.5f) * screenXScale, touch.y * screenYScale - 640, 0);
        UILabel dmgText = dmgTmp.GetComponent<UILabel>();
        if (dmgText != null)
        {
            dmgText.color = isCrit ? Color.red : Color.yellow;
            dmgText.text = demage + "";
        }
    }
    #endregion

    #region 创建子弹创建的点击效果
    public void CreateClick(Vector3 createPosition, int id, float time)
    {
    }
    #endregion

    public void showpanel()
    {

        LTUIInterface.instance.ShowTestPetPanl();
    }

    /// <summary>
    /// Resume countdown step: 3, 2 and 1 show as numbers, 0 shows the start text, -1 hides the
    /// panel and resumes; 4 marks the countdown as finished.
    /// </summary>
    public GameObject pauseTimeObj;
    public UILabel pauseTimeLabel;
    public TweenScale numScale;
    int beginCount = 0;

    /// <summary>
    /// Starts the countdown at 3 and shows the first step, which lowers beginCount to 2.
    /// </summary>
    public void ShowPauseTimeCount()
    {
        beginCount = 3;
        pauseTimeObj.SetActive(true);
        ShowPauseCountAni();
    }

    /// <summary>
    /// Shows the current step with a sound and scale pop, then counts down; the step at -1 resumes
    /// instead and sets beginCount to 4, so Update's 3-second fallback stops.
    /// </summary>
    public void ShowPauseCountAni()
    {
        if (beginCount == 0)
        {
            pauseTimeLabel.text = "开始!";
        }
        else if (beginCount == -1)
        {
            pauseTimeObj.SetActive(false);
            ltuiInterface.ResumeGame();
            beginCount = 4;
            timeFromPause = 0;
            return;
        }
        else
        {
            pauseTimeLabel.text = beginCount + "";
        }
        MusicManager.instance.PlayPauseCount();
        numScale.ResetToBeginning();
        numScale.PlayForward();
        beginCount--;
    }

    /// <summary>
    /// Fee and bamboo rewards show the total after adding the reward, and coin drops of 50 or more
    /// play the larger sound. The fly-up reuses the first hidden pooled item and returns; only when
    /// none is free is a new prefab created and pooled.
    /// </summary>
    public void ShowMonsterRewardAni(int itemId, int count, Vector3 worldPosition)
    {
        Debug.Log("ShowMonsterRewardAni itemid" + itemId);
        if (itemId == (int)ItemID.MonsterFee)
        {
            MonsterCoinPanel.Show(ItemManager.instance.GetItem(ItemID.MonsterFee).Count + count);
            MusicManager.instance.PlayGetMonsterFee();
        }
        if (itemId == (int)ItemID.Bamboo)
        {
            MonsterCoinPanel.Show(ItemManager.instance.GetItem(ItemID.Bamboo).Count + count);
        }
        if (itemId == (int)ItemID.Coin)
        {
            bool flag = false;
            if (count >= 50)
            {
                flag = true;
            }
            MusicManager.instance.PlayDropCoin(flag);
        }
        Vector3 pos = _camera.WorldToScreenPoint(worldPosition);
        foreach (MonsterRewardItem temp in monsterRewardAnis)
        {
            if (temp == null)
            {
                continue;
            }
            if (temp.isHide)
            {
                temp.gameObject.SetActive(true);
                temp.isHide = false;
                temp.transform.localPosition = new Vector3((pos.x - Screen.width * 0.5f) * screenXScale, pos.y * screenYScale - 640, 0);
                temp.itemid = itemId;
                temp.count = count;
                temp.StartAni();
                return;
            }
        }
        GameObject clickGo = Instantiate(monsterPropPrefab) as GameObject;
        clickGo.transform.parent = transform;
        UISprite propId = clickGo.GetComponent<UISprite>();
        propId.spriteName = ItemManager.instance.GetItem(itemId).spriteName;
        propId.SetMaxScale(70);
        clickGo.transform.localPosition = new Vector3((pos.x - Screen.width * 0.5f) * screenXScale, pos.y * screenYScale - 640, 0);
        MonsterRewardItem monsterRewardAni = clickGo.GetComponent<MonsterRewardItem>();
        monsterRewardAni.itemid = itemId;
        monsterRewardAni.count = count;
        monsterRewardAni.StartAni();
        monsterRewardAnis.Add(monsterRewardAni);

    }

    /// <summary>
    /// Destroys each pooled reward entry, skipping destroyed ones, and starts a new empty list.
    /// </summary>
    void DestroyAllMonsterRewardSprite()
    {
        foreach (MonsterRewardItem moreward in monsterRewardAnis)
        {
            if (moreward == null)
            {
                continue;
            }
            Destroy(moreward);
        }
        monsterRewardAnis.Clear();
        monsterRewardAnis = new List<MonsterRewardItem>();
    }

    #region 怪兽大乱斗 UI
    /// <summary>
    /// Loads the coin count into the drum and the COIN value, and draws glory and fee.
    /// </summary>
    private void InitMonsterModerUI()
    {
        int count = ItemManager.instance.GetItem(ItemID.Coin).Count;
        lastCoinNum = count;
        InitCoinsNum(count);
        GameDataManager.setVal(G_DataType.COIN, count);
        RefreshGloryInfo();
        RefreshMonsterFee();
    }

    /// <summary>
    /// Sets each drum wheel to one decimal digit, the least significant first: 12345 gives 5, 4, 3,
    /// 2, 1 and zeros. The last wheel shows only above 1,000,000.
    /// </summary>
    public void ShowCoinNums(int nums)
    {
        int rotateCount = rotateAnis.Length;
        rotateAnis[rotateCount - 1].gameObject.SetActive(nums > 1000000);
        int numSplit = 0;
        int unit = 0;
        for (int i = 0; i < rotateCount; i++)
        {
            unit = (int)Mathf.Pow(10, i);
            numSplit = (nums / unit) % 10;
            rotateAnis[i].targetNum = numSplit;
        }
    }

    /// <summary>
    /// Spawns a floating change label; positive changes get a plus sign, and zero shows plain 0.
    /// </summary>
    public void ShowCoinNumChange(int changeCount)
    {
        GameObject cll = NGUITools.AddChild(coinParentPos, coinChangeLabel);
        UILabel tempCll = cll.GetComponent<UILabel>();
        if (changeCount > 0)
        {
            tempCll.text = "+" + changeCount.ToString();
        }
        else
        {
            tempCll.text = changeCount.ToString();
        }
    }

    /// <summary>
    /// Same digit split as ShowCoinNums, but calls MoveToNum on each wheel where ShowCoinNums sets
    /// targetNum.
    /// </summary>
    private void InitCoinsNum(int nums)
    {
        int rotateCount = rotateAnis.Length;
        rotateAnis[rotateCount - 1].gameObject.SetActive(nums > 1000000);
        int numSplit = 0;
        int unit = 0;
        for (int i = 0; i < rotateCount; i++)
        {
            unit = (int)Mathf.Pow(10, i);
            numSplit = (nums / unit) % 10;
            rotateAnis[i].MoveToNum(numSplit);
        }
    }

    private void RefreshGloryInfo()
    {
        gloryLevelLabel.text = MonsterModelManager.instance.GetGloryLevel() + "";
        gloryNameLabel.text = MonsterModelManager.instance.GetGloryName(0);
        gloryProcessValue = MonsterModelManager.instance.GetNextLvelProcess();
    }

    /// <summary>
    /// 话费赛 uses the fee item count and 钻石赛 uses bamboo capped at 100; any other type shows 0. The
    /// bar is count over 100, so 37 gives 0.37 and 37/100.
    /// </summary>
    private void RefreshMonsterFee()
    {
        int currentMonsterFeeCount = 0;
        switch (MonsterTypeManager.instance.GetMonsterModelType())
        {
            case MonsterModelType.话费赛:
                currentMonsterFeeCount = ItemManager.instance.GetItem(ItemID.MonsterFee).Count;
                break;
            case MonsterModelType.钻石赛:
                if (ItemManager.instance.GetItem(ItemID.Bamboo).Count < 100)
                {
                    currentMonsterFeeCount = ItemManager.instance.GetItem(ItemID.Bamboo).Count;
                }
                if (ItemManager.instance.GetItem(ItemID.Bamboo).Count >= 100)
                {
                    currentMonsterFeeCount = 100;
                }
                break;
        }

        mosterFeeSliderValue = currentMonsterFeeCount / 100f;
        monsterFeeLabel.text = currentMonsterFeeCount + "/100";
    }

    /// <summary>
    /// Adds one minute to the monster mode time for every 60 seconds of frame time and redraws
    /// glory; runs until OnDisable stops it by name.
    /// </summary>
    IEnumerator AddMonsterTime()
    {
        float gameTime = 0;
        while (true)
        {
            gameTime += Time.deltaTime;
            if (gameTime >= 60)
            {
                gameTime = 0;
                MonsterModelManager.instance.MonsterModelTime += 1;
                RefreshGloryInfo();
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Offers 60000 coins with pay config 53; resumes only if this call did the pausing, syncs COIN
    /// after payment, and clears the prompt guard as soon as the prompt is answered.
    /// </summary>
    public void BuyMonsterModelCoin()
    {
        if (IsShowMonsterBuyCoinPanel)
        {
            return;
        }
        IsShowMonsterBuyCoinPanel = true;
        bool isPause = ltuiInterface.PauseGame();
        PayConfigItem payCofig = PayConfigManager.getPayConfig(53);
        NoticeUI.Show("是否立即购买60000金币?", (bool result) =>
        {
            if (result)
            {
                LogSender.SaveIntentPayInfo(PayReason.Neiwai, (int)ItemID.Coin, -1, -1, PayPos.gamerun, "");
                PaymentManager.instance.StartBuyItem(100, (int)ItemID.Coin, 60000, (bool buyResult, int cid, int num) =>
                {
                    if (isPause)
                    {
                        ltuiInterface.ResumeGame();
                    }
                    GameDataManager.setVal(G_DataType.COIN, ItemManager.instance.GetItem(ItemID.Coin).Count);
                });
            }
            else
            {
                if (isPause)
                {
                    ltuiInterface.ResumeGame();
                }
            }
            IsShowMonsterBuyCoinPanel = false;
        }, payCofig);
    }

    #endregion

    public void ShowStoreUI()
    {
        ltuiInterface.OpenStoreUIOnGame();
    }

    /// <summary>
    /// Shows the bomb hint for three seconds; UseSuperBomp also closes it early.
    /// </summary>
    public void ShowSuperBombGuidBtn()
    {
        superBombGuidBtn.SetActive(true);
        Invoke("CloseSuperBombGuidBtn", 3f);
    }

    void CloseSuperBombGuidBtn()
    {
        superBombGuidBtn.SetActive(false);
    }

    /// <summary>
    /// Drops the coin box in from the top, plays its first scale tween and starts the coin
    /// count-down sequence.
    /// </summary>
    private void ShowMonsterCoinBoxAni()
    {
        coinBox.SetActive(true);
        coinBox.transform.localPosition = new Vector3(0, 550, 0);
        if (coinBoxTs == null || coinBoxTs.Length == 0)
        {
            coinBoxTs = coinBox.GetComponents<TweenScale>();
        }
        coinBoxTs[0].ResetToBeginning();
        coinBoxTs[0].PlayForward();
        monsterSkill.SetActive(true);
        StartCoroutine("ShowMonsterCoinCostAni");
    }

    /// <summary>
    /// For zero coins the box is placed at its final spot without animation and the drum takes over
    /// the coin display.
    /// </summary>
    private void ShowZereCoin()
    {
        isShowMonsterGuid = true;
        coinBox.SetActive(true);
        if (coinBoxTs == null || coinBoxTs.Length == 0)
        {
            coinBoxTs = coinBox.GetComponents<TweenScale>();
        }
        coinBox.transform.localPosition = new Vector3(-204, -184, 0);
    }

    /// <summary>
    /// Waits a second, types the guide, waits another second, then drains the label from the coin
    /// count to 0 while the coin effect plays. A coin count of 0 ends the drain on the first frame.
    /// Then the drum shows the count and the box tweens from where it stands.
    /// </summary>
    IEnumerator ShowMonsterCoinCostAni()
    {
        int coinNum = ItemManager.instance.GetItem((int)ItemID.Coin).Count;
        float duraTime = 0;
        int coinLabel = 100;
        yield return new WaitForSeconds(1.0f);
        ShowGuidContent();
        yield return new WaitForSeconds(1);
        isShowMonsterGuid = true;
        coinAni.ShowCoinAni();
        MusicManager.instance.PlayMonsterCostCoin();
        while (coinLabel > 0)
        {
            duraTime += Time.deltaTime * coinLabelChangeSpeed;
            coinLabel = (int)Mathf.Lerp(coinNum, 0, duraTime);
            currentCoin.text = coinLabel + "";
            yield return new WaitForEndOfFrame();
        }
        ShowCoinNums(coinNum);
        yield return new WaitForSeconds(coinBoxDelyTime);
        TweenPosition tp = coinBox.GetComponent<TweenPosition>();
        tp.from = coinBox.transform.localPosition;
        tp.ResetToBeginning();
        tp.PlayForward();
        monsterGuidLabel.gameObject.SetActive(false);
    }

    public void ShowGuidContent()
    {
        StartCoroutine("ShowMonsterModelGuidContent");
    }

    /// <summary>
    /// Types the guide text one character per 0.1 seconds scaled by Time.timeScale, counting each
    /// in monsterIndex.
    /// </summary>
    IEnumerator ShowMonsterModelGuidContent()
    {
        monsterGuidLabel.gameObject.SetActive(true);
        monsterGuidLabel.text = "";
        char[] chars = monsertGuidContent.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            monsterGuidLabel.text += chars[i];
            yield return new WaitForSeconds(0.1f * Time.timeScale);
            monsterIndex++;
        }
    }

    /// <summary>
    /// Suggests a helper to call. Listed channels get no suggestion. With both slots empty a random
    /// side is chosen, with both used nothing shows, otherwise the empty side is chosen. Ids are
    /// redrawn until they differ from both slots and the current role; the suggestion hides after 5
    /// seconds.
    /// </summary>
    public void ShowCallGuidObj()
    {
        switch (GameDataManager.getCurrentChannel())
        {
            case GameChannel.BuLaiDeng:
            case GameChannel.BaiDuShouJi:
            case GameChannel.YingYongBao:
            case GameChannel.XiaoMi:
            case GameChannel.AnZhiZhuangBanJi:
            case GameChannel.AnZhi: return;
        }
        int ran = 0;
        if (leftRoleId < 0 && rightRoleId < 0)
        {
            ran = UnityEngine.Random.Range(0, 2);
        }
        else
        {
            if (leftRoleId > 0 && rightRoleId > 0)
            {
                return;
            }
            if (rightRoleId > 0)
            {
                ran = 0;
            }
            else
            {
                ran = 1;
            }
        }
        // Starting at roleId makes the redraw loop run at least once.
        callNpcGuidId = roleId;
        while (callNpcGuidId == leftRoleId || callNpcGuidId == rightRoleId || callNpcGuidId == roleId)
        {
            if (ran == 1)
            {
                callNpcGuidId = UnityEngine.Random.Range(100, 100 + RoleManager.instance.GetRoleCount());
            }
            else
            {
                callNpcGuidId = UnityEngine.Random.Range(31, 31 + PetManager.SharedPetManager().GetPetCount());
            }
        }

        if (ran == 1)
        {
            useCallBtnObj.SetActive(true);
            callAtmAvatar.spriteName = ItemManager.instance.GetItem(callNpcGuidId).spriteName;
            callAtmAvatar.MakePixelPerfect();
        }
        else
        {
            // The left pet suggestion is skipped for operator builds and when the suggested pet is
            // the current pet; pets 31 and 34 show a sprite, the rest a Spine figure.
            if (AldeniaManager.instance.aldeniaSDK.isOperators())
            {
                return;
            }
            if (callNpcGuidId == GameDataManager.getCurrentPetId())
            {
                return;
            }
            useLeftCallBtnObj.SetActive(true);
            UI_TransformExtension.DeleteAllChild(callLeftPetPos);
            if (callNpcGuidId == 31 || callNpcGuidId == 34)
            {
                callLeftAtmAvatar.gameObject.SetActive(true);
                callLeftAtmAvatar.spriteName = ItemManager.instance.GetItem(callNpcGuidId).spriteName;
                callLeftAtmAvatar.SetMaxScale(120);
            }
            else
            {
                callLeftAtmAvatar.gameObject.SetActive(false);
                GameObject spine = PetModelManager.SharedPetModelManager().getPetSpine(callNpcGuidId);
                spine.transform.parent = callLeftPetPos;
                spine.transform.localPosition = Vector3.zero;
                spine.transform.localRotation = Quaternion.identity;
                spine.transform.localScale = Vector3.one;
            }
        }

        Invoke("HideShowCallGuidObj", 5);
    }

    void HideShowCallGuidObj()
    {
        useCallBtnObj.SetActive(false);
        useLeftCallBtnObj.SetActive(false);
    }

    /// <summary>
    /// Calls the suggested helper only if the game could be paused first; CallNpc or its callbacks
    /// resume it.
    /// </summary>
    public void CallNpcOnGuid()
    {
        if (ltuiInterface.PauseGame())
        {
            CallNpc(callNpcGuidId, 1);
        }
    }

    public void CallNpcOnGuidLeft()
    {
        if (ltuiInterface.PauseGame())
        {
            CallNpc(callNpcGuidId, 0);
        }
    }

    public void AddCoinUseInDaLuanDou(int cost)
    {
        tmpUseCoinNumInDaLuanDou += cost;
    }

    public void ResetCoinUseInDaLuanDou()
    {
        tmpUseCoinNumInDaLuanDou = 0;
    }

    public int GetCoinUseInDaLuanDou()
    {
        return tmpUseCoinNumInDaLuanDou;
    }

    /// <summary>
    /// Life at or below zero counts as game over; the skill and push handlers check the same life
    /// value.
    /// </summary>
    public bool GameIsOver()
    {
        return curLife <= 0;
    }

    public void HideAllSkillBtn()
    {
        hidePetSkill();
        PropSkillBtn.SetActive(false);
        WeaponSkllBtn.SetActive(false);
    }

    /// <summary>
    /// Unity passes false when the app returns to the foreground, so coming back opens the pause
    /// menu.
    /// </summary>
    void OnApplicationPause(bool _isPause)
    {
        if (!_isPause)
        {
            OnPause();
        }
    }

    public UISlider bossBlood;
    public UILabel bossBloodLabel;

    /// <summary>
    /// Boss血条：随Boss受伤下降，Boss死亡时隐藏
    /// </summary>
    public void UpdateBossBlood(float curHealth, float maxHealth)
    {
        bool show = curHealth > 0 && maxHealth > 0;
        bossBlood.gameObject.SetActive(show);
        bossBloodLabel.gameObject.SetActive(show);
        if (!show)
            return;
        bossBlood.value = curHealth / maxHealth;
        bossBloodLabel.text = Mathf.CeilToInt(curHealth) + "/" + Mathf.CeilToInt(maxHealth);
    }
}
