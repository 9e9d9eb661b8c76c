/*
 * Controls the main menu screen through a singleton set in Awake. Awake subscribes to item-count
 * and mail-count events, which OnDestroy removes, and schedules InitAd. Show opens "MainPanel" and
 * then SelfOnEnable sets up the buttons from the channel, the SDK objects and server parameters;
 * it also refreshes the mail badge, snow, sign-in panel, gift pushes and a start video. Most
 * button handlers play a click sound and open a panel or SDK page. Several are gated by isToogleOn
 * and show a tip for 3 seconds instead. StartGame parses the mode id from the clicked object's
 * name, stores it and hides the panel.
 */
using UnityEngine;
using System;
using System.Collections;

public class MainUI : MonoBehaviour
{

	public StartSceneCtrl sceneCtrl;
	public GameObject moreGameBtn;
	public GameObject setupPanel;
	public UIButton musicButton;
	public UISprite musicSprite;
	public GameObject newActivityBtn;
	public UITexture newActivitySprite;
	public UITexture BgTexture;
	public GameObject kefuBtn;
	public UITexture logo;
	public Transform particlePos;
	public UILabel messageNum;
	public Transform setArea;
	public Transform closeArea;
	private int curMessageCount = 0;

	public GameObject tencentLogin;

	public GameObject QBBtn;
	public UISprite QBSprite;

	public GameObject telButton;
	public UIButton test;

	public GameObject qhDiscount;
	public static MainUI instance;

	public Spine.Unity.SkeletonAnimation SnowAni;

	public GameObject SnowEffect;
    public GameObject rlNewLottery;
	/// <summary>
	/// Checkbox state flipped by OnclickToogel; while false, OnMessageClick, StartGame,
	/// OnSetupButtonClick, GetNewActivity, OnVIP and ShowSignInPanel call ShowTip instead of
	/// acting.
	/// </summary>
	public bool isToogleOn = true;
    public GameObject DownloadPetsBtn;
	public GameObject Tip;
	public GameObject CheckImage;

	//兑换码按钮
	public GameObject RedeemCodeBtn;
    public GameObject objCloseBtn;
    public GameObject objRecoverBtn;
    public GameObject objQihooLoginBtn;
	public GameObject objAnZhiLoginBtn;

    bool isShowTip = false;
	/// <summary>
	/// Seconds left before Tip hides; ShowTip resets it to 3, so repeated blocked clicks extend the
	/// display.
	/// </summary>
	float TipShowTime = 3;

	public void ShowTip()
	{
		TipShowTime = 3;
		Tip.SetActive(true);
		isShowTip = true;
	}

	public void OnclickToogel()
	{
		isToogleOn = !isToogleOn;
		CheckImage.SetActive(isToogleOn);
	}

	void Update()
	{
		if (isShowTip == true)
		{
			// Time.deltaTime is scaled by Time.timeScale, which Start sets to 1.
			TipShowTime -= Time.deltaTime;
			if (TipShowTime <= 0)
			{
				isShowTip  = false;
				 
				Tip.SetActive(false);
			}

		}
	}

