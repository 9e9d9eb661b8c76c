/*
 * Persistent controller that wires the game's managers together at startup, registers payment,
 * pet, VIP and SDK callbacks, and answers UI and pricing questions from server parameters and
 * saved player values. Awake publishes the static instance and hooks item-count events, so
 * anything reading DataController.instance or isshowRedeemBtn must run after it. Start then
 * initializes the managers in a fixed sequence and attaches a post-payment coroutine that may pop
 * the lottery module. Item-count events for bundle items grant their contents here. A separate
 * path records upgrade, evolution and enchant material ids as comma-separated strings in player
 * prefs and reads them back newest first, keeping only items that can still be improved.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DataController : MonoBehaviour, UIInf
{
    /// <summary>
    /// Set in Awake; static members such as isshowRedeemBtn and other classes reach the controller
    /// through it.
    /// </summary>
    public static DataController instance;
    
	public UIAtlas itemsAtlas;
    public const int CurVerCode = 2;
    /// <summary>
    /// Filled from the "lottery" config in Start; being static, it is shared by every reader.
    /// </summary>
    public static List<LotteryItem> lotteryItems = new List<LotteryItem>();
    public static float offse = 0.5f;

	private void Awake()
	{
		instance = this;
		// Keeps the controller alive across scene loads, so its listeners and the static instance
		// stay valid after level changes.
		DontDestroyOnLoad(gameObject);
		int ver = PlayerUtils.GetInt("current_version");
		// Any stored version other than CurVerCode is overwritten with it; nothing else depends on
		// the mismatch.
		if (ver != CurVerCode)
		{
			PlayerUtils.Save("current_version", CurVerCode);
        }

        // Paired with the removal in OnDestroy so the dispatcher keeps no handler on a destroyed
        // object.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    private void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }
	
	public void SaveGameData(int roleId)
	{
		// Copies the role item's id and level into game data; the show level and the real level
		// receive the same value.
		Item item = ItemManager.instance.GetItem(roleId);
		
		GameDataManager.setVal(G_DataType.SELECTED_ROLE_ID, item.itemId);
		GameDataManager.setVal(G_DataType.SELECTED_PET, PetManager.SharedPetManager().m_OnBoatPetId);
		GameDataManager.setVal(G_DataType.ROLE_SHOW_LEVEL, item.Level);		
		GameDataManager.setVal(G_DataType.ROLE_LEVEL, item.Level);
		LTUIInterface.instance.SelectRole(item.itemId);
	}
	
	private void Start()
	{
		// Single-touch input for the whole game, set before any manager starts.
		Input.multiTouchEnabled = false;
		// Runs first in Start, ahead of every manager initialization below.
		GameDataManager.Initialize();
        PaymentManager.instance.RegisterCallBack(new OnPaymentCallBackImpl());
		PaymentManager.instance.RegisterCostCurrencyCallback (new OnCostCurrencyListenerImpl());
		PaymentManager.instance.SetPaymentListener(new OnStartPayListenerImp());
        PetManager.SharedPetManager().Initialize(new PetInfImpl());
        AldeniaSDK.OnChannelLoginListener += OnLogin;
		
		RoleManager.instance.Initialize();
		PayConfigManager.Initialize();
		OpenEggManager.Instance.Initialize(new OpenEggInfImpl());
		ModelLevelManager.instance.Initialize();
		ModelLevelUIController.ModelLevelImpl = new LevelModelInterface();
		// Loads the lottery config into the static lotteryItems list passed by reference.
		FileUtil.loadConfig("lottery", ref lotteryItems, null, false);
		VipManager.instance.Initialize();
		AldeniaManager.instance.RegisterUIInf(this);
		StoryManager.instance.Initialize();
		VipManager.instance.SetVipInf(new VipImp());
		UIAssistToolsManager.Instance.SetUIInterface(new UIAssistInf());
		EquipmentManager.instance.Initialize();
		RolePropertyManager.instance.Initialize();
		UIPushManager.instance.Initialize();
		UITaskManager.instance.Initialize();
		ElectricManager.instance.Initialize();

		UIActivityManager.Instance.LoadLoginConfig();
		// Activity setup waits for the SDK's package list; only the login config is loaded at this
		// point.
		AldeniaSDK.OnGotPackageListData += () => {
			UIActivityManager.Instance.Initialize();
		};
		GiftManager.instance.Initialize();
		AldeniaSDK.OnChannelLoginListener += OnLogin;
        MonthGiftMgr.instance.Initialize();

        // Every payment result, successful or not, starts the push coroutine with its result code;
        // the other arguments are ignored.
        PaymentManager.instance.onPayResult += (requestCode, resultCode, p3, p4) =>
        {
            StartCoroutine(TryPushAfterPayment(resultCode));
        };

        //推送功能初始化
        if (PromotionManager.instance != null)
		    PromotionManager.instance.Initialize();
    }

    /// <summary>
    /// Decides after a payment whether to pop a promotion, after a 0.1 second wait. It returns at
    /// once unless scene index 1 is loaded and the server's RandomControl parameter is non-zero.
    /// </summary>
    System.Collections.IEnumerator TryPushAfterPayment(int resultCode)
    {
        //先等待支付界面弹出..
        yield return new WaitForSeconds(0.1f);

        if (Application.loadedLevel != 1)
            yield break;

        if (ServerData.GetIntParam("RandomControl") == 0)
            yield break;

        // For result 1 the coroutine stops whenever one of these panels is active or the red-paper
        // manager cannot start.
        if (resultCode == 1)
        {
            if (UIKillBeastPanel.instance != null && UIKillBeastPanel.instance.gameObject.activeSelf)
                yield break;

            if (LotteryModuleUI.instance != null && LotteryModuleUI.instance.gameObject.activeSelf)
                yield break;

            if (PushXPanel.instance != null && PushXPanel.instance.gameObject.activeSelf)
                yield break;

            if (UI_VIPShowPanel.instance != null && UI_VIPShowPanel.instance.gameObject.activeSelf)
                yield break;

            if (WeaponUI.instance != null && WeaponUI.instance.showPanel != null && WeaponUI.instance.showPanel.activeSelf)
                yield break;

            if (!UIRedPaperManager.Instance.CanStart())
                yield break;
        }
        else if (resultCode == 2 || resultCode == -9)
        {
            // Results 2 and -9 share one guard set: an open red-paper, weapon or push panel, or a
            // lottery module that cannot start, blocks the push.
            if (UIRedPaperPanel.instance != null && UIRedPaperPanel.instance.gameObject.activeSelf)
                yield break;

            if (WeaponUI.instance != null && WeaponUI.instance.showPanel != null && WeaponUI.instance.showPanel.activeSelf)
                yield break;

            if (PushXPanel.instance != null && PushXPanel.instance.gameObject.activeSelf)
                yield break;

            if (!LotteryModuleManager.Instance.CanStart())
                yield break;

            // Range(0, 100) yields 0 to 99, so 0 to 49 show the lottery: a 50 in 100 chance.
            if (UnityEngine.Random.Range(0, 100) < 50)
                LotteryModuleManager.Instance.Show();
        }
    }

	/// <summary>
	/// Every network note shows the same fixed notice; from, reason and data are not used.
	/// </summary>
	public void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data) {
		NoticeUI.Show("网络异常，检查你的网络！", null, null, false, 0, "确定");
	}
	
	/// <summary>
	/// These UI interface calls forward directly to UIManager.
	/// </summary>
	public void ShowAlertTip(string message)
	{
		UIManager.instance.showAlertTip(message);
	}
	
	public void ShowPanel(string panelName, int depth)
	{
		UIManager.instance.ShowPanel(panelName, depth);
	}
	
	public GameObject getPanel(string panelName)
	{
		return UIManager.instance.GetPanel(panelName);
	}

    /// <summary>
    /// In the editor the platform comes from the SDK manager's define symbol, since
    /// Application.platform there reports the editor; on devices only the iPhone player counts.
    /// </summary>
    public static bool IsIos
    {
        get 
        {
            if (UnityEngine.Application.isEditor)
            {
                return SDKManager.instance.scriptDefineSymbol == "ios";
            }
            else
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    public bool IsShowCodeBtn()
    {
        // Reads the server's iscode flag twice, once for the log and once for the result; only the
        // value 1 shows the button.
        Debug.Log("iscode: " + ServerData.GetIntParam("iscode"));
        return ServerData.GetIntParam("iscode") == 1;
    }

	/// <summary>
	/// When Is_TestGift is set, UseValidateUI and IsSmallBtnUI return Is_Standard instead of asking
	/// the SDK or the server.
	/// </summary>
	public bool Is_TestGift = false;
	public bool Is_Standard = true;
	/// <summary>
	/// Feeds GetButtonWord, AddButtonWord and OperatorParamBool, so the test flags change all three
	/// at once.
	/// </summary>
	public bool UseValidateUI(bool _isGift = false)
	{
		if(Is_TestGift)
		{
			return Is_Standard;
		}
		return AldeniaManager.instance.aldeniaSDK.UseValidateUI (_isGift);
	}

	public string GetButtonWord(bool _isGift = false)
	{
		if(UseValidateUI(_isGift))
		{
			return "购 买";
		}
		else
		{
			return "获 取";
		}
	}

	/// <summary>
	/// Returns an empty string when the validate UI is not used, so callers appending it add
	/// nothing.
	/// </summary>
	public string AddButtonWord(bool _isGift = false)
	{
		if(UseValidateUI(_isGift))
		{
			return "购买";
		}
		else
		{
			return "";
		}
	}

	public bool OperatorParamBool(bool _isGift = false)
	{
		if(UseValidateUI(_isGift))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool IsOperator()
	{
		return AldeniaManager.instance.aldeniaSDK.isOperators ();
	}

    /// <summary>
    /// Android always shows the redeem button; other platforms ask IsShowCodeBtn through the static
    /// instance, which must already be set.
    /// </summary>
    public static bool isshowRedeemBtn { get { if (Application.platform == RuntimePlatform.Android) { return true; } else return instance.IsShowCodeBtn(); } }

    public bool IsShowPushInResult()
    {
        return ServerData.GetIntParam("IsPushInResult") == 1;
    }

    public bool IsSmallBtnUI()
    {
        if (Is_TestGift)
        {
            return Is_Standard;
        }
        // A missing SmallBtUI parameter defaults to 0, which counts as the small-button UI.
        return ServerData.GetIntParam("SmallBtUI", 0) == 0;
    }

    /// <summary>
    /// Grants bundle contents when a bundle item's count changes; the cast assumes this event name
    /// always carries an ItemCountChangeEvent.
    /// </summary>
    private void OnItemCountChange(object sender, GameEvent evt)
    {
        var itemEvt = (ItemCountChangeEvent)evt;

        if ((int)itemEvt.itemId == 1002)
        {
            //奥特家族大礼包,解锁人物
            for (int i = 1; i < RoleManager.instance.GetRoleCount(); i++)
            {
                // Unlocks ids 101 up to 100 + count - 1; with 5 roles that is 101 to 104, and 100
                // is left out.
                LTUIInterface.instance.UnlockRole(100 + i);
            }

            UIManager.instance.showAlertTip("恭喜你获得奥特家族大礼包");
        }
        else if ((int)itemEvt.itemId == 1503)
        {
            //获得全部宠物
            for (int i = 0; i < PetManager.SharedPetManager().GetPetCount(); i++)
            {
                // Pet index i maps to item i + 31, so 3 pets give items 31, 32 and 33, each added
                // once whether owned or not.
                ItemManager.instance.AddItem(i + 31, 1);
            }
            UIManager.instance.showAlertTip("恭喜你获得宠物大礼包");
        }
        else if ((int)itemEvt.itemId == 1510)
        {
            //补齐未拥有的武器
            for (int i = 300; i < 300 + RoleWeaponManager.instance.RoleWeaponCount; i++)
            {
                // Weapon ids run from 300 upward; only weapons with a count of 0 are added, so
                // owned ones are not duplicated.
                if (ItemManager.instance.GetItem(i).Count == 0)
                {
                    ItemManager.instance.AddItem(i, 1);
                }
            }
            UIManager.instance.showAlertTip("恭喜你获得武器大礼包");
        }
        else if ((int)itemEvt.itemId == 1003)
        {
            //补齐未拥有的装备
            for (int i = 0; i < EquipmentManager.instance.EquipCount; i++)
            {
                // Equipment ids start at 850; those with a count of 0 or less get one copy.
                var equipId = 850 + i;
                var item = ItemManager.instance.GetItem(equipId);
                if (item.Count <= 0)
                {
                    ItemManager.instance.AddItem(equipId, 1);
                }
            }
            UIManager.instance.showAlertTip("恭喜你获得装备大礼包");
        }
        else if ((int)itemEvt.itemId == 1014)
        {
            // Fixed amounts of several items are added, then the new-player flag is set and any
            // open store or resurrect panel is refreshed.
            ItemManager.instance.AddItem(ItemID.NEW_GIFT_STAR, 20);
            ItemManager.instance.AddItem(ItemID.NEW_GIFT_YXB, 5000);
            ItemManager.instance.AddItem(ItemID.NEW_GIFT_SHITI, 2);
            ItemManager.instance.AddItem(1300, 2);
            ItemManager.instance.AddItem(1301, 2);
            UIManager.instance.showAlertTip("恭喜你获得新手礼包");

            LTUIInterface.instance.SetNewPlayerGift();

            if (StoreUI.instance != null)
            {
                StoreUI.instance.RefreshNewPlayerGif();
            }

            if (ResurrectUI.instance != null)
            {
                ResurrectUI.instance.RefreshPush();
            }
        }
        else if ((int)itemEvt.itemId == 1511)//特惠礼包
        {
            // Adds 500 of the NEW_GIFT_YXB item and refreshes the store's preference gift only if
            // the store exists.
            ItemManager.instance.AddItem(ItemID.NEW_GIFT_YXB, 500);
            UIManager.instance.showAlertTip("恭喜你获得特惠礼包");

            if (StoreUI.instance != null)
            {
                StoreUI.instance.RefreshPreferenceGift();
            }
        }
    }

    public bool IsPreferenceGiftBuy()
    {
        // Only a saved 1 under PREFERENCEGIFT counts as bought; SetPreferenceGiftIsBuy writes 1 or
        // 0.
        return PlayerUtils.GetInt("PREFERENCEGIFT") == 1;
    }

    /// <summary>
    /// 保存是否购买特惠礼包
    /// </summary>
    /// <param name="_isBuy">If set to <c>true</c> _is buy.</param>
    public void SetPreferenceGiftIsBuy(bool _isBuy)
    {
        PlayerUtils.Save("PREFERENCEGIFT", _isBuy ? 1 : 0);
    }

    //测试价格转换 汉语输出
    public float testPrice = 0;

    /// <summary>
    /// Editor context-menu entry that logs GetChinesePrice for testPrice.
    /// </summary>
    [ContextMenu("测试价格转换")]
    public void testChinese()
    {
        Debug.LogError("testPrice = " + GetChinesePrice(testPrice));
    }

    /// <summary>
    /// 价格转换汉语
    /// </summary>
    public string GetChinesePrice(float _price)
    {
        // Builds the text from the integer part only: digits are collected lowest first, read back
        // highest first with their place word, zeros dropped, and a leading 一十 shortened to 十. For
        // 15 the list is [5, 1], giving 一十五 and then 十五元; 105 gives 一百五元; 6.5 is truncated to 6
        // and gives 六元.
        string _str = "";
        int _num = 0;
        string[] _chineseNum = { "", "十", "百" };
        List<int> _numList = new List<int>();
        if (_price <= 0)
        {
            // Zero or negative prices return the digit 0 without a unit.
            return ("0");
        }
        else
        {
            if (_price >= 1f)
            {
                _num = (int)_price;
                //将价格个位十位百位先转换成数字放在队列中
                while (_num > 0)
                {
                    _numList.Add(_num % 10);
                    _num = _num / 10;
                }
            }
            else
            {//小于1元特殊处理
                // Below 1, only exact float matches to 0.01 and 0.1 get their own text; any other
                // fraction leaves the digit list empty and falls through to 元 alone.
                if (_price == 0.01f)
                {
                    return ("1分钱");
                }
                else if (_price == 0.1f)
                {
                    return ("1毛钱"); ;
                }
            }
            //刚才数量队列反转声汉语序列
            int _queueCount = _numList.Count;
            for (int i = _queueCount - 1; i >= 0; i--)
            {
                if (_numList[i] != 0)
                {//0不显示  
                    // Index i is the place, 0 ones, 1 tens and 2 hundreds, matching _chineseNum.
                    _str = _str + GetChineseByNumber(_numList[i]) + _chineseNum[i];
                }
            }
            //特殊处理一十几，去掉开头的一
            if (_str.Length >= 2)
            {
                if (_str[0] == '一' && _str[1] == '十')
                {
                    _str = _str.Remove(0, 1);
                }
            }
            return _str + "元";
        }
    }

    /// <summary>
    /// 数字转汉语
    /// </summary>
    private string GetChineseByNumber(int _num)
    {
        // Zero and values outside 0 to 9 map to an empty string, so no digit text is added.
        switch (_num)
        {
            case 0: return "";
            case 1: return ("一");
            case 2: return ("二");
            case 3: return ("三");
            case 4: return ("四");
            case 5: return ("五");
            case 6: return ("六");
            case 7: return ("七");
            case 8: return ("八");
            case 9: return ("九");
            default: return "";
        }
    }

    /// <summary>
    /// 特殊控制
    /// </summary>
    public bool IsSpecialControl()
    {
        return ServerData.GetIntParam("SpecialControl") == 1;
    }
    
    /// <summary>
    /// 通用控制
    /// </summary>
    public int IsGeneralControl()
    {
        // Returns -1 when the server has no GeneralControl value.
        return ServerData.GetIntParam("GeneralControl",-1);
    }

    /// <summary>
    /// 保存升级材料
    /// </summary>
    public void SaveUpgradeItemId(int _itemId,int _toLevel =0)
    {
        Item item = ItemManager.instance.GetItem(_itemId);
        UnityEngine.Debug.LogError("itemid " + _itemId);
        // On non-iOS builds the id is recorded under QUICKUPGRADE; iOS records nothing.
        if (!IsIos)
        {
            DealUpgradeItemIdData("QUICKUPGRADE", _itemId);
        }
    }

    public void SaveEvolutionItemId(int _itemId, int _toLevel = 0)
    {
        // Same recording as SaveUpgradeItemId, under QUICKEVOLUTION and skipped on iOS.
        if (!IsIos)
        {
            DealUpgradeItemIdData("QUICKEVOLUTION", _itemId);
        }
    }

    public void SaveEnchantItemId(int _itemId, int _toLevel = 0)
    {
        // Same recording under QUICKENCHANT, which GetUpgradeItemId treats as the imbue case for
        // role weapons.
        if (!IsIos)
        {
            DealUpgradeItemIdData("QUICKENCHANT", _itemId);
        }
    }

    /// <summary>
    /// 获取升级对应的material
    /// </summary>
    /// <returns>The upgrade item identifier.</returns>
    public List<int> GetUpgradeItemId(string _key,int _count, int _toLevel = 0)
    {
        // Reads the list written by DealUpgradeItemIdData for this key; with nothing saved it
        // returns null rather than an empty list, so callers must check.
        string _material = PlayerUtils.GetString(_key,"");
        if (string.IsNullOrEmpty(_material))
        {
            UnityEngine.Debug.LogError("为空则表示出错，无存储的数据");
            return null;
        }

        string[] _materialId = _material.Split(',');

        int _itemNum = _materialId.Length;

        //记录临时数据
        int _tempItemId = 0;
        List<int> _itemIdList = new List<int>();

        // Walks from the end, where the newest id sits, and stops once _count ids are collected;
        // entries that fail to parse, such as an empty one, are skipped. With "850,851,852" and
        // _count 2, 852 and 851 are checked first.
        for (int i = _itemNum - 1; i >= 0; i--)
        {
            if (int.TryParse(_materialId[i],out _tempItemId))
            {
                if (_itemIdList.Count >= _count)
                {
                    break;
                }
                Item item = ItemManager.instance.GetItem(_tempItemId);
                // Each tag keeps an id only while it can still grow: roles and equipment below max
                // level, owned pets below max evolution, weapons below their evolution target, and
                // role weapons by imbue level under 5 for QUICKENCHANT or by target level
                // otherwise.
                switch (item.tag)
                {
                    case "role":
                        {
                            UnityEngine.Debug.LogError(" 补单人物");
                            int _level = RoleManager.instance.GetRoleLevel(_tempItemId);
                            if (_level < RoleManager.instance.GetRoleMaxLevel())
                            {
                                _itemIdList.Add(_tempItemId);
                            }
                        }
                        break;
                    case "equip":
                        {
                            Item _item = ItemManager.instance.GetItem(_tempItemId);
                            if (_item.Level < EquipmentManager.instance.EquipMaxLeve)
                            {
                                _itemIdList.Add(_tempItemId);
                            }
                        }
                        break;
                    case "pet":
                        {
                            PetAttribute _attr = PetManager.SharedPetManager().GetPetAttribute(_tempItemId);
                            Item _item = ItemManager.instance.GetItem(_tempItemId);
                            if (_item.Count > 0)
                            {
                                if (_attr.m_EvoLevel < _attr.GetMaxEvoLevel())
                                {
                                    _itemIdList.Add(_tempItemId);
                                }
                            }
                        }
                        break;
                    case "weapon":
                        {
                            int _tragetLevel = RoleWeaponManager.instance.GetEvoTargetLevel(_tempItemId);
                            if (_tragetLevel > ItemManager.instance.GetItem(_tempItemId).Level)
                            {
                                _itemIdList.Add(_tempItemId);
                            }
                        }
                        break;
                    case "roleWeapon":
                        {
                            if (_key == "QUICKENCHANT")
                            {
                                //是铸造
                                int _imbue = RoleWeaponManager.instance.GetImbueLevel(_tempItemId);
                                if (_imbue < 5)
                                {
                                    _itemIdList.Add(_tempItemId);
                                }
                            }
                            else
                            {
                                //升级
                                int _tragetLevel = RoleWeaponManager.instance.GetEvoTargetLevel(_tempItemId);

                                if (_tragetLevel > ItemManager.instance.GetItem(_tempItemId).Level)
                                {
                                    _itemIdList.Add(_tempItemId);
                                }
                            }
                        }
                        break;
                    default:
                        // Ids with any other tag are logged and left out.
                        UnityEngine.Debug.LogError("tag错误");
                        break;
                }
            }
        }
        return _itemIdList;
    }

    /// <summary>
    /// Appends _value to the comma list under _key. For tags other than weapon, pet and roleWeapon,
    /// an earlier copy is dropped first so the id moves to the end; those three tags keep repeats.
    /// With "850,851" and equipment 851 the result is "850,851"; with 850 it is ",851,850", whose
    /// empty first entry GetUpgradeItemId skips.
    /// </summary>
    private void DealUpgradeItemIdData(string _key ,int _value)
    {
        string _material = PlayerUtils.GetString(_key, "");
        // The tag is read before the list is rebuilt because it decides whether older copies are
        // dropped.
        string _tag = ItemManager.instance.GetItem(_value).tag;
        if (string.IsNullOrEmpty(_material))
        {
            // The first entry is stored alone, without a comma.
            PlayerUtils.Save(_key, _value.ToString());
        }
        else
        {
            string[] _materialId = _material.Split(',');

            int _itemNum = _materialId.Length;

            //记录临时数据
            int _tempItemId = 0;
            string _newMaterial = "";
            for (int i = 0; i < _itemNum; i++)
            {
                if (int.TryParse(_materialId[i], out _tempItemId) && _tempItemId == _value && (_tag!= "weapon" && _tag!= "pet" && _tag!= "roleWeapon"))
                {
                    continue;
                }
                if (i == 0)
                {
                    _newMaterial += _materialId[i];
                }
                else
                {
                    _newMaterial = _newMaterial +","+_materialId[i];
                }
            }

            _newMaterial = _newMaterial + "," + _value;
            UnityEngine.Debug.LogError("string ==="+_newMaterial);

            PlayerUtils.Save(_key, _newMaterial);
        }
    }

    /// <summary>
    /// Holds the last login outcome from the SDK listener; a failed login sets it back to false.
    /// </summary>
    public static bool s_Is_LoginSuccess = false;
    private void OnLogin(bool _isSuccess)
    {
        s_Is_LoginSuccess = _isSuccess;
        // Only a success refreshes the main UI's login button, and only when MainUI exists.
        if(s_Is_LoginSuccess)
        {
            if(MainUI.instance != null)
            {
                MainUI.instance.CheckLoginBtn();
            }
        }
    }
}
