/*
 * Runs a tap-to-attack mini-game panel. Each swipe inside the touch area, or each accepted
 * red-button press, takes one health point from the current beast, grows a combo and lets the gold
 * counter roll toward the item total reported by item-change events. Update drives the per-frame
 * timers: dialogue changes, combo expiry, hammer return, coin rolling and the refresh countdown.
 * Persistent progress (beast index, health, reward flag, recover time, cycle index) lives on
 * KillBeastManager, and initBeastAttr rebuilds the view from it as a live beast, a dead beast with
 * an unopened chest, or a collected reward with a countdown. The chest moves through clickType
 * Preview, Open and None as animation events and clicks arrive, and collecting starts the
 * countdown that refreshPage ends by bringing the next beast.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIKillBeastPanel : MonoBehaviour
{
    /// <summary>
    /// Panel key passed to UIManager when showing and hiding.
    /// </summary>
    private const string Name = "UIKillBeastPanel";
    /// <summary>
    /// Set in Awake. Show reaches initPage through it, so the panel object must have woken before
    /// Show is called.
    /// </summary>
    public static UIKillBeastPanel instance;

    #region exports

    public UISlider HealthSlider;
    public GameObject SliderFore;

    public GameObject AttackTipsContainer;
    public GameObject AttackLabPrefab;
    public GameObject BeastCoinPrefab;

    public TweenAlpha BeastTACurve;
    public GameObject BeastRewardsContainer;
    public GameObject BeastRewardItemPrefab;
    public GameObject BeastGameObj;
    public UISprite BIcon;
    /// <summary>
    /// Normal icon scale per beast, indexed by KillBeastManager.CurBeastIndex, so it needs an entry
    /// for every index reached.
    /// </summary>
    [UniName("普通大小")]
    public int[] ScaleNormals;
    /// <summary>
    /// Scale of the darkened next-beast silhouette shown while the countdown runs, indexed the same
    /// way.
    /// </summary>
    [UniName("阴影大小")]
    public int[] ScaleBlacks;
    public UILabel HealthLabel;
    public UILabel BeastName;
    public UISprite BeastQuality;
    public TweenScale TsCurveTextBox;
    public UILabel BeastTextLbl;
    public UILabel labBtnFunc;
    public GameObject QuestionLab;
    /// <summary>
    /// Entry 0 is shown on opening and later lines are picked at random, so the array must not be
    /// empty.
    /// </summary>
    public string[] BeastText;
    public TweenPosition TpCurveBeastIcon;
    public TweenScale TsCurveTextBoxAtFirst;

    public GameObject ChestModelPrefab;
    public Transform ChestModelPos;
    public TweenPosition TpCurveChest;
    public TweenScale TsCurveChest;
    public GameObject ChestEffect;

    public UILabel CurAttackCount;
    public UILabel TotalAttackCount;
    public UILabel TimeLabel;

    public GameObject RightPart;
    public UILabel TopText;
    public UILabel MidText;
    public UILabel MidTimeLab;

    public BeastSpriteAni RedBtnAni;

    //华丽的分割以下内容为新添
    public GameObject GreatTips;
    public GameObject PerfectTips;
    public GameObject Star_Bomb;
    public GameObject ComboTips;
    public TweenScale ComboTipsTsCurve;
    public UILabel ComboCountLab;
    public RotateNumAniV2[] RotateAnis;
    public GameObject HammerIdle;
    public GameObject HammerAttack;
    public GameObject HammerEffectObj;

    public GameObject GuidUI;
    public GameObject Finger;
    public UILabel GuidTips;
    public TweenPosition GuidIconTpCurve;
    public GameObject GuidContent;
    public UISprite GuidBg;

    /// <summary>
    /// Seconds that blinkBeastIcon blocks new touches and red-button presses after each hit, which
    /// caps the hit rate.
    /// </summary>
    [UniName("攻击间隔")]
    public float attackInterval = 0.1f;
    /// <summary>
    /// Touch rectangle in panel units, with x measured from the horizontal centre and y from the
    /// vertical middle of a 1280-unit-high layout; see checkTouchPos.
    /// </summary>
    public float TouchLeft = -325.0f;
    public float TouchRight = 325.0f;
    public float TouchUp = 360.0f;
    public float TouchBottom = -280.0f;

    /// <summary>
    /// Seconds between automatic dialogue changes; every hit also restarts this timer through
    /// showBeastText.
    /// </summary>
    [UniName("台词时间间隔")]
    public float TextChangeTime = 3.0f;
    [UniName("台词空白时间")]
    public float WordChangeTime = 0.2f;
    [UniName("受伤抖动幅度")]
    public Vector3 ShakePos = new Vector3(0.0f, 0.04f, 0.0f);
    [UniName("受伤抖动时间")]
    public float ShakeTime = 0.5f;
    [UniName("死亡抖动幅度")]
    public Vector3 BeastDiePos = new Vector3(0.02f, 0.0f, 0.0f);
    [UniName("死亡抖动时间")]
    public float BeastDieTime = 2.0f;
    /// <summary>
    /// Hide/show cycles run by beastBlink; the final cycle uses lastBinkInterval instead of
    /// BlinkInterval.
    /// </summary>
    [UniName("死亡隐现次数")]
    public int BlinkCount = 3;
    [UniName("死亡隐现间隔")]
    public float BlinkInterval = 0.2f;
    [UniName("死亡时最后一次闪现间隔")]
    public float lastBinkInterval = 0.2f;
    [UniName("屏幕抖动幅度")]
    public Vector3 PanelShakePos = new Vector3(0.02f, 0.02f, 0.0f);
    [UniName("屏幕抖动时间")]
    public float PanelShakeTime = 0.2f;
    [UniName("Great/Perfect停留时间")]
    public float GreatTipsShowTime = 0.5f;
    /// <summary>
    /// Seconds without a hit before recordComboTime drops the combo; each hit resets the timer to
    /// this value.
    /// </summary>
    [UniName("连击时限")]
    public float ComboTime = 3.0f;

    /// <summary>
    /// Seconds the attack hammer stays up after a hit before hammerBack restores the idle hammer.
    /// </summary>
    public float HammerBackTime = 0.4f;

    /// <summary>
    /// Delay before the tutorial text box appears and starts typing.
    /// </summary>
    public float GuidShowTime = 2.0f;
    #endregion

    #region memers
    /// <summary>
    /// Screen pixels to panel units, both set to 1280 divided by the screen height in Awake.
    /// </summary>
    float screenXScale;
    float screenYScale;

    /// <summary>
    /// True between a touch that began inside the touch area and its end; the end then counts as a
    /// swipe attack.
    /// </summary>
    bool movingFlag = false;
    Vector3 lastPos;
    Vector3 nowPos;

    /// <summary>
    /// Start of the countdown shown in MidTimeLab; timeCount measures elapsed milliseconds from
    /// here.
    /// </summary>
    DateTime beginTime;
    int remainTime;
    
    /// <summary>
    /// Seconds left until the next automatic dialogue change.
    /// </summary>
    float tempTextTime;
    GameObject tempChestModel;
    Animator chestAniCtr;

    KillBeastManager beastMgr;
    KillBeastConfig beastCfg;
    /// <summary>
    /// What a chest click does: preview the rewards while the beast lives, open once the chest
    /// reaches the centre, nothing after opening.
    /// </summary>
    clickType clickFlag;

    List<AttackTipsLabel> attackLabs = new List<AttackTipsLabel>();
    /// <summary>
    /// Length of the current refresh cycle in milliseconds, from GetRefreshCycleTime; the video
    /// rewards shorten it.
    /// </summary>
    int CYCLE_TIME = 0;

    /// <summary>
    /// Set during blinkBeastIcon so no new swipe can begin until attackInterval has passed.
    /// </summary>
    bool stayFlag = false;
    bool showTextFlag = true;
    
    /// <summary>
    /// Cycles still to run in beastBlink.
    /// </summary>
    int tempBlinkCount;

    /// <summary>
    /// Hits in the current combo. The label shows one less, so the tip first appears on the second
    /// hit.
    /// </summary>
    int comboCount = 0;
    bool isComboing = false;

    bool isHammerAttack = false;
    float tempComboTime;
    float tempHammerTime;
    /// <summary>
    /// Gold value the counter currently shows; rollCoinNums steps it toward curCoinNum, the target
    /// taken from the item total.
    /// </summary>
    int lastCoinNum;
    int curCoinNum;

    bool timeFlag = false;

    List<BeastDropItem> rewardsList = new List<BeastDropItem>();
    /// <summary>
    /// Pool of coin tips; ShowCoinNumTips reuses any that reports Available before making a new
    /// one.
    /// </summary>
    List<BeastCoinTips> coinTipsLit = new List<BeastCoinTips>();

    bool guidEnd = false;

    /// <summary>
    /// Full tutorial text, kept because ShowContent clears the label to type it out and OnClose
    /// puts it back.
    /// </summary>
    string talkContent;
    /// <summary>
    /// Tutorial skip flag, set by the red button to finish typing at once and set again when typing
    /// ends so the next press is accepted.
    /// </summary>
    bool isBreak = false;

    int tNormalScale = 360;
    int tBlackScale = 500;

    /// <summary>
    /// Blocks red-button presses until blinkBeastIcon finishes, and while the beast is dead.
    /// </summary>
    bool clickDisable = false;
    /// <summary>
    /// True from clicking an unlocked chest until ChestOpenCallback; OnClose does nothing while it
    /// is set.
    /// </summary>
    bool chestIsOpening = false;

    /// <summary>
    /// Attacks since the panel opened, compared with the gift config's showTimes.
    /// </summary>
    int clickCount = 0;
    #endregion

    #region 自带回调
    void Awake()
    {
        instance = this;
        // On a 720-pixel-high screen one pixel becomes about 1.78 units.
        screenXScale = 1280.0f / Screen.height;
        screenYScale = 1280.0f / Screen.height;
    }

    // Use this for initialization
    void Start()
    {
        // Gold changes raise the coin counter's target; see onItemCountChange.
        GameEventDispatcher.addListener("ItemCountChangeEvent", onItemCountChange);
    }

    void Destroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", onItemCountChange);
    }
    #endregion

    #region 外部调用接口
    public static void Show(int depth = 0)
    {
        // The panel is shown before initPage, which rebuilds all state from KillBeastManager on
        // each opening.
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // When the dialogue timer runs out, showBeastText resets it and swaps the line.
        if(showTextFlag)
        {
            tempTextTime -= Time.deltaTime;
            if (tempTextTime <= 0.0f)
            {
                showBeastText();
            }
        }

        // The countdown runs only while the reward is collected and the next beast is pending.
        if(timeFlag)
        {
            timeCount();
        }

        // Touch attacks and combo expiry are checked every frame; hammer return fires once per hit
        // after HammerBackTime.
        onTouchScreen();
        recordComboTime();

        if(isHammerAttack)
        {
            tempHammerTime -= Time.deltaTime;
            if(tempHammerTime <= 0.0f)
            {
                hammerBack();
                isHammerAttack = false;
            }
        }

        rollCoinNums();

        // In test mode the left mouse button attacks with isLeft true and the right button with
        // false, skipping the touch checks.
        if(isTest)
        {
            if(Input.GetMouseButtonDown(0))
            {
                appearKniefLight();
            }
            else if(Input.GetMouseButtonDown(1))
            {
                appearKniefLight(false);
            }
        }
    }
    #endregion

    void initPage()
    {
        // Both video buttons start hidden and the attack button shown; SetVideoBtn inside
        // initBeastAttr sets the final state.
        objAndroidVideoBtn.SetActive(false);
        objIosVideoBtn.SetActive(false);
        objAttackBtn.SetActive(true);

        beastMgr = KillBeastManager.instance;
        // The cycle length is needed first, because initRefreshTime compares the elapsed time
        // against it.
        CYCLE_TIME = beastMgr.GetRefreshCycleTime();

        BeastGameObj.SetActive(true);

        // initRefreshTime may bring the next beast and reset LastRecoverTime, so beginTime is read
        // after it.
        initRefreshTime();
        beginTime = beastMgr.LastRecoverTime;
        
        tempTextTime = TextChangeTime;
        BeastTextLbl.text = BeastText[0];

        labBtnFunc.text = "点击按钮攻击怪物";
        TsCurveTextBoxAtFirst.gameObject.SetActive(true);
        TsCurveTextBoxAtFirst.ResetToBeginning();
        TsCurveTextBoxAtFirst.PlayForward();
        // The first coroutine swaps to a random line after WordChangeTime; the second changes the
        // button hint after three seconds.
        StartCoroutine("changeBeastText");
        StartCoroutine(ChangeButtonFuncLabel());

        // Combo and click counts restart on every opening, so gift checks count attacks from here.
        comboCount = 0;
        clickCount = 0;
        isComboing = false;
        tempComboTime = ComboTime;
        ComboTips.SetActive(false);
        Star_Bomb.SetActive(false);

        // The guide stays up until the first accepted red-button press sets BeastTutorialEnd.
        if(!beastMgr.BeastTutorialEnd)
        {
            showGuidTip();
        }

        // initBeastAttr may already have run inside initRefreshTime; running it again recreates
        // the chest model and reapplies the state.
        initBeastAttr();

        // The activity value is granted only on the first entry of the day.
        if (beastMgr.IsFirstEnterBeastToday())
        {
            ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.击杀怪兽);
            beastMgr.LastEnterBeastGame = System.DateTime.Now;
        }

        chestIsOpening = false;
    }

    /// <summary>
    /// If the panel closes first, StopAllCoroutines in OnClose cancels this hint change.
    /// </summary>
    IEnumerator ChangeButtonFuncLabel()
    {
        yield return new WaitForSeconds(3.0f);
        labBtnFunc.text = "快速点击获得金币";
    }

    /// <summary>
    /// Offers a gift panel on one specific attack. The config must exist, a roll of 0 to 99 must be
    /// below showRate, and clickCount must equal showTimes. With showRate 30 and showTimes 5, the
    /// gift has a 30 percent chance on the fifth attack and no chance on any other.
    /// </summary>
    void TryShowGiftPage(int clickCount)
    {
        ShowGiftItem temp = ShowGiftsBoxManager.Instance.GetUIKillBeastPageConfig();

        if (temp == null)
            return;

        int randomValue = UnityEngine.Random.Range(0, 100);

        if (randomValue >= temp.showRate)
            return ;

        if (temp.showTimes != clickCount)
            return;

        // Type 1 opens the family gift. Type 2 opens the equipment gift panel unless every
        // equipment is owned or the gift is already bought. Other types do nothing.
        switch (temp.giftType)
        {
            case 1://家族红包
                FightGiftUI.Show(EnterGifType.family);
                break;
            case 2:

                if (EquipmentManager.instance.IsGetAllEquip())
                {
                    break;
                }

                if (EquipmentManager.instance.IsEquipGiftHasBuy())
                {
                    break;
                }
                UIManager.instance.ShowPanel("EquipGiftPanel", 1500);
                break;

            default:                
                break;
        }
    }

    /// <summary>
    /// Reconciles the saved recover time with the clock. Past a full cycle with the reward
    /// collected, the next beast is brought in and the time is saved as now; past a cycle without
    /// the reward, nothing changes. Within the cycle the countdown is switched on and the time is
    /// stored again from the measured elapsed value.
    /// </summary>
    void initRefreshTime()
    {
        DateTime lastTime = beastMgr.LastRecoverTime;
        TimeSpan span = DateTime.Now - lastTime;
        // Elapsed milliseconds, the same unit as CYCLE_TIME.
        long curTime = (long)span.TotalMilliseconds;
        if(curTime > CYCLE_TIME)
        {
            if( beastMgr.HasGotCurReward)
            {
                refreshPage();
                beastMgr.LastRecoverTime = DateTime.Now;
                beastMgr.StartRefreshTimeCount = false;
            }            
        }
        else
        {
            beastMgr.StartRefreshTimeCount = true;
            beastMgr.LastRecoverTime = DateTime.Now.AddMilliseconds(-curTime);
        }
    }

    /// <summary>
    /// Steps the shown gold toward the target each frame: by 9 when the gap is 20 or less,
    /// otherwise by 39, clamped to the target. From 100 to 150 it shows 139, 148, then 150. A
    /// target below the shown value leaves the counter unchanged.
    /// </summary>
    void rollCoinNums()
    {
        if (lastCoinNum < curCoinNum)
        {
            MusicManager.instance.PlayCoinChange();
            int tAddNum = curCoinNum - lastCoinNum;
            int tAddPower;
            if(tAddNum<= 20)
            {
                tAddPower = 9;
            }
            else
            {
                tAddPower = 39;
            }
            lastCoinNum += tAddPower;
            if(lastCoinNum > curCoinNum)
            {
                lastCoinNum = curCoinNum;
            }
            ShowCoinNums(lastCoinNum);
        }
    }

    /// <summary>
    /// Ends the combo ComboTime seconds after the last hit: hides the tip and puts the normal icon
    /// and scale back in place of the hurt icon.
    /// </summary>
    void recordComboTime()
    {
        if(isComboing)
        {
            tempComboTime -= Time.deltaTime;
            if(tempComboTime <= 0)
            {
                isComboing = false;
                comboCount = 0;
                ComboTips.SetActive(false);
                BIcon.spriteName = beastCfg.BeastIcon;
                int tS = ScaleNormals[beastMgr.CurBeastIndex];
                BIcon.SetMaxScale(tS);
            }
        }
    }

    /// <summary>
    /// Moves to the next beast at full health with the reward flag cleared, resets the death fade
    /// and the combo, and rebuilds the view through initBeastAttr.
    /// </summary>
    void refreshPage()
    {
        beastMgr.CurBeastIndex += 1;
        beastMgr.HasGotCurReward = false;
        beastMgr.CurBeastHealth = beastMgr.GetBeastConfig().BeastHealth;

        BeastTACurve.ResetToBeginning();
        BeastTACurve.enabled = false;
        //刷新Combo
        comboCount = 0;
        isComboing = false;
        tempComboTime = ComboTime;
        ComboTips.SetActive(false);
        Star_Bomb.SetActive(false);

        initBeastAttr();
    }

    /// <summary>
    /// Redraws health; with 30 health and 12 left, the label reads 12/30 and the slider 0.4. Once
    /// the beast is dead it switches to chest mode: an opened chest plays HasOpened and ignores
    /// clicks, and an unopened one plays IsUnlock with its effect and entry tweens.
    /// </summary>
    void refreshBeast()
    {
        var total = beastCfg.BeastHealth;
        var cur = beastMgr.CurBeastHealth;
        HealthLabel.text = cur + "/" + total;
        HealthSlider.value = cur * 1.0f / total;
        HammerEffectObj.SetActive(false);

        if (beastMgr.CurBeastHealth <= 0)
        {
            RightPart.SetActive(false);
            SliderFore.SetActive(false);
            RedBtnAni.enabled = false;

            // The top text shows only while the chest waits to be opened.
            TopText.gameObject.SetActive(!beastMgr.HasGotCurReward);

            if (beastMgr.HasGotCurReward)
            {
                chestAniCtr.SetTrigger("HasOpened");
                clickFlag = clickType.None;
            }
            else
            {
                chestAniCtr.SetTrigger("IsUnlock");
                ChestEffect.SetActive(true);
                TpCurveChest.ResetToBeginning();
                TpCurveChest.PlayForward();
                TsCurveChest.ResetToBeginning();
                TsCurveChest.PlayForward();
            }         
        }
    }

    /// <summary>
    /// Applies the current beast's config, recreates the chest model and snaps the gold counter
    /// without rolling. It then sets up one of three states and ends with refreshBeast. Dead with
    /// the reward taken shows the next beast as a black silhouette and keeps the countdown on. Dead
    /// without it hides the icon and shows the chest prompt. Alive shows the beast, hammer and
    /// health bar, with the chest in preview mode.
    /// </summary>
    void initBeastAttr()
    {
        

        beastCfg = beastMgr.GetBeastConfig();
        tNormalScale = ScaleNormals[beastMgr.CurBeastIndex];
        tBlackScale = ScaleBlacks[beastMgr.CurBeastIndex];

        createChestModel();

        int temp = ItemManager.instance.GetItem(ItemID.GOLD_ID).Count;
        InitCoinsNum(temp);
        lastCoinNum = temp;
        curCoinNum = temp;

        if (beastMgr.CurBeastHealth <= 0)
        {
            showTextFlag = false;
            TsCurveTextBox.gameObject.SetActive(false);

            RightPart.SetActive(false);
            SliderFore.SetActive(false);
            RedBtnAni.enabled = false;
            TpCurveBeastIcon.enabled = false;
            // The dead states block the red button until refreshPage brings a live beast.
            clickDisable = true;
            HammerIdle.SetActive(false);
            HammerAttack.SetActive(false);
            if (beastMgr.HasGotCurReward)
            {
                BIcon.spriteName = beastMgr.GetNextBeastConfig().BeastIcon;
                BIcon.SetMaxScale(tBlackScale);
                BIcon.color = Color.black;
                QuestionLab.SetActive(true);
                TopText.gameObject.SetActive(false);
                MidText.gameObject.SetActive(true);
                ChestEffect.SetActive(false);
                chestAniCtr.SetTrigger("HasOpened");
                // The countdown flag is stored on the manager and copied into timeFlag after the
                // branches.
                beastMgr.StartRefreshTimeCount = true;
                SetVideoBtn(true);
            }
            else
            {
                BIcon.spriteName = "";
                QuestionLab.SetActive(false);
                TopText.gameObject.SetActive(true);
                MidText.gameObject.SetActive(false);
                ChestEffect.SetActive(true);
                beastMgr.StartRefreshTimeCount = false;
                SetVideoBtn(false);
            }
        }
        else
        {
            showTextFlag = true;
            TsCurveTextBox.gameObject.SetActive(true);

            RightPart.SetActive(true);
            BIcon.spriteName = beastCfg.BeastIcon;
            BIcon.SetMaxScale(tNormalScale);
            BIcon.color = Color.white;
            BeastName.text = beastCfg.BeastName;
            BeastQuality.spriteName = getSpriteName(beastCfg.BeastQuality);
            SliderFore.SetActive(true);
            RedBtnAni.enabled = true;
            QuestionLab.SetActive(false);
            TopText.gameObject.SetActive(false);
            MidText.gameObject.SetActive(false);
            HammerIdle.SetActive(true);
            HammerAttack.SetActive(false);
            isHammerAttack = false;
            tempHammerTime = HammerBackTime;
            TpCurveChest.ResetToBeginning();
            TpCurveChest.enabled = false;
            TsCurveChest.ResetToBeginning();
            TsCurveChest.enabled = false;
            ChestEffect.SetActive(false);
            TpCurveBeastIcon.enabled = true;
            clickDisable = false;
            beastMgr.StartRefreshTimeCount = false;
            clickFlag = clickType.Preview;
            SetVideoBtn(false);
        }

        // Only the reward-taken state leaves timeFlag on.
        timeFlag = beastMgr.StartRefreshTimeCount;
        refreshBeast();

    }

    /// <summary>
    /// Destroys an active previous chest and parents a new one under ChestModelPos with its
    /// transform reset; chestAniCtr then drives its triggers.
    /// </summary>
    void createChestModel()
    {
        if (tempChestModel && tempChestModel.activeSelf)
        {
            Destroy(tempChestModel);
        }
        tempChestModel = Instantiate(ChestModelPrefab) as GameObject;
        tempChestModel.transform.parent = ChestModelPos;
        tempChestModel.transform.ResetTransform();
        chestAniCtr = tempChestModel.GetComponent<Animator>();
    }

    /// <summary>
    /// A touch starts a swipe only if it begins inside the touch area while no swipe or post-hit
    /// block is active. When that touch ends, its direction picks the isLeft argument for the
    /// attack.
    /// </summary>
    void onTouchScreen()
    {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began &&!movingFlag && !stayFlag)
        {
            lastPos = Input.GetTouch(0).position;
            movingFlag =checkTouchPos(lastPos);
        }

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended && movingFlag)
        {
            nowPos = Input.GetTouch(0).position;
            movingFlag = false;
            appearKniefLight(judgeFinger() < 0);
        }
    }

    /// <summary>
    /// Maps a pixel position to panel units, with the origin at the horizontal centre and vertical
    /// middle, then tests the touch rectangle. On a 720-pixel-high screen, y 360 maps to 360 × 1.78
    /// − 640 ≈ 0. Before the tutorial ends touches never count.
    /// </summary>
    bool checkTouchPos(Vector3 _pos)
    {
        if(!beastMgr.BeastTutorialEnd)
        {
            return false;
        }
        bool tFlag = false;
        Vector3 tCenterPos = new Vector3((_pos.x - Screen.width * 0.5f) * screenXScale, _pos.y * screenYScale -640.0f, 0 );
        // && binds tighter than ||, so test mode accepts any position.
        if(tCenterPos.x >= TouchLeft && tCenterPos.x <= TouchRight && tCenterPos.y >=TouchBottom &&tCenterPos.y <= TouchUp || isTest)
        {
            tFlag = true;
        }
        
        return tFlag;
    }

    /// <summary>
    /// Attack entry shared by touch, red button and test input. It is ignored on a dead beast;
    /// otherwise it plays the sound, restarts the dialogue, counts the click for gift checks and
    /// deals one point.
    /// </summary>
    void appearKniefLight(bool isLeft = true)
    {
        if(beastMgr.CurBeastHealth <= 0)
        {
            return;
        }

        MusicManager.instance.PlayKnifeSound();
        showBeastText();
        int tHurt = 1;
        int i_side = 0;
        i_side = isLeft ? 0 : 1;
        bool tScreenFlag = true;
        if(tScreenFlag)
        {
            clickCount++;
            TryShowGiftPage(clickCount);//尝试显示-家族红包  装备

            attackBeast(tHurt);
        }
    }

    /// <summary>
    /// Returns -1 when a leftward swipe moves down or a non-leftward swipe moves up, and 1
    /// otherwise, including any swipe with no vertical change. A swipe from (100,100) to (50,40)
    /// gives -1.
    /// </summary>
    int judgeFinger()
    {
        int tFlag = -1;//默认上下
        if(nowPos.x - lastPos.x <0)
        {
            tFlag = nowPos.y - lastPos.y < 0 ? -1 : 1;
        }
        else
        {
            tFlag = nowPos.y - lastPos.y > 0 ? -1 : 1;
        }
        return tFlag;
    }

    /// <summary>
    /// Removes hurt points with a floor of zero, starts the hit blink and redraws the bar. A kill
    /// hides the hammers and starts the death sequence. A surviving hit spawns two drop items,
    /// shows the hurt icon and swings the hammer. Either way the combo timer restarts and the combo
    /// grows.
    /// </summary>
    void attackBeast(int hurt)
    {
        if(beastMgr.CurBeastHealth <= 0)
        {
            return;
        }
        beastMgr.CurBeastHealth -= hurt;
        if(beastMgr.CurBeastHealth <= 0)//防止负值
        {
            beastMgr.CurBeastHealth = 0;
        }
        StartCoroutine("blinkBeastIcon");
        HealthLabel.text = beastMgr.CurBeastHealth + "/" + beastCfg.BeastHealth;
        HealthSlider.value = beastMgr.CurBeastHealth * 1.0f / beastCfg.BeastHealth;

        if(HealthSlider.value <=0)
        {
            SliderFore.SetActive(false);
        }

        if (beastMgr.CurBeastHealth <= 0)
        {
            HammerIdle.SetActive(false);
            HammerAttack.SetActive(false);
            HammerEffectObj.SetActive(false);
            showBeastDie();
        }
        else
        {
            int tTimes = 2;//此处暂时配死
            for (int i = 0; i < tTimes; i++ )
            {
                showDropReward();
            }

            BIcon.spriteName = beastCfg.BeastHurtIcon;
            BIcon.SetMaxScale(tNormalScale);

            //锤子特效
            HammerIdle.SetActive(false);
            HammerAttack.SetActive(true);
            resetHammerAni();
            tempHammerTime = HammerBackTime;
            isHammerAttack = true;

            // Health drops one per hit, so each truncated threshold is reached; with 7 health they
            // are 5, 3 and 1. A threshold of 0 is never logged because a kill takes the other
            // branch.
            if ( beastMgr.CurBeastHealth == (int)(beastCfg.BeastHealth * 0.8f) || beastMgr.CurBeastHealth == (int)(beastCfg.BeastHealth * 0.5f) || beastMgr.CurBeastHealth == (int)(beastCfg.BeastHealth * 0.2f))
            {
                string t_eventLab = beastCfg.BeastId + "_" + beastMgr.CurBeastHealth;
                AldeniaManager.instance.logSender.SendPageLog(false, "打怪兽界面", "攻击怪兽", "怪兽ID_当前血量__" + t_eventLab);
            }
        }

        //combo信息
        isComboing = true;
        tempComboTime = ComboTime;
        showComboTips();
    }

    /// <summary>
    /// Restores the idle hammer only while the beast lives, so a kill in the meantime keeps both
    /// hammers hidden.
    /// </summary>
    void hammerBack()
    {
        if (beastMgr.CurBeastHealth > 0)
        {
            HammerAttack.SetActive(false);
            HammerIdle.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the combo count minus one from the second hit. At every shown multiple of 10 a tip
    /// pops, Perfect for multiples of 30 and Great for the rest, so 10 and 20 show Great and 30
    /// shows Perfect.
    /// </summary>
    void showComboTips()
    {
        comboCount++;
        if (comboCount >= 2)
        {
            ComboTips.SetActive(true);
            ComboCountLab.text = (comboCount - 1) + "";
            ComboTipsTsCurve.ResetToBeginning();
            ComboTipsTsCurve.PlayForward();

            if((comboCount -1 )% 10 == 0)
            {
                if( (comboCount-1) %30 ==0)
                {
                    PerfectTips.SetActive(true);
                    var temp = PerfectTips.GetComponent<TweenScale>();
                    temp.ResetToBeginning();
                    temp.PlayForward();
                }
                else
                {
                    GreatTips.SetActive(true);
                    var temp = GreatTips.GetComponent<TweenScale>();
                    temp.ResetToBeginning();
                    temp.PlayForward();
                }
            }
        }
    }

    /// <summary>
    /// Shakes the beast and blocks touches for attackInterval, then clears the touch block and
    /// re-enables the red button.
    /// </summary>
    IEnumerator blinkBeastIcon()
    {
        stayFlag = true;
        MusicManager.instance.PlayHurtSound(beastMgr.CurBeastHealth <= 0);
        iTween.ShakePosition(BeastGameObj, ShakePos, ShakeTime);
        yield return new WaitForSeconds(attackInterval);
        stayFlag = false;

        clickDisable = false;
    }

    void showDropReward()
    {
        var temp = NGUITools.AddChild(BeastRewardsContainer, BeastRewardItemPrefab);
        var tempComp =temp.GetComponent < BeastDropItem >();
        tempComp.Show();
    }

    /// <summary>
    /// Logs the kill, stops the dialogue and icon tween, shakes the beast, plays the fade tween and
    /// starts the blink.
    /// </summary>
    void showBeastDie()
    {

        AldeniaManager.instance.logSender.SendPageLog(false, "打怪兽界面", "成功击杀怪兽", "怪兽ID_"+beastCfg.BeastId);
        showTextFlag = false;
        TsCurveTextBox.gameObject.SetActive(false);
        TpCurveBeastIcon.enabled = false;
        iTween.ShakePosition(BeastGameObj, BeastDiePos, BeastDieTime);
        BeastTACurve.ResetToBeginning();
        BeastTACurve.PlayForward();
        tempBlinkCount = BlinkCount;
        StartCoroutine("beastBlink");
    }

    /// <summary>
    /// Hides then shows the beast BlinkCount times, so it ends visible. With 3 blinks at 0.2
    /// seconds the loop takes 1.2 seconds.
    /// </summary>
    IEnumerator beastBlink()
    {
        while(tempBlinkCount >0)
        {
            if (tempBlinkCount > 1)
            {
                yield return new WaitForSeconds(BlinkInterval);
                BeastGameObj.SetActive(false);
                yield return new WaitForSeconds(BlinkInterval);
                BeastGameObj.SetActive(true);
            }
            else
            {
                yield return new WaitForSeconds(lastBinkInterval);
                BeastGameObj.SetActive(false);
                yield return new WaitForSeconds(lastBinkInterval);
                BeastGameObj.SetActive(true);
            } 
            tempBlinkCount--;          
        }    
    }

    public void OnBeastDisappear() //给tween动画的触发
    { 
        // At zero health refreshBeast moves the panel into chest mode.
        refreshBeast();
        TpCurveBeastIcon.enabled = false;
        if(!beastMgr.ShowEnterTips)
        {
            beastMgr.ShowEnterTips = true;
        }
    }

    public bool isTest =false;

    /// <summary>
    /// Updates the countdown from beginTime. An elapsed time below zero or past the cycle resets
    /// beginTime, but remainTime still uses the old value, so a clock past the cycle ends the
    /// countdown on this frame. At zero or less the manager time is reset and refreshPage brings
    /// the next beast. 3,725,000 ms displays as 01:02:05.
    /// </summary>
    void timeCount()
    {
        TimeSpan span = DateTime.Now - beginTime;
        int temp = (int)span.TotalMilliseconds;
        if (temp < 0 || temp > CYCLE_TIME)
        {
            beginTime = DateTime.Now;
        }
        remainTime = CYCLE_TIME - temp;

        if (remainTime <= 0)
        {
            beastMgr.LastRecoverTime = DateTime.Now;
            beastMgr.StartRefreshTimeCount = false;
            timeFlag = false;
            refreshPage();
        }
        int tHour = remainTime / 1000 / 60 / 60;
        int tMinute = (remainTime / 1000 / 60) % 60;
        int tSecond = (remainTime / 1000) % 60;
        MidTimeLab.text = tHour.ToString("D2") + ":" + tMinute.ToString("D2") + ":" + tSecond.ToString("D2");
    }

    /// <summary>
    /// Reuses the first available pooled coin tip; with none free, it adds a new one under
    /// AttackTipsContainer and keeps it in the pool.
    /// </summary>
    public void ShowCoinNumTips(int num, Vector3 fromPos)
    {    
        foreach(BeastCoinTips _item in coinTipsLit)
        {
            if(_item.Available)
            {
                _item.FromPos = fromPos;
                _item.Show(num);
                return;
            }
        }

        var tempObj = NGUITools.AddChild(AttackTipsContainer, BeastCoinPrefab);
        var tempComp = tempObj.GetComponent<BeastCoinTips>();
        tempComp.FromPos = fromPos;
        tempComp.Show(num);
        coinTipsLit.Add(tempComp);
    }

    /// <summary>
    /// Restarts the dialogue timer, replays the text box scale and swaps the line after
    /// WordChangeTime. Hits call this too, so the dialogue changes on every attack.
    /// </summary>
    void showBeastText()
    {
        tempTextTime = TextChangeTime;
        TsCurveTextBox.ResetToBeginning();
        TsCurveTextBox.PlayForward();
        StartCoroutine("changeBeastText");
    }

    IEnumerator changeBeastText()
    {
        yield return new WaitForSeconds(WordChangeTime);
        // The int overload of Range excludes the maximum, so any entry can come up, including the
        // current one.
        int index = UnityEngine.Random.Range(0, BeastText.Length);
        BeastTextLbl.text = BeastText[index];
        Debug.Log("当前台词:" + BeastTextLbl.text);
    }

    /// <summary>
    /// Maps quality letters B, A and S to their sprite names; any other value gives an empty name.
    /// </summary>
    string getSpriteName(string quality)
    {
        string str = "";
        switch(quality)
        {
            case "B":
                str = "pt_bji";
                break;
            case "A":
                str = "pt_aji";
                break;
            case "S":
                str = "pt_sji";
                break;
            default:
                break;
        }

        return str;
    }

    public void OnChestOpen()
    {
        TopText.gameObject.SetActive(false);

        // The reward panel is shown with a collect button, and ChestOpenCallback runs when it
        // reports back.
        UIBeastRewardPanel.Show(beastCfg.GetBeastRewards(), true, "击杀奖励", "领取",
            BeastRewardItemBg.预设, OpenChestRewardFrom.KillBeastPanel, ChestOpenCallback);
    }

    /// <summary>
    /// Finishes collection: shows the next beast as a black silhouette, snaps the gold counter,
    /// advances the cycle index and starts the countdown from now, then allows closing again and
    /// offers the video button.
    /// </summary>
    void ChestOpenCallback(bool result)
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "打怪兽界面", "领取怪兽宝箱奖励", "被击杀怪兽ID_" + beastCfg.BeastId);

        BIcon.spriteName = beastMgr.GetNextBeastConfig().BeastIcon;
        // Silhouette scale for the next index, wrapping to the first entry past the end; with 4
        // scales and index 3 it uses ScaleBlacks[0].
        int tS = beastMgr.CurBeastIndex + 1 < ScaleBlacks.Length ? ScaleBlacks[beastMgr.CurBeastIndex + 1] : ScaleBlacks[0];
        BIcon.SetMaxScale(tS);
        BIcon.color = Color.black;
        QuestionLab.SetActive(true);
        MidText.gameObject.SetActive(true);

        TpCurveChest.ResetToBeginning();
        TpCurveChest.enabled = false;
        TsCurveChest.ResetToBeginning();
        TsCurveChest.enabled = false;
        ChestEffect.SetActive(false);

        int temp = ItemManager.instance.GetItem(ItemID.GOLD_ID).Count;
        InitCoinsNum(temp);

        //开始倒计时计时
        beastMgr.LastRecoverTime = DateTime.Now;
        // The index rises before the cycle length is fetched, so the new countdown uses the length
        // the manager gives for the new index.
        beastMgr.CycleTimeIndex++;
        CYCLE_TIME = beastMgr.GetRefreshCycleTime();
        beginTime = DateTime.Now;
        beastMgr.StartRefreshTimeCount = true;
        timeFlag = true;

        chestIsOpening = false;
        SetVideoBtn(true);
    }

    /// <summary>
    /// Bursts stars, shakes the panel and hides the tips after GreatTipsShowTime.
    /// </summary>
    public void OnTipsAniEnd()
    {
        Star_Bomb.SetActive(true);
        iTween.ShakePosition(this.gameObject, PanelShakePos, PanelShakeTime);
        StartCoroutine("stayGreatTips");
    }

    IEnumerator stayGreatTips()
    {
        yield return new WaitForSeconds(GreatTipsShowTime);
        GreatTips.SetActive(false);
        PerfectTips.SetActive(false);
        Star_Bomb.SetActive(false);
    }

    /// <summary>
    /// Snaps each digit wheel to its digit, least significant first, capped at 999999. 4072 gives
    /// 2, 7, 0, 4 and zeros on the higher wheels.
    /// </summary>
    void InitCoinsNum(int nums)
    {
        if (nums > 999999)
        {
            nums = 999999;
        }
        int tLen = RotateAnis.Length;
        int temp = 0;
        for (int i = 0; i < tLen; i++)
        {
            temp = nums / (int)Mathf.Pow(10, i) % 10;
            RotateAnis[i].MoveToNum(temp);
        }
    }

    /// <summary>
    /// Uses the same digit split as InitCoinsNum but sets each wheel's target, so the wheels roll
    /// instead of jumping.
    /// </summary>
    void ShowCoinNums(int nums)
    {
        if(nums > 999999)
        {
            nums = 999999;
        }
        
        int tLen = RotateAnis.Length;
        int temp = 0;
        for (int i = 0; i < tLen; i++)
        {
            temp = nums / (int)Mathf.Pow(10, i) % 10;
            RotateAnis[i].targetNum = temp;
        }
    }

    /// <summary>
    /// Only gold changes before the reward is collected move the roll target; once collected,
    /// ChestOpenCallback snaps the counter instead.
    /// </summary>
    void onItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent ex = (ItemCountChangeEvent)evt;
        if(ex.itemId == ItemID.GOLD_ID)
        {
            if(!beastMgr.HasGotCurReward)
            {
                int temp = ItemManager.instance.GetItem(ItemID.GOLD_ID).Count;
                curCoinNum = temp;
            }
        }
    }

    /// <summary>
    /// Turns the effect off and on to replay it, then replays the hammer rotation 0.2 seconds
    /// later.
    /// </summary>
    public void onHammerRotateEnd()
    {
        HammerEffectObj.SetActive(false);
        HammerEffectObj.SetActive(true);
        Invoke("resetHammerAni", 0.2f);
    }
    void resetHammerAni()
    {
        var temp = HammerAttack.GetComponent<TweenRotation>();
        temp.ResetToBeginning();
        temp.PlayForward();
    }

    /// <summary>
    /// Starts the tutorial with the finger and guide shown and the text hidden behind a nearly
    /// transparent background until ShowContent reveals it.
    /// </summary>
    void showGuidTip()
    {
        guidEnd = false;
        Finger.SetActive(true);
        GuidUI.SetActive(true);
        GuidContent.SetActive(false);
        GuidBg.alpha = 0.01f;
        isBreak = false;
        StartCoroutine("ShowContent");
    }

    public void chestMoveToCenter()
    {
        // From here a chest click opens the chest.
        if(tempChestModel)
        {
            tempChestModel.GetComponent<Animator>().SetTrigger("ChestMoveEnd");
            clickFlag = clickType.Open;
        }
    }

    /// <summary>
    /// After GuidShowTime, shows the guide and types its text one character per 0.1 seconds;
    /// guidEnd lets red-button presses count from here. A skip request prints the whole text and
    /// stops typing. Either way isBreak ends true, so the next press proceeds.
    /// </summary>
    IEnumerator ShowContent()
    {
        yield return new WaitForSeconds(GuidShowTime);
        GuidContent.SetActive(true);
        GuidBg.alpha = 0.7f;
        talkContent = GuidTips.text;
        GuidTips.text = "";
        GuidIconTpCurve.ResetToBeginning();
        GuidIconTpCurve.PlayForward();
        guidEnd = true;

        char[] chars = talkContent.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            if(isBreak)
            {
                isBreak = false;
                GuidTips.text = talkContent;
                break;
            }

            GuidTips.text += chars[i].ToString();

            yield return new WaitForSeconds(0.1f);
        }
        if (!isBreak)
        {
            isBreak = true;
        }

    }

    /// <summary>
    /// Preview shows the rewards with only a confirm button. Open starts the open animation,
    /// records the reward as taken and blocks closing until ChestOpenCallback. None ignores the
    /// click.
    /// </summary>
    public void OnClickChest()
    {
        switch(clickFlag)
        {
            case clickType.None:
                break;
            case clickType.Open:
                tempChestModel.GetComponent<Animator>().SetBool("IsOpen",true);
                clickFlag = clickType.None;
                beastMgr.HasGotCurReward = true;
                chestIsOpening = true;
                break;
            case clickType.Preview:
                UIBeastRewardPanel.Show(beastCfg.GetBeastRewards(), false, "奖励预览", "确定",
                    BeastRewardItemBg.预设, OpenChestRewardFrom.KillBeastPanel);
                break;
        }
    }

    /// <summary>
    /// During the tutorial, presses before the guide appears are ignored, and the first press while
    /// typing only finishes the text. An accepted press ends the tutorial and attacks with a random
    /// 50/50 isLeft, then blocks further presses until blinkBeastIcon clears the block.
    /// </summary>
    public void OnRedBtnClick()
    {
        if(!beastMgr.BeastTutorialEnd)
        {
            if(!guidEnd)
            {
                return;
            }
            else
            {
                if(!isBreak)
                {
                    isBreak = true;
                    return;
                }
            }
        }
        if(!clickDisable)
        {
            if (!beastMgr.BeastTutorialEnd)
            {
                GuidUI.SetActive(false);
                Finger.SetActive(false);
                beastMgr.BeastTutorialEnd = true;
            }

            int tHurt = UnityEngine.Random.Range(0, 100);
            appearKniefLight(tHurt < 50);
            clickDisable = true;
        }
    }

    /// <summary>
    /// Refused while a chest is opening. Otherwise it stops every coroutine, puts back the tutorial
    /// text the typewriter cleared, hides the panel and destroys the chest model.
    /// </summary>
    public void OnClose()
    {
        if (chestIsOpening)
            return;

        StopAllCoroutines();
        GuidTips.text = talkContent;
        Hide();
        if(tempChestModel)
        Destroy(tempChestModel);
        RolesUI.instance.initBeastTime();
    }

    /// <summary>
    /// Editor helper that moves beginTime so about two seconds remain: the elapsed time becomes
    /// CYCLE_TIME minus 2000 ms.
    /// </summary>
    [ContextMenu("改变刷新时间")]
    public void ChangeRereshTime()
    {
        beginTime = DateTime.Now.AddMilliseconds(-CYCLE_TIME + 2000);
    }

    //苹果ADmob广告
    public GameObject objAndroidVideoBtn;
    public GameObject objIosVideoBtn;
    public GameObject objAttackBtn;
    /// <summary>
    /// After a successful video, the countdown ends at once on cycle index 0 and is halved
    /// otherwise. LastRecoverTime moves back by the cut so the saved and displayed times agree.
    /// With a 600,000 ms cycle the cut is 300,000 ms, and both end at beginTime plus 300,000 ms.
    /// </summary>
    public void OnClickAndroidVideoBtn()
    {
        GMGSDKAssist.AndroidPlayVideo((int)EnterPointId.鲨鱼叔叔, 0, 0, (_result) =>
          {
              if (_result)
              {
                  if (KillBeastManager.instance.CycleTimeIndex == 0)
                  {
                      CYCLE_TIME = 0;
                  }
                  else
                  {
                      CYCLE_TIME = CYCLE_TIME / 2;
                  }
                  beastMgr.LastRecoverTime = beginTime.AddMilliseconds(CYCLE_TIME - beastMgr.GetRefreshCycleTime());
              }
          });
    }

    /// <summary>
    /// On iOS the video button replaces the attack button when shown. On Android or in the editor
    /// the same happens only if the ad entry can display; otherwise both video buttons hide and the
    /// attack button keeps its state. Other platforms change nothing.
    /// </summary>
    private void SetVideoBtn(bool _isShow)
    {
        if (DataController.IsIos)
        {
            objIosVideoBtn.SetActive(_isShow);
            objAndroidVideoBtn.SetActive(false);
            objAttackBtn.SetActive(!_isShow);
        }
        else if (Application.platform == RuntimePlatform.Android || Application.isEditor)
        {
            int entryId = (int)EnterPointId.鲨鱼叔叔;
            Debug.LogError("广告 " + entryId + " " + GMGSDK.checkCanDisplayVideoEnter((int)EnterPointId.鲨鱼叔叔));
            bool isCanDraw = GMGSDK.checkCanDisplayVideoEnter((int)EnterPointId.鲨鱼叔叔);

            if (isCanDraw)//ADMOB
            {
                objIosVideoBtn.SetActive(false);
                objAndroidVideoBtn.SetActive(_isShow);
                objAttackBtn.SetActive(!_isShow);
            }
            else
            {
                objIosVideoBtn.SetActive(false);
                objAndroidVideoBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies the same cycle cut as OnClickAndroidVideoBtn once the video callback runs.
    /// </summary>
    public void OnClickVideoBtn()
    {
        IosFreeVideoManager.PlayVideo(IosVideoType.打怪兽界面, 0, 0, () =>
        {
            if (KillBeastManager.instance.CycleTimeIndex == 0)
            {
                CYCLE_TIME = 0;
            }
            else
            {
                CYCLE_TIME = CYCLE_TIME / 2;
            }
            beastMgr.LastRecoverTime = beginTime.AddMilliseconds(CYCLE_TIME - beastMgr.GetRefreshCycleTime());
        });
    }



    #region 其他类
    /// <summary>
    /// Chest click modes used by OnClickChest.
    /// </summary>
    private enum clickType
    {
        None,
        Preview,
        Open
    }
    #endregion
}
