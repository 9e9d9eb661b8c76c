/*
 * Tracks a monthly gift subscription: it works out which carrier variant applies, whether the
 * player is subscribed, and whether today's gift has been claimed. That state is kept in local
 * storage through PlayerUtils, under keys prefixed with the carrier type. The outer static class
 * is the public face and mostly forwards to MonthGiftInner, which holds the status logic, the
 * registered UI widgets and the storage helpers. After a payment, IsNeedShowMonthGiftUI decides
 * whether to offer the subscription, and ShowMonthGiftUI hands a parameter object to the game's UI
 * callback. The player's answer runs OnBuyMonthGiftButtonClick, which either claims today's gift
 * or starts a purchase through PaymentManager; Initialize and SetMonthGiftChargeId must have run
 * for any of this to pass its checks.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// 包月礼包管理类
/// 
/// 包月礼包关键数据
/// 精确接口，才判断用户已经开启了包月礼包（我们自己的判断）
/// AlreadyBuyMontyGiftPriceType 存储本地当前已经表月礼包的计费Id
/// 如果 AlreadyBuyMontyGiftPriceType 被初始化为 -1，就是说还没有购买包月礼包
/// 
/// 
/// 1， 本地判断为已订购，（每天领取一次），
///     如果当前价格和本地存储的价格一样则认为在开启包月卡。
///     假如当前包月卡为6元则开启60元包月卡无效
///     AlreadyBuyMontyGiftPriceType 如果为 -1，则表示还没有被初始化，还没有开启购买过包月卡
/// 
/// 2,判断是否开启包月卡需要后台认证。
/// 3，返回结果：判断达标后，本地存储本次开启包月卡的价格也就是 AlreadyBuyMontyGiftPriceType 如果为 -1 则判断是没有开启购买
/// 
/// 
/// 点击判断是否包月卡已经开通，就根据 是否已经领取来判断是否开启，认为已经看到确认购买界面
/// AlreadyBuyMontyGiftPriceType  < 0 则没有点击开启
/// </summary>
public static class MonthGiftManager
{

    /// <summary>
    /// 是否要显示包月的通用内部类
    /// </summary>
    internal static class MonthGiftInner
    {
        #region 包月相关

        /// <summary>
        /// 实际从服务器获取的包月折扣价格购买点，
        /// 如果 AlreadyBuyMontyGiftPriceType 为 -1 则认为没有购买，
        /// 否则购买的对应的点位置上
        /// </summary>
        public static int AlreadyBuyMontyGiftPriceType
        {
            get
            {
                // The key is prefixed with the current MonthGiftType, so if the detected carrier
                // type changes, a different stored value is read. A missing value gives -1, which
                // MonthGiftStatus treats as never purchased.
                return GetInt("__month_gift_price_type_", -1);
            }
            set
            {
                SetInt("__month_gift_price_type_", value);
            }
        }

        /// <summary>
        /// 储存最近一次网络请求的结果
        /// 0： 没有访问过服务器
        /// 1： 已经访问过服务器了
        /// </summary>
        public static int VIPStatusFromServer
        {
            get
            {
                // Gives -1 when never written. OnBuyMonthGiftButtonClick writes 1 after a
                // successful purchase.
                return GetInt("_monty_vip_values__", -1);
            }
            set
            {
                SetInt("_monty_vip_values__", value);
            }
        }

        /// <summary>
        /// 当前包月礼包类型
        /// </summary>
        public static MonthGiftTypeEnum MonthGiftType
        {
            get
            {
                // Checks the three carrier cards in a fixed order (电信, then 联通, then 移动), and the
                // first match wins. Each type is chosen only when its card check is true and none
                // of the three listed aldeniaSDK flags is set.
                MonthGiftTypeEnum type = MonthGiftTypeEnum.无;

                //判断是否是电信卡
                if (PaymentManager.instance.paymentSdk.isCTCard())
                {
                    // A 电信 card is rejected when any of IsCM, IsCU or IsCMMM reports true, which
                    // leaves the type as 无 so the next carrier check can run.
                    if (!(AldeniaManager.instance.aldeniaSDK.IsCM() 
                        || AldeniaManager.instance.aldeniaSDK.IsCU()
                        || AldeniaManager.instance.aldeniaSDK.IsCMMM())
                        )
                    {
                        type = MonthGiftTypeEnum.电信;
                    }
                }

                // Reached only when the 电信 check did not pick a type. The same pattern repeats
                // with IsCX taking the place of IsCU in the exclusion list.
                if (type == MonthGiftTypeEnum.无)
                {
                    if (PaymentManager.instance.paymentSdk.isCUCard())
                    {
                        if (!(AldeniaManager.instance.aldeniaSDK.IsCM()
                            || AldeniaManager.instance.aldeniaSDK.IsCX()
                            || AldeniaManager.instance.aldeniaSDK.IsCMMM())
                            )
                        {
                            type = MonthGiftTypeEnum.联通;
                        }
                    }
                }

                // This last check can still leave the result as 无, and every caller treats 无 as
                // having no monthly gift at all.
                if (type == MonthGiftTypeEnum.无)
                {
                    if (PaymentManager.instance.paymentSdk.IsCMUser())
                    {
                        if (!(AldeniaManager.instance.aldeniaSDK.IsCX()
                            || AldeniaManager.instance.aldeniaSDK.IsCU()
                            || AldeniaManager.instance.aldeniaSDK.IsCMMM())
                            )
                        {
                            type = MonthGiftTypeEnum.移动;
                        }
                    }
                }



                return type;
            }
        }

        /// <summary>
        /// 是否有包月礼包
        /// </summary>
        public static bool CanShowMonthGift
        {
            get
            {
                MonthGiftTypeEnum type = MonthGiftType;
                // hasOpen starts true, so the 电信 type needs no server switch. Only 移动 and 联通 are
                // gated by the IsShowCMMonthlyGift server parameter.
                bool hasOpen = true;
                if (type == MonthGiftTypeEnum.移动 || type == MonthGiftTypeEnum.联通)
                {
                    hasOpen = ServerData.GetBoolParam("IsShowCMMonthlyGift",false);
                    if (!hasOpen)
                    {
                        // A player who is already subscribed keeps seeing the gift even when the
                        // server switch for 移动 or 联通 is off.
                        if (MonthGiftManager.GetIsMonthGiftHasBuy())
                            hasOpen = true;
                    }
                }
                // A known type alone is not enough: a charge ID above zero must also be registered
                // for it through SetMonthGiftChargeId.
                return hasOpen && type != MonthGiftTypeEnum.无 && MonthGiftManager.GetMonthGiftChargeId(type) > 0;
            }
        }
        /// <summary>
        /// 当前的状态
        /// </summary>
        public static MonthGiftStatusType MonthGiftStatus
        {
            get
            {
                MonthGiftStatusType result = MonthGiftStatusType.未订购;
                // The stored claim count is -1 when nothing is saved, 0 right after a
                // server-confirmed subscription, and counts up by one per claim.
                int times = MonthGiftGetTimes;
                // 如果领取次数大于 0 ，则继续判断
                // 如果次数小于 31 
                if (times > 0)
                {
                    // For 联通 and 移动, any count above zero is taken as subscribed with no upper
                    // bound. Other types are taken as subscribed only while the count is 1 to 30.
                    if (MonthGiftType == MonthGiftTypeEnum.联通 || MonthGiftType == MonthGiftTypeEnum.移动)
                    {
                        //联通和移动就先不判断后台次数了，因为后台也不准
                        result = MonthGiftStatusType.可领取;
                    }
                    else
                    {
                        if (times < 31)
                        {
                            result = MonthGiftStatusType.可领取;
                        }
                    }

                }

                //如果次数大于31 则判断为已老啊胡退订了
                //则优先进入服务器判断逻辑
                //否则使用本地判断逻辑
                if (result == MonthGiftStatusType.未订购)
                {
                    //使用服务器判断
                    bool status = PaymentManager.instance.paymentSdk.MonthlyStatus;
                    // Local data did not show a subscription, so the payment SDK's MonthlyStatus
                    // decides. For example, a 电信 player with a count of 31 ends up here.
                    if (status)
                    {
                        result = MonthGiftStatusType.可领取;
                        // Resets the count to 0 when the server confirms. Because 0 fails the
                        // times > 0 test, later reads keep asking the server until a claim raises
                        // the count again.
                        MonthGiftGetTimes = 0;
                    }
                    else
                    {
                        result = MonthGiftStatusType.未订购;
                    }
                }

                //如果当前判断要可领取礼包
                //则判断是否已经领取了
                //如果已经领取了则在判断是否可领取
                if (result == MonthGiftStatusType.可领取)
                {
                    // Downgrades a claimable state to already-claimed once the per-day flag
                    // written by SetMontyGiftGet exists for today.
                    if (IsMonthGiftHasGetToday)
                    {
                        result = MonthGiftStatusType.已领取;
                    }
                }

                if (result != MonthGiftStatusType.未订购)
                {
                    // Whatever the count or the server says, no stored price tier means not
                    // subscribed. A purchase must therefore have stored
                    // AlreadyBuyMontyGiftPriceType for any other status to be returned.
                    if (AlreadyBuyMontyGiftPriceType < 0)
                    {
                        result = MonthGiftStatusType.未订购;
                        Log.d("本地判断为已订购，经过服务器验证改成未订购");
                    }
                }


                return result;
            }
        }

        /// <summary>
        /// 包月礼包的领取次数
        /// </summary>
        public static int MonthGiftGetTimes
        {
            get
            {
                // -1 means no claim has been recorded under the current type prefix.
                int times = GetInt("monty_gift_get_total_count", -1);
                return times;
            }

            internal set
            {
                SetInt("monty_gift_get_total_count", value);
            }
        }

        /// <summary>
        /// 设置包月礼包领取成功
        /// </summary>
        public static void SetMontyGiftGet()
        {
            // 每次领取总次数
            if (MonthGiftGetTimes < 0)
            {
                // A stored -1 (never claimed) becomes 1 instead of 0, so the first claim counts as
                // one.
                MonthGiftGetTimes = 1;
            }
            else
            {
                MonthGiftGetTimes++;
            }

            // 最近一次领取礼包时间
            DateTime dtNow = GetNow();
            // The short date string depends on the current culture. LastMonthGiftGetTime parses it
            // back with DateTime.TryParse.
            string strDate = dtNow.ToShortDateString();
            SetString("monty_gift_last_get_day", strDate);

            //设置当天领取了
            strDate = dtNow.Year + "_" + dtNow.Month + "_" + dtNow.Day;
            // Sets a separate flag per calendar day, with a key ending in Year_Month_Day and no
            // zero padding. IsMonthGiftHasGetToday builds the same key, so the two formats must
            // stay identical.
            SetInt("monty_gift_set_get_day" + strDate, 1);
        }

        /// <summary>
        /// 上一次包月礼包的领取时间
        /// </summary>
        public static DateTime LastMonthGiftGetTime
        {
            get
            {
                // With no stored date, the result is two days before now, so the last claim reads
                // as older than yesterday.
                DateTime dtDefault = DateTime.Now;
                dtDefault = dtDefault.AddDays(-2);

                string strVal = GetString("monty_gift_last_get_day", "");
                if (!string.IsNullOrEmpty(strVal))
                {
                    DateTime.TryParse(strVal,out dtDefault);
                }

                return dtDefault;
            }
        }

        /// <summary>
        /// 包月礼包今天是否已经领取了
        /// </summary>
        public static bool IsMonthGiftHasGetToday
        {

            get
            {
                DateTime dtNow = GetNow();
                // Must build exactly the same key as SetMontyGiftGet. A new day produces a new key
                // that has not been set yet, and its default of 0 reads as not claimed.
                string strDate = dtNow.Year + "_" + dtNow.Month + "_" + dtNow.Day;
                return GetInt("monty_gift_set_get_day" + strDate, 0) == 1;
            }
        }

        /// <summary>
        /// 获取当前时间
        /// </summary>
        /// <returns></returns>
        static DateTime GetNow()
        {
            DateTime now = DateTime.Now;
            return now;
        }


        /// <summary>
        /// 购买包月礼包
        /// 点其他计费点内容就调用这个内容
        /// 检查账单
        /// </summary>
        public static void BuyMonthGift(CallBack_Void_BII callback)
        {
            //获取价格档次
            // 判断是否具有 网络连接
            if (!PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                // With no internet, the player sees an alert and the callback gets false with -1
                // for both ints. Otherwise StartPayment runs with the charge ID for the current
                // type and tier, with ChargeType.PackMonthly and the callback passed through.
                AldeniaManager.instance.mUIInf.ShowAlertTip("网络未连接，无法进行购买");
                if (callback != null)
                {
                    callback(false, -1, -1);
                }
            }
            else
                PaymentManager.instance.StartPayment(MonthGiftManager.GetMonthGiftChargeId(MonthGiftType), -1, ChargeType.PackMonthly, -1, callback);
        }

        #region 包月UI相关

        /// <summary>
        /// 包月可以领取奖励的按钮列表
        /// </summary>
        static List<UnityEngine.GameObject> monthGiftBtns = new List<UnityEngine.GameObject>();

        /// <summary>
        /// 包月可以领取奖励的顶头文字列表
        /// </summary>
        static List<UILabel> monthGiftBtnTexts = new List<UILabel>();

        /// <summary>
        /// 添加包月顶当文字
        /// </summary>
        /// <param name="btnText"></param>
        public static void AddMonthGiftUIText(UILabel btnText)
        {
            // Null and duplicate labels are ignored. The refresh still runs, so a newly added
            // label shows the current status at once.
            if (btnText != null && !monthGiftBtnTexts.Contains(btnText))
            {
                monthGiftBtnTexts.Add(btnText);
            }
            RefreshMonthGiftText();
        }

        /// <summary>
        /// 添加包月按钮
        /// </summary>
        public static void AddMonthGiftUIButton(UnityEngine.GameObject monthGiftBtnObj)
        {
            // Null and duplicate objects are ignored. The refresh then sets every registered
            // button's active state from CanShowMonthGift.
            if (monthGiftBtnObj != null && !monthGiftBtns.Contains(monthGiftBtnObj))
            {
                monthGiftBtns.Add(monthGiftBtnObj);
            }

            RefreshMonthGiftButtons();
        }

        /// <summary>
        /// 删除包月顶头文字
        /// </summary>
        public static void RemoveMonthGiftUIText(UILabel btnText)
        {
            // Removal does not trigger a refresh; the removed widget keeps whatever text or active
            // state it last had.
            if (monthGiftBtnTexts.Contains(btnText))
            {
                monthGiftBtnTexts.Remove(btnText);
            }
        }

        /// <summary>
        /// 删除包月按钮
        /// </summary>
        public static void RemoveMonthGiftUIButton(UnityEngine.GameObject monthGiftBtnObj)
        {
            if (monthGiftBtns.Contains(monthGiftBtnObj))
            {
                monthGiftBtns.Remove(monthGiftBtnObj);
            }
        }

        /// <summary>
        /// 刷新包月每日领取礼包界面按钮
        /// </summary>
        public static void RefreshMonthGiftText()
        {
            // Skips the status query, which may call the payment SDK, when no label is registered.
            if (monthGiftBtnTexts.Count == 0) return;
            switch (MonthGiftStatus)
            {
                case MonthGiftStatusType.已领取:
                    SetText("已领取");
                    break;
                case MonthGiftStatusType.未订购:
                    SetText("立即订购");
                    break;
                case MonthGiftStatusType.可领取:
                    SetText("可领取");
                    break;
            }
        }

        /// <summary>
        /// 刷新包月领取按钮
        /// </summary>
        public static void RefreshMonthGiftButtons()
        {
            // Skips the CanShowMonthGift evaluation when no button is registered.
            if (monthGiftBtns.Count == 0) return;
            SetBtnStatus(CanShowMonthGift);
        }

        static void SetText(string textContent)
        {
            // Null entries are dropped during the loop; stepping i back keeps the next entry from
            // being skipped after RemoveAt shifts the list.
            for (int i = 0; i < monthGiftBtnTexts.Count; i++)
            {
                UILabel label = monthGiftBtnTexts[i];
                if (label == null)
                {
                    monthGiftBtnTexts.RemoveAt(i);
                    i--;
                    continue;
                }
                label.text = textContent;
            }
        }

        /// <summary>
        /// Uses the same null-pruning loop as SetText, but shows or hides each object through
        /// SetActive.
        /// </summary>
        static void SetBtnStatus(bool visiable)
        {
            for (int i = 0; i < monthGiftBtns.Count; i++)
            {
                UnityEngine.GameObject label = monthGiftBtns[i];
                if (label == null)
                {
                    monthGiftBtns.RemoveAt(i);
                    i--;
                    continue;
                }
                label.SetActive(visiable);
            }
        }

        /// <summary>
        /// 点击包月领取按钮
        /// </summary>
        public static void OnBuyMonthGiftButtonClick(Action<bool, bool> _cb)
        {
            CallBack_Void_BII buyCallback = null;
            // The reward callback comes from Initialize. When it is null, neither branch below
            // records a claim or refreshes the label; only _cb is notified.
            Action<bool, bool> callback = MonthGiftManager.OnMonthGiftRewardCallback;

            switch (MonthGiftStatus)
            {
                case MonthGiftStatusType.可领取:
                    // A claim is recorded (count plus one, today's flag set) before the reward
                    // callback fires with (true, false), meaning success without a purchase.
                    if (callback != null)
                    {
                        SetMontyGiftGet();
                        RefreshMonthGiftText();
                        callback(true, false);
                    }
                    if (_cb != null) _cb(true, false);
                    break;
                case MonthGiftStatusType.未订购:
                     // Runs when the purchase finishes. On success it stores the price tier
                     // currently in use, marks the server status as 1 and records today's claim,
                     // then reports (true, true). On failure it reports (false, true).
                     buyCallback = new CallBack_Void_BII((bool result, int p1, int p2)=> {
                        if (result)
                        {
                            // 目前的包月礼包金额
                            int mType = MonthGiftManager.MonthGiftPriceUse;
                            // This writes the inner property directly, so the outer setter's reset
                            // of the claim count for negative values does not run here.
                            MonthGiftManager.MonthGiftInner.AlreadyBuyMontyGiftPriceType = mType;
                            MonthGiftManager.MonthGiftInner.VIPStatusFromServer = 1;
                            if (callback != null)
                            {
                                SetMontyGiftGet();
                                RefreshMonthGiftText();
                                callback(true, true);
                            }
                            if (_cb != null) _cb(true, true);
                        }
                        else
                        {
                            if (callback != null)
                            {
                                callback( false , true);
                            }
                            if (_cb != null) _cb(false, true);
                        }
                    });
                    BuyMonthGift(buyCallback);

                    break;
                case MonthGiftStatusType.已领取:
                    // An already-claimed day only shows an alert and reports (false, false) to
                    // both callbacks.
                    AldeniaManager.instance.mUIInf.ShowAlertTip("今天已经领取过了");
                    if (callback != null)
                    {
                        callback(false, false);
                    }
                    if (_cb != null) _cb(false, false);
                    break;
            }
        }

        #endregion

        #region 包月内部使用的本地存储

        /// <summary>
        /// 包月内部使用的本地存储接口，
        /// 使用PlayerPrefs存储本次包月的数据
        /// key = Type + key
        /// 不同类型的包月走不同的key和类别
        /// </summary>
        internal static void SetInt(string key, int value)
        {
            // The final key is the enum name followed by the key. For example,
            // "monty_gift_get_total_count" under the 移动 type becomes
            // "移动monty_gift_get_total_count". Each read or write evaluates MonthGiftType again,
            // which queries the SDKs.
            PlayerUtils.Save(MonthGiftType + key, value);
        }

        /// <summary>
        /// 包月内部使用的本地存储接口，
        /// 使用PlayerPrefs存储本次包月的数据
        /// key = Type + key
        /// 不同类型的包月走不同的key和类别
        /// </summary>
        internal static int GetInt(string key, int defaultVal)
        {
            return PlayerUtils.GetInt(MonthGiftType + key, defaultVal);
        }

        /// <summary>
        /// 包月内部使用的本地存储接口，
        /// 使用PlayerPrefs存储本次包月的数据
        /// key = Type + key
        /// 不同类型的包月走不同的key和类别
        /// key = type + key
        /// </summary>
        internal static void SetString(string key, string value)
        {
            PlayerUtils.Save(MonthGiftType + key, value);
        }

        /// <summary>
        /// 包月内部使用的本地存储接口，
        /// 使用PlayerPrefs存储本次包月的数据
        /// key = type + key
        /// 不同类型的包月走不同的key和类别
        /// key = type + key
        /// </summary>
        internal static string GetString(string key, string defaultVal)
        {
            return PlayerUtils.GetString(MonthGiftType + key, defaultVal);
        }
        #endregion

        #endregion
    }

    #region 回调通知

    /// <summary>
    /// 包月礼包领取成功或失败的回调通知
    /// Action<bool isSucc,bool isBuy> OnMonthGiftRewardCallback
    /// isSucc表示是否成功
    /// isBuy表示是否点击了购买
    /// </summary>
    internal static Action<bool, bool> OnMonthGiftRewardCallback;

    /// <summary>
    /// 包月UI展示达到阈值条件的时候会触发的回调
    /// Action<MonthGiftCallbackParam> OnMonthGiftUIShowCallback
    /// MonthGiftCallbackParam 包含必要的包月回调的参数
    /// 
    /// 这时候根据 param 中的参数制作 UI就可以通知SDK开启包月的界面了
    /// 
    /// 其中 isGiftCharge 如果是true则需要回调OnPlayerCallback(bool) 通知SDK是否点击购买按钮或者已经展示界面
    /// </summary>
    internal static Action<MonthGiftCallbackParam> OnMonthGiftUIShowCallback;

    /// <summary>
    /// 包月取消回调已经存在的计费点时，回调添加逻辑
    /// </summary>
    static Action<MonthGiftCallOriChargeParam> mCallOriChargeCallback;
    #endregion

    #region 用于游戏逻辑判断是否显示包月礼包界面的相关数据

    /// <summary>
    /// 每种包月礼包类型对应的计费点ID列表（按价格档次排列）
    /// </summary>

    static Dictionary<MonthGiftTypeEnum, List<int>> chargeIdMaps = new Dictionary<MonthGiftTypeEnum, List<int>>();

    /// <summary>
    /// 获取包月礼包对应的计费点ID，
    /// 传入的 index 表示，这个价格计费点上配置了多个计费点可以
    /// </summary>
    /// <param name="type">类别</param>
    /// <param name="index">默认为-1，主动获取当前包月的价格档次</param>
    /// <returns>返回对应的计费点ID</returns>
    public static int GetMonthGiftChargeId(MonthGiftTypeEnum type,int index = -1)
    {
        // A negative index means the caller wants the tier from MonthGiftPriceUse.
        if(index < 0)
        {
            index = MonthGiftPriceUse;
        }

        // Returns -1 when no IDs are registered for the type, whether the entry is missing, null
        // or empty. CanShowMonthGift treats -1 as no gift.
        if (!chargeIdMaps.ContainsKey(type)) return -1;
        List<int> chargeIds = chargeIdMaps[type];
        if (chargeIds == null || chargeIds.Count == 0) return -1;
        // Out-of-range indexes are clamped: with IDs [a, b, c], index 5 yields c. An index that is
        // still negative yields a.
        if (index < 0) return chargeIds[0];
        if (index >= chargeIds.Count) return chargeIds[chargeIds.Count - 1];
        return chargeIds[index];
    }

    /// <summary>
    /// 是否是包月礼包计费点
    /// </summary>
    public static bool IsMonthGiftCharge(int chargeId)
    {
        // Scans every type's list, so an ID counts as a monthly gift charge no matter which
        // carrier type it was registered under.
        var en = chargeIdMaps.Keys.GetEnumerator();
        while (en.MoveNext())
        {
            List<int> chargeIds = chargeIdMaps[en.Current];
            if (chargeIds == null || chargeIds.Count == 0) continue;
            if (chargeIds.Contains(chargeId))
                return true;
        }
        return false;
    }

    /// <summary>
    /// 设置包月礼包对应的计费点ID
    /// </summary>
    /// <param name="type"></param>
    /// <param name="chargeId"></param>
    public static void SetMonthGiftChargeId(MonthGiftTypeEnum type,int chargeId)
    {
        if (!chargeIdMaps.ContainsKey(type))
        {
            // Appends rather than replaces, so the order of calls sets the tier index. The first
            // ID registered for a type is tier 0.
            chargeIdMaps.Add(type, new List<int>());
        }

        // Calling again with the same ID adds a duplicate entry, which shifts the tier positions
        // of IDs added later.
        chargeIdMaps[type].Add(chargeId);
    }

    /// <summary>
    /// 设置包月礼包对应的计费点ID
    /// </summary>
    /// <param name="type"></param>
    /// <param name="chargeIds"></param>
    public static void SetMonthGiftChargeId(MonthGiftTypeEnum type, List<int> chargeIds)
    {
        // Replaces the whole list for the type. A null list is accepted and makes
        // GetMonthGiftChargeId return -1 for that type.
        chargeIdMaps[type] = chargeIds;
    }

    #endregion

    /// <summary>
    /// 当前购买包月礼包的价格点（0，1，2，3） 4个价格
    /// </summary>
    public static int AlreadyBuyMontyGiftPriceType
    {
        get
        {
            return MonthGiftInner.AlreadyBuyMontyGiftPriceType;
        }

        internal set
        {
            // Writing a negative tier also clears the claim count to -1. Status then falls back to
            // the server check, which sets the count to 0 if the subscription is confirmed.
            MonthGiftInner.AlreadyBuyMontyGiftPriceType = value;

            //这个判断是为了卸载重装包月礼包被重置以后，判断当天是否领取，
            //已经购买位 -1 时候重置已经领取的次数
            //保证从包月领取的状态
            if (value < 0)
            {
                MonthGiftInner.MonthGiftGetTimes = -1;
            }
        }
    }

    /// <summary>
    /// 最近一次网络请求的结果
    /// 0： 没有访问过服务器
    /// 1： 已经访问过服务器了
    /// </summary>
    public static int VIPStatusFromServer
    {
        get
        {
            return MonthGiftInner.VIPStatusFromServer;
        }

        internal set
        {
            MonthGiftInner.VIPStatusFromServer = value;
        }
    }

    /// <summary>
    /// 当前包月礼包的价格类型(月价格4/6/10可配置一个则设置0, 月价格15和30可配置一个则设置1，月价格50/100/300 可配置一个则设置2, 月价格1000/3000/6000可配置一个则设置3)
    /// </summary>
    public static int MonthGiftPriceUse
    {
        get
        {
            // 购买了之后使用这个判断
            int mType = -1;
            // Once subscribed, the tier stored at purchase time wins over the server setting, so
            // later server changes do not move an existing subscriber to a different charge ID.
            if (GetIsMonthGiftHasBuy())
            {
                mType = AlreadyBuyMontyGiftPriceType;
                if (mType >= 0) return mType;
            }

            // A server value of 0 or above is cached locally under the type prefix. When the
            // server has no value, the cached one is used.
            mType = ServerData.GetIntParam("MonthGiftPriceUse", -1);
            if (mType < 0)
            {
                mType = MonthGiftInner.GetInt("MonthGiftPriceUse", -1);
            }
            else
            {
                MonthGiftInner.SetInt("MonthGiftPriceUse", mType);
            }

            if (mType < 0)
            {
                // Falls back to tier 0. For example, server -1 with nothing cached gives 0, while
                // server -1 with cached 2 gives 2.
                mType = 0;
            }


            return mType;
        }
    }

    /// <summary>
    /// 可以拥有的包月礼包类型
    /// </summary>
    public static MonthGiftTypeEnum MonthGiftType
    {
        get
        {
            return MonthGiftInner.MonthGiftType;
        }
    }

    /// <summary>
    /// 获取游戏是否可以打开包月礼包，包月礼包有3种情况，
    /// 1，本身没有包月礼包
    /// 2，服务器开关没有开起来
    /// 3，有包月礼包
    /// </summary>
    /// <returns></returns>
    public static bool GetHasMonthGift()
    {
        // False when the type is 无, when no charge ID is registered, or when the server switch for
        // 移动 or 联通 is off and the player has not subscribed.
        return MonthGiftInner.CanShowMonthGift;
    }

    /// <summary>
    /// 包月礼包的状态，
    /// 1，没有开启包月
    /// 2，已经开启，但是没有领取
    /// 3，已经开启，已经领取领取
    /// </summary>
    public static MonthGiftStatusType MonthGiftStatus
    {
        get
        {
            return MonthGiftInner.MonthGiftStatus;
        }
    }

    /// <summary>
    /// 包月礼包领取的次数
    /// </summary>
    public static int GetMonthGiftGetTimes()
    {
        int times = MonthGiftInner.MonthGiftGetTimes;
        // A subscribed player with no recorded claims is reported as 0 rather than -1.
        // Non-subscribers keep the raw -1.
        if (times < 0 && MonthGiftInner.MonthGiftStatus != MonthGiftStatusType.未订购)
        {
            times = 0;
        }
        return times;
    }

    /// <summary>
    /// 包月礼包是否可以领取
    /// </summary>
    /// <returns></returns>
    public static bool GetIsMonthGiftHasBuy()
    {
        // True for both 可领取 and 已领取. It runs the full MonthGiftStatus logic, including a possible
        // SDK query and claim-count reset.
        return MonthGiftInner.MonthGiftStatus != MonthGiftStatusType.未订购;
    }

    /// <summary>
    /// 包月领取按钮，如果当前包月为已经领取则显示今日已领取，
    /// 如果否则为立即开通（已开通则为可领取）
    /// </summary>
    public static void AddMonthGiftUIText(UILabel btnText)
    {
        MonthGiftInner.AddMonthGiftUIText(btnText);
    }
    /// <summary>
    /// 包月领取按钮,如果已经领取了则置灰，否则为可领取使用
    /// </summary>
    public static void AddMonthGiftUIButton(UnityEngine.GameObject monthGiftBtnObj)
    {
        MonthGiftInner.AddMonthGiftUIButton(monthGiftBtnObj);
    }
    /// <summary>
    /// 移除顶头文字
    /// </summary>
    public static void RemoveMonthGiftUIText(UILabel btnText)
    {
        MonthGiftInner.RemoveMonthGiftUIText(btnText);
    }

    /// <summary>
    /// 移除顶头按钮
    /// </summary>
    public static void RemoveMonthGiftUIButton(UnityEngine.GameObject monthGiftBtnObj)
    {
        MonthGiftInner.RemoveMonthGiftUIButton(monthGiftBtnObj);
    }

    /// <summary>
    /// 点击包月领取按钮
    /// </summary>
    internal static void OnBuyMonthGiftButtonClick(Action<bool, bool> callback)
    {
        MonthGiftInner.OnBuyMonthGiftButtonClick(callback);
    }

    /// <summary>
    /// 点击包月领取按钮
    /// </summary>
    public static void OnBuyMonthGiftButtonClick()
    {
        // Passes no per-call callback, so only the callback registered through Initialize is told
        // the result.
        OnBuyMonthGiftButtonClick(null);
    }

    /// <summary>
    /// 初始化包月礼包管理器
    /// OnMonthGiftRewardCallback(bool isSuccess,bool isBuy) 包月礼包领取结果回调，isSuccess 是否成功， isBuy，是否点击了去购买按钮
    /// OnMonthGiftUIShowCallback(MonthGiftCallbackParam param)，当前可以针对包月做出UI显示了
    /// </summary>
    public static void Initialize(Action<bool, bool> ___OnMonthGiftRewardCallback, Action<MonthGiftCallbackParam> ___OnMonthGiftUIShowCallback)
    {
        OnMonthGiftRewardCallback = ___OnMonthGiftRewardCallback;
        OnMonthGiftUIShowCallback = ___OnMonthGiftUIShowCallback;

        // Also installs a new PayMonthInfImpl as PaymentManager's monthly payment handler, so
        // Initialize must run before monthly payments are processed.
        PaymentManager.instance.mPayMontyImpl = new PayMonthInfImpl();
    }

    /// <summary>
    /// 包月礼包取消后会调用原计费点续费接口
    /// 
    /// 回调良行会自动关闭打开的npc确认界面，请游戏进入等候界面
    /// 收到 回调以后 游戏可以打开自己的 等待界面了
    /// </summary>
    public static void Register_CancelMontyCharge_ConfirmOriCharge_Callback(Action<MonthGiftCallOriChargeParam> callback)
    {
        // Keeps only the latest registration; a second call replaces the first. Passing null makes
        // CallBuyOriChargeConfirm approve automatically.
        mCallOriChargeCallback = callback;
    }


    

    /// <summary>
    /// 包月缺省UI展示回调
    /// 
    /// </summary>
    /// <param name="param"></param>
    internal static void CallGameMonthUI(MonthGiftCallbackParam param)
    {
        // Calls the UI callback without a null check. Initialize must have set it, which
        // IsNeedShowMonthGiftUI checks before returning true.
        OnMonthGiftUIShowCallback(param);
    }


    /// <summary>
    /// 包月礼包取消后会调用原计费点计费填的逻辑
    /// </summary>
    /// <param name="type">包月礼包类型</param>
    /// <param name="oriCInfo">原计费点的chargeConfig</param>
    /// <param name="monthCInfo">当前包月点的chargeConfig</param>
    /// <param name="callback">回调原计费点的结果</param>
    internal static void CallBuyOriChargeConfirm(MonthGiftTypeEnum type, chargeConfig oriCInfo , chargeConfig monthCInfo, Action<bool> callback)
    {
        // When the game has registered a handler, it gets both charge configs, and the game's
        // OnPlayerCallback decides the outcome.
        if (mCallOriChargeCallback != null)
        {
            MonthGiftCallOriChargeParam param = new MonthGiftCallOriChargeParam();
            param.giftType = type;
            param.monthCInfo = monthCInfo;
            param.oriCInfo = oriCInfo;
            param.OnPlayerCallback = callback;
            mCallOriChargeCallback(param);
        }
        else
        {
            // With no handler registered, the original charge is approved at once with true.
            if (callback != null) callback(true);
        }
    }
    #region 游戏逻辑判断的相关方法

    /// <summary>
    /// 设置今天已经领取的次数
    /// 此接口只能每天领取之前调用一次
    /// </summary>
    public static void SetMonthGiftHasGetTimes(MonthGiftTypeEnum type, int times)
    {
        // Builds the same key that MonthGiftInner uses for the claim count, but with an explicit
        // type instead of the detected one. This can set the count for a type other than the
        // current one.
        string km = type + "monty_gift_get_total_count";
        PlayerUtils.Save(km , times);
    }

    private static void PrintOnTest(String message)
    {
        // Logs only in the editor or on one specific channel ID. LogError is used so the messages
        // stand out.
        if (UnityEngine.Application.isEditor
            || AldeniaManager.instance.aldeniaSDK.getChannelID() == "9999999")
        {
            UnityEngine.Debug.LogError(message);
        }
    }


    /// <summary>
    /// 当支付成功以后判断是否弹出包月礼包领取的界面
    /// </summary>
    /// <returns></returns>
    internal static bool IsNeedShowMonthGiftUI(float money)
    {
        //注册基础UI弹出和展示回调
        if (OnMonthGiftUIShowCallback == null)
        {
            // Without Initialize the UI callback is null and CallGameMonthUI could not run, so the
            // offer is never triggered.
            PrintOnTest("没有调用包月初始化逻辑 MonthGiftManager.Initialize");
            return false;
        }

        //服务器判断
        if (!GetHasMonthGift())
        {
            // The branches only choose a log message; every path here returns false.
            if (MonthGiftType == MonthGiftTypeEnum.无)
            {
                PrintOnTest("当前包没有包月礼包");
            }
            else if(GetMonthGiftChargeId(MonthGiftType) <= 0)
            {
                PrintOnTest("没有设置包月礼包计费点ID:MonthGiftManager.SetMonthGiftChargeId");
            }
            else
            {
                PrintOnTest("服务器没有控制开启");
            }
            return false;
        }



        //已经领取了包月卡判断
        if (GetIsMonthGiftHasBuy())
        {
            // Players who are already subscribed are never offered the subscription again.
            PrintOnTest("包月礼包已经超过购买了");
            return false;
        }

        //计费点是否正确判断
        int chargeId = GetMonthGiftChargeId(MonthGiftType);
        // The charge ID must also exist in PaymentManager's charge table, not just in
        // chargeIdMaps.
        if (PaymentManager.instance.getChargeItem(chargeId) == null)
        {
            PrintOnTest("配置表没有配置包月计费点Id:" + chargeId);
            return false;
        }

        //价格点过滤判断
        string str = ServerData.GetStringParam("monthGiftPriceRange", "");
        // With an empty server range both bounds stay 0, so only a payment of exactly 0 passes the
        // range check below.
        float minMoney = 0;
        float maxMoney = 0;
        if (!string.IsNullOrEmpty(str))
        {
            // Full-width commas are normalised first, so "6，30" is read as a range from 6 to 30.
            str = str.Replace("，", ",");
            if (str.Contains(","))
            {
                // Only the first two parts are read. A part that fails to parse leaves its bound
                // at 0.
                string[] strs = str.Split(',');
                float.TryParse(strs[0],out minMoney);
                float.TryParse(strs[1],out maxMoney);
            }
            else
            {
                // A single value makes the range one point, so only a payment of exactly that
                // amount qualifies.
                float.TryParse(str, out minMoney);
                maxMoney = minMoney;
            }
        }

        // Both bounds are inclusive. With a range of 6 to 30, a payment of 10 passes and 50
        // returns false.
        if (minMoney > money || maxMoney < money)
        {
            PrintOnTest("价格不在" + minMoney + " - " + maxMoney + " 之间，不需要展示包月礼包");
            return false;
        }

        PrintOnTest("可以开启包月礼包逻辑");
        return true;
    }

    /// <summary>
    /// 经过道具发放界面判断以后展示通知用户包月UI
    /// </summary>
    /// <param name="reqCode">原计费点的reqCode</param>
    /// <param name="config">原计费点的chargeConfig</param>
    /// <param name="onResult">当点击购买的返回值</param>
    internal static void ShowMonthGiftUI(int reqCode, chargeConfig config, Action<bool> onResult)
    {

        // isGiftCharge is true for any config.isGift above zero. monthPriceType and giftType are
        // read at the moment the parameter is built.
        CallGameMonthUI(new MonthGiftCallbackParam()
        {
            reqCode = reqCode,
            isGiftCharge = config.isGift > 0,
            chargeId = config.chargeId,
            title = config.desc,
            monthPriceType = MonthGiftPriceUse,
            giftType = MonthGiftType,
            OnPlayerCallback = (isConfirmBuyMontyGift) =>
            {
                // On confirmation, the payment state is forced back to no payment before the
                // subscription flow starts, and then the button click logic runs.
                if (isConfirmBuyMontyGift)
                {
                    // 修改支付状态，解决包月广告界面不弹出问题
                    PaymentManager.instance.forceResetNoPayment();
                    //包月礼包购买点击购买按钮，关闭提示框
                    MonthGiftManager.OnBuyMonthGiftButtonClick((__result , __isBuy) =>
                    {
                        //需要在回调以后再这样判断
                        //先校验订单提交
                        //再看得到奖品结果
                        if (__result && __isBuy)
                        {
                            // Only a completed purchase reports true. A claim without a purchase
                            // (true, false) and a failed purchase both report false.
                            onResult(true);
                        }
                        else
                        {
                            onResult(false);
                        }
                    });
                }
                else
                {
                    onResult(false);
                }
            }
        });
    }

    #endregion
}
