/*
 * Drives the role-selection panel: the static Show and Hide go through UIManager, and ShowPage
 * resolves a role id (role item ids count up from 100), hands it to the scene controller and
 * repaints each area of the page. Every change of role runs through SetChoiceRole, which loads the
 * role item and its config; UpdateRoleAttr then refreshes the buttons, bars, labels, dots, price
 * and fight value, and UpdateModel swaps the 3D model. Update ticks two countdown labels every
 * frame and, while this panel is on top, turns A/D keys and one-finger swipes into next and
 * previous role. Next and previous stay blocked by isClick until ResetClick is called. Listeners
 * added in Awake and removed in OnDestroy keep the page in step with upgrades, item counts and
 * task changes. The game-entry methods write the role, weapon, equipment, pet and difficulty into
 * GameDataManager before switching scene, and fall back to role 100 when the stored role id is 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RolesUI : MonoBehaviour {

	/// <summary>
	/// Panel key passed to UIManager by Show, Hide and the other HidePanel calls in this class.
	/// </summary>
	public const string Name = "RolesPanel";

	/// <summary>
	/// Assigned only in Awake, so the static Show can call instance.ShowPage only once the panel
	/// object exists after ShowPanel.
	/// </summary>
	public static RolesUI instance;

    /// <summary>
    /// Cached once in Awake; valid role ids run from 100 to 100 + RolesNum - 1, and next/previous
    /// wrap inside that range.
    /// </summary>
    int RolesNum;
    public GameObject[] roles;
    public StartSceneCtrl sceneCtrl;
    public TweenPosition tPanel;
    public UIActivityEnter mActEnter;
    public RolesUIPayArea mRolesUIPayArea;
    public RolesButtonArea mButtonArea;
    public RolesBottomArea mBottomArea;
    public RolesTopArea mTopArea;
    /// <summary>
    /// Item id of the shown role, kept at 100 or above; ShowPage adds 100 to smaller values, so 3
    /// and 103 select the same role.
    /// </summary>
    public int curRoleId;
    /// <summary>
    /// Item and config of curRoleId, reloaded together in SetChoiceRole; the refresh methods read
    /// both, so they must be set before UpdateRoleAttr or UpdateModel runs.
    /// </summary>
    Item mRole;
    RoleAttr roleAttr;
    public UITweener[] twers;
    public GameObject autoManGif;
    public GameObject petGif;
    public GameObject weaponGif;
    public GameObject equipGif;
    /// <summary>
    /// Start of the one-hour countdown shown in timeLabel; reset on every OnEnable and whenever an
    /// hour has passed.
    /// </summary>
    System.DateTime beginTime;
    public UILabel timeLabel;
    public GameObject RedPoint;
    public TweenRotation petGifCurve;
    public TweenRotation weaponGifCurve;
    public UISprite PetIcon;
    public TweenScale TsCurvePetIcon;
    public GameObject EndlessFinger;
    public UILabel BeastTimeLabel;
    /// <summary>
    /// Start of the kill-beast cooldown; Beast_CYCLETIME below is its length in milliseconds, taken
    /// from KillBeastManager.
    /// </summary>
    public System.DateTime BeastStartTime;
    int Beast_CYCLETIME;
    public GameObject TipsFinger;
    bool timeCountFlag;
    public UILabel ShortLbl;
    public UILabel LongLbl;
    public GameObject[] vipButtonIcon;
    public GameObject objCUPayMonthlyBtn;
    /// <summary>
    /// Set after the shrink animation hands off to the grow animation, so that the grow's own
    /// finish callback does not swap the sprite a second time.
    /// </summary>
    bool petIconAniEnd;
    public GameObject ADSChanelTxt;
    BoxCollider[] BUttonList;
    public BoxCollider mmmenuBtn;
    public BoxCollider BoxCloleftBtn;
    public BoxCollider CoinBtn;
    TweenPosition[] equipTps;
    TweenPosition[] newEquipTps;
    GameObject lastEquipSprite;
    public GameObject objAndroidVideoBtn;
    public GameObject objIosVideoBtn;
    public GameObject objRedPaper;
    public GameObject PushMoreGameBtn;
    public GameObject PushConfirmPanel;

    /// <summary>
    /// A roleId of -1 means the saved selection from LTUIInterface. The page is filled before the
    /// gift pushes and the monthly and VIP buttons are updated.
    /// </summary>
    public static void Show(int roleId = -1, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage(roleId);
        DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.选人界面);
        ShowGiftsBoxManager.Instance.TryShow(ShowGiftsPushPageId.选人界面);
        instance.CheckCUPayMonthlyGift();
        instance.ShowVIPGiftButton();
    }
    /// <summary>
    /// Runs only on the first entry into the game: sets up the payment SDK operator, opens the
    /// daily login panel when the SDK reports no internet, and for two specific channel values
    /// starts video recording or shows an interstitial ad.
    /// </summary>
    private void Start()
    {
        if (LTUIInterface.instance.IsFirstEnterGame)
        {
            //初始化运营商SDK
            PaymentManager.instance.paymentSdk.InitOperator();
            Debug.Log("初始化运营商SDK--rolesUI");
            if (!PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                UIManager.instance.ShowPanel("DailyLoginPanel", 0);
            }
            if (GameDataManager.getCurrentChannel() == GameChannel.gmxxlOppo)
            {
                // 初始化录制视频
                PaymentManager.instance.paymentSdk.InitPlayRec();
                Debug.Log("初始化视频录制rolesUI");
            }
            if (GameDataManager.getCurrentChannel() == GameChannel.gmxxl360 )
            {
                //显示插屏广告
                SDKManager.instance.sdkInstance.ShowInterstitialAd(true);
                Debug.Log("显示插屏广告 -- rolesUI");
            }
        }
    }

    void SetBoxCliderCenter()
    {
        if(Application.isEditor)
        {
            mmmenuBtn.center = new Vector3(mmmenuBtn.center.x, mmmenuBtn.center.y - 80,0);
        }
        else
        {

        }
    }

    /// <summary>
    /// Runs each time the panel becomes active, so timers, tweens, the close guard and the daily
    /// activity check are all re-armed here.
    /// </summary>
    void OnEnable()
    {
        InitPushMoreGameBtn(true);
        // Restarting the clock here makes the timeLabel countdown begin again from 60:00:00 each
        // time the panel opens.
        beginTime = System.DateTime.Now;
        RefreshGift();
        // 广告
        AldeniaManager.instance.aldeniaSDK.ShowInitAdBuyPosition((int)AdIdElement.进入选人界面);
        // Every tween is rewound before playing forward so the entry animation replays from its
        // start rather than from where it stopped.
        foreach(UITweener tween in twers)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }

		// Re-arms OnClose, which sets this flag to ignore repeated close taps.
		selectDifficulty = false;

        // 日活动值累加
        LTUIInterface.instance.EnterElectriyBuyUIFromGame = false;
        // LastEnterDate is stamped right after the daily value is added, on the enable that
        // IsFirstEnterToday approves.
        if (ActiveValueManager.instance.IsFirstEnterToday())
        {
            ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.每日登陆);
            ActiveValueManager.instance.LastEnterDate = System.DateTime.Now;
        }

        // iOS always requests its free video; Android and the editor request one only when
        // GMGSDKAssist.isAds_ADOpen returns true.
        if (DataController.IsIos)
        {
            IosFreeVideoManager.PlayVideo(IosVideoType.主城界面, (int)FreeVideoRewardType.进入主城界面, 0, null);
        }
        else if(Application.platform == RuntimePlatform.Android || Application.isEditor)
        {
            if (GMGSDKAssist.isAds_ADOpen())
            {
                GMGSDKAssist.AndroidPlayVideo((int)GmgAdId.主城, (int)FreeVideoRewardType.进入主城界面, 0, null);
            }
        }
    }
    /// <summary>
    /// Exactly the icon whose index equals MonthGiftPriceUse is shown and all others hidden; with
    /// three icons and a value of 1, only icon 1 is active, and an out-of-range value hides them
    /// all.
    /// </summary>
    void ShowVIPGiftButton()
    {
        for (int i = 0; i < vipButtonIcon.Length; i++)
        {
            if (i == MonthGiftManager.MonthGiftPriceUse)
            {
                vipButtonIcon[i].SetActive(true);
            }
            else
            {
                vipButtonIcon[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// The monthly-pay button appears only when both the month-gift switch and isCUCard are true;
    /// either one false hides it.
    /// </summary>
    void CheckCUPayMonthlyGift()
    {
        Debug.LogError("CU: " + MonthGiftMgr.instance.IsShowMonthGiftBtn().ToString() + ":" + PaymentManager.instance.paymentSdk.isCUCard().ToString());
        // 首先月包礼包打开开关
        if (MonthGiftMgr.instance.IsShowMonthGiftBtn()&&PaymentManager.instance.paymentSdk.isCUCard())
        {
            objCUPayMonthlyBtn.SetActive(true);
        }
        else
        {
            objCUPayMonthlyBtn.SetActive(false);

        }
    }

    public static void Hide(bool destroy=false)
    {
        UIManager.instance.HidePanel(Name, destroy);
	}

	/// <summary>
	/// A missing key leaves id at 100, and an unparseable value makes TryParse write 0, which
	/// ShowPage lifts to 100, so both cases show role 100. isClick is set so keys and swipes stay
	/// blocked until ResetClick.
	/// </summary>
	public void RefreshPage(Dictionary<string, string> param){
		int id = 100;
		if(param.ContainsKey("roleId")){
			int.TryParse(param["roleId"], out id);
        }
		isClick = true;
		ShowPage(id);
	}

	/// <summary>
	/// Negative ids load the saved selection, and ids under 100 are shifted up, for example 2
	/// becomes 102.
	/// </summary>
	void ShowPage(int roleId){
		if(roleId < 0)
			curRoleId = LTUIInterface.instance.GetSelectedRoleId();
		else
			curRoleId = roleId;
		if(curRoleId < 100)
			curRoleId += 100;
        // The scene controller is found through the "Start" object on first use; lastRoleId = -1
        // then forces UpdateModel to build the model rather than replay the select animation.
        if (sceneCtrl == null)
        {
            sceneCtrl = GameObject.Find("Start").GetComponent<StartSceneCtrl>();
            lastRoleId = -1;
        }
	    sceneCtrl.SetMoveNext ();
		// SetChoiceRole must run before PlayPlayerChoice, which gets the zero-based index
		// curRoleId - 100 of the new role.
		SetChoiceRole (curRoleId);
        sceneCtrl.PlayPlayerChoice (curRoleId - 100, true);
        Flush ();
		RefreshCurrency ();
		ShowTask ();
		UpdateEquipSprite(true);
        CreatePet();
        // The flag is set before the token check, so the reward panel is considered once per
        // session, and a player without a token is not asked again later.
        if (!LTUIInterface.instance.HasGaveRoleReward)
        {
            LTUIInterface.instance.HasGaveRoleReward = true;
            if(ItemManager.instance.GetItem((int)ItemID.杀怪令牌).Count >= 1)
            {
                UIManager.instance.ShowPanel("RoleRewardGifPanel", 0);
            }
            
        }
        initBeastTime();
        // Stopping the string-named coroutine first keeps only one slidePetIcon loop running
        // across repeated ShowPage calls.
        StopCoroutine("slidePetIcon");
        StartCoroutine("slidePetIcon");
    }
    /// <summary>
    /// Shows the cooldown label only when the current reward was taken and the cycle is still
    /// running; for example, with a 3600000 ms cycle and a last recovery 30 minutes ago, 1800000
    /// &lt; 3600000 keeps it visible. The tip finger shows when ShowEnterTips is set and
    /// lastLevelIndex is from 2 to 5.
    /// </summary>
    public void initBeastTime()
    {
        KillBeastManager kbMgr = KillBeastManager.instance;
        timeCountFlag = kbMgr.HasGotCurReward;
        BeastTimeLabel.gameObject.SetActive(timeCountFlag);
        if (timeCountFlag)
        {
            Beast_CYCLETIME = kbMgr.GetRefreshCycleTime();
            BeastStartTime = kbMgr.LastRecoverTime;
            System.TimeSpan ts = System.DateTime.Now - BeastStartTime;
            long lastTime = (long)ts.TotalMilliseconds;
            if (lastTime >= Beast_CYCLETIME)
            {
                timeCountFlag = false;
                BeastTimeLabel.gameObject.SetActive(false);
            }
        }
        bool showTips = KillBeastManager.instance.ShowEnterTips && ModelLevelManager.instance.lastLevelIndex() < 6 && ModelLevelManager.instance.lastLevelIndex() >= 2;
        TipsFinger.SetActive(showTips);
    }
    public void OnClickCUPayMonthlyBtn()
    {
        Debug.LogError("点击进入包月礼包");
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "包月礼包","");
        GiftCUPayMonthlyUI.Show();
    }

    /// <summary>
    /// With a pet selected, the icon is fixed to that pet; the suffix is its offset from the first
    /// pet id plus one, so the third pet gives "PET3". With none, the loop runs forever: every
    /// ChangeTime seconds it shrinks the icon from 1 to 0, and OnPetIconScaleEnd swaps the sprite
    /// and grows it back.
    /// </summary>
    IEnumerator slidePetIcon()
    {
        int selectedPetId = PetManager.SharedPetManager().GetSelectedPetId();
        if(selectedPetId > 0)
        {
            int iconId = selectedPetId - (int)ItemID.宠物1 + 1;
            PetIcon.spriteName = "PET" + iconId;
            PetIcon.SetMaxScale(135);
        }
        else
        {
            // 如果是0，就从默认的开始播
            if(lastPetIconIndex == -1)
            {
                lastPetIconIndex = 0;
            }
            while (true)
            {
                EventDelegate.Add(TsCurvePetIcon.onFinished, OnPetIconScaleEnd);
                yield return new WaitForSeconds(ChangeTime);
                // Cleared before each shrink so OnPetIconScaleEnd accepts the next shrink-finished
                // callback.
                petIconAniEnd = false;
                TsCurvePetIcon.from = Vector3.one;
                TsCurvePetIcon.to = Vector3.zero;
                TsCurvePetIcon.ResetToBeginning();
                TsCurvePetIcon.PlayForward();
            }
        }
    }
    /// <summary>
    /// Only the first callback after a shrink acts: it sets the next sprite from petIndexs and
    /// plays the grow tween, whose own finish is then ignored. The index wraps modulo 5, the length
    /// of petIndexs, giving PET5, PET3, PET1, PET2, PET4 and around again.
    /// </summary>
    public void OnPetIconScaleEnd()
    {
        if (!petIconAniEnd)
        {
            petIconAniEnd = true;
            // 修改显示图片并播放甜甜圈动画
            PetIcon.spriteName = "PET" + petIndexs[lastPetIconIndex];
            PetIcon.SetMaxScale(135);
            TsCurvePetIcon.from = Vector3.zero;
            TsCurvePetIcon.to = Vector3.one;
            TsCurvePetIcon.ResetToBeginning();
            TsCurvePetIcon.PlayForward();
            lastPetIconIndex++;
            lastPetIconIndex %= 5;
        }
    }

    void GiveBuyTailuoReward(){
        ItemManager.instance.AddItem((int)ItemID.定位炸弹,2);
        ItemManager.instance.AddItem((int)ItemID.全屏炸弹,1);
        ItemManager.instance.AddItem((int)ItemID.Coin,1680);
        UIManager.instance.showAlertTip ("恭喜你获得\n定位炸弹x2\n全屏炸弹x1\n金币x1680");
	}

	/// <summary>
	/// Only a selected pet (id above 0) is spawned in the scene.
	/// </summary>
	void CreatePet(){
		if(PetManager.SharedPetManager().GetSelectedPetId() > 0){
			sceneCtrl.CreatePet(PetManager.SharedPetManager().GetSelectedPetId());
		}

	}

	void SelectRandomRole(){
		float threshold = 0.2f;
		if (GameDataManager.getCurrentChannel () == GameChannel.gmxxlAy) {
			threshold = 0.5f;
		}
		if (AldeniaManager.instance.aldeniaSDK.isOperators ()) {
			threshold = 1.0f;
		}
		float random = Random.Range (0f, 1f);
		if (random > threshold) {
			if (ModelLevelManager.instance.lastLevelIndex () == 1)
				LTUIInterface.instance.SelectRole (100);
			else if (ItemManager.instance.GetItem ((int)ItemID.变身战神).Count == 0)
				LTUIInterface.instance.SelectRole (104);
			else
				LTUIInterface.instance.SelectRole (Random.Range (0, 6));
		}
	}

	/// <summary>
	/// RolesNum is read once here, so roles added later are not reached by next/previous; each
	/// listener has a matching removal in OnDestroy with the same handler.
	/// </summary>
	void Awake () {
		instance = this;
        SetSpecialChanelTxt();
		RolesNum = RoleManager.instance.GetRoleCount ();
		GameEventDispatcher.addListener ("ItemUpgradeEvent", OnRoleUpgradeEvent);
		GameEventDispatcher.addListener ("ItemCountChangeEvent", OnRoleUnlockEvent);
		GameEventDispatcher.addListener ("UITaskChangeEvent", OnUITaskChange);
	}

    void SetSpecialChanelTxt()
    {
        // The channel text is visible only when the SDK reports its channel flag as set.
        ADSChanelTxt.SetActive(AldeniaManager.instance.aldeniaSDK.IsOppoChannel);
    }

    public void ShowAutomFamily()
    {
        hideSignIn();
        MusicManager.instance.PlayBtnClick();
        FightGiftUI.Show (EnterGifType.family);
        MusicManager.instance.PlayUltraManGif();
    }

    public void ShowEquipgif()
    {
        hideSignIn();
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("EquipGiftPanel", 0);
        MusicManager.instance.PlayEquipGif();
    }

	/// <summary>
	/// All four promo icons are hidden first; CheckIosHandle may then show the pet or weapon icon
	/// on Android. The role gift takes precedence over the equip gift, and timeLabel is hidden only
	/// when neither is offered.
	/// </summary>
	void RefreshGift()
	{
		autoManGif.SetActive(false);
		equipGif.SetActive(false);
		petGif.SetActive(false);
		weaponGif.SetActive(false);
		CheckIosHandle();
		if (!RoleManager.instance.IsAllRoleUnlock() && !RoleManager.instance.IsRoleGiftHasBuy())
		{
			autoManGif.SetActive(true);
		}
		else if(!EquipmentManager.instance.IsGetAllEquip () && !EquipmentManager.instance.IsEquipGiftHasBuy ())
		{
			equipGif.SetActive(true);
		}
		else
			timeLabel.gameObject.SetActive(false);

	}

    void OnDestroy()
    {
        GameEventDispatcher.removeListener ("ItemUpgradeEvent", OnRoleUpgradeEvent);
		GameEventDispatcher.removeListener ("ItemCountChangeEvent", OnRoleUnlockEvent);
		GameEventDispatcher.removeListener ("UITaskChangeEvent", OnUITaskChange);
    }

    /// <summary>
    /// Both timers run every frame even while another panel covers this one; input is read only
    /// when this panel is on top.
    /// </summary>
    void Update() {
        GifTimeCount();
        BeastTimeCount();
        // Setting lockPos makes the first frame back on top reset the swipe state, so a touch
        // begun on another panel cannot count as a swipe here.
        if(UIManager.instance.GetTopPanel() != this.gameObject){
            lockPos = true;
            return;
        }
        if(Input.GetKeyDown(KeyCode.A))
            PreBtnClick();
        else if(Input.GetKeyDown(KeyCode.D))
            NextBtnClick();
        int count = Input.touchCount;
        // No touches (or a pending lock) clears the swipe: the start point is dropped and the
        // swipe is armed again for the next finger.
        if(count == 0 || lockPos){
            mouse = Vector2.zero;
            _active = true;
            startTouch = false;
            lockPos = false;
        }
        else if(count == 1 && _active) {//触摸方式
            Touch touch = Input.GetTouch(0);
            // A swipe must begin with a Began touch on this panel; a finger already down when the
            // panel came to the top is ignored until it lifts.
            if(!startTouch) {
                if(touch.phase == TouchPhase.Began)
                    startTouch = true;
                else {
                    startTouch = false;
                    return;
                }
            }
            if(mouse != Vector2.zero) {
                var mb = touch.position;
                // The dot product of the unit drag direction with up is the cosine from vertical;
                // keeping it within (-0.6, 0.6) allows only drags within about 37 degrees of
                // horizontal. From (100,100) to (75,110) the y component is about 0.37, and 25 >=
                // 20 pixels leftward, so NextBtnClick fires.
                float t = Vector2.Dot(mouseUp, (mb - mouse).normalized);
                if(t > -angleValue && t < angleValue) {
                    if(mouse.x - mb.x >= length) {
                        NextBtnClick();
                        // Clearing _active makes one continuous swipe trigger at most once; it is
                        // re-armed only when all fingers lift.
                        _active = false;
                    }
                    else if(mb.x - mouse.x >= length) {
                        PreBtnClick();
                        _active = false;
                    }
                    else {
                    }
                }
                else {
                }
            }
            else {
                mouse = touch.position;
            }
        }
    }

	// 解锁倒计时
    void GifTimeCount()
    {
        // Shows the time left in the current hour as minutes, seconds and hundredths; a negative
        // elapsed time, as after a clock change, or one past an hour restarts the count. For
        // 125430 ms left: 125 s gives minute 2 and second 5, and 430 ms gives 43, shown as
        // "02:05:43".
        System.TimeSpan ts = System.DateTime.Now - beginTime;
        int lastTime = (int)ts.TotalMilliseconds;
        if (lastTime < 0 || lastTime > 3600000)
        {
            beginTime = System.DateTime.Now;
        }

        int leftTime = (int)(3600000 - lastTime);
        int min = leftTime / 1000 / 60;
        int sec = leftTime / 1000 % 60;
        int millisec = leftTime % 1000 / 10;
        timeLabel.text = min.ToString("D2") + ":" + sec.ToString("D2") + ":" + millisec.ToString("D2");

    }
    // 杀怪冷却
    void BeastTimeCount()
    {
        // Shows the kill-beast cooldown as hours, minutes and seconds, and hides the label once no
        // time is left. For 3725000 ms left: 3725 s gives hour 1, minute 62 % 60 = 2 and second 5,
        // shown as "01:02:05".
        System.TimeSpan ts = System.DateTime.Now - BeastStartTime;
        int lastTime = (int)ts.TotalMilliseconds;
        if (lastTime < 0 || lastTime > Beast_CYCLETIME)
        {
            BeastStartTime = System.DateTime.Now;
        }
        int leftTime = (int)(Beast_CYCLETIME - lastTime);
        if (leftTime <= 0)
        {
            timeCountFlag = false;
            BeastTimeLabel.gameObject.SetActive(false);
        }
        int hour = leftTime / 1000 / 3600;
        int min = leftTime / 1000 / 60%60;
        int sec = leftTime / 1000 % 60;
        BeastTimeLabel.text  = hour.ToString("D2") + ":" + min.ToString("D2") + ":" + sec.ToString("D2");
    }
	/// <summary>
	/// The task widget is hidden when no task message exists for the current level.
	/// </summary>
	public void ShowTask () {
		UITaskMessage tm = UITaskManager.instance.GetTaskMessageById(UITaskManager.instance.CurLevelId);
		mTopArea.task.gameObject.SetActive(tm != null);
		if (tm != null) mTopArea.task.Refresh(tm);
	}

    /// <summary>
    /// When the new task rewards exactly one package and it is a role, the one-key push panel opens
    /// for that role's item id.
    /// </summary>
    public void OnUITaskChange(object sender, GameEvent evt)
    {
        ShowTask();
        UITaskChangeEvent taskChangEvt = evt as UITaskChangeEvent;
        UITaskMessage taskMessage = UITaskManager.instance.GetTaskMessageById(taskChangEvt.curTaskId);
        if(taskMessage.packages[0].tag == "role" && taskMessage.packages.Count == 1)
        {
            PushOneKeyPanel.Show(taskMessage.packages[0].itemId);
        }
    }

	/// <summary>
	/// A locked role (Count 0) shows only the buy button. Below level 5 an owned role shows upgrade
	/// with the levels still left, so level 3 shows "2". The red point marks a role whose own
	/// weapon, at the first weapon id plus the role offset, is not owned.
	/// </summary>
	void ShowBuyOrUpgradeButton()
	{
		bool unlocked = mRole.Count > 0;
		mButtonArea.buttonBuy.gameObject.SetActive (!unlocked);

		int level = mRole.Level;
		if (level < 5) {
			mButtonArea.buttonUpgrade.gameObject.SetActive(unlocked);
			mButtonArea.labNums.text = (5-level).ToString();
			// 炸弹右上角，红色感叹号之类，UpgradeButton上面的6个(?)宝石的容器
			mButtonArea.rlNums.SetActive(true);
			mButtonArea.buttonLight.SetActive(true);
		} else {
			mButtonArea.buttonUpgrade.gameObject.SetActive(false);
			mButtonArea.rlNums.SetActive(false);
			// 按钮上有一个特效的光
			mButtonArea.buttonLight.SetActive(false);
		}
		mButtonArea.labNums.gameObject.SetActive (unlocked && level < 5);
        int roleWeaponId = curRoleId - 100 + (int)ItemID.炮台1;
        if (ItemManager.instance.GetItem(roleWeaponId).Count == 0)
        {
            RedPoint.SetActive(true);
        }
        else
        {
            RedPoint.SetActive(false);
        }
	}

	void Flush()
	{
	}

	/// <summary>
	/// UI music is stopped first so the role's sound does not play over it.
	/// </summary>
	public void PlayRoleMusic(){
		MusicManager.instance.StopUIMusic ();
		MusicManager.instance.PlayerRoleSound (curRoleId);
	}

	/// <summary>
	/// Ignored while isClick is set, which only ResetClick clears. From the last role it wraps to
	/// 100; with six roles, 105 goes to 100.
	/// </summary>
	public void NextBtnClick()
	{
		if(isClick)return;
		MusicManager.instance.PlayBtnClick ();
		isClick = true;
        {
			sceneCtrl.SetMoveNext ();
			if(curRoleId < RolesNum - 1 + 100)
				SetChoiceRole (curRoleId+1);
			else
				SetChoiceRole (100);
			sceneCtrl.PlayPlayerChoice (curRoleId - 100, true);
            UpdateEquipSprite(false);
		}
	}

	/// <summary>
	/// Mirror of NextBtnClick: from role 100 it wraps to 100 + RolesNum - 1, so with six roles 100
	/// goes to 105.
	/// </summary>
	public void PreBtnClick()
	{
		if(isClick)return;
		MusicManager.instance.PlayBtnClick ();
		isClick = true;
        {
			sceneCtrl.SetMovePre ();
			if(curRoleId > 100)
				SetChoiceRole (curRoleId - 1);
			else
				SetChoiceRole (RolesNum - 1 + 100);
			sceneCtrl.PlayPlayerChoice (curRoleId - 100, false);
            UpdateEquipSprite(true);
		}
	}

	/// <summary>
	/// The item and config are loaded before anything else because UpdateRoleAttr and UpdateModel
	/// read mRole and roleAttr; the panel tween is replayed for each change.
	/// </summary>
	void SetChoiceRole(int roleId){
		bool hasChange = true;
		curRoleId = roleId;
		mRole = ItemManager.instance.GetItem (roleId);
		roleAttr = RoleManager.instance.getRoleAttr (roleId);
		ResetTween ();
		if (hasChange) {
			PlayRoleMusic();
		}
		UpdateRoleAttr();
		UpdateModel ();
	}

	void ResetTween(){
		tPanel.ResetToBeginning ();
		tPanel.PlayForward ();
    }

    /// <summary>
    /// The only place in this class that clears isClick, so next, previous and swipes stay blocked
    /// until it is called.
    /// </summary>
    public void ResetClick()
    {
        isClick = false;
    }

	void RefreshCurrency()
	{
		mTopArea.labCoin.text = ItemManager.instance.GetItem ((int)ItemID.Coin).Count.ToString ();
		mTopArea.labDiamond.text = ItemManager.instance.GetItem ((int)ItemID.Diamond).Count.ToString ();
	}

	/// <summary>
	/// Owned roles hide the pay area and the luck button. For a locked role, the luck button is
	/// offered only for role 101, and its callback hides the pay content when it reports true.
	/// Price display prefers coins, then diamonds, then money; a config with none of these shows
	/// the fragment cost alone, or free text when no fragment applies.
	/// </summary>
	void UpdatePayInfo()
	{
		if (mRole.Count > 0) {
			mButtonArea.luckButton.Close();
			mRolesUIPayArea.rlContent.SetActive(false);
		} else {
			RoleAttr attr = RoleManager.instance.getRoleAttr (mRole.itemId);
			mRolesUIPayArea.rlContent.SetActive (true);
			// 幸运超人
			if (curRoleId == 101) {
				mButtonArea.luckButton.RefreshBtn (ShowLuck, 101);
			} else {
				mButtonArea.luckButton.Close();
			}
			PayConfigItem payConfig = PayConfigManager.getPayConfig (attr.unlockPayConfigId);
			if (payConfig != null) {
				mRolesUIPayArea.rlCurrency.SetActive (true);
                mRolesUIPayArea.labFragment.gameObject.SetActive(true);
                // A fragment id above 0 shows the owned count against the fragment price, for
                // example "3/10".
                if (payConfig.buyInFragmentId > 0)
                {
                    mRolesUIPayArea.rlFragment.SetActive(true);
					Item fragment = ItemManager.instance.GetItem(payConfig.buyInFragmentId);
					mRolesUIPayArea.spFragment.spriteName = fragment.spriteName;
					mRolesUIPayArea.labPriceInFragment.text = fragment.Count + "/" + payConfig.priceInFragment;
				} else {
					mRolesUIPayArea.rlFragment.SetActive(false);
				}
				if(payConfig.priceInCoin > 0){
					mRolesUIPayArea.spCurrency.gameObject.SetActive(true);
					mRolesUIPayArea.spCurrency.spriteName = "xr_jinbitubiao";
					mRolesUIPayArea.labPrice.text = payConfig.priceInCoin + "";
				}
				else if(payConfig.priceInDiamond > 0){
					mRolesUIPayArea.spCurrency.gameObject.SetActive(true);
					mRolesUIPayArea.spCurrency.spriteName = "xr_zuanshitubiao";
					mRolesUIPayArea.labPrice.text = payConfig.priceInDiamond + "";
				}
				else if (payConfig.priceInMoney > 0){
					mRolesUIPayArea.spCurrency.gameObject.SetActive(false);
					mRolesUIPayArea.labPrice.text = payConfig.priceInMoney + " 元";
				}
				else{
					if (payConfig.buyInFragmentId > 0)
                    {
                        mRolesUIPayArea.labFragment.gameObject.SetActive(false); 
                        mRolesUIPayArea.rlCurrency.SetActive(false);
                    }
					else
                    {
                        mRolesUIPayArea.spCurrency.gameObject.SetActive(false);
                        mRolesUIPayArea.labPrice.text = "免费购买";
                    }
				}
                // In validation mode a money price gets the long label with the role name at font
                // size 30; other prices, or normal mode, use the short label with different text.
                if(EndlessManager.instance.IsShowValidateUI())
                {
                    if(payConfig.priceInMoney > 0)
                    {
                        ShortLbl.gameObject.SetActive(false);
                        LongLbl.gameObject.SetActive(true);
                        LongLbl.text = "购买\n"+mRole.name;
                        LongLbl.fontSize = 30;
                    }
                    else
                    {
                        LongLbl.gameObject.SetActive(false);
                        ShortLbl.gameObject.SetActive(true);
                        ShortLbl.text = "购买";
                    }
                }
                else
                {
                    LongLbl.gameObject.SetActive(false);
                    ShortLbl.gameObject.SetActive(true);
                    ShortLbl.text = "获得";
                }
			} 
			else {
				Debug.Log("获取等级价格配置出错");
			}
		}
	}

    // 幸运角色解锁界面的刷新
	void ShowLuck(bool reslt){
		mRolesUIPayArea.rlContent.SetActive(!reslt);
	}

	/// <summary>
	/// At max level 5 the quality sprite is forced to quality 1. The role description is used when
	/// the role is locked or at level 1 or below, then the first comma-separated part of attr1 to
	/// attr5 for the current level replaces it; a non-empty attr must contain a comma because
	/// attrs[1] is read. Levels outside 1 to 5 leave the description unchanged.
	/// </summary>
	void UpdataLabels()
	{
		mTopArea.labTitle.text = mRole.name;
		mBottomArea.labSkill.text = roleAttr.skill;
		mBottomArea.labLevel.text = "LV." + mRole.Level;
		int showQuality = mRole.Level >= 5 ? 1 : mRole.quality;
		mBottomArea.qualitySprite.spriteName = EquipmentManager.instance.GetQualitySpriteName(showQuality);
		mBottomArea.qualitySprite.MakePixelPerfect ();

        if(mRole.Count <= 0 || mRole.Level <= 1){
            mBottomArea.labDesc.text = mRole.description;
        }
		string attr = "";
		switch (mRole.Level) {
			case 1:attr = roleAttr.attr1; break;
			case 2:attr = roleAttr.attr2; break;
			case 3:attr = roleAttr.attr3; break;
			case 4:attr = roleAttr.attr4; break;
			case 5:attr = roleAttr.attr5; break;
		}
		if(!attr.Equals("")){
			string[] attrs = attr.Split(',');
			if(attrs[1].Length == 0){
                mBottomArea.labDesc.text = attrs[0];
			}
			else{
                mBottomArea.labDesc.text = attrs[0];
			}
		}

	}

	/// <summary>
	/// Every part of the page that depends on the role is refreshed here; callers must have set
	/// mRole and roleAttr first.
	/// </summary>
	void UpdateRoleAttr(){
        ShowTask();
		ShowBuyOrUpgradeButton ();
		UpdateHearts ();
		UpdataLabels ();
		UpdateNodes ();
		UpdatePayInfo ();
        UpdateFightValue();
	}

    /// <summary>
    /// The weapon sprite comes from the role's own weapon item, found at the first weapon id plus
    /// curRoleId - 100.
    /// </summary>
    public void UpdateEquipSprite(bool isleft){
		mBottomArea.equipSprite.spriteName = EquipmentManager.instance.GetEquipSpriteByRole (curRoleId);
        int roleWeaponId = curRoleId - 100 + (int)ItemID.炮台1;
        mBottomArea.weaponSprite.spriteName = ItemManager.instance.GetItem(roleWeaponId).spriteName;
        mBottomArea.weaponSprite.SetMaxScale(130);
	}

	/// <summary>
	/// The count-up animation starts only when the role's fight value differs from the last one
	/// shown.
	/// </summary>
	public void UpdateFightValue(){
        RolePropertyConfig rolePC = RolePropertyManager.instance.GetRoleProperty(curRoleId);
		nowFightValue = rolePC.FightValue;
		if (nowFightValue != lastFightValue) {
			StartCoroutine ("ShowFightAni");
		} 
	}

	/// <summary>
	/// valuePercent grows by frame time, so the count-up lasts about one second; going from 5 to
	/// 1205, at 0.5 it shows 605. Mathf.Lerp clamps past 1, and afterwards the percent is reset and
	/// the new value becomes the start point of the next change.
	/// </summary>
	IEnumerator ShowFightAni()
	{
		while (valuePercent <= 1) {
			valuePercent += Time.deltaTime;
			mBottomArea.fightValue.ShowContent(((int)Mathf.Lerp(lastFightValue, nowFightValue, valuePercent)) + "");
			yield return new WaitForEndOfFrame ();

		}
		valuePercent = 0f;
		lastFightValue = nowFightValue;
	}
     
	/// <summary>
	/// Reselecting the shown role only replays the select animation; a different role rebuilds the
	/// boat and roles from the zero-based index. Setting lastRoleId to -1 elsewhere forces that
	/// rebuild.
	/// </summary>
	void UpdateModel()
    {
        if (curRoleId == lastRoleId)
        {
            sceneCtrl.PlaySingleSelect();
        }
        else
        {
            lastRoleId = curRoleId;
            if (sceneCtrl) sceneCtrl.UpdateBoatAndRoles(curRoleId - 100);
        }
	}

    void UpdateRoleModelArray()
    {
    }
	/// <summary>
	/// The first `level` bars are drawn filled and the rest empty, so level 3 fills bars 0 to 2;
	/// hurts needs at least as many entries as lifes.
	/// </summary>
	void UpdateHearts()
	{
		int level = mRole.Level;
		for(int i = 0; i < mTopArea.lifes.Length; i ++){
			mTopArea.lifes[i].spriteName = i < level ?"UI_XR_shengmingtiao":"UI_XR_shengmingtiaodi";
			mTopArea.lifes[i].MakePixelPerfect();
			mTopArea.hurts[i].spriteName = i < level ?"UI_XR_gongjitiao":"UI_XR_gongjitiaodi";
			mTopArea.hurts[i].MakePixelPerfect();
		}
	}

	/// <summary>
	/// Dot i stands for role 100 + i: the shown role gets the selected sprite, other owned roles
	/// the owned sprite, and the rest the empty one.
	/// </summary>
	void UpdateNodes()
	{
		for(int i = 0; i < mBottomArea.nodes.Length; i ++){
			if(i == (mRole.itemId - 100)){
				mBottomArea.nodes[i].spriteName = "xr_xuanzhongdian";
			}
			else{
				if(ItemManager.instance.GetItem(i + 100).Count > 0){
					mBottomArea.nodes[i].spriteName = "xr_yongyoudian";
				}
				else{
					mBottomArea.nodes[i].spriteName = "xr_weixuanzhongdian";
				}
			}
		}
	}

	/// <summary>
	/// startTouch is cleared so a touch that started on the button is not read as a swipe
	/// afterwards.
	/// </summary>
	void OnBuy(){
		startTouch = false;
        MusicManager.instance.PlayBtnClick ();
		PayTools.BuyItem (mRole.itemId, roleAttr.unlockPayConfigId, 1, PayPos.RolesUIClick, BuyRoleResult);
	}

    /// <summary>
    /// After a successful purchase the one-key push panel opens for the bought role; a failure does
    /// nothing here.
    /// </summary>
    private void BuyRoleResult(bool result)
    {
        if (result)
        {
            PushOneKeyPanel.Show(mRole.itemId);
        }
    }

	void OnUpgrade(){
        hideSignIn();
        MusicManager.instance.PlayBtnClick ();
        UpgradeUI.Show(mRole.itemId);
	}

	/// <summary>
	/// selectDifficulty lets only the first tap act until OnEnable re-arms it.
	/// </summary>
	void OnClose()
	{
		if (!selectDifficulty) {
			GoMenu ();
			MusicManager.instance.PlayBtnClick ();
			selectDifficulty = true;
		}
	}

	// 回主菜单
	void GoMenu()
	{
        hideSignIn();
        MusicManager.instance.TurnVolumeOn ();

		LTUIInterface.instance.SelectRole(mRole.itemId);
		MusicManager.instance.PauseBGM ();
		MusicManager.instance.PlayMenuBGM ();
		UIManager.instance.HidePanel(Name);
		sceneCtrl.gameObject.SendMessage("ZoomOut");
	}

	/// <summary>
	/// isSetRole is cleared for the duration of the call so the entry methods use the stored role
	/// id rather than the locked role on screen, then set back to true. Endless mode outside
	/// BossMode stores the saved role, or 100 when it is 0, and enters CollectMode directly.
	/// </summary>
	public void StartGameDontChangeRole(EnterLockRoleRrom from = EnterLockRoleRrom.level){
		isSetRole = false;
        if (from == EnterLockRoleRrom.level)
        {
            StartGame();
        }
        else if (from == EnterLockRoleRrom.endless)
        {
            if (LTUIInterface.instance.CurEndlessType == EndlessType.BossMode)
            {
                EnterEndless();
            }
            else
            {
                int roleId = GameDataManager.getCurrentRoleId();
                if (roleId == 0)
                {
                    GameDataManager.setVal(G_DataType.CURRENT_ROLE_ID, 100);
                }
                else
                {
                    GameDataManager.setVal(G_DataType.CURRENT_ROLE_ID, roleId);
                }
                LTUIInterface.instance.GotoEndlessScene(EndlessType.CollectMode);
            }
        }
        else if (from == EnterLockRoleRrom.towerEndless)
        {
            EnterTowerEndless();
        }
        else
        {
            EnterActivity();
        }
		isSetRole = true;
	}

	/// <summary>
	/// The stage id is parsed from the object name after its first 10 characters, so a name like
	/// "ABCDEFGHIJ3" gives 3; a non-numeric tail makes int.Parse throw.
	/// </summary>
	public void OnStartGameClick(Object ob){
        hideSignIn();
        UIManager.instance.HidePanel(Name);
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择界面", "剧情模式按钮","");
        int stageId = int.Parse (ob.name.Substring(10));
		GameDataManager.setVal(G_DataType.CURRENT_MODEL_TYPE, stageId);
		GameDataManager.setVal(G_DataType.GAME_DIFFICULTY, LTUIInterface.instance.UIGameDifficulty);
		LTUIInterface.instance.gameModel = (GameModel)stageId;
		StartGame ();
	}

	// 多人PK
	public void EnterActivity()
	{
        hideSignIn();
        MusicManager.instance.PlayBtnClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择界面", "多人PK按钮","");
		GameDataManager.setVal(G_DataType.GAME_DIFFICULTY, LTUIInterface.instance.UIGameDifficulty);
		GameDataManager.setVal(G_DataType.CURRENT_WEAPON_ID, UIWeaponManager.instance.GetCurWeaponId());
        GameDataManager.setVal(G_DataType.CURRENT_EQUIP_ID, EquipmentManager.instance.GetCurrentEquipId());
		LTUIInterface.instance.gameModel = GameModel.活动;
		if(!LTUIInterface.instance.HasChooseDifficult){
            DifficultyChoice.Show(OpenEggFrom.activity);
        }
		else{
			if(mRole.Count > 0)
			{
				GameDataManager.setVal (G_DataType.CURRENT_ROLE_ID, mRole.itemId);
				lastRoleId = -1;
				mActEnter.roleId = mRole.itemId;
				mActEnter.OnActivity();
			} else  {
                if (!isSetRole)
                {
                    int roleId = GameDataManager.getCurrentRoleId();
                    if (roleId == 0)
                    {
                        roleId = 100;
                    }
                    lastRoleId = -1;
                    mActEnter.roleId = roleId;
                    mActEnter.OnActivity();
                }
                else LockRoleViewUI.Show(mRole.itemId, EnterLockRoleRrom.normal);
			}
		}

	}

    // 无尽模式
    public void EnterEndless()
    {
        hideSignIn();
        UIManager.instance.HidePanel(Name);
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择界面", "无尽模式按钮","");
        GameDataManager.setVal(G_DataType.GAME_DIFFICULTY, LTUIInterface.instance.UIGameDifficulty);
        GameDataManager.setVal(G_DataType.CURRENT_WEAPON_ID, UIWeaponManager.instance.GetCurWeaponId());
        GameDataManager.setVal(G_DataType.CURRENT_EQUIP_ID, EquipmentManager.instance.GetCurrentEquipId());
        GameDataManager.setVal(G_DataType.CURRENT_PET_ID,PetManager.SharedPetManager().GetSelectedPetId());
        GameDataManager.setVal(G_DataType.CURRENT_MODEL_TYPE, (int)GameModel.无尽模式);
        LTUIInterface.instance.gameModel = GameModel.无尽模式;
        if (!LTUIInterface.instance.HasChooseDifficult)
        {
            DifficultyChoice.Show(OpenEggFrom.Endless);
        }
        else
        {
            if (mRole.Count > 0)
            {
                GameDataManager.setVal(G_DataType.CURRENT_ROLE_ID, mRole.itemId);
                LTUIInterface.instance.SelectRole(mRole.itemId);
                lastRoleId = -1;
                LTUIInterface.instance.GotoEndlessScene(EndlessType.BossMode);
            }
            else
            {
                if (!isSetRole)
                {
                    int roleId = GameDataManager.getCurrentRoleId();
                    if (roleId == 0)
                    {
                        roleId = 100;
                    }
                    GameDataManager.setVal(G_DataType.CURRENT_ROLE_ID, roleId);
                    LTUIInterface.instance.SelectRole(roleId);
                    lastRoleId = -1;
                    LTUIInterface.instance.GotoEndlessScene(EndlessType.BossMode);
                }
                else LockRoleViewUI.Show(mRole.itemId, EnterLockRoleRrom.endless);
            }
        }
    }

    // 无尽塔防
    public void EnterTowerEndless()
    {
        hideSignIn();
        UIManager.instance.HidePanel(Name);
        GameDataManager.setVal(G_DataType.GAME_DIFFICULTY, LTUIInterface.instance.UIGameDifficulty);
        GameDataManager.setVal(G_DataType.CURRENT_WEAPON_ID, UIWeaponManager.instance.GetCurWeaponId());
        GameDataManager.setVal(G_DataType.CURRENT_EQUIP_ID, EquipmentManager.instance.GetCurrentEquipId());
        GameDataManager.setVal(G_DataType.CURRENT_MODEL_TYPE, (int)GameModel.无尽塔防模式);
        LTUIInterface.instance.gameModel = GameModel.无尽塔防模式;
        if (!LTUIInterface.instance.HasChooseDifficult)
        {
            DifficultyChoice.Show(OpenEggFrom.TowerEndless);
        }
        else
        {
            if (mRole.Count > 0)
            {
                GameDataManager.setVal(G_DataType.CURRENT_ROLE_ID, mRole.itemId);
                lastRoleId = -1;
                LTUIInterface.instance.GotoTowerEndlessScene();
            }
            else
            {
                if (!isSetRole)
                {
                    int roleId = GameDataManager.getCurrentRoleId();
                    if (roleId == 0)
                    {
                        roleId = 100;
                    }
                    GameDataManager.setVal(G_DataType.CURRENT_ROLE_ID, roleId);
                    lastRoleId = -1;
                    LTUIInterface.instance.GotoTowerEndlessScene();
                }
                else LockRoleViewUI.Show(mRole.itemId, EnterLockRoleRrom.towerEndless);
            }
        }
    }

	// 剧情模式开始游戏
	public void StartGame () {
		MusicManager.instance.PlayBtnClick();
		if(!LTUIInterface.instance.HasChooseDifficult){
            DifficultyChoice.Show(OpenEggFrom.game);
        }
		else{
			if(mRole.Count > 0 || !isSetRole)
			{
                if (isSetRole)
                {
                    GameDataManager.setVal(G_DataType.CURRENT_ROLE_ID, mRole.itemId);
                }
                else
                {
                    int roleId = GameDataManager.getCurrentRoleId();
                    if (roleId == 0)
                    {
                        GameDataManager.setVal(G_DataType.CURRENT_ROLE_ID, 100);
                    }
                    else
                    {
                        GameDataManager.setVal(G_DataType.CURRENT_ROLE_ID, roleId);
                    }
                }
				GameDataManager.setVal(G_DataType.CURRENT_PET_ID, PetManager.SharedPetManager().GetSelectedPetId());
				GameDataManager.setVal(G_DataType.CURRENT_WEAPON_ID, UIWeaponManager.instance.GetCurWeaponId());
                GameDataManager.setVal(G_DataType.CURRENT_EQUIP_ID, EquipmentManager.instance.GetCurrentEquipId());
				// The star levels for both sides come from the role that will actually play, so a
				// stored role is read back from GameDataManager.
				Item startRole = isSetRole ? mRole : ItemManager.instance.GetItem(GameDataManager.getCurrentRoleId());
				GameDataManager.setVal(G_DataType.CURRENT_STAR_LEVEL, startRole.Level);
				GameDataManager.setVal(G_DataType.ENEMY_STAR_LEVEL, startRole.Level);
                GameDataManager.setVal(G_DataType.GAME_DIFFICULTY, LTUIInterface.instance.UIGameDifficulty);
                LTUIInterface.instance.SelectRole(startRole.itemId);
                lastRoleId = -1;

				LTUIInterface.instance.IsTestPet = false;
				GameModel model = LTUIInterface.instance.gameModel;
				// Normal mode closes the pet panels with destroy before loading the scene; level
				// mode opens the level list and discount page 4; activity mode opens the VS panel.
				if(model == GameModel.NormalType){
                    if (UIManager.instance.GetPanel (PetAtlasUI.Name) != null) {
						UIManager.instance.HidePanel(PetAtlasUI.Name,true);
					}
                    if (UIManager.instance.GetPanel("PetChoosePanel") != null)
                    {
                        UIManager.instance.HidePanel("PetChoosePanel", true);
                    }
					LTUIInterface.instance.GotoGameScene();
				} else if(model == GameModel.LevelModel){
					ModelLevel_Gamelevel.Show(false);
					LTUIInterface.instance.OpenQhDiscountPage(4);
				} 
                else if(model == GameModel.活动){
                    UIActivityVSPanel.Show();
                }
			}else{
				// For a locked role under the special control case, enough coins or diamonds for
				// the price opens the lock view; otherwise purchase starts at once, and a failed
				// purchase starts the game with the stored role. For a price of 5000 coins with
				// 3000 owned, goon stays false and the purchase flow runs.
				if (PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl()) {
					PayConfigItem config = PayConfigManager.getPayConfig (roleAttr.unlockPayConfigId);
					bool goon = false;
					if (config.priceInCoin > 0) {
						//coin
						Item coin = ItemManager.instance.GetItem ((int)ItemID.Coin);
						if (coin.Count >= config.priceInCoin)
							goon = true;
					}
					if (config.priceInDiamond > 0) {
						//diamond
						Item diamond = ItemManager.instance.GetItem ((int)ItemID.Diamond);
						if (diamond.Count >= config.priceInDiamond)
							goon = true;
					}
					if (config.priceInFragment > 0) {
						Debug.LogError ("这里没有碎片逻辑");
					}
					if (goon) {
                        LockRoleViewUI.Show (mRole.itemId, EnterLockRoleRrom.level);
					}
					else {
						PayTools.BuyItem (mRole.itemId, roleAttr.unlockPayConfigId, 1, PayPos.RolesUIClick, (result) => {
							if(!result){
                                StartGameDontChangeRole();
							}
						});
					}

				} else {
					LockRoleViewUI.Show (mRole.itemId, EnterLockRoleRrom.level);
				}
			}
		}
	}

    void SetInnerGameInfo(){

    }

    public void BuyGoodsInStore()
    {
        hideSignIn();
        UIManager.instance.ShowPanel("StorePanel", 0);
    }

	/// <summary>
	/// The shown role is saved as the selection before this panel hides and the ride panel opens;
	/// the scene camera is moved through SendMessage on the "Start" object.
	/// </summary>
	public void OnRide()
	{
		GameObject.Find ("Start").SendMessage("LookRide");
		LTUIInterface.instance.SelectRole(curRoleId);
		UIManager.instance.HidePanel (RolesUI.Name);
		UIManager.instance.ShowPanel ("RideChoosePanel", 0);
	}

	/// <summary>
	/// Returns the camera through the "Start" object and swaps the ride panel back for this one.
	/// </summary>
	public void BackFromeRide()
	{
		GameObject.Find ("Start").SendMessage("LookXiaoxinFromRide");
		UIManager.instance.HidePanel ("RideChoosePanel");
		UIManager.instance.ShowPanel (Name, 0);
	}

	/// <summary>
	/// Saves the shown role before hiding this panel and moving the camera to the pet view.
	/// </summary>
	public void LookOnPet()
	{
        hideSignIn();
        GameObject.Find ("Start").SendMessage("LookOnPet");
		LTUIInterface.instance.SelectRole (curRoleId);
		UIManager.instance.HidePanel (Name);
	}

	public void BackFromPet()
	{
		GameObject.Find ("Start").SendMessage ("LookXiaoxinFromPet");
	}

	/// <summary>
	/// Only an upgrade of the shown role refreshes the page, model and fight value.
	/// </summary>
	public void OnRoleUpgradeEvent(object sender, GameEvent evt){
		ItemUpgradeEvent upgrade = evt as ItemUpgradeEvent;
		ItemID itemId = (ItemID)upgrade.itemId;
		if ((int)itemId == mRole.itemId) {
			UpdateRoleAttr ();
			UpdateModel ();
            UpdateFightValue();
        }
	}

	/// <summary>
	/// Every item count change refreshes the promo icons. The shown role gets a full refresh and
	/// closes the lock alert; coins and diamonds only update the currency labels; fragments update
	/// the price; other roles refresh so their dots match; a role weapon maps back to its role,
	/// where the first weapon id + 2 gives 102, and only the shown role is reloaded.
	/// </summary>
	public void OnRoleUnlockEvent(object sender, GameEvent evt){
		ItemCountChangeEvent change = evt as ItemCountChangeEvent;
		ItemID itemId = change.itemId;
		Item item = ItemManager.instance.GetItem (itemId);
		RefreshGift ();
		if ((int)itemId == mRole.itemId) {
			UpdateRoleAttr ();
			UpdateModel ();
			ShowTask ();
			UIManager.instance.HidePanel("LockRoleAlertView",true);
		} else {
			if(itemId == ItemID.Coin || itemId == ItemID.Diamond){
				RefreshCurrency ();
			}
			else if(item.tag == "fragment"){
				UpdatePayInfo();
			}
			else if(item.tag == "role"){
				UpdateRoleAttr ();
				UpdateModel ();
				ShowTask ();
			}
			else if(item.tag == "roleWeapon"){
				int roleId = item.itemId - (int)ItemID.炮台1 + 100;
				if(roleId == curRoleId){
					SetChoiceRole(curRoleId);
					UpdateEquipSprite(true);
				}
			}
		}
	}

	// 打开人物属性界面 (点击战斗力)
	public void OpenRolePropertyUI()
	{
		RolePropertyUI.Show(mRole.itemId);
	}

	// 打开装备界面
	public void OpenEquipmentUI()
	{
        hideSignIn();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择页面", "打开装备界面按钮","");
        MusicManager.instance.PlayBtnClick ();
        EquipmentUI.Show(EquipmentManager.instance.GetEquipidByRole(curRoleId));
		LTUIInterface.instance.UIOpenPageId (3);
		LTUIInterface.instance.OpenQhDiscountPage (3);
	}

	// 打开炮台界面
	public void OpenWeaponUI()
	{
        hideSignIn();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择页面", "打开炮台界面按钮","");
        WeaponUI.Show(UIWeaponManager.instance.GetWeaponIdByRole(curRoleId));
		LTUIInterface.instance.UIOpenPageId(2);
        LTUIInterface.instance.OpenQhDiscountPage(2);
	}

	// 打开宠物界面
	public void OpenPetUI(){
        //为了给运营商用
        hideSignIn();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择页面", "打开宠物界面按钮","");
        int petBeginId = (int)ItemID.宠物1;
        switch (GameDataManager.getCurrentChannel())
        {
            case GameChannel.gmxxlOppo:
            case GameChannel.gmxxlYx4:
            case GameChannel.gmxxlMm:
            case GameChannel.gmxxlMmhybird:
                // 第一个出现水牛，为了给中国电信用
            case GameChannel.gmxxlDx:
            case GameChannel.gmxxlAy:
                PetChooseUI.Show(petBeginId);
                break;
            default:
                if (ItemManager.instance.GetItem(petBeginId).Count > 0)
                {
                    int randomID = Random.Range(petBeginId, petBeginId + PetManager.SharedPetManager().GetPetCount());
                    PetChooseUI.Show(randomID);
                }
                else
                {
                    PetChooseUI.Show(petBeginId);
                }
                break;
        }
	}

    /// <summary>
    /// The role's own weapon is found at the first weapon id plus the role offset, as in
    /// UpdateEquipSprite.
    /// </summary>
    public void OpenRoleWeaponPanel()
    {
        hideSignIn();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择页面", "打开武器界面按钮","");
        int roleWeaponId = curRoleId - 100 + (int)ItemID.炮台1;
        UIRoleWeaponPanel.Show(roleWeaponId, EnterRoleWeapon.RolePanel);
    }

	public void ShowPetGif()
	{
        hideSignIn();
        PetGifPanel.Show(1000);
	}

	public void ShowWeaponGif()
	{
        hideSignIn();
        UIWeaponGiftPanel.Show(1000);
	}

    /// <summary>
    /// Opening the panel once turns the tip finger off for good by clearing ShowEnterTips.
    /// </summary>
    public void ShowKillBeastPanel()
    {
        hideSignIn();
        if (TipsFinger.activeSelf)
        {
            TipsFinger.SetActive(false);
            KillBeastManager.instance.ShowEnterTips = false;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择界面", "打怪兽按钮","");
        UIKillBeastPanel.Show();
    }

    public void ShowActiveValuePanel()
    {
        hideSignIn();
        UIActiveValuePanel.Show();
    }

    /// <summary>
    /// Called first by most navigation actions so that the sign-in panel does not stay open over
    /// the next panel.
    /// </summary>
    void hideSignIn()
    {
        if (UIManager.instance.GetPanel("UISignInPanel"))
        {
            UISignInPanel.Hide();
        }
    }
    void showEndlessTips()
    {
        EndlessFinger.SetActive(false);
        if (ModelLevelManager.instance.lastLevelIndex() == 6  && EndlessManager.instance.EndlessTipsFlag)
        {
            UIEndlessNoticePanel.Show((result) =>
            {
                if (result)
                {
                    EndlessFinger.SetActive(true);
                }
                EndlessManager.instance.EndlessTipsFlag = false;
            });
        }
    }

    // 检查是否需要显示ios引导,这个是第一次点击主页的引导
    void CheckIosHandle()
    {
        if (DataController.IsIos)
        {
            petGif.SetActive(false);
            weaponGif.SetActive(false);
            objIosVideoBtn.SetActive(true);
            objAndroidVideoBtn.SetActive(false);
            objRedPaper.SetActive(false);
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android || Application.isEditor)
            {
                PushPetOrWeapon();
                int adId = (int)GmgAdId.一级界面;
                Debug.LogError("广告 "+adId.ToString()+" " + GMGSDK.checkCanDisplayVideoEnter((int)GmgAdId.一级界面).ToString());
                if (GMGSDK.checkCanDisplayVideoEnter((int)GmgAdId.一级界面))
                {
                    objIosVideoBtn.SetActive(false);
                    objAndroidVideoBtn.SetActive(true);
                }
                else {
                    objIosVideoBtn.SetActive(false);
                    objAndroidVideoBtn.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// When both pets and weapons are still available, a 50/50 roll (0 to 49 against 50 to 99)
    /// picks one promo. Otherwise missing pets take precedence, then unbought weapons. Each
    /// rotation tween is rewound so the icon's animation restarts.
    /// </summary>
    void PushPetOrWeapon()
    {
        if (!PetManager.SharedPetManager().IsAllPetGot() && !RoleWeaponManager.instance.IsAllWeaponGot() && !RoleWeaponManager.instance.IsWeaponGiftHasBuy())
        {

            int index = Random.Range(0, 100);
            if (index < 50)
            {
                petGifCurve.ResetToBeginning();
                petGif.SetActive(true);
            }
            else
            {
                weaponGifCurve.ResetToBeginning();
                weaponGif.SetActive(true);
            }
        }
        else
        {
            if (!PetManager.SharedPetManager().IsAllPetGot())
            {
                petGifCurve.ResetToBeginning();
                petGif.SetActive(true);
            }
            else if (!RoleWeaponManager.instance.IsAllWeaponGot() && !RoleWeaponManager.instance.IsWeaponGiftHasBuy())
            {
                weaponGifCurve.ResetToBeginning();
                weaponGif.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Logs the tap, then requests an iOS free video with reward amount 10.
    /// </summary>
    public void OnClickIosVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "iOS视频按钮","");
        IosFreeVideoManager.PlayVideo(IosVideoType.选人界面, (int)FreeVideoRewardType.领取铀矿, 10);
    }
    /// <summary>
    /// Logs the tap, then requests an Android video with reward amount 10.
    /// </summary>
    public void OnClickAndroidVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "android视频按钮","");
        GMGSDKAssist.AndroidPlayVideo((int)GmgAdId.一级界面, (int)FreeVideoRewardType.领取铀矿, 10, null);
    }

    // 跳转小游戏部分
    private void InitPushMoreGameBtn(bool showCard)
    {
        if(!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            Debug.LogError("33");
        }

        PushMoreGameBtn.SetActive(true);
        if (!showCard) return;
        System.DateTime curTime = System.DateTime.Now;
        string curTimeStr = curTime.Year + "-" + curTime.Month + "-" + curTime.Day;
        string saveTime = PlayerUtils.GetString(KEY_SDK_MORE_GAME_TIME, "1970-1-1");
        int saveCount = PlayerUtils.GetInt(KEY_SDK_MORE_GAME_COUNT, 0);
        if (saveTime != curTimeStr)
        {
            saveCount = 0;
            PlayerUtils.Save(KEY_SDK_MORE_GAME_TIME, curTimeStr);
            PlayerUtils.Save(KEY_SDK_MORE_GAME_COUNT, 1);
        }
        else
        {
            if (saveCount > autoSdkMoreGameCount) return;
            int ran = Random.Range(0, 100);
            if (ran >= 30) return;
            PlayerUtils.Save(KEY_SDK_MORE_GAME_COUNT, saveCount + 1);
        }
        OnClickSDKMoreGame();
    }

    public void OnClickSDKMoreGame()
    {
    }

    /// <summary>
    /// Role whose model is currently built; -1 forces UpdateModel to rebuild.
    /// </summary>
    int lastRoleId = 0;
	/// <summary>
	/// Seconds between pet icon swaps in slidePetIcon.
	/// </summary>
	public float ChangeTime = 3f;

    bool selectDifficulty = false;
    int lastPetIconIndex = -1;
    /// <summary>
    /// Order of pet sprite suffixes used by the cycling icon; its length of 5 matches the modulo in
    /// OnPetIconScaleEnd.
    /// </summary>
    int[] petIndexs = new int[] { 5, 3, 1, 2, 4 };
    // 快速滑动参数
    Vector2 mouse = Vector2.zero;
    Vector2 mouseUp = Vector2.up;
    /// <summary>
    /// Limit on the cosine from vertical, and minimum horizontal drag in pixels, for a swipe to
    /// count.
    /// </summary>
    float angleValue = 0.6f;
    float length = 20f;
    /// <summary>
    /// _active arms one swipe per touch; startTouch records that the touch began on this panel;
    /// lockPos resets the swipe after another panel was on top.
    /// </summary>
    bool _active = true;
    bool startTouch = false;
    bool lockPos = false;
    /// <summary>
    /// Starts true, so next, previous and swipes do nothing until ResetClick is first called.
    /// </summary>
    private bool isClick = true;
    /// <summary>
    /// Value shown by the fight-value count-up and its target; both start at 5.
    /// </summary>
    int lastFightValue = 5;
    int nowFightValue = 5;
    float valuePercent = 0f;
    /// <summary>
    /// True while the shown role is the one to play; cleared only during StartGameDontChangeRole.
    /// </summary>
    bool isSetRole = true;

    public int moreGameRewardDiamond = 10;
    /// <summary>
    /// Daily limit checked by InitPushMoreGameBtn; automatic triggers stop once the stored count
    /// exceeds it.
    /// </summary>
    public int autoSdkMoreGameCount = 3;
    /// <summary>
    /// PlayerUtils keys holding the date string and count for InitPushMoreGameBtn.
    /// </summary>
    string KEY_SDK_MORE_GAME_TIME = "SDKMoreGameT";
    string KEY_SDK_MORE_GAME_COUNT = "SDKMoreGameC";
}