    void Awake()
    {
		isToogleOn = true;
        instance = this;
        // Each listener added here is removed in OnDestroy with the same handler; keep the pairs
        // matched so a destroyed instance is not called back.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnPetChangeListener);
        GameEventDispatcher.addListener("OnMailCountChangeEvent", OnMessageCountChange);
		Invoke("InitAd",0.5f);
		Debug.Log("isshowRedeemBtn: " + DataController.isshowRedeemBtn);
		//目前测试全通过
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			RedeemCodeBtn.SetActive(true);
		}
		else {
			RedeemCodeBtn.SetActive(DataController.isshowRedeemBtn);
		}
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnPetChangeListener);
        GameEventDispatcher.removeListener("OnMailCountChangeEvent", OnMessageCountChange);
    }

    private void InitAd()
    {
        //初始化运营商SDK
        AldeniaManager.instance.aldeniaSDK.showInitAd();
		SDKManager.instance.sdkInstance.ShowAD();
        //第一次进入游戏不调用
        if (!LTUIInterface.instance.IsFirstEnterGame)
        {
            PaymentManager.instance.paymentSdk.InitOperator();
            Debug.Log("初始化运营商SDK--mainUI");

            //没网时显示每日登录
            if (!PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                UIManager.instance.ShowPanel("DailyLoginPanel");
            }

            //安智初始化录像
            if (GameDataManager.getCurrentChannel() == GameChannel.AnZhi360)
            {
                PaymentManager.instance.paymentSdk.InitPlayRec();
                Debug.Log("初始化视频录制rolesUI");
            }

            //显示360插屏广告
            if (GameDataManager.getCurrentChannel() == GameChannel.QiHu360)
            {
                SDKManager.instance.sdkInstance.ShowInterstitialAd(true);
                Debug.Log("显示插屏广告 -- mainUI");
            }

        }


        
    }

    public void OnMessageCountChange(object sender, GameEvent evt)
    {
        RefreshMessage();
    }

    void Start()
    {
		Debug.LogError("BgTexture.drawingDimensions.x=="+BgTexture.width+"Screen.width:"+Screen.width);
		
        // OnSoundButtonClick flips both MusicManager and LTUIInterface.IsMute, so the two stay in
        // step when sound starts off.
        if (!MusicManager.instance.isShowMusic)
        {
            OnSoundButtonClick();
        }
        DevieceLogManager.instance.SendFinish();

        Time.timeScale = 1;
        // CheckAd runs once per component from Start, while SelfOnEnable runs on every Show.
        CheckAd();
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel("MainPanel", 0);
		Debug.LogError("屏幕高度："+Screen.height);
        // Setup is called explicitly after ShowPanel rather than from OnEnable; it needs instance
        // to have been set in Awake.
        instance.SelfOnEnable();

    
		
    }
    private void SelfOnEnable()
    {
		//刷新登录按钮
		CheckLoginBtn();
        if (GameDataManager.getCurrentChannel() == GameChannel.QiHu360)
        {
            SDKManager.instance.sdkInstance.ShowBannerAd(true);
            Debug.Log("显示banner广告 -- mainUI");
        }

		Debug.Log("channel is" + GameDataManager.getCurrentChannel());
        //记录当前游戏模式()
        GameDataManager.setVal(G_DataType.CurrentGameModel, 0);


        musicButton.normalSprite = MusicManager.instance.IsMusicOn ? "fm_youyin" : "fm_jingyin";
        setupPanel.SetActive(false);
        // When the payment or other SDK object is null, the related button is hidden instead of
        // queried.
        if (PaymentManager.instance.paymentSdk != null)
        {
            moreGameBtn.SetActive(PaymentManager.instance.paymentSdk.haveMoreGame());
        }
        else
        {
            moreGameBtn.SetActive(false);
        }

        //CM运营商不显示更多活动
        if (AldeniaManager.instance.aldeniaSDK != null)
        {
            newActivityBtn.SetActive(!AldeniaManager.instance.aldeniaSDK.IsCM());
        }
        else
        {
            newActivityBtn.SetActive(false);
        }

        //企鹅渠道不显示更多活动
        if (qhDiscount != null)
        {
            qhDiscount.SetActive(false);
        }

        if (tencentLogin != null)
        {
            //企鹅渠道显示登录按钮
            tencentLogin.SetActive(GameDataManager.getVali(G_DataType.TencentID) == 1);
        }

        // The return value of ShowInitBanner(true) sets the layout: when true, both areas move
        // down 50 units, otherwise they return to the origin, so each Show resets the position.
        if (SDKManager.instance.sdkInstance.ShowInitBanner(true)) {
			setArea.localPosition = new Vector3(0,-50,0);
			closeArea.localPosition = new Vector3(0, -50,0);
		}
		else
        {
			setArea.localPosition = Vector3.zero;
			closeArea.localPosition = Vector3.zero;
		}


        if (AldeniaManager.instance.aldeniaSDK.isPPS())
        {
            QBSprite.spriteName = "";
        }
        else if (AldeniaManager.instance.aldeniaSDK.is4399())
        {
            QBSprite.spriteName = "";
        }

        // Server parameters default to 0, so the QB button and the lottery stay hidden unless the
        // server sends 1.
        QBBtn.SetActive(ServerData.GetIntParam("isOpenRoleBtn", 0) == 1);


        RefreshNewActivityBtn();
        RefreshMessage();
        StartCoroutine("ShowLogoFlash");

        //幸运转盘开关
        rlNewLottery.SetActive(ServerData.GetIntParam("RandomControl", 0) == 1);

        LTUIInterface.instance.UIOpenPageId(7);

        // Snow shows only when MonsterTypeManager exists and asks for it; otherwise both the
        // effect and the spine object are hidden.
        if (MonsterTypeManager.instance != null && MonsterTypeManager.instance.ShowSnowEffect)
        {
            SnowEffect.SetActive(true);
            StartCoroutine("coverSnow");
        }
        else {
            SnowEffect.SetActive(false);
            SnowAni.gameObject.SetActive(false);
        }

        //签到界面
        if (SignInManager.instance.CanSignInNow())
        {
            if (GameDataManager.getActivityId() == ActivityIdD.Activity_Christmas)
                UISignInPanelChristmas.Show(2600);
            else
            UISignInPanel.Show(true, false, 2600);
        }

        DownloadPetsBtn.SetActive(false);

		DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.主界面);
		ShowGiftsBoxManager.Instance.TryShow(ShowGiftsPushPageId.主界面);

        // iOS takes its own video path; Android and the editor play only when the ad switch
        // reports open.
        if (DataController.IsIos)
        {
            //播放一次免费视频
            IosFreeVideoManager.PlayVideo(IosVideoType.StartGame);
        }
        else if (Application.platform == RuntimePlatform.Android || Application.isEditor)
        {
            //播放一次免费视频
            if (GMGSDKAssist.isAds_ADOpen())
            {
                GMGSDKAssist.AndroidPlayVideo((int)IosVideoType.StartGame);
            }
        }
        CheckIosHandle();
    }

    IEnumerator coverSnow()
    {
        // The animation is chosen one frame after SnowEffect is activated; Range(0, 100) gives 0
        // to 99, so values below 50 make "xue1" and "xue2" equally likely.
        yield return null;
        int ran = UnityEngine.Random.Range(0, 100);
           
        SnowAni.AnimationName = ran < 50 ? "xue1": "xue2";
    }

    private void RefreshNewActivityBtn()
    {
        if (newActivityBtn != null)
        {
            // The callback can only turn the button on, when result is true and the sprite still
            // exists; otherwise the button keeps the state set in SelfOnEnable.
            AldeniaManager.instance.aldeniaSDK.RegisterActLogo(newActivitySprite, true, result =>
            {
                if (result && newActivitySprite != null)
                    newActivityBtn.SetActive(true);
            });
        }
        // This runs outside the null check above and needs newActivitySprite to have a
        // mainTexture.
        newActivitySprite.mainTexture.anisoLevel = 3;
        newActivitySprite.mainTexture.filterMode = FilterMode.Trilinear;
    }

	public void HideqihuLoginBtn()
	{
	}
    private void RefreshMessage()
    {
        // A count of 0 hides the badge; any other count is shown as its number, e.g. 3 shows "3".
        curMessageCount = AldeniaManager.instance.aldeniaSDK.getUnReadMailNum();
        if (curMessageCount == 0)
        {
            messageNum.gameObject.SetActive(false);
        }
        else
        {
            messageNum.gameObject.SetActive(true);
            messageNum.text = string.Format("{0}", curMessageCount);
        }
        Debug.Log("refresh change  now is  "+ curMessageCount);
    }

    public void OnMessageClick()
    {
		if (!isToogleOn)
		{
			ShowTip();
		}
		else
		{
			MusicManager.instance.PlayBtnClick();
			AldeniaManager.instance.aldeniaSDK.showMailDialogT("normal");
		}
    }


	public void Login()
	{
		MusicManager.instance.PlayBtnClick();
		SDKManager.instance.sdkInstance.Login();
	}
    public void OpenQBActivity()
    {
        AldeniaManager.instance.aldeniaSDK.openOldRank("", "role");
    }

    public void OpenDiscount()
    {
        SDKManager.instance.sdkInstance.ShowChargePage();
    }

    public void ShowLottery()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "主界面", "幸运转盘按钮", "");
        LotteryModuleManager.Instance.Show();
    }

    IEnumerator ShowLogoFlash()
    {
        yield return null;
    }

    private void CheckAd()
    {
        // Only the first entry is used and it is matched by substring: "VIP" may open the VIP
        // panel, "PetGift" may open the gift panel, and anything else goes to JumpIntoGameType.
        if (ServerData.initAddPages != null && ServerData.initAddPages.Count > 0)
        {
            string adPos = ServerData.initAddPages[0];
            if (adPos.Contains("VIP"))
            {
                var item = ItemManager.instance.GetItem(ItemID.Card);
                // The VIP panel opens when no card is owned or its level is below 3, e.g. count 1
                // and level 2 opens it.
                if (item.Count <= 0 || item.Level < 3)
                {
                    UI_VIPShowPanel.Show();
                }
            }
            else if (adPos.Contains("PetGift"))
            {
                if (checkShouldShowPetGift())
                {
                    UIManager.instance.ShowPanel("GifPanel");
                }
            }
            else
            {
                AldeniaManager.instance.aldeniaSDK.JumpIntoGameType(adPos);
            }
        }
    }

    public void StartGame(UnityEngine.Object ob)
    {
		if (!isToogleOn)
		{
			ShowTip();
		}
		else
		{
			MusicManager.instance.TurnVolumeDown();
			MusicManager.instance.PlayBtnClick();
			SDKManager.instance.sdkInstance.ShowInitBanner(false);
			// Characters from index 10 onward are parsed as the mode id, so the clicked object's
			// name must have digits after its tenth character, or Substring or int.Parse throws.
			int modelId = int.Parse(ob.name.Substring(10));
			GameDataManager.setVal(G_DataType.CurrentGameModel, modelId);
			// The mode is kept both as an int in GameDataManager and as a GameModel in
			// LTUIInterface.
			LTUIInterface.instance.gameModel = (GameModel)modelId;
			UIManager.instance.HidePanel("MainPanel", false);

			//点击开始的动作
			GameObject.Find("Start").SendMessage("ZoomIn");
			//显示优惠界面
			LTUIInterface.instance.OpenQhDiscountPage(1);
			//第一次进入关卡显示推送界面
			Invoke("ShowPushPanel", 1.2f);
		}
    }

    private void ShowPushPanel()
    {
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        SDKManager.instance.sdkInstance.ExitGame();        
    }

    public void ShowActivity()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("ActivityPanel");
    }

    public void OnGiftBox()
    {
        MusicManager.instance.PlayGiftBag();
        UIManager.instance.ShowPanel("GifPanel");
    }

	public void OnclickUserPrivacy()
	{
	  Debug.LogError("2222222");
        UserAgent.UserJumpAPI.jumpUserprivacyPage();
    }
	public void OnclickUserServer()
	{
	  Debug.LogError("11111");
	    UserAgent.UserJumpAPI.jumpUserServerPage();
    }

    void RefreshPetGift()
    {

    }

    private bool checkShouldShowPetGift()
    {
        // This checks four consecutive ItemID values starting at Freezing and returns true at the
        // first one with a count of 0 or less.
        for (int i = 0; i < 4; i++)
        {
            ItemID petId = ItemID.Freezing + i;
            var item = ItemManager.instance.GetItem(petId);
            if (item.Count <= 0)
            {
                return true;
            }
        }
        return false;
    }

    public void OpenKefu()
    {
        MusicManager.instance.PlayBtnClick();
        KefuUI.Show();
    }

    public void OnSetupButtonClick()
    {

		if (!isToogleOn)
		{
			ShowTip();
		}
		else
		{
			MusicManager.instance.PlayBtnClick();
			if (setupPanel.activeSelf)
				setupPanel.SetActive(false);
			else
				setupPanel.SetActive(true);
		}
    }

    public void OnSoundButtonClick()
    {
        MusicManager.instance.Toogle();
        // IsMute is flipped alongside MusicManager's toggle, and the button sprite then follows
        // IsMusicOn.
        LTUIInterface.instance.IsMute = !LTUIInterface.instance.IsMute;
        musicButton.normalSprite = MusicManager.instance.IsMusicOn ? "fm_youyin" : "fm_jingyin";
    }

    public void OnHelpButtonClick()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("HelpPanel");
    }

    public void OnAboutButtonClick()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("AboutPanel");
    }

    public void OnMoreGameButtonClick()
    {
        MusicManager.instance.PlayBtnClick();
        PaymentManager.instance.paymentSdk.startMoreGame();
    }

    public void GetNewActivity()
    {
		if (!isToogleOn)
		{
			ShowTip();
		}
		else
		{
			MusicManager.instance.PlayBtnClick();
			if (AldeniaManager.instance.aldeniaSDK.showActivityPage(false) == false)
			{
				UIManager.instance.showAlertTip("当前暂无活动");
			}
		}
	}

    public void ShowDifficultChoice()
    {
        MusicManager.instance.PlayBtnClick();
        DifficultyChoice.Show(OpenEggFrom.none);
    }

    public void OnPet()
    {
        UIManager.instance.ShowPanel(PetUI.Name);
    }

    public void OnVIP()
    {
		if (!isToogleOn)
		{
			ShowTip();
		}
		else
			UI_VIPShowPanel.Show();
    }

    public void OnPetChangeListener(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        Item item = ItemManager.instance.GetItem(e.itemId);
        // Only pet-tagged items lead to RefreshPetGift.
        if (item.tag == "pet")
        {
            RefreshPetGift();
        }
    }

    public void PlayWin()
    {
        MusicManager.instance.PlayWin();
    }

    [ContextMenu("显示翻牌")]
    public void ShowCardUI()
    {
        UIManager.instance.ShowPanel("CardChoosePanel");
    }

    public void ShowKefu()
    {
        MusicManager.instance.PlayBtnClick();
        KefuUI.Show();
    }

    public void ShowInputCode()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("InputCodeView");
    }

    public void ShowSignInPanel()
    {
		if (!isToogleOn)
		{
			ShowTip();
		}
		else
		{
			AldeniaManager.instance.logSender.SendPageLog(false, "主界面", "打开签到界面按钮", "");
			UISignInPanel.Show(false, true);
		}
    }

    public void ShowDownloadTips()
    {
        string text = "是否下载宠物包，\n获得全部游戏体验！";
        // NoticeUI passes the player's choice to DownloadPets; only true goes on to the download.
        NoticeUI.Show(text, DownloadPets);
    }

    public void DownloadPets(bool result)
    {
        if (result)
            checkUnloadPet();
    }

    private void checkUnloadPet()
    {
        // When offline, only an alert is shown and no download starts.
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("网络未连接");
        }
        else
            StartCoroutine("loadAllPets");
    }

    IEnumerator loadAllPets()
    {
        int startId = (int)ItemID.Sally;
        int petCount = PetManager.SharedPetManager().GetPetCount();
        // Ids run upward from Sally while not every pet is loaded and the id is below 31 plus the
        // pet count. Each unloaded id shows DownloadPetUI and waits for PetModelManager's
        // LoadPetAsset coroutine, so downloads happen one at a time.
        while (!PetModelManager.SharedPetModelManager().IsAllPetLoaded() && startId < (31 + petCount))
        {
            //如果还没下载,弹出下载界面，并开始下载
            if (!PetModelManager.SharedPetModelManager().IsLoadPetModel(startId))
            {

                //弹出下载界面
                DownloadPetUI.Show(startId);
                yield return PetModelManager.SharedPetModelManager().StartCoroutine("LoadPetAsset", startId);
            }
            startId++;
        }

        // The download button stays visible only if some pet is still unloaded.
        DownloadPetsBtn.SetActive(!PetModelManager.SharedPetModelManager().IsAllPetLoaded());
    }

    private void CheckIosHandle()
    {
        // Exactly one of the two buttons is active: recover on iOS, close everywhere else.
        if (DataController.IsIos)        
        {
            objCloseBtn.SetActive(false);
            objRecoverBtn.SetActive(true);
        }
        else
        {
            objRecoverBtn.SetActive(false);
            objCloseBtn.SetActive(true);
        }
    }

    public void OnClickRecoverBtn()
    {
    }

    public void CheckLoginBtn()
    {
		// Both login buttons are hidden first; at most one is shown, for the matching channel,
		// while login has not yet succeeded.
		objQihooLoginBtn.SetActive(false);
		objAnZhiLoginBtn.SetActive(false);
		if (GameDataManager.getCurrentChannel() == GameChannel.Qihoo && DataController.s_Is_LoginSuccess == false)
		{
			objQihooLoginBtn.SetActive(true);
		}
		else if (GameDataManager.getCurrentChannel() == GameChannel.AnZhi && DataController.s_Is_LoginSuccess == false)
		{
			objAnZhiLoginBtn.SetActive(true);
		}
    }

    public void OnClickLoginBtn()
    {
        MusicManager.instance.PlayBtnClick();
        SDKManager.instance.sdkInstance.Login();
    }

}
