/*
 * Bridges the game to a native Android SDK class, held in mJavaClass, and to HTTP requests made
 * from the editor. Most requests pass the Java side the name of a method on this object to reply
 * to, such as onGotPackageListData or IsNameOK, and that method parses the reply. Editor builds
 * use coroutines or fixed sample strings instead. The bridge is created once, in Awake or initAPI,
 * and initSDK must run before the channel checks and the package-list fetch. The package-list
 * reply fills ServerData and GameDataManager and then raises OnGotPackageListData. Each pending
 * request keeps its callback in one field, so a new request replaces the callback of any
 * unanswered one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;
using System.IO;
using MiniJSON;

public class AldeniaSDK : MonoBehaviour {
    /// <summary>
    /// Passed to the native init call, sent in every editor test form, and stored as
    /// G_DataType.AppID by initSDK.
    /// </summary>
    public int appId = 0;
    public string testParamKey = "";
    public string testParamValue ="" ;
    /// <summary>
    /// Fixed user id sent with editor requests and with the editor rank page, in place of a real
    /// account.
    /// </summary>
    int testUID = 139843680;
    /// <summary>
    /// Becomes true only after a package-list reply whose status is above zero, and is never reset
    /// here.
    /// </summary>
    public bool isSDKInitialized = false;

	/// <summary>
	/// Fixed reply that initLogFlag hands to its callback in the editor, where no native SDK
	/// answers.
	/// </summary>
	private string initStr_editor = "{\"status\":1,\"data\":[1,1,1,1,1,1,1]}";
	public string startTime = "";

	/// <summary>
	/// Keeps its placeholder text until getUid or onGotUid stores a value from the native side.
	/// </summary>
	public string uid = "获取失败";
	/// <summary>
	/// Channel id cache filled lazily by getChannelID. An empty value means it has not been fetched
	/// yet.
	/// </summary>
	public string chanelId = "";

	/// <summary>
	/// The logo target, fit flag and callback come from RegisterActLogo. mTexLogoRes comes from
	/// LoadImg. Either call may come first, and each one checks whether the other has already run.
	/// </summary>
	UITexture texActLogo;
	bool isAutoFitActLogo;
	CallBack_Void_B OnActLogoLoadResult;
	private Texture2D mTexLogoRes;

	/// <summary>
	/// Builds the form fields shared by the editor HTTP requests. chanelId is read at call time, so
	/// it may still be empty.
	/// </summary>
	WWWForm GetBaseTestParam(){
		WWWForm form = new WWWForm();
		form.AddField("app_id",appId);
		form.AddField("uid",testUID);
        form.AddField("channel_id", chanelId);
		return form;

	}


	/// <summary>
	/// If LoadImg already produced a texture, it is applied and reported at once. Otherwise the
	/// target and callback are only stored, and LoadImg applies them when it finishes. The texture
	/// argument must not be null once a texture is loaded, because it is dereferenced straight
	/// away.
	/// </summary>
	public void RegisterActLogo(UITexture texture,bool autoFit,CallBack_Void_B onLoadResult){
		texActLogo = texture;
		isAutoFitActLogo = autoFit;
		OnActLogoLoadResult = onLoadResult;
		if(mTexLogoRes != null){
			texActLogo.mainTexture = mTexLogoRes;
			if(isAutoFitActLogo){
				texActLogo.MakePixelPerfect();
			}


			if(OnActLogoLoadResult!=null){
				OnActLogoLoadResult(true);
			}
		}
	}

	/// <summary>
	/// Stays null outside Android or when PaymentManager has useGamecenter off. Each native call in
	/// this class checks it first, so null acts as having no SDK.
	/// </summary>
	private AndroidJavaClass mJavaClass;


	/// <summary>
	/// Creates the bridge as early as possible. initAPI repeats the same guarded block, so initAPIT
	/// runs only once while mJavaClass stays set.
	/// </summary>
	void Awake(){
		
		if (mJavaClass == null && PaymentManager.instance.useGamecenter && Application.platform==RuntimePlatform.Android) {
			mJavaClass = new AndroidJavaClass ("com.dorteza.gamecenter.sdk.offline.api.SdkAPI");
			Debug.Log ("Awake mJavaClass:" + mJavaClass);

			// The Unity player activity is passed as the context of the native init call. Both
			// Java references are disposed when the using blocks end.
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					Debug.Log ("Awake initAPIT start--V2");
					mJavaClass.CallStatic ("initAPIT", jo,appId,"");
					Debug.Log ("Awake InitSDK Successed-V2");
				}
			}
		}
		
	}

	/// <summary>
	/// The order matters. initAPI resolves the channel before SetIsForceValidateUIChannel reads
	/// IsForceValidateUIChannel, which checks the channel id. After that the package-list fetch
	/// starts, and its reply arrives later in onGotPackageListData.
	/// </summary>
	public void initSDK(){

		//新增步骤日志
		GameDataManager.setVal (G_DataType.AppID, appId);
		DevieceLogManager.instance.sendStepLog(6);
		// Adds a CheckLUG only when no instance exists yet, so calling initSDK again does not
		// stack components.
		if(CheckLUG.instance == null){
			this.gameObject.AddComponent<CheckLUG>();
		}

		initAPI ();

		PaymentManager.SetIsForceValidateUIChannel(this.IsForceValidateUIChannel);
		//新增步骤日志
		DevieceLogManager.instance.sendStepLog(7);
		getPackageListData ();
		SDKUIController.Initialize();



		//初始化 日志收集
		try{
			GameObject logCollect_ObjInstance = new GameObject("LogCollection");
			UILogCollect uiLogCollect = logCollect_ObjInstance.AddComponent<UILogCollect>();
			// A sender is attached only for the new SDK. onGotPackageListData detaches it again
			// when the logCollect parameter is false.
			if(uiLogCollect!=null && LogPageManager.isNewSDK){
				uiLogCollect.SetSender((data)=>{
					recordErrorLog(data);
				});
			}
			// Keeps the collector object alive across scene loads.
			GameObject.DontDestroyOnLoad(logCollect_ObjInstance);
		}catch{

		}
	}

	void recordErrorLog(string msg){
	}

    /// <summary>
    /// Ensures the bridge exists, initializes SDKManager, then maps the channel id to a
    /// GameChannel. The if/else chain stops at the first match, checked in the order CMMM, CM, CU,
    /// CX. When none match, the current channel is left unchanged.
    /// </summary>
    private void initAPI()
    {

        Debug.Log("initAPI-V2");
        if (Application.platform != RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            chanelId = "";
        }

        if (mJavaClass == null && PaymentManager.instance.useGamecenter && Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.SdkAPI");
            Debug.Log("mJavaClass:"+mJavaClass);

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    Debug.Log("initAPIT start--V2");
                    mJavaClass.CallStatic("initAPIT", jo,appId,"");
                    Debug.Log("InitSDK Successed-V2");
                }
            }
        }
        SDKManager.Instance.Initialize();

        // Each Is* check calls getChannelID. The first call fills the chanelId cache from the
        // native side, and later calls reuse it.
        if (IsCMMM())
        {
            GameDataManager.setCurrentChannel(GameChannel.CMMM);
        }
        else if (IsCM())
        {
            GameDataManager.setCurrentChannel(GameChannel.CM);
        }
        else if (IsCU())
        {
            GameDataManager.setCurrentChannel(GameChannel.CU);
        }
        else if (IsCX())
        {
            GameDataManager.setCurrentChannel(GameChannel.CX);
        }

        GameDataManager.setVal(G_DataType.ChannelID,getChannelID());
        // Default of 1. A later package-list reply can override it through showConfigDialog or
        // isShowCostConfirm.
        GameDataManager.setVal(G_DataType.ChargeConfigShowType, 1);
    }

	public delegate void OnGetServiceData(string data);
	OnGetServiceData initLogFlagCallback;
	/// <summary>
	/// In the editor the callback gets initStr_editor at once. On other platforms it is only stored
	/// until onGotInitLog is called.
	/// </summary>
	public void initLogFlag(OnGetServiceData callback){
		initLogFlagCallback = callback;
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            onGotInitLog(initStr_editor);
        }
	}

	/// <summary>
	/// Calls the stored callback without a null check, so initLogFlag must have set one first.
	/// </summary>
	private void onGotInitLog(string data)
	{
		initLogFlagCallback(data);
	}

    /// <summary>
    /// The backing field is static, so subscribers are shared by every instance and outlive any
    /// single component.
    /// </summary>
    private static CallBack_Void onGotPackageData;
    public static event CallBack_Void OnGotPackageListData {
        add { onGotPackageData += value; }
        remove {onGotPackageData -= value; }
    }


    /// <summary>
    /// Handles the package-list reply from the native side or from the editor coroutine. An empty
    /// reply returns right after step log 8, with no event. A reply that parses is checked for
    /// status, its raw text is stored, and then drop tables, lottery odds, the param block, charge
    /// settings and distance values are applied in turn. Last come the event and step log 9. An
    /// exception anywhere skips the rest, including the event, and logs step 10.
    /// </summary>
    void onGotPackageListData(string data)
    {
        DevieceLogManager.instance.sendStepLog(8);
        if (data.Length == 0)
        {
            return;
        }
        try
        {
            Debug.Log("onGotPackageListData:" + data);
            // Json.Deserialize gives null for text that is not a JSON object. Swapping in an empty
            // dictionary makes the status check below fail cleanly.
            Dictionary<string, object> jd = Json.Deserialize( data) as Dictionary<string, object>;
            if(jd == null)
            {
                jd = new Dictionary<string, object>();
            }
            SDKUtils.Print(jd);
            // Example: status 1 continues. Status 0, or a missing status that reads as -1, returns
            // without storing the data or setting isSDKInitialized.
            int status = SDKUtils.GetVal(jd, "status", -1);
            if (status <= 0)
            {
                return;
            }
            isSDKInitialized =  true;
            GameDataManager.setVal(G_DataType.PackageListData, data);


            // Each sub-key is optional. A ServerData table whose key is absent keeps its previous
            // contents.
            Dictionary<string, object> dropList = SDKUtils.GetVal<Dictionary<string,object>>(jd, "dropList", null);
            Debug.Log("dropList:" + dropList);

            if (dropList != null)
            {
                List<object> rate1 = SDKUtils.GetVal<List<object>>(dropList, "rate1", null);

                if (rate1 != null)
                {
                    InitDropTable(ref ServerData.TresureBoxDropTable1, rate1);
                }

                List<object> rate2 = SDKUtils.GetVal<List<object>>(dropList, "rate2", null);
                if (rate2 != null)
                {
                    InitDropTable(ref ServerData.TresureBoxDropTable2, rate2);
                }

                List<object> rate3 = SDKUtils.GetVal<List<object>>(dropList, "rate3", null);
                if (rate3 != null)
                {
                    InitDropTable(ref ServerData.TresureBoxDropTable3, rate3);
                }

                List<object> level = SDKUtils.GetVal<List<object>>(dropList, "level", null);
                if (level != null)
                {
                    InitTresureBoxNumTable(ref ServerData.TresureBoxNumTable, level);
                }

                List<object> items = SDKUtils.GetVal<List<object>>(dropList, "items", null);
                if (items != null)
                {
                    InitTresureBoxItemsTable(ref ServerData.TresureBoxItemTable, items);
                }
            }

            if (jd.ContainsKey("probability"))
            {
                List<object> probJsonData = null; 
                probJsonData = SDKUtils.GetVal<List<object>>(jd, "probability",probJsonData);
                InitLottryProbebility(ref ServerData.lotteryProperties, probJsonData);
            }

            if (jd.ContainsKey("param"))
            {
                // The param block runs only when "param" exists, and everything inside it needs
                // param to be a JSON object.
                Dictionary<string, object > param = SDKUtils.GetVal<Dictionary<string,object>>(jd,"param" , null);

                // In the Windows editor, testParamKey injects a value before ParseParam runs, so
                // the override also reaches ServerData.Dynamicparams.
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    if (!string.IsNullOrEmpty(testParamKey))
                    {
                        param[testParamKey] = testParamValue;
                    }
                }

                // Copies every parameter into ServerData.Dynamicparams before the specific keys
                // below are handled.
                ParseParam(param);

                //强制Crash
                if (jd.ContainsKey("kill"))
                {
                    mJavaClass = null;
					PaymentManager.instance = null;
					int zero = 0;
					int crash = 5/zero;
                }

                // A new charge config name is applied only if FileUtil.HasCfg confirms the file
                // exists. Otherwise the previous file stays in use.
                if (param.ContainsKey("itemChargeCfg"))
                {
                    string itemChargeCfg = SDKUtils.GetVal(param, "itemChargeCfg", "");
                    if (!string.IsNullOrEmpty(itemChargeCfg))
                    {
                        if (FileUtil.HasCfg(itemChargeCfg))
                        {
                            PaymentManager.instance.chargesForItemFileName = itemChargeCfg;
                            PaymentManager.instance.ChargesForItemsConfigLoadResult();
                        }
                    }
                }

                if (param.ContainsKey("payShowCfg"))
                {
                    string payShowCfg = SDKUtils.GetVal(param, "payShowCfg", "");
                    if (!string.IsNullOrEmpty(payShowCfg))
                    {
                        if (FileUtil.HasCfg(payShowCfg))
                        {
                            PayConfigManager.Pay_Config_File_Name = payShowCfg;
                            PayConfigManager.Initialize();
                        }
                    }
                }

                // Stored as given. A value that GetVal cannot read falls back to its default of
                // -1.
                if (param.ContainsKey("skipPropPage"))
                {
                    int val = SDKUtils.GetVal(param, "skipPropPage",-1);
                    GameDataManager.setVal(G_DataType.SkipItemPage,val);
                }

                // Normalised to a flag: any positive value stores 1, and zero, negative or
                // unreadable values store 0.
                if (param.ContainsKey("closeGiftConfirm"))
                {
                    int skip = SDKUtils.GetVal(param, "closeGiftConfirm",-1);
                    if(skip > 0){
                        GameDataManager.setVal(G_DataType.SkipGiftConfirm,1);
                    }
                    else{
                        GameDataManager.setVal(G_DataType.SkipGiftConfirm,0);
                    }
                }

                // Each key is stored as a plain integer. Keys that are missing or not numeric
                // leave the old value untouched.
                CheckParam10("pushType",G_DataType.PushType,param);
                CheckParam10("advanceButtonPosition",G_DataType.AdvanceButtonPosition,param);
                CheckParam10("OpenGiftReward",G_DataType.OPENGIFT_REWARD,param);
                CheckParam10("VipBtnShowAsCollection",G_DataType.VIPBTNSHOWASCOLLECTION, param);

                // showConfigDialog takes priority, and isShowCostConfirm is read only when it is
                // absent. Example: showConfigDialog 0 with isShowCostConfirm 1 stores -1. With
                // neither key present, the 1 set in initAPI stays.
                if (param.ContainsKey("showConfigDialog"))
                {
                    int val = SDKUtils.GetVal(param, "showConfigDialog",0);
                    if (val > 0)
                    {
                        GameDataManager.setVal(G_DataType.ChargeConfigShowType,1);
                    }
                    else
                    {
                        GameDataManager.setVal(G_DataType.ChargeConfigShowType,-1);
                    }
                }
                else if (param.ContainsKey("isShowCostConfirm"))
                {
                    int val = SDKUtils.GetVal(param, "isShowCostConfirm", 0);
                    if (val > 0)
                    {
                        GameDataManager.setVal(G_DataType.ChargeConfigShowType,1);
                    }
                    else
                    {
                        GameDataManager.setVal(G_DataType.ChargeConfigShowType,-1);
                    }
                }

                // Always written, as an empty string when the key is missing, so a value from an
                // earlier session does not carry over.
                if (param.ContainsKey("deviceLog"))
                {
                    PlayerUtils.Save("device_log",param["deviceLog"].ToString());
                }
                else
                {
                    PlayerUtils.Save("device_log","");
                }

                // int.TryParse sets its output to 0 on failure, so an unreadable value such as
                // "abc" saves 0, not -1.
                if (param.ContainsKey("appLog"))
                {
                    string val = SDKUtils.GetVal(param, "appLog","");
                    int intVal = -1;
                    int.TryParse(val, out intVal);
                    PlayerUtils.Save("appLog",intVal);
                }

                // Replaces the list each time. Example: "home_shop" gives ["home","shop"], and an
                // empty string gives one empty entry.
                if (param.ContainsKey("adPages")) //设置强制显示 广告页的页面名称   
                {
                    string adpages = param["adPages"].ToString();
                    string[] pages = adpages.Split('_');
                    int length = pages.Length;
                    ServerData.initAddPages = new List<string>();
                    for (int i = 0; i < length; i++)
                    {
                        ServerData.initAddPages.Add(pages[i]);
                    }
                }

                // Only positive versions are stored and trigger ConfigUpdateManager to initialize
                // again. Zero, negative or non-numeric values are ignored.
                if (param.ContainsKey("configVerV2")) //配表版本发生变化
                {
                    int cVer = 0;
                    if (int.TryParse(param["configVerV2"].ToString(), out cVer))
                    {
                        if (cVer > 0)
                        {
                            GameDataManager.setVal(G_DataType.ConfigVersion, cVer);
                            if (ConfigUpdateManager.instance != null)
                            {
                                ConfigUpdateManager.instance.Initialize();
                            }
                        }
                    }
                }

                if (param.ContainsKey("openActivity")) //开关活动界面
                {
                    int val = 0;
                    if (int.TryParse(param["openActivity"].ToString(), out val))
                    {
                        GameDataManager.setVal(G_DataType.OpenActivityPage, val);
                    }
                }

                if (param.ContainsKey("channelIcon")) //开关运营商图标
                {
                    int val = 0;
                    if (int.TryParse(param["channelIcon"].ToString(), out val))
                    {
                        GameDataManager.setVal(G_DataType.ChannelIcon, val);
                    }
                }

                // Level ids are appended to any list already present, and the list is created on
                // first use. Example: "3_5_x" adds 3 and 5 and skips x.
                if (param.ContainsKey("autoShowPayInLevels"))
                {
                    string val = param["autoShowPayInLevels"].ToString();
                    string[] vals = val.Split('_');

                    int length = vals.Length;
                    for (int i = 0; i < length; i++)
                    {
                        int levelInt = -1;
                        if (int.TryParse(vals[i], out levelInt))
                        {
                            if (ServerData.autoPayPropLevelIds == null)
                            {
                                ServerData.autoPayPropLevelIds = new List<int>();
                            }
                            ServerData.autoPayPropLevelIds.Add(levelInt);
                        }
                    }
                }
            }

            // The first element sets the resurrect gift type and the second its percentage rate,
            // both used by ShowBuyTipUI. A short or missing list throws inside the inner try,
            // which keeps whatever was already parsed.
            if(jd.ContainsKey("charge")){
                try{
                    List<object> objs = jd["charge"] as List<object>;
                    int.TryParse(objs[0].ToString(),out ServerData.showResurrectGiftType);
                    int.TryParse(objs[1].ToString(),out ServerData.showResurrectGiftRate);
                }catch{
                }
            }

            // A missing key gives "", and TryParse then writes 0. Because 0 passes the >= 0 check,
            // an absent cardMinDis stores 0. Only negative numbers skip the store. The same holds
            // for the next three values.
            int ival = -1;
            string sval = SDKUtils.GetVal(jd, "cardMinDis", "");

            int.TryParse(sval, out ival);
            if (ival >= 0)
            {
                GameDataManager.setVal(G_DataType.CardMinDistance, ival);
            }
            ival = -1;

            string val2 = SDKUtils.GetVal(jd, "cardMaxDis", "");
            int.TryParse(val2, out ival);
            if (ival >= 0)
            {
                GameDataManager.setVal(G_DataType.CardMaxDistance, ival);
            }
            ival = -1;

            string val3 = SDKUtils.GetVal(jd, "randomCardNum", "");
            int.TryParse(val3, out ival);
            if (ival >= 0)
            {   
                GameDataManager.setVal(G_DataType.CardRandomNum, ival);
            }
            ival = -1;


            string val4 = SDKUtils.GetVal(jd, "petDistance", "");
            int.TryParse(val4, out ival);
            if (ival >= 0)
            {
                GameDataManager.setVal(G_DataType.InitShowPetDistance,ival);
            }
            ival = -1;


            // Only a positive number shows the close button. A missing or unreadable value hides
            // it.
            string val5 = SDKUtils.GetVal(jd, "showResurrectCloseBtn", "");
            int.TryParse(val5, out ival);
            if (ival > 0)
            {
                ServerData.isShowResurrectCloseBtn = true;
            }else{
                ServerData.isShowResurrectCloseBtn = false;
            }


            // Subscribers are told only after every step above has succeeded.
            if (onGotPackageData != null)
            {
                onGotPackageData();
            }

            DevieceLogManager.instance.sendStepLog(9);
            // Log collection stays on unless the logCollect parameter is false, in which case the
            // sender is detached.
            if (UILogCollect.Instance != null && ServerData.GetBoolParam("logCollect", true) == false)
            {
                UILogCollect.Instance.SetSender(null);
            }
        }
        catch (System.Exception e)
        {
            // Any parsing error ends up here, is logged only as step 10, and is otherwise
            // swallowed.
            DevieceLogManager.instance.sendStepLog(10);
        }
        Debug.LogError("onGotPackageData finish");
    }

    /// <summary>
    /// Copies a numeric parameter to GameDataManager unchanged. Missing or non-numeric values are
    /// ignored.
    /// </summary>
    void CheckParam10(string key,G_DataType saveKey,  Dictionary<string, object> data)
    {
        if (data.ContainsKey(key))
        {
            int intVal = -1;
            if (int.TryParse(data[key].ToString(), out intVal))
            {
                GameDataManager.setVal(saveKey, intVal);
            }
        }
    }

    /// <summary>
    /// Stores the inverse of a numeric parameter. Example: "2" stores 0, while "0" and "-1" store
    /// 1. Missing or non-numeric values are ignored.
    /// </summary>
    void CheckParam01(string key, G_DataType saveKey, Dictionary<string, object> data)
    {
        if (data.ContainsKey(key))
        {
            int intVal = -1;
            if (int.TryParse(data[key].ToString(), out intVal))
            {
                if (intVal > 0)
                {
                    GameDataManager.setVal(saveKey, 0);
                }
                else
                {
                    GameDataManager.setVal(saveKey, 1);
                }
            }
        }
    }

	/// <summary>
	/// Replaces the whole jagged array through ref, one row per inner list. Example: [[1,2],[3]]
	/// becomes {{1,2},{3}}. A non-numeric id makes int.Parse throw, which aborts the caller's
	/// processing.
	/// </summary>
	void InitDropTable(ref int[][] dropTable,List<object> rateJsonData)
	{
		dropTable = new int[rateJsonData.Count][];
		for (int i = 0; i < rateJsonData.Count; i++)
		{
			List<object> itemIds = rateJsonData[i] as List<object>;
			int[] itemIntIds = new int[itemIds.Count];
			string d = itemIntIds.Length + "";
			for (int j = 0; j < itemIntIds.Length; j++)
			{
				itemIntIds[j] = int.Parse(itemIds[j].ToString());
				d = d + "_" + itemIntIds[j];
			}
			dropTable[i] = itemIntIds;
		}
	}

	/// <summary>
	/// Each entry is "id_count". Example: "1101_3" clones item 1101 with a count of 3, while "1101"
	/// alone or an id of 0 gives a count of 0. An empty entry leaves its slot null. TryParse resets
	/// num and count on each entry, so values do not carry over between entries.
	/// </summary>
	void InitTresureBoxItemsTable(ref Item[] items, List<object> itemsJsonData)
    {
        string val = itemsJsonData.Count + "";
        items = new Item[itemsJsonData.Count];

        int num = 0;
        int count = 0;
        for (int i = 0; i < itemsJsonData.Count; i++)
        {
            string item = itemsJsonData[i].ToString();
            if (string.IsNullOrEmpty(item))
            {
                continue;
            }
            string[] valSplit = item.Split('_');
            int.TryParse(valSplit[0], out num);

            if (num == 0 || valSplit.Length <= 1)
            {
                count = 0;
            }
            else
            {
                int.TryParse(valSplit[1], out count);
            }
			Item item2 = ItemManager.instance.CloneItem(num, 0);
            item2.Count = count;
            items[i] = item2;
        }
    }

    /// <summary>
    /// Replaces the box-count table with one integer per level entry. int.Parse throws on
    /// non-numeric values.
    /// </summary>
    void InitTresureBoxNumTable(ref int[] ret, List<object> levelJsonData)
    {
        ret = new int[levelJsonData.Count];
        for (int i = 0; i < levelJsonData.Count; i++)
        {
            ret[i] = int.Parse(levelJsonData[i].ToString());
        }
    }

    /// <summary>
    /// Values are parsed as integers and stored as floats, so "12" becomes 12f, while a decimal
    /// such as "0.5" makes int.Parse throw.
    /// </summary>
    void InitLottryProbebility(ref  float[] properties, List<object> probJsonData)
    {
        int length = probJsonData.Count;
        properties = new float[length];
        for (int i = 0; i < probJsonData.Count; i++)
        {
            properties[i] = int.Parse(probJsonData[i].ToString());
        }
    }

    /// <summary>
    /// Casts LitJson data to IDictionary to test for the key, and returns "" when the key is
    /// absent.
    /// </summary>
    public static string getJsonValue(JsonData json, string key)
    {
        if (((IDictionary)json).Contains(key))
        {
            return json[key].ToString();
        }
        return "";
    }


    /// <summary>
    /// Adds each non-empty key to ServerData.Dynamicparams as a string. Dictionary.Add throws on a
    /// key that is already present, so a second reply carrying the same keys aborts in the caller's
    /// catch. SpecialControl defaults to 1 when absent.
    /// </summary>
    void ParseParam(Dictionary<string, object> json)
    {
        IEnumerator etor = json.Keys.GetEnumerator();
        while (etor.MoveNext())
        {
            string key = etor.Current.ToString();
            if (string.IsNullOrEmpty(key))
            {
                continue;
            }

            string v = json[key].ToString();
            ServerData.Dynamicparams.Add(key,v);
        }

        PaymentSDK.SpecialControlValue = ServerData.GetIntParam("SpecialControl", 1);
    }

    /// <summary>
    /// Returns false for null data and otherwise tests the key through the IDictionary view.
    /// </summary>
    public static bool isJsonHasKey(JsonData json, string key)
    {
        if (json == null)
        {
            return false;
        }
        if (((IDictionary)json).Contains(key))
        {
            return true;
        }
        return false;
    }

    public float[] getLotteryProbebility()
    {
        return ServerData.lotteryProperties;
    }

    /// <summary>
    /// The editor fetches over HTTP. Android asks the native SDK and names onGotPackageListData as
    /// the reply target. Any other platform, or Android without a bridge, fetches nothing, so the
    /// event never fires.
    /// </summary>
    public void getPackageListData()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            StartCoroutine("GetPackageListDataByUrl");
        }
        else if (mJavaClass != null && Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("getPacksListT", "onGotPackageListData");
        }
    }

    IEnumerator GetPackageListDataByUrl()
    {
        WWWForm form = GetBaseTestParam();
        WWW www = new WWW("http://users.example:8100/bigbear/getPacksList/",form);
        yield return www;

        this.gameObject.SendMessage("onGotPackageListData",www.text);

    }

    public void openGameCenter(string key)
	{
    }

    public void openKefu()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("showKefu");
        }
    }

    /// <summary>
    /// Caches the native uid in the uid field. Without a bridge it returns a masked placeholder and
    /// leaves uid unchanged.
    /// </summary>
    public string getUid()
    {
        if (mJavaClass != null)
        {
            
            uid = mJavaClass.CallStatic<string>("getUid");
            return uid;
        }
        else
            return "******";
    }

	/// <summary>
	/// Native reply handler. Empty data keeps the previous uid.
	/// </summary>
	public void onGotUid(string data)
	{
		if (data.Length == 0)
		{
			return;
		}
		Debug.Log("onGotUid:" + data);
		uid = data;
	}

    public void closeCurrentDialog()
    {
	}

    OnGetServiceData getRankDataCallBack;

    /// <summary>
    /// When offline, a note panel is shown and the callback is neither stored nor called. On
    /// Android without a bridge it is answered at once with "". Otherwise the result arrives later
    /// through onGotRankInfo.
    /// </summary>
    public void getGameRank(OnGetServiceData callBack)
    {
        if (!this.IsHaveInternet)
        {
			AldeniaManager.instance.mUIInf.showNotePanel(NOTE_FROM.GET_RANK_DATA,NOTE_REASON.NO_NET,"");
			Debug.Log ("Network Disconnect");
            return;
        }
        getRankDataCallBack = callBack;
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            StartCoroutine("GetRankInfoByUrl");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("getAddRankT");
            if (mJavaClass == null)
            {
                this.onGotRankInfo("");
            }
            else
                mJavaClass.CallStatic("getAddRankT","0","onGotRankInfo");
        }
        else
        {
            StartCoroutine("GetRankInfoByUrl");
        }

    }

    /// <summary>
    /// Calls the stored callback without a null check, so getGameRank must have stored one first.
    /// </summary>
    public void onGotRankInfo(string data)
    {
        getRankDataCallBack(data);
    }

    /// <summary>
    /// Empty replies are dropped. Others go to RankManager, which must exist.
    /// </summary>
    public void onGotBeatRat(string data)
    {
        if (data.Length == 0)
            return;
        Debug.Log("onGotBeatRat:" + data);
        RankManager.instance.onGotBeatOver(data);
    }

    /// <summary>
    /// The editor and non-Android platforms get a fixed sample reply at once. Android with a bridge
    /// asks the native side only when online. In every other case no reply is produced.
    /// </summary>
    public void getBeatRat(int score)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            this.onGotBeatRat("43%_124123");
        }
        else if (mJavaClass != null && Application.platform == RuntimePlatform.Android)
        {
            if (IsHaveInternet)
            {
                Debug.Log("getBeatRat:" + score);
                mJavaClass.CallStatic("getRateT", score + "", "onGotBeatRat");
            }
        }
        else
        {
            this.onGotBeatRat("43%_124123");
        }
    }

    /// <summary>
    /// Both comparisons call getChannelID, which costs one native call at most once the cache is
    /// filled.
    /// </summary>
    public bool getIs360Channel()
    {
        string channelId = getChannelID();
        Debug.Log("getIs360Channel:"+ channelId);
        return getChannelID() == "0000843";
    }

    /// <summary>
    /// getChannelID fills the chanelId field, so comparing the field matches the returned id once
    /// it is known.
    /// </summary>
    public bool isBaiduChannel()
    {
        string channelId = getChannelID();
        if (chanelId == "0001214" || chanelId == "0002150" || chanelId == "0000700")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each channel property below compares the cached id against fixed ids, fetching it first if
    /// needed.
    /// </summary>
    public bool IsOppoChannel {
        get{
            string channelId = getChannelID();
            return channelId == "0002275" || channelId == "0001142";
        }
    }

    public bool IsHuaweiChannel{
        get
        {
            string channelId = getChannelID();
            return channelId == "0000699";
        }
    }

    public bool IsVIVOChannel{
        get{
            string channelId = getChannelID();
            return channelId == "0002427";
        }
    }

    public bool IsAliOS(){
        
            string channelId = getChannelID();
            return channelId == "0002490";
        
    }
		

    /// <summary>
    /// Returns the cached id when it is non-empty. Otherwise it asks the native side. If that also
    /// yields empty or null, or there is no bridge, the cache stays empty and the next call asks
    /// again.
    /// </summary>
    public string getChannelID()
    {       
        if (!string.IsNullOrEmpty(chanelId))
        {
            return chanelId;
        }
        else
        {


            if (mJavaClass != null)
            {
                chanelId = mJavaClass.CallStatic<string>("getChannelId");
            }

            return chanelId;
        }
    }

	/// <summary>
	/// The operator checks below log the id and then compare it against fixed values. IsCX and
	/// isPPS accept any of several ids.
	/// </summary>
	public bool IsCM()
	{
		Debug.Log ("CM : "+getChannelID());
		return getChannelID() == "1000000";
	}

    public bool IsCMMM()
    {
        Debug.Log("MM : " + getChannelID());
        return getChannelID() == "0001582";
    }

    public bool IsCU()
    {
        Debug.Log("CU : " + getChannelID());
        return getChannelID() == "2000000";
    }

    public bool IsCX()
    {
        string channel = getChannelID();
        Debug.Log("CX : " + channel);
        return channel == "3000000" || channel == "0002160";
    }


    public bool is4399(){
		string channel = getChannelID();
		Debug.Log("CX : " + channel);
		return channel == "0001062";
	}


	public bool isPPS(){
		string channel = getChannelID();
		Debug.Log("CX : " + channel);
		return channel == "0002195" || channel == "0002196" || channel == "0002197" || channel == "0002341" || channel == "0002343";
	}

    /// <summary>
    /// True if any of the four operator checks match. Each one logs and reads the channel id.
    /// </summary>
    public bool isOperators()
    {
        return IsCX() || IsCM() || IsCMMM() || IsCU();
    }

    /// <summary>
    /// Does nothing when offline. startTime stays "0" unless the OneBear flag is non-zero, in which
    /// case the stored open date is used. The "distance" field carries the current local timestamp.
    /// Example payload: {"score":120,"startTime":"0","nickname":"wan","distance":"2020-01-01
    /// 10:00:00"}. The payload is sent only when a bridge exists.
    /// </summary>
    public void addRankData(int score)
    {
        if (!this.IsHaveInternet)
            return;

        string time = "0";
        if (GameDataManager.getVali(G_DataType.OneBear, false) != 0)
        {
            time = GameDataManager.getValstr(G_DataType.OpenGameAtDate, false);

            Debug.Log("game start at : " + time);
        }
        string val = "";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["score"] = score;
        dict["startTime"] = time;
        dict["nickname"] = getNickName();
        dict["distance"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        val = Json.Serialize(dict);

        Debug.Log("uploadScore:" + val);

        if (mJavaClass != null)
            mJavaClass.CallStatic("addRankDataT", val,"");
    }






    /// <summary>
    /// Reads the payment SDK's flag, so PaymentManager.instance and its paymentSdk must exist
    /// before any caller checks connectivity.
    /// </summary>
    public bool IsHaveInternet
    {
		get{ return PaymentManager.instance.paymentSdk.isHaveInternet;}
    }
    public AndroidJavaClass GetSDKJavaClass()
    {
        return mJavaClass;
    }

    /// <summary>
    /// Falls back to a fixed default name when there is no bridge.
    /// </summary>
    public string getNickName()
    {
        string nick = "wan";
        if (mJavaClass != null)
            nick = mJavaClass.CallStatic<string>("getNickNameT");
        return nick;
    }

    //检查
    public void IsNameOK(string res)
    {
        Debug.Log("IsNameOK___" + res);
        if (res.Length == 0)
        {
            if (mUpdateNicknameCallback != null)
            {
                mUpdateNicknameCallback(true);
            }
            return;
        }
       
        try{
            Dictionary<string, object> jd = Json.Deserialize( res) as Dictionary<string, object>;
			if(jd.ContainsKey("status") && jd["status"]+""=="0")
			{	
				if (AldeniaManager.instance.mUIInf != null)
				{
                    AldeniaManager.instance.mUIInf.ShowAlertTip("用户名带有敏感词，请重新输入！");
				}

                if (mUpdateNicknameCallback != null)
                {
                    mUpdateNicknameCallback(false);
                }
				return;
			}
        }catch(Exception e){

        }

        if (mUpdateNicknameCallback != null)
        {
            mUpdateNicknameCallback(true);
        }
    }

    /// <summary>
    /// Holds the callback of the latest UpdateNickName call. An earlier pending callback is
    /// overwritten.
    /// </summary>
    CallBack_Void_B mUpdateNicknameCallback;


    /// <summary>
    /// Returns true when a request is sent, in the editor through TestUpdateNickName and on devices
    /// through updateUserT with IsNameOK as the reply target. Returns false when offline, after an
    /// alert, or when there is no bridge. In both false cases the callback is never called.
    /// </summary>
    public bool UpdateNickName(string nickName, string phoneNum, CallBack_Void_B OnUndateNickNameCallBack)
    {
        if (!this.IsHaveInternet)
        {   
            if (AldeniaManager.instance.mUIInf != null)
            {
                AldeniaManager.instance.mUIInf.ShowAlertTip("网络无连接!");
            }
            return false;
        }

        mUpdateNicknameCallback = OnUndateNickNameCallBack;

        if (Application.isEditor)
        {
            tempTestNickname = nickName;
            tempTestPhoneNum = phoneNum;
            StartCoroutine("TestUpdateNickName");
            return true;
        }

        if (mJavaClass != null)
        { 
            mJavaClass.CallStatic("updateUserT", nickName, phoneNum, "IsNameOK");

            return true;
        }
        else
        {

            return false;
        }
    }

    /// <summary>
    /// These carry the arguments into TestUpdateNickName, because starting a coroutine by name
    /// passes no parameters.
    /// </summary>
    string tempTestNickname;
    string tempTestPhoneNum;
    IEnumerator TestUpdateNickName()
    {
        WWWForm form = GetBaseTestParam();
        form.AddField("nickname",tempTestNickname);
        // The phone field is sent only when a number was given.
        if(!string.IsNullOrEmpty(tempTestPhoneNum)){
            form.AddField("phone",tempTestPhoneNum);
        }


        WWW www = new WWW("http://users.example:8100/user/updateUser", form);
        yield return www;

        IsNameOK(www.text);

    }

	CallBack_Void_S onGotLuckyDataResult;
    /// <summary>
    /// Answers with "" straight away without contacting the SDK, so callers always get an empty
    /// result.
    /// </summary>
    public void GetLuckyWheelResult(CallBack_Void_S callback)
    {
        if(callback != null)
        callback("");
    }
    /// <summary>
    /// When set, onGotLuckyDataResult is called exactly once on every path. It gets "" for empty,
    /// unparsed or data-less replies and for exceptions. A reply with data gets that value
    /// serialised again, for example {"data":[1,2]} gives "[1,2]".
    /// </summary>
    private void OnGetLuckyWheelResult(string data)
    {
        try
        {
            if (data.Length == 0)
            {
                if (onGotLuckyDataResult != null)
                {
                    onGotLuckyDataResult("");
                }
                return;
            }

            Debug.Log("OnGetLuckyWheelResult:" + data);
            Dictionary<string, object> jd = Json.Deserialize( data) as Dictionary<string, object>;

            if (jd != null)
            {
                if (jd.ContainsKey("data"))
                {
                    if (onGotLuckyDataResult != null)
                    {
                        object word = jd["data"];
                        onGotLuckyDataResult(Json.Serialize(word));
                    }
                    return;
                }
            }
            if (onGotLuckyDataResult != null)
            {
                onGotLuckyDataResult("");
            }
        }
        catch(System.Exception e)
        {
            Debug.LogError("OnGetLuckyWheelResult error : "+e.Message);
            if (onGotLuckyDataResult != null)
            {
                onGotLuckyDataResult("");
            }
        }
    }

    CallBack_Void_B OnGotPuzzlePieceDataResult;
    /// <summary>
    /// Reports false straight away without contacting the SDK.
    /// </summary>
    public void getPuzzlePieceData(CallBack_Void_B callback)
    {
        if(callback != null)
        callback(false);
    }

    IEnumerator TestGetPuzzlePieceData()
    {
        WWWForm form = GetBaseTestParam();
        WWW www = new WWW("http://users.example:8100/bigbear/getPuzzlePieces", form);
        yield return www;

        onGotPuzzlePieceData(www.text);

    }

    /// <summary>
    /// Success needs both state and data to read "1", which stores 1 and reports true. Any other
    /// parsed reply stores -1 and reports false. An empty reply, or an exception, produces no
    /// callback.
    /// </summary>
    public void onGotPuzzlePieceData(string data)
    {
        try
        {
            if (data.Length == 0)
                return;
            Debug.Log("onGotPuzzlePieceData:" + data);
            Dictionary<string, object> jd = Json.Deserialize( data) as Dictionary<string, object>;

            if (jd.ContainsKey("state") && "" + jd["state"] == "1" && jd.ContainsKey("data") && "" + jd["data"] == "1")
            {
                GameDataManager.setVal(G_DataType.LuckyWheelWordsResult, 1);

                if (OnGotPuzzlePieceDataResult != null)
                {
                    OnGotPuzzlePieceDataResult(true);
                }
            }
            else
            {
                GameDataManager.setVal(G_DataType.LuckyWheelWordsResult, -1);
                if (OnGotPuzzlePieceDataResult != null)
                {
                    OnGotPuzzlePieceDataResult(false);
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("onGotPuzzlePieceData error : " + e.Message);
        }

    }

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so ra runs from 0 to 99. Example: a
    /// rate of 30 returns the gift type about 30% of the time, 0 never returns it, and 100 or more
    /// always does. Otherwise the result is -1.
    /// </summary>
    public int ShowBuyTipUI()
    {
        int ra = UnityEngine.Random.Range(0, 100);

        if (ra < ServerData.showResurrectGiftRate)
        {
            return ServerData.showResurrectGiftType;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Offline shows an alert. The editor gets a fixed reward reply at once. Android with a bridge
    /// sends the key and names onGotCDKeyData as the reply target.
    /// </summary>
    public void getCDKeyData(string cdKey)
    {
        if (!this.IsHaveInternet)
        { 
            AldeniaManager.instance.mUIInf.ShowAlertTip("网络异常，请检查你的网络！");
            return;
        }
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            this.onGotCDKeyData("{\"data\":[\"1_1101_1\" , \"1_1103_1\" , \"1_1104_1\" , \"3_1_14\"],\"status\":1}");
            return;
        }
        Debug.Log("getCDKeyData.");
        if (mJavaClass != null && Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("getCDKeyT",cdKey,"onGotCDKeyData");
        }
    }

    /// <summary>
    /// Empty replies show an "invalid operation" alert. Others go to giveUserReward.
    /// </summary>
    public void onGotCDKeyData(string data)
    {
        if (string.IsNullOrEmpty(data)) {
            if (AldeniaManager.instance.mUIInf != null)
            {
                AldeniaManager.instance.mUIInf.ShowAlertTip("无效的操作");
            }
            return;
        }
        Debug.Log("onGotCDKeyData:" + data);
        giveUserReward(data);
    }

    /// <summary>
    /// Packs the player's best distance and score, drop counts, today's and total charges and max
    /// level into one JSON string, with every value except level sent as text.
    /// </summary>
    private string getParamJson(string linkType = "normal"){
		string dict = null;
		Dictionary<string, object> val = new Dictionary<string, object>();
		val["distance"] = RankManager.instance.highestDistance+"";
		val["score"] = RankManager.instance.highestScore+"";
		val["dropCount"] = ItemManager.instance.GetItemDataString();
		val["dayCharge"] = PaymentManager.instance.getChargePriceCountForToday().ToString();
		val["totalPrice"] = PaymentManager.instance.getChargeCount().ToString();
		val["level"] = ItemManager.instance.GetItem(ItemID.Item_MaxLevel).Count;
		val["linkType"] = linkType;     
        dict = Json.Serialize(val);
        Debug.Log("openOldRank:" + dict);
        return dict;
    }

    /// <summary>
    /// Expects "id_count". Example: "1101_-2" calls UseItem(1101, -2) and the alert shows 2,
    /// because Mathf.Abs is applied. Malformed input is swallowed silently.
    /// </summary>
    private void reduceUserItems(string value)
    {
        Debug.Log("reduceUserItems:"+value);
        if (string.IsNullOrEmpty(value)) {
            return;
        }

        try{

			string[] valsplit = value.Split('_');
			int itemId = 0;
			int itemCount = 0;
			itemId = int.Parse(valsplit[0]);
			itemCount = int.Parse(valsplit[1]);
			if (itemId > 0)
			{
				ItemManager.instance.UseItem(itemId, itemCount);
			    Item item = ItemManager.instance.GetItem(itemId);
			    if (item != null)
			    {
					AldeniaManager.instance.mUIInf.ShowAlertTip("消耗" + item.name + " x " + Mathf.Abs(itemCount));
			    }

			}
        }
        catch{
            
        }
    }

    private void AddItem(string data)
    {
        giveUserReward(data);
    }

    /// <summary>
    /// Expects a JSON object with a status key. Status "0" shows an alert and stops. Entries under
    /// "data" are applied in order, and all their messages are gathered into one alert, which is
    /// empty if nothing matched.
    /// </summary>
    public void giveUserReward(string data)
    {
        Debug.Log("giveUserReward:" + data);
        if (data.Length == 0)
        {
            if(AldeniaManager.instance.mUIInf !=null){
                AldeniaManager.instance.mUIInf.ShowAlertTip("无效的操作");
            }
            return;
        }

        Dictionary<string, object> jd = Json.Deserialize( data) as Dictionary<string, object>;

        if(jd == null){
            Debug.LogError("解析出来的数据 = " + jd);
            return;
        }

		// Indexing requires status to be present. Without it the dictionary throws, and no handler
		// here catches it.
		if(jd["status"] +"" == "0"){            
			if (AldeniaManager.instance.mUIInf != null)
			{
			    AldeniaManager.instance.mUIInf.ShowAlertTip("无效的操作");
			}
			return;
		}

        if(jd.ContainsKey("data")){
      
      
            // "data" may be a JSON list or a comma-separated string. Example: "1_1101_1,3_1_14"
            // becomes two entries.
            List<object> values = jd["data"] as List<object>;
            if(values == null){
                try{
                    string td = jd["data"].ToString();
                    if(!string.IsNullOrEmpty(td)){
                        string[] tds = td.Split(',');
                        if(tds != null && tds.Length > 0){
                            values = new List<object>();
                            for(int i=0;i<tds.Length;i++){
                                values.Add(tds[i]);
                            }
                        }
                    }
                }
                catch{
                    values = null;
                }
                
            }

            if(values == null) return;
            string value = "";
            int type = -1;
            int itemId = -1;
            int count = -1;
            int upgradeLevelOrLevelIndex = -1;

            for(int j=0;j<values.Count;j++){

                string one = values[j].ToString();

                // Splits on the underscore character. Each entry needs three parts, or indexing
                // sOne[1] or sOne[2] throws.
                string[] sOne = one.Split("_"[0]);

                type = -1;
                itemId = -1;
                count = -1;
                upgradeLevelOrLevelIndex = -1;

				int.TryParse(sOne[0], out type);
                int.TryParse(sOne[1], out itemId);
                int.TryParse(sOne[2], out upgradeLevelOrLevelIndex);
                

				// Type 1 adds the item, and for role, pet, rider or weapon tags it also raises
				// level 0 to 1. Type 2 upgrades by n levels. Type 3 unlocks levels. Example for
				// type 3 with id 1: max level 10 and target 14 adds 4. Id 0 adds n outright, and
				// id -1 adds 1000. Other types are ignored.
				switch (type)
                {
                    case 1:
                        Item gItem = ItemManager.instance.GetItem(itemId);
                        if (gItem != null)
                        {
                            if (upgradeLevelOrLevelIndex > 0) {
                                value = value + "恭喜你获得"+gItem.name + "x" + upgradeLevelOrLevelIndex + "\n";
                            }
							ItemManager.instance.AddItem(itemId, upgradeLevelOrLevelIndex);

                            if ("role".Equals(gItem.tag, StringComparison.CurrentCultureIgnoreCase) || "pet".Equals(gItem.tag, StringComparison.CurrentCultureIgnoreCase) || "rider".Equals(gItem.tag, StringComparison.CurrentCultureIgnoreCase) || "weapon".Equals(gItem.tag, StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (gItem.Level <= 0)
                                {
                                    ItemManager.instance.UpgradeItem(gItem.itemId, 1);
                                }
                            }
                        }
                        break;
                    case 2:
                        Item uItem = ItemManager.instance.GetItem(itemId);
                        if (uItem != null)
                        {
                            if (upgradeLevelOrLevelIndex > 0)
                            {
                                value = value + "恭喜你升级" +  uItem.name + " x " + upgradeLevelOrLevelIndex + "级\n";
                            }
							ItemManager.instance.UpgradeItem(itemId, upgradeLevelOrLevelIndex);
                        }
                        break;
                    case 3:
						int levelnow = ItemManager.instance.GetItem((ItemID)ItemID.Item_MaxLevel).Count;

						if (itemId  == 1)
						{
							if (levelnow < upgradeLevelOrLevelIndex)
							{
								ItemManager.instance.AddItem((ItemID)ItemID.Item_MaxLevel, upgradeLevelOrLevelIndex - levelnow);
								value = value + "恭喜你解锁了" + (upgradeLevelOrLevelIndex - levelnow) + "关卡\n";
							}
						}
                        else if (itemId == 0)
                        {
								ItemManager.instance.AddItem((ItemID)ItemID.Item_MaxLevel, upgradeLevelOrLevelIndex);
								value = value + "恭喜你解锁了" + upgradeLevelOrLevelIndex + "关卡\n";
                        }
                        else if (itemId == -1)
                        {
                            ItemManager.instance.AddItem((ItemID)ItemID.Item_MaxLevel, 1000);
                            value = value + "恭喜你解锁所有关卡\n";
                        }
                        break;
                }
            }
            if (AldeniaManager.instance.mUIInf != null)
            {
                AldeniaManager.instance.mUIInf.ShowAlertTip(value);
            }
        }
    }

    CallBack_Void_B mOnShareResult;
	/// <summary>
	/// Only Android calls the share SDK, with ShareoWXCallback as the reply target. On other
	/// platforms the callback is stored but never called.
	/// </summary>
	public void shareWeiXin(int score,CallBack_Void_B OnShareResult){
		mOnShareResult = OnShareResult;

		if(Application.platform == RuntimePlatform.Android){
			AndroidJavaClass jWXApiObject = new AndroidJavaClass("com.dorteza.wxsdk.api.WXApi");
			if(jWXApiObject == null)return;
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jWXApiObject.CallStatic ("shareWeiXin", jo,score,"ShareoWXCallback");
				}
			}
		}
	}

	/// <summary>
	/// A reply of "1" reports success. Anything else, including non-numeric text, reports failure.
	/// </summary>
	private void ShareoWXCallback(string data){

		if(mOnShareResult!=null)
		{
			int intVALUE=-1;
			int.TryParse(data,out intVALUE);
			mOnShareResult(intVALUE==1);
		}

	}
 
    /// <summary>
    /// Applies a comma-separated list of "type_id_count" rewards and shows one alert. It differs
    /// from giveUserReward in two ways: type 1 also upgrades only role and weapon tags, and a
    /// message is added even when the count is 0. Each entry needs three parts.
    /// </summary>
    void ParseReward (string data){
        string value = "";
		int type;
		int itemId = -1;
		int count = -1;
        string[] values = data.Split(',');
        int length = values.Length;
        for (int i = 0; i < length; i++){
            string[] sOne = (values[i] ?? "").Split("_"[0]);
            
            type = -1;
            itemId = -1;
            count = -1;
			int.TryParse(sOne[0], out type);
            int.TryParse(sOne[1], out itemId);
            int.TryParse(sOne[2], out count);
            switch (type)
            {
                case 1:
                    Item gItem = ItemManager.instance.GetItem(itemId);
                    if (gItem != null)
                    {
                        value = value +  "恭喜你获得"+gItem.name + "x" + count + "\n";
						ItemManager.instance.AddItem(itemId, count);

                        if ("role".Equals(gItem.tag, StringComparison.CurrentCultureIgnoreCase)  || "weapon".Equals(gItem.tag, StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (gItem.Level <= 0)
                            {
                                ItemManager.instance.UpgradeItem(gItem.itemId, 1);
                            }
                        }
                    }
                break;
                case 2:
                    Item uItem = ItemManager.instance.GetItem(itemId);
                    if (uItem != null)
                    {
                        value = value + "恭喜你升级" +  uItem.name + " x " + count + "级\n";
						ItemManager.instance.UpgradeItem(itemId, count);
                    }
                break;
                case 3:
                int levelnow = ItemManager.instance.GetItem(ItemID.Item_MaxLevel).Count;

                if (itemId  == 1)
                {
                    if (levelnow < count)
                    {
						ItemManager.instance.AddItem(ItemID.Item_MaxLevel, count - levelnow);
                        value = value + "恭喜你解锁了" + (count - levelnow) + "关卡\n";
                    }
                }
                else if (itemId == 0)
                {
					ItemManager.instance.AddItem(ItemID.Item_MaxLevel, count);
                    value = value + "恭喜你解锁了" + count + "关卡\n";
                }
                else if (itemId == -1)
                {

					ItemManager.instance.AddItem(ItemID.Item_MaxLevel, 1000);
                    value = value +  "恭喜你解锁所有关卡\n";
                }
                break;
            }
        }


        if (AldeniaManager.instance.mUIInf != null)
        {
            AldeniaManager.instance.mUIInf.ShowAlertTip(value);
        }
    }

    /// <summary>
    /// Rules in validateMessage are "type_id_value" separated by commas, checked in order, and the
    /// first that passes returns true. Type 0 always passes. Type 1 passes when the item count is 0
    /// or less. Type 2 passes when the item level is below the value. Type 3 returns at once
    /// whether this chargeId has never been paid. Shorter entries are skipped. No rule passing
    /// gives false, and any exception gives true.
    /// </summary>
    public bool CanDoCharge(int chargeId)
    {
        chargeConfig cfg = PaymentManager.instance.getChargeItem(chargeId);
        if (cfg == null)
        {
            return true;
        }

        if (string.IsNullOrEmpty(cfg.validateMessage))
        {
            return true;
        }


        // Example: "1_1101_0,2_1103_3" with item 1101 owned and item 1103 at level 1 fails the
        // first rule and passes the second, so the result is true.
        string[] vms = cfg.validateMessage.Split(',');
        int len = vms.Length;
        int type = -1;
        int itemId = -1;
        int val = -1;

        try
        {
            for (int i = 0; i < len; i++)
            {
                string vm = vms[i];
                string[] vmArr = vm.Split('_');
                if (vmArr.Length < 3)
                {
                    continue;
                }

                int.TryParse(vmArr[0],out type);
                int.TryParse(vmArr[1],out itemId);
                int.TryParse(vmArr[2],out val);

                switch (type)
                {
                    case 0:
                        return true;
                    case 1:
                        if (!(ItemManager.instance.GetItem(itemId).Count > 0))
                        {
                            return true;
                        }
                        break;
                    case 2:
                        if(ItemManager.instance.GetItem(itemId).Level < val){
                            return true;
                        }
                        break;
                    case 3:
                        return PaymentManager.instance.GetPaySuccessTimes(chargeId) <= 0;
                }

            }
            return false;
        }
        catch
        {
            return true;
        }
    }


    /// <summary>
    /// Expects "a|b|c". The first field goes to CheckChargeValidate, and the result is sent,
    /// together with the second field, to the Java method named in the third. Fewer than three
    /// fields makes indexing throw.
    /// </summary>
    public void IsCanDoCharge(string data)
    {
        if (mJavaClass != null)
        {
            string[] result = data.Split('|');
            string chargeId = result[0];
            string reqCode = result[1];
            string callbackName = result[2];
            bool can = CheckChargeValidate(chargeId);
            mJavaClass.CallStatic(callbackName, reqCode,can);
        }
    }

    /// <summary>
    /// Uses the same rules as CanDoCharge, except that type 3 counts successful payments for the
    /// rule's second field. Empty input gives true.
    /// </summary>
    private bool CheckChargeValidate(string validateStr)
    {
        
        if (string.IsNullOrEmpty(validateStr)) {
            return true;
        }


        string[] vms = validateStr.Split(',');
        int len = vms.Length;
        int type = -1;
        int itemId = -1;
        int val = -1;

        try
        {
            for (int i = 0; i < len; i++)
            {
                string vm = vms[i];
                string[] vmArr = vm.Split('_');
                if (vmArr.Length < 3)
                {
                    continue;
                }

                int.TryParse(vmArr[0],out type);
                int.TryParse(vmArr[1],out itemId);
                int.TryParse(vmArr[2],out val);

                switch (type)
                {
                    case 0:
                        return true;
                    case 1:
                        if (!(ItemManager.instance.GetItem(itemId).Count > 0))
                        {
                            return true;
                        }
                    break;
                    case 2:
                        if(ItemManager.instance.GetItem(itemId).Level < val){
                            return true;
                        }
                    break;
                    case 3:
                        return PaymentManager.instance.GetPaySuccessTimes(itemId) <= 0;
                }

            }
            return false;
        }
        catch
        {
            return true;
        }
    }



    CallBack_Void_B mOnCallDiscountCallback;
    /// <summary>
    /// Setting isCallDiscount lets FeedBackPayResult deliver this callback once the payment
    /// finishes.
    /// </summary>
    public void CallDiscount(string data,CallBack_Void_B callback){
        mOnCallDiscountCallback = callback;
        isCallDiscount = true;
        discount(data);
    }



    /// <summary>
    /// Entry point without a caller callback. The result still passes through OnPayResult.
    /// </summary>
    public void discount(string data)
    {
        DealDiscount(data, this.OnPayResult);
    }



    /// <summary>
    /// Payment starts only when chargeId is present. data, reqCode, chargeType and itemId are
    /// optional, with the last two defaulting to -1. rewardItem and reqCode are overwritten only
    /// when their keys appear, and parse errors are swallowed without reporting a result.
    /// </summary>
    private void DealDiscount(string data, CallBack_Void_BII onPayResult)
    {
        try
        {

            Dictionary<string, object> jd = Json.Deserialize(data) as Dictionary<string, object>;

            if (jd.ContainsKey("chargeId"))
            {
                int chargeId = int.Parse(jd["chargeId"].ToString());
                int chargeType = -1;
                int itemId = -1;
                if (jd.ContainsKey("data"))
                {
                    rewardItem = jd["data"].ToString();
                }
                if (jd.ContainsKey("reqCode"))
                {
                    reqCode = int.Parse(jd["reqCode"].ToString());
                }

                if (jd.ContainsKey("chargeType"))
                {
                    chargeType = int.Parse(jd["chargeType"].ToString());
                }

                if (jd.ContainsKey("itemId"))
                {
                    itemId = int.Parse(jd["itemId"].ToString());
                }
				//设置计费点的状态
                LogSender.SaveIntentPayInfo(PayReason.Buy, -1, -1, -1, PayPos.AD,"");
                PaymentManager.instance.StartPayment(chargeId,-1, (ChargeType)chargeType, itemId, onPayResult);
     
            }
        }
        catch
        {


        }
    }

    /// <summary>
    /// Set in DealDiscount and read in OnPayResult once the payment completes. Only one discount
    /// payment's state is held at a time.
    /// </summary>
    string rewardItem;
    int reqCode;
    /// <summary>
    /// Rewards are granted only on success. Feedback is given either way.
    /// </summary>
    void OnPayResult(bool result,int param1,int param2){
        if (result)
        {
            if (!string.IsNullOrEmpty(rewardItem))
            {
                ParseReward(rewardItem);
            }
        }
        FeedBackPayResult(result);
    }

    private static System.Action<bool> _onChannelLoginListener;
    public static event System.Action<bool> OnChannelLoginListener{
        add { _onChannelLoginListener += value; }
        remove { _onChannelLoginListener -= value; }
    }

    /// <summary>
    /// Reports only payments started through CallDiscount, then clears both fields so each callback
    /// fires at most once.
    /// </summary>
    void FeedBackPayResult(bool result)
    {
        if (isCallDiscount)
        {
            if (mOnCallDiscountCallback != null)
            {
                mOnCallDiscountCallback(result);
            }
        }
        isCallDiscount = false;
        mOnCallDiscountCallback = null;
    }

    bool isCallDiscount = false;

    /// <summary>
    /// Reads pageName, depth, method and a string-valued param object from the JSON. It shows the
    /// panel and, if every part is present, sends the params to that panel's method. Example:
    /// {"pageName":"Shop","method":"Open","param":{"id":3}} gives ShowPanel("Shop",0) and then
    /// SendMessage("Open", {"id":"3"}). Without pageName nothing happens.
    /// </summary>
    public void JumpIntoGameType(string data)
    {
        Debug.Log("listen data is" + data);

        try
        {
            Dictionary<string, object> jd = Json.Deserialize( data) as Dictionary<string, object>;

            string pageName = "";
            object param = null;
            Dictionary<string, string> strParams = new Dictionary<string, string>();
            if (jd.ContainsKey("pageName"))
            {
                pageName = jd["pageName"].ToString();
                int depth = 0;
                if (jd.ContainsKey("depth"))
                {
                    int.TryParse(jd["depth"].ToString(), out depth);
                }
                string method = "";
                if (jd.ContainsKey("method"))
                {
                    method = jd["method"].ToString();
                }
                bool vector = false;
                if (jd.ContainsKey("vector"))
                {
                    vector = int.Parse(jd["vector"].ToString()) > 0;
                }
                if (jd.ContainsKey("param"))
                {
                    Dictionary<string, object> objparam = jd["param"] as Dictionary<string, object>;
                    IEnumerator etor = objparam.Keys.GetEnumerator();
                    while (etor.MoveNext())
                    {
                        string key = etor.Current.ToString();
                        Debug.LogError("key : "+ key);
                        if (string.IsNullOrEmpty(key))
                        {
                            continue;
                        }

                        strParams.Add(key,objparam[key].ToString());
                    }

                    param = strParams;
                }



                GameObject pageObj = null;
                if (AldeniaManager.instance.mUIInf != null)
                {
                    AldeniaManager.instance.mUIInf.ShowPanel(pageName, depth);
                    pageObj = AldeniaManager.instance.mUIInf.getPanel(pageName);
                }
                
                if (pageObj != null && param != null && strParams.Count > 0 && !string.IsNullOrEmpty(method))
                {
                    Debug.Log("method "+ method + "  "+ param.ToString());
                    // DontRequireReceiver means a panel without that method raises no error.
                    pageObj.SendMessage(method, strParams, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("JumpIntoGameType::--" + e.Message);
        }

    }



    public void ShowInitAdBuyPosition(int position)
    {
       
        
    }

    /// <summary>
    /// Off unless the ShowCjGifts server parameter is true.
    /// </summary>
    public bool IsShowLottery()
    {
        return ServerData.GetBoolParam("ShowCjGifts", false);
    }

    public int GetSignedDay()
    {
        return -1;
    }

	/// <summary>
	/// The forced channels always use the validation UI. All others follow ShowBtUI, which defaults
	/// to true.
	/// </summary>
	public bool UseValidateUI(){
		if (IsForceValidateUIChannel)
			return true;
		return ServerData.GetBoolParam ("ShowBtUI", true);
	}
	/// <summary>
	/// Adds one case: gifts for a special user always use the validation UI.
	/// </summary>
	public bool UseValidateUI(bool isGift){
		if (IsForceValidateUIChannel)
			return true;
		
		if(isGift && PaymentManager.instance.paymentSdk.IsSpecialUser)
			return true;
		
		return ServerData.GetBoolParam ("ShowBtUI", true);
	}

	/// <summary>
	/// True for any of four channel checks, each of which reads the channel id.
	/// </summary>
	internal bool IsForceValidateUIChannel{
		get{
		if (IsOppoChannel)return true;
		else if (is4399())
			return true;
			else if (IsHuaweiChannel)
				return true;
			else if (IsVIVOChannel)
				return true;
			else
				return false;
		}
	}

	/// <summary>
	/// Player stats must be pushed before the ad page is requested, so the native page can use
	/// them. Step logs 11 and 12 bracket the request.
	/// </summary>
	public void showInitAd(){

		//设置各种参数传递给SDK
		SetParamJson ();
		//新增步骤日志
		DevieceLogManager.instance.sendStepLog (11);
		CallMethod ("getAdPage");


		//新增步骤日志
		DevieceLogManager.instance.sendStepLog (12);
	}

	/// <summary>
	/// Pushes five player values through separate native setters, not as JSON. Nothing is sent
	/// without a bridge.
	/// </summary>
	private void SetParamJson ()
	{
		int distance = RankManager.instance.highestDistance;
		int dayTotalCharge = (int)PaymentManager.instance.getChargePriceCountForToday ();
		int totalCharge = (int)PaymentManager.instance.getChargeCount ();
		int level = ItemManager.instance.GetItem (ItemID.Item_MaxLevel).Count;
		string dropItemCount = ItemManager.instance.GetItemDataString ();

		CallMethod ("setPlayerScore", distance);
		CallMethod ("setPlayerDayCharge", dayTotalCharge);
		CallMethod ("setPlayerTotalPrice", totalCharge);
		CallMethod ("setPlayerLevel", level);
		CallMethod ("setPlayerDropCount", dropItemCount);


	}

	public void ShowWebPage(string data,string id){

		CallMethod ("setPlayerData", data);
		CallMethod ("showWebPage",id);
	}


    /// <summary>
    /// Offline shows a note panel. The Windows editor opens the rank page in a browser with the app
    /// id, test uid and channel. Otherwise stats are pushed and the web page is shown, with
    /// linkType passed as the page id.
    /// </summary>
    public void openOldRank(string data="",string linkType = "normal")
    {
		if (!this.IsHaveInternet)
		{   
			AldeniaManager.instance.mUIInf.showNotePanel(NOTE_FROM.OPEN_RANK,NOTE_REASON.NO_NET,"");
			return;
		}

		if(Application.platform == RuntimePlatform.WindowsEditor){
			//网页调试
			string activityLink = "http://games.example:8100/bear/index.php?m=Top";
			activityLink += "&appid=" + GameDataManager.getVali(G_DataType.AppID,false);
			activityLink += "&uid=" + testUID;
			activityLink += "&channel_id=" + GameDataManager.getValstr(G_DataType.ChannelID,false);
			Application.OpenURL(activityLink);
			return;
		}
		
        SetParamJson();
		ShowWebPage(data,linkType);

    }

    public void myGoods()
    {
    }

    /// <summary>
    /// Returns 0 when there is no bridge.
    /// </summary>
    public int getUnReadMailNum()
    {
        if (mJavaClass != null)
        {
            return mJavaClass.CallStatic<int>("getNeverReadMailNum");
        }
        return 0;
    }
	/// <summary>
	/// One static event object is reused, so each dispatch overwrites curCount on the same
	/// instance.
	/// </summary>
	static OnMailCountChangeEvent mMailCountEvent = new OnMailCountChangeEvent(-1);
	public void GetNeverReadMailNum(){
		mMailCountEvent.curCount = getUnReadMailNum ();
		GameEventDispatcher.dispatcherEvent ("OnMailCountChangeEvent",mMailCountEvent);
	}

    /// <summary>
    /// Pushes player stats before asking the native side for the mail page.
    /// </summary>
    public void showMailDialogT(string linkType="normal")
    {
        SetParamJson();
		CallMethod ("getMailPage");
    }

    public void addUserItem(string data)
    {
        giveUserReward(data);
    }

    public void activityIconPath(string imgPath){
        StartCoroutine(LoadImg(imgPath));
    }

    /// <summary>
    /// All the work runs before the first yield, so it finishes inside the StartCoroutine call. The
    /// file is read in 50 KB chunks and decoded with LoadImage, which resizes the 4x4 placeholder.
    /// On failure the texture is cleared and the file is deleted. A missing file yields no callback
    /// at all.
    /// </summary>
    IEnumerator LoadImg(string imgPath){
		if(File.Exists(imgPath)){
			FileStream fs = null;
			MemoryStream ms = null;
			mTexLogoRes = new Texture2D (4, 4); 
			try{
				//将指定位置的文件读取到流fs中  
				fs = System.IO.File.Open(imgPath,System.IO.FileMode.Open);  
  
                /// 为读取做的初始化  
                ms = new System.IO.MemoryStream();  
                int srcLength = 0;  
                int streamBlock = 1024*50;  
                byte[] imgbyte = new byte[streamBlock];  
  
                /// 开始读取  
                while ((srcLength =fs.Read(imgbyte, 0, streamBlock)) > 0){                     
					ms.Write(imgbyte, 0, srcLength);  
				}  
					ms.Flush();  
					mTexLogoRes.LoadImage(ms.GetBuffer());  
			}catch{
				mTexLogoRes = null;
                File.Delete(imgPath);
			}finally{
				if(ms != null){
					ms.Close();  
				}
				if(fs != null){
					fs.Close();  
				}                
			}

			// If RegisterActLogo has not run yet, the texture is kept in mTexLogoRes and applied
			// when it does.
			if(mTexLogoRes!=null && texActLogo!=null){
                texActLogo.mainTexture = mTexLogoRes;
                if (isAutoFitActLogo)
                {
                    texActLogo.MakePixelPerfect();
                }
            }

			if(OnActLogoLoadResult != null){
                OnActLogoLoadResult(mTexLogoRes != null);
            }
		}
        
        yield return 1;
    }

    /// <summary>
    /// Without a bridge the page counts as available. When it is unavailable, the alert shown
    /// depends on connectivity.
    /// </summary>
    public bool showActivityPage(bool autoAlertTip=true){
        
        bool can = true;
        SetParamJson();
        if (mJavaClass != null)
        {
            can = mJavaClass.CallStatic<bool>("getActivityPage");
        }

        if (!can && autoAlertTip)
        {
            if (IsHaveInternet)
            {   
                AldeniaManager.instance.mUIInf.ShowAlertTip("活动暂未开启，敬请期待");
            }
            else
            {
                AldeniaManager.instance.mUIInf.ShowAlertTip("数据异常，请检查你的网络");
            }
        }

		return can;

    }

	/// <summary>
	/// Each overload forwards to the native static method with matching argument types, and does
	/// nothing without a bridge.
	/// </summary>
	private void CallMethod(string method){
		if(mJavaClass!=null){
			mJavaClass.CallStatic (method);
		}
	}
	private void CallMethod(string method, string param){
		if(mJavaClass!=null){
			mJavaClass.CallStatic (method,param);
		}
	}
	private void CallMethod(string method, int param){
		if(mJavaClass!=null){
			mJavaClass.CallStatic (method,param);
		}
	}
	private void CallMethod(string method,float param){
		if(mJavaClass!=null){
			mJavaClass.CallStatic (method,param);
		}
	}

    public void OpenOnlineChatRoom(int vipLevel){}


    /// <summary>
    /// Non-Android platforms report true without checking.
    /// </summary>
    public bool IsCanShareWX()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jWXApiObject = new AndroidJavaClass("com.dorteza.wxsdk.api.WXApi");
            if (jWXApiObject == null)
                return false;
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    return jWXApiObject.CallStatic<bool>("checkWXShare", jo);
                }
            }
           
        }
        return true;
    }



   /// <summary>
   /// The editor only logs a note. The page is requested only when a bridge exists.
   /// </summary>
   public void ShowSDKRank(string type = "0")
    {
        if (Application.isEditor)
        {
            Debug.Log("该排行榜需要在手机上可见！");
        }
        if (mJavaClass != null)
        {
			mJavaClass.CallStatic("getRankPage",type);
        }

    }
    public void ShowSignPage()
    {
        if (Application.isEditor)
        {
            Debug.Log("需要在手机上可见！");
        }
  
    }

    /// <summary>
    /// A status of "1" reports a successful channel login. Anything else, including non-numeric
    /// text, reports failure.
    /// </summary>
    void LeShiLoginStatus(string status){
        int intVal = 0;
        int.TryParse(status, out intVal);
        if (intVal == 1)
        {
            OnChannelLoginResult(true);
        }
        else
        {
            OnChannelLoginResult(false);
        }
    }

    void LoginQHSuccess()
    {
        OnChannelLoginResult(true);

    }

    void LoginAZSuccess()
    {
        OnChannelLoginResult(true);
    }

    /// <summary>
    /// Notifies the static OnChannelLoginListener subscribers, if any.
    /// </summary>
    void OnChannelLoginResult(bool isLoginSuccess)
    {
        if (_onChannelLoginListener != null)
        {
            _onChannelLoginListener(isLoginSuccess);
        }
    }
}
