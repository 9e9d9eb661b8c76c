/*
 * Runs the endless-mode HUD. In boss mode, Update eases a distance bar toward the next boss. When
 * the remaining fraction falls to TipsShowPercent, it plays the warning tweens and drains the bar,
 * recording the run distance at which the boss appears. The KillELBossEvent handler moves to the
 * next boss index and schedules refreshNextBoss. It also spawns a chest at the boss's screen
 * position, which tween-finished callbacks (OnBossChestAniEnd, OnChestMoveToCenter,
 * OnChestOpenEnd) carry through its moves. In collect mode it counts three materials and grants
 * them on Hide. Show must run initPage first, because the manager references and tween arrays are
 * set there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIEndlessGamePanel : MonoBehaviour
{
    /// <summary>
    /// Denominator of the distance bar: the span from the point where the current countdown started
    /// to the boss, so the bar starts at 1 for each boss.
    /// </summary>
    private float bossDistance = 1000;

    [UniName("Boss驯服提示时间")]
    public float PetTipsTime = 2f;

    [UniName("宝箱中间停留时间")]
    public float ChestStayTime = 2f;

    [UniName("Boss提示持续时间")]
    public float TargetShowTime = 3f;

    [UniName("Boss提示时进度条百分比(0-1)")]
    public float TipsShowPercent = 0.15f;

    const string Name = "UIEndlessGamePanel";

    public static UIEndlessGamePanel instance;

    public GameObject BossTips;
    public UISprite BossIconTips;
    public UILabel BossNameTips;

    public UIProgressBar BossDistanceSlider;
    public UISprite BossIconSlider;
    public UILabel BossName;

    public Transform RewardPos;    //获取奖励的位置
    public UISprite PetIcon;
    public GameObject PetBg;

    public GameObject BossHealthObj;
    public UISprite BossHealthIcon;
    public UILabel BossHealthLbl;
    public UISlider BossHealthSlider;

    public GameObject ChestPos;
    public GameObject ChestPrefab;
    public TweenPosition TpCurveRewardPos;  //整体上下移动

    [UniName("宝箱中间位置特效")]
    public GameObject ChestCenterEffect;

    [UniName("宝箱中间时缩放大小")]
    public Vector3 ChestScale;
    public Vector3 ChestCenterPos;
    public Vector3 ChestLeftPos;

    public GameObject LeftSlider;

    public GameObject CollectPart;
    public UILabel MatCountA;
    public UILabel MatCountB;
    public UILabel MatCountC;
    public GameObject MatPrefab;

    public GameObject LeftTargetTween;        //左侧区域
    public GameObject RightTargetTween;
    public GameObject UpTargetTween;
    public GameObject DownTargetTween;

    TweenPosition[] upTweens;
    TweenPosition[] downTweens;
    TweenPosition[] leftTween;
    TweenPosition[] rightTween;
    TweenAlpha[] bossIconTween;
    

    public GameObject TipsContainer;
    public GameObject TipsPrefab;

    EndlessManager eMgr;
    EndlessBossConfig eBossCfg;
    UIInterface uiInf;

    /// <summary>
    /// -1 means there is no upcoming boss, and updateBossDistance then does nothing.
    /// </summary>
    int curBossId = -1;

    [HideInInspector]
    public bool GetReward = true;

    /// <summary>
    /// Set from curBossId when a boss dies, before refreshNextBoss replaces it; the reward panel
    /// and OnShowRewardEnd use it.
    /// </summary>
    [HideInInspector]
    public int LastBossId = -1;

    /// <summary>
    /// checkBoss turns on the per-frame countdown; bossAppear turns on the drain to zero after the
    /// warning. updateBossDistance switches from the first to the second.
    /// </summary>
    bool checkBoss = false;
    bool bossAppear = false;

    bool bossTipsAniPlaying = false;

    /// <summary>
    /// Pool of damage popups; ShowBossHurtInfo reuses any available entry before it instantiates a
    /// new one.
    /// </summary>
    List<BossHurtTipsEls> HurtTips = new List<BossHurtTipsEls>();


    TweenPosition tpCurvePetBg;
    TweenRotation trCurvePetIcon;

    /// <summary>
    /// Target value that Update eases BossHealthSlider toward each frame.
    /// </summary>
    float bossHealthPercent;

    /// <summary>
    /// Position in the EndlessManager boss-distance list, counted separately from the boss id.
    /// </summary>
    int curBossIndex = 0;

    /// <summary>
    /// Recorded by MoveRewardPos and read by OnRewardPosMoveOut to decide whether the chest is
    /// destroyed.
    /// </summary>
    bool deleteFlag = false;

    GameObject tempChest;

    /// <summary>
    /// false after a chest starts flying in and true after its first tween finishes, so
    /// OnBossChestAniEnd can tell its two calls apart.
    /// </summary>
    bool chestAniEnd = false;

    /// <summary>
    /// Converts screen pixels into UI units for a 1280-unit-tall layout. For example, at a height
    /// of 720 the factor is about 1.78.
    /// </summary>
    private float screenXScale;


    private int tempNumA = 0, tempNumB = 0, tempNumC = 0;   //收集的材料数量

    /// <summary>
    /// The difference BossDieDis - BossAppearDis is the distance covered during the most recent
    /// fight. It is added back to the boss distances so that fighting does not count toward the
    /// next boss.
    /// </summary>
    private float BossAppearDis;      //出现Boss时实际跑了
    private float BossDieDis;         //杀Boss时实际跑了

    EndlessType eType; //无尽玩法类型

    private Vector3 Lpos = new Vector3(-176, 0, 200);
    private Vector3 Rpos = new Vector3(0, 0, 200);

    void Awake()
    {
        // Static access point used by Show, Hide and other panels; it is valid only after this
        // component has woken.
        instance = this;
        screenXScale = 1280f / Screen.height;
    }

    #region 刷新Boss距离

    void Update()
    {
        if (checkBoss)
        {
            updateBossDistance();
        }

        if (bossAppear)
        {
            if (BossDistanceSlider.value > 0)
            {
                // Lerp by Time.deltaTime gives an ease-out that never quite reaches 0, so the bar
                // is snapped below 0.01.
                BossDistanceSlider.value = Mathf.Lerp(BossDistanceSlider.value, 0, Time.deltaTime);
                if (BossDistanceSlider.value <= 0.01f)
                {
                    BossDistanceSlider.value = 0;
                    bossAppear = false;
                    // The countdown offset is measured from the moment the bar empties, not from
                    // the moment the warning starts.
                    BossAppearDis = DynamicData.RunDistance;
                }
            }
        }

        // Same ease-out as the distance bar, snapped to the target once within 0.02 so the
        // comparison can settle.
        if (BossHealthSlider.value != bossHealthPercent)
        {
            BossHealthSlider.value = Mathf.Lerp(BossHealthSlider.value, bossHealthPercent, Time.deltaTime);
            if (Mathf.Abs(BossHealthSlider.value - bossHealthPercent) < 0.02f)
                BossHealthSlider.value = bossHealthPercent;
        }
    }
    #endregion

    public void RefreshCollectPart(PickUpTypeExtend pType, int pNum)
    {
        // Only collect mode counts pickups. Pickup types outside the three cases leave the counts
        // unchanged and the icon name empty.
        if (LTUIInterface.instance.CurEndlessType != EndlessType.CollectMode) return;
        string iconName = "";
        switch (pType)
        {
            case PickUpTypeExtend.重建材料A:
                tempNumA ++;
                iconName = "guangzhiguo-qietu_01";
                break;
            case PickUpTypeExtend.重建材料B:
                tempNumB ++;
                iconName = "guangzhiguo-qietu_02";
                break;
            case PickUpTypeExtend.重建材料C:
                tempNumC ++;
                iconName = "guangzhiguo-qietu_03";
                break;
        }

        if (eType == EndlessType.CollectMode)
        {
            showMatsAni(iconName);
            MatCountA.text = "×" + tempNumA;
            MatCountB.text = "×" + tempNumB;
            MatCountC.text = "×" + tempNumC;
        }
    }

    private void showMatsAni(string iconName)
    {
        // Each pickup spawns its own flying icon from MatPrefab. OnMatAniEnd destroys whichever
        // object it is given.
        GameObject matObj = NGUITools.AddChild(gameObject, MatPrefab);
        UISprite matSp = matObj.GetComponent<UISprite>();
        matSp.spriteName = iconName;
        matSp.MakePixelPerfect();

        TweenPosition tp = matObj.GetComponent<TweenPosition>();
        tp.ResetToBeginning();

        matObj.SetActive(true);
        tp.PlayForward();
    }

    public void OnMatAniEnd(GameObject destroyObj)
    {
        Destroy(destroyObj);
    }

    /// <summary>
    /// ShowPanel has to activate the panel before initPage runs on the instance, because Awake
    /// assigns instance.
    /// </summary>
    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();
    }

    #region 收集Boss奖励

    void OnEnable()
    {
        // The subscription lasts only while the panel is enabled, so deaths during a hidden panel
        // are not handled here.
        GameEventDispatcher.addListener("KillELBossEvent", OnBossDie);
    }

    void OnDisable()
    {
        GameEventDispatcher.removeListener("KillELBossEvent", OnBossDie);
    }

    /// <summary>
    /// The sender must be a Component, because its transform position becomes the chest's starting
    /// point.
    /// </summary>
    void OnBossDie(object sender, GameEvent evt)
    {
        LastBossId = curBossId;
        KillELBossEvent cevt = (KillELBossEvent)evt;
        EndlessBossConfig bossCfg = eMgr.GetBossCfgById(LastBossId);
        UIManager.instance.showAlertTip("恭喜捕获" + bossCfg.BossName + "！");

        // The index advances before the end check, so after the last configured boss curBossIndex
        // equals GetBossCount() and the bar locks.
        curBossIndex++;

        BossDieDis = DynamicData.RunDistance;

        // An event BossId of -1 or running out of bosses ends the countdown; the bar is reset to
        // full with a generic name and a locked icon.
        if (cevt.BossId == -1 || curBossIndex >= eMgr.GetBossCount())
        {
            Debug.Log("不再出现Boss");
            bossAppear = false;
            checkBoss = false;
            BossDistanceSlider.value = 1;
            BossName.text = "首领";
            BossIconSlider.spriteName = "petui_suo";
        }
        else
        {
            // refreshNextBoss runs 0.1 s later and reads the next id from uiInf. checkBoss stays
            // false until then.
            Invoke("refreshNextBoss",0.1f);
        }

        tpCurvePetBg = PetBg.GetComponent<TweenPosition>();

        tpCurvePetBg.ResetToBeginning();
        tpCurvePetBg.enabled = false;

        // The chest is generated at the dead boss's position, while the health bar is hidden.
        BossHealthObj.SetActive(false);
        GenerateChest(((Component)sender).transform.position);
    }
    #endregion

    /// <summary>
    /// Grants the three collected counts as items before hiding. Only collect mode's initPage
    /// resets them to zero.
    /// </summary>
    public static void Hide()
    {
        ItemManager.instance.AddItem(1600, instance.tempNumA);
        ItemManager.instance.AddItem(1601, instance.tempNumB);
        ItemManager.instance.AddItem(1602, instance.tempNumC);
        UIManager.instance.HidePanel(Name, false);
    }

    void initPage()
    {
        eMgr = EndlessManager.instance;
        uiInf = LTUIInterface.instance.mInf;

        // GetNextBossId is queried once to test for -1 and again to store the id.
        if (uiInf.GetNextBossId() != -1)
        {
            curBossId = uiInf.GetNextBossId();
            eBossCfg = eMgr.GetBossCfgById(curBossId);

            BossIconSlider.spriteName = eBossCfg.BossIcon;
            BossName.text = eBossCfg.BossName;
            curBossIndex = 0;
            // The first boss's bar spans its whole configured distance, because nothing has been
            // run or fought yet.
            bossDistance = eMgr.GetBossDistance(curBossIndex);

            // Zeroing both makes the fight offset 0 for the first countdown.
            BossAppearDis = 0;
            BossDieDis = 0;
            Debug.Log("Boss数量：" + eMgr.GetBossCount());
        }
        else
        {
            curBossId = -1;
        }

        BossDistanceSlider.value = 1;
        bossAppear = false;

        // initBossTipsAni fills the tween arrays that resetBossTipsAni indexes, so it has to come
        // first.
        initBossTipsAni();
        resetBossTipsAni();
        BossTips.SetActive(false);
        bossTipsAniPlaying = false;

        RewardPos.gameObject.SetActive(false);

        BossHealthObj.SetActive(false);
        ChestPos.transform.ResetTransform();

        eType = LTUIInterface.instance.CurEndlessType;

        // Boss mode shows the distance bar and runs the countdown; any other type shows the
        // material counters instead.
        bool b = (eType == EndlessType.BossMode);

        checkBoss = b;

        LeftSlider.SetActive(b);

        CollectPart.SetActive(!b);

        if(eType == EndlessType.CollectMode)
        {
            tempNumA = 0;
            tempNumB = 0;
            tempNumC = 0;

            MatCountA.text = "×" + 0;
            MatCountB.text = "×" + 0;
            MatCountC.text = "×" + 0;
        }
    }

    #region Boss进度条

    public void OnPetIconMoveEnd()
    {
        trCurvePetIcon = PetIcon.GetComponent<TweenRotation>();
        trCurvePetIcon.ResetToBeginning();
        trCurvePetIcon.PlayForward();
    }

    /// <summary>
    /// Each frame it computes the remaining distance as a fraction of bossDistance. For example,
    /// with the boss at 1000, 850 run, no offset and bossDistance 1000, the value is 0.15; that is
    /// not above 0.15, so the warning fires.
    /// </summary>
    private void updateBossDistance()
    {
        if (curBossId == -1) return;
        if (LTUIInterface.instance.CurEndlessType == EndlessType.CollectMode) return;
        float curBossDistance = eMgr.GetBossDistance(curBossIndex) - DynamicData.RunDistance + (BossDieDis - BossAppearDis);
        float targetSliderValue = curBossDistance / bossDistance;

        if (targetSliderValue > TipsShowPercent)
        {
            // Above the threshold the bar only eases toward the target.
            BossDistanceSlider.value = Mathf.Lerp(BossDistanceSlider.value, targetSliderValue, Time.deltaTime);
        }
        else
        {

            // This branch runs once per boss, because it clears checkBoss.
            checkBoss = false;
            bossAppear = true;
            bossTipsAniPlaying = true;
            BossTips.SetActive(true);

            BossIconTips.spriteName = eBossCfg.BossIcon;
            BossNameTips.text = eBossCfg.BossName + "即将出现";

            
            resetBossTipsAni();
            PlayTargetAnim1();

            // Marks any chest still on screen for deletion when its holder moves out.
            MoveRewardPos(true, true);
        }
    }

    /// <summary>
    /// bossDistance is recomputed as the distance remaining right now, so the bar restarts at 1.
    /// For example, boss at 2000, died at 1300, appeared at 1000, run 1300: 2000 + 300 - 1300 =
    /// 1000.
    /// </summary>
    private void refreshNextBoss()
    {
        curBossId =  uiInf.GetNextBossId();
        if (curBossId == -1) return;

        eBossCfg = eMgr.GetBossCfgById(curBossId);

        BossDistanceSlider.value = 1;
        bossDistance = eMgr.GetBossDistance(curBossIndex) + (BossDieDis - BossAppearDis) - DynamicData.RunDistance;
        Debug.Log("距离Boss "+curBossId+" : "+bossDistance);
        BossIconSlider.spriteName = eBossCfg.BossIcon;
        BossName.text = eBossCfg.BossName;

        checkBoss = true;        
        bossTipsAniPlaying = false;
    }
    #endregion

    #region Boss伤害数字

    /// <summary>
    /// The world point is converted to screen space and then to centred UI units. For example, at
    /// 1280×720, a screen point of (640, 360) maps to (0, 0).
    /// </summary>
    public void ShowBossHurtInfo(BossHurtInfo hurtInfo)
    {
        Vector3 tempPos = Camera.main.WorldToScreenPoint(hurtInfo.ShowWorldPos);
        Vector3 pos = new Vector3((tempPos.x - Screen.width * 0.5f) * screenXScale, tempPos.y * screenXScale - 640, 0);
        foreach (BossHurtTipsEls t in HurtTips)
        {
            if (t.IsAvailable)
            {
                t.Show(hurtInfo.HurtNum, pos);
                return;
            }
        }

        GameObject hurtTips = NGUITools.AddChild(TipsContainer, TipsPrefab);
        BossHurtTipsEls hurtTip = hurtTips.GetComponent<BossHurtTipsEls>();
        hurtTip.Show(hurtInfo.HurtNum, pos);
        HurtTips.Add(hurtTip);
       
    }
    #endregion

    #region 获得宝箱
    /// <summary>
    /// The same screen-to-UI conversion as ShowBossHurtInfo gives the fly-in start. The first
    /// TweenPosition on ChestPos moves the chest to ChestCenterPos while TweenScale grows it to
    /// ChestScale.
    /// </summary>
    public void GenerateChest(Vector3 worldPos)
    {
        Vector3 tempPos = Camera.main.WorldToScreenPoint(worldPos);
        Vector3 pos = new Vector3((tempPos.x - Screen.width * 0.5f) * screenXScale, tempPos.y * screenXScale - 640, 0);
        GetReward = true;
        RewardPos.gameObject.SetActive(true);

        TpCurveRewardPos.ResetToBeginning();
        TpCurveRewardPos.enabled = false;

        // Any earlier chest is removed so that only one exists under ChestPos.
        if (tempChest)
        {
            tempChest = null;
            ChestPos.transform.DeleteAllChild();
        }
        tempChest = NGUITools.AddChild(ChestPos, ChestPrefab);
        tempChest.transform.ResetTransform();
        
        ChestCenterEffect.SetActive(false);

        // Index 0 is the fly-in and park tween; index 1 is used by moveChest for the trip to the
        // screen centre.
        TweenPosition tp = ChestPos.GetComponents<TweenPosition>()[0];
        tp.from = pos;
        tp.to = ChestCenterPos;
        tp.delay = 0;
        chestAniEnd = false;
        tp.ResetToBeginning();
        tp.PlayForward();

        TweenScale ts = ChestPos.GetComponent<TweenScale>();
        ts.from = Vector3.one;
        ts.to = ChestScale;
        ts.delay = 0;
        ts.ResetToBeginning();
        ts.PlayForward();
    }

    /// <summary>
    /// On the first call (fly-in done), it turns on the centre effect and reuses the same tweens.
    /// After ChestStayTime they move the chest to ChestLeftPos, shrink it back and slide the pet
    /// background. On the second call (that move done), it hides the effect and makes the chest
    /// rock.
    /// </summary>
    public void OnBossChestAniEnd()
    {
        if (!chestAniEnd)
        {
            tpCurvePetBg = PetBg.GetComponent<TweenPosition>();
            chestAniEnd = true;
            ChestCenterEffect.SetActive(true);
            TweenPosition tp = ChestPos.GetComponents<TweenPosition>()[0];
            tp.from = ChestCenterPos;
            tp.to = ChestLeftPos;
            tp.delay = ChestStayTime;
            tp.ResetToBeginning();
            tp.PlayForward();

            tpCurvePetBg.delay = ChestStayTime;
            tpCurvePetBg.ResetToBeginning();
            tpCurvePetBg.PlayForward();

            Debug.LogError("禁止TweenScale");
            TweenScale ts = ChestPos.GetComponent<TweenScale>();
            ts.from = ChestScale;
            ts.to = Vector3.one;
            ts.delay = ChestStayTime;
            ts.ResetToBeginning();
            ts.PlayForward();
        }
        else
        {
            ChestCenterEffect.SetActive(false);
            if (tempChest) tempChest.GetComponent<BossChestAniCtr>().PlayChestRock();
        }
    }
    #endregion

    #region Boss出现时提示动画

    /// <summary>
    /// Each target object has at least two tweens: index 0 shows the warning and index 1 hides it.
    /// </summary>
    private void initBossTipsAni()
    {
        leftTween = LeftTargetTween.GetComponents<TweenPosition>();
        rightTween = RightTargetTween.GetComponents<TweenPosition>();
        upTweens = UpTargetTween.GetComponents<TweenPosition>();
        downTweens = DownTargetTween.GetComponents<TweenPosition>();
        bossIconTween = BossIconTips.GetComponents<TweenAlpha>();
    }

    private void resetBossTipsAni()
    {
        upTweens[0].ResetToBeginning();
        upTweens[0].enabled = false;

        downTweens[0].ResetToBeginning();
        downTweens[0].enabled = false;

        leftTween[0].ResetToBeginning();
        leftTween[0].enabled = false;

        rightTween[0].ResetToBeginning();
        rightTween[0].enabled = false;

        bossIconTween[0].ResetToBeginning();
        bossIconTween[0].enabled = false;
    }

    /// <summary>
    /// Plays only the index-0 show tweens; the hide tweens run later from HideTargetContent.
    /// </summary>
    private void PlayTargetAnim1()
    {
        leftTween[0].PlayForward();
        rightTween[0].PlayForward();
        upTweens[0].PlayForward();
        downTweens[0].PlayForward();

        bossIconTween[0].PlayForward();
    }

    /// <summary>
    /// Waits TargetShowTime, then plays the index-1 hide tweens.
    /// </summary>
    public void PlayTargetAnim2()
    {
        StartCoroutine("HideTargetContent");
    }

    private IEnumerator HideTargetContent()
    {
        yield return new WaitForSeconds(TargetShowTime);

        leftTween[1].ResetToBeginning();
        leftTween[1].PlayForward();

        rightTween[1].ResetToBeginning();
        rightTween[1].PlayForward();

        upTweens[1].ResetToBeginning();
        upTweens[1].PlayForward();

        downTweens[1].ResetToBeginning();
        downTweens[1].PlayForward();

        bossIconTween[1].ResetToBeginning();
        bossIconTween[1].PlayForward();
        // BossTips is deactivated only after the icon's fade-out finishes.
        EventDelegate.Add(bossIconTween[1].onFinished, delegate
        {
            BossTips.SetActive(false);
        });
    }
    #endregion

    //点击获取
    public void OnClickPetIcon()
    {
        //请求领取
        if (GameRunUI.instance.GameIsOver()) return;

        // The game is paused before the reward panel opens for the last boss, and then the chest
        // moves to the centre.
        AldeniaManager.instance.logSender.SendPageLog(false, "无尽模式运行界面", "点击打开宝箱", "");
        LTUIInterface.instance.PauseGame();
        UIEndlessRewardPanel.Show(LastBossId);

        moveChest();
    }

    //将宝箱移动到屏幕中央
    private void moveChest()
    {
        // Does nothing without a chest. tps[1] moves it to the centre, and its finish calls
        // OnChestMoveToCenter, which plays the open animation.
        if (tempChest)
        {
            UIEndlessRewardPanel.instance.InitBg();

            TweenPosition[] tps = ChestPos.GetComponents<TweenPosition>();
            tps[1].ResetToBeginning();
            tps[1].PlayForward();

            TweenScale ts = ChestPos.GetComponent<TweenScale>();
            ts.from = Vector3.one;
            ts.to = ChestScale;
            ts.delay = 0;
            ts.ResetToBeginning();
            ts.PlayForward();

            tps[1].AddOnFinished(OnChestMoveToCenter);
        }
    }

    #region Boss埋伏信息

    /// <summary>
    /// Removes the chest, hides the reward holder and resets ChestPos for the next GenerateChest.
    /// </summary>
    public void HidePetTipsIcon()
    {
        tempChest = null;
        ChestPos.transform.DeleteAllChild();
        RewardPos.gameObject.SetActive(false);
        ChestPos.transform.ResetTransform();
    }

    #endregion

    #region Boss血量
    /// <summary>
    /// eBossCfg must already hold the current boss, because its icon is shown. Negative health is
    /// clamped to 0. For example, 250 out of 1000 gives a target of 0.25, and Update eases the bar
    /// toward it.
    /// </summary>
    public void UpdateBossHealth(float curHealth, float maxHealth)
    {
        BossHealthObj.SetActive(true);
        BossHealthIcon.spriteName = eBossCfg.BossIcon;
        if(curHealth < 0)
            curHealth = 0;
        BossHealthLbl.text = curHealth + " / " + maxHealth;
        bossHealthPercent = (float)curHealth / maxHealth;
    }
    #endregion

    #region Boss奖励
    /// <summary>
    /// Grants the configured reward for the boss stored in LastBossId and counts that kill in
    /// EndlessManager.
    /// </summary>
    public void OnShowRewardEnd()
    {
        Item reward = EndlessManager.instance.GetBossReward(LastBossId);
        ItemManager.instance.AddItem(reward.itemId, reward.Count);
        EndlessManager.instance.UpdateKillBossCount(LastBossId);
    }
    #endregion

    public void OnChestMoveToCenter()
    {
        if (tempChest)
        {
            tempChest.GetComponent<BossChestAniCtr>().PlayChestOpen();
        }
    }

    /// <summary>
    /// Clears the chest reference with its children, so later callbacks that check tempChest do
    /// nothing.
    /// </summary>
    public void OnChestOpenEnd()
    {
        if (tempChest)
        {
            tempChest = null;
            ChestPos.transform.DeleteAllChild();
        }
    }

    #region 宝箱和placeholder隐藏
   
    /// <summary>
    /// Has an effect only while the reward holder is visible; in that case it records whether the
    /// move-out should delete the chest.
    /// </summary>
    public void MoveRewardPos(bool moveLeft, bool deleteChest)
    {
        if (!RewardPos.gameObject.activeSelf) return;
        deleteFlag = deleteChest;
    }

    /// <summary>
    /// Deletes the chest and hides the holder only if the last MoveRewardPos asked for deletion.
    /// </summary>
    public void OnRewardPosMoveOut()
    {
        if(deleteFlag)
        {
            if (tempChest)
            {
                tempChest = null;
                ChestPos.transform.DeleteAllChild();
            }
            RewardPos.gameObject.SetActive(false);
        }
    }

    public void ShowRewardPos(bool visible)
    {
        RewardPos.gameObject.SetActive(visible);
    }
    #endregion

    #region 收集结构体请求剩余材料
    public bool IsRewardPosVisible()
    {
        return RewardPos.gameObject.activeSelf;
    }

  
    /// <summary>
    /// Returns the current counts as item clones in the fixed order A, B, C, without granting them.
    /// </summary>
    public List<Item> GetCurRoundMaterialNums()
    {
        List<Item> mats = new List<Item>();
        Item tempItem = ItemManager.instance.CloneItem(1600, tempNumA);
        mats.Add(tempItem);
        tempItem = ItemManager.instance.CloneItem(1601, tempNumB);
        mats.Add(tempItem);
        tempItem = ItemManager.instance.CloneItem(1602, tempNumC);
        mats.Add(tempItem);

        return mats;
    }
    #endregion

    #region 通用处理

    private void OnClose()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.OnPause();
        }
    }
    #endregion

    #region 测试
    /// <summary>
    /// Editor context-menu action. Random.Range with int bounds excludes the maximum, hence the +
    /// 1, so between 1 and the full count is used.
    /// </summary>
    [ContextMenu("重置Boss击杀次数")]
    public void ResetData()
    {
        EndlessManager.instance.ResetKillBossCount(1);
        int totalNum = ItemManager.instance.GetItem(1040).Count;
        int num = UnityEngine.Random.Range(1, totalNum + 1);
        ItemManager.instance.UseItem(1040, num);//扣总材料数
    }
    #endregion

    /// <summary>
    /// Same chest sequence as GenerateChest, but the start point is already in UI coordinates and
    /// needs no screen conversion.
    /// </summary>
    public void GenerateChestByUIPos(Vector3 UIPos)
    {
        GetReward = true;
        RewardPos.gameObject.SetActive(true);

        TpCurveRewardPos.ResetToBeginning();
        TpCurveRewardPos.enabled = false;

        if (tempChest)
        {
            tempChest = null;
            ChestPos.transform.DeleteAllChild();
        }
        tempChest = NGUITools.AddChild(ChestPos, ChestPrefab);
        tempChest.transform.ResetTransform();

        ChestCenterEffect.SetActive(false);

        TweenPosition tp = ChestPos.GetComponents<TweenPosition>()[0];
        tp.from = UIPos;
        tp.to = ChestCenterPos;
        tp.delay = 0;
        chestAniEnd = false;
        tp.ResetToBeginning();
        tp.PlayForward();

        TweenScale ts = ChestPos.GetComponent<TweenScale>();
        ts.from = Vector3.one;
        ts.to = ChestScale;
        ts.delay = 0;
        ts.ResetToBeginning();
        ts.PlayForward();
    }
}
