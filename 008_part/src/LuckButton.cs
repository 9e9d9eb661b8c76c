/*
 * Drives a timed offer button. RefreshBtn asks LTUIInterface whether the offer for luckType is
 * open and may play the LuckyAniUI intro first; ShowPage then marks the page as opened, starts the
 * countdown and pops the button in with a scale tween. Update writes the remaining time as mm:ss
 * each frame and calls Close at zero, which hides the label and button and reports false to the
 * stored callback. The start time is kept per luckType in LTUIInterface, so a countdown carries
 * over between visits until it expires. OnBuyClick logs the pay intent and starts payment, and
 * OnBuyResult grants the reward for luckType on success.
 */
using UnityEngine;

public class LuckButton : MonoBehaviour
{
    public UILabel timeLabel;                   //显示剩余时间的文本框
    public UILuckType luckType;                 //显示哪种礼包
    /// <summary>
    /// Countdown length in seconds, reloaded from LTUIInterface on every ShowTime.
    /// </summary>
    private int totalTime;                      //共享时间
    bool timeBegin = false;                     //时间开始
    /// <summary>
    /// Item granted or upgraded after a successful purchase; it is -1 unless RefreshBtn is given an
    /// id.
    /// </summary>
    private int itemid = 0;

    private System.DateTime beginTime;          //每个界面的开始时间
    bool IsFirstIn = true;                      //首次进入

    public GameObject luckButtonPrefab;

    public GameObject luckBtn;
    public TweenScale ts;
    public GameObject shakeObj;

    /// <summary>
    /// Kept after RefreshBtn so that a later Close, including the timeout in Update, still reports
    /// false to the latest caller.
    /// </summary>
    private CallBack_Void_B callBack;           //按钮显示时回调

    //刷新和创建
    public void RefreshBtnByMessage()
    {
        // Fixed item id 803 with no visibility callback.
        RefreshBtn(null, 803);
    }

    public void RefreshBtn(CallBack_Void_B _callBack,int _itemId = -1)
    {

        callBack = _callBack;
        itemid = _itemId;
        if (LTUIInterface.instance.GetLuckIsOpen(luckType))      //如果界面开启
        {

            if (callBack != null)
                callBack(true);
            // The intro only plays when the page was not open last time; ShowPage is passed as its
            // callback, so the countdown starts after the animation closes.
            if (!LTUIInterface.instance.GetLastTimeOpen(luckType))    //如果上次界面没开启
                LuckyAniUI.Show(ShowPage);
            else
                ShowPage();
        }
        else//不需要幸运界面时
        {
            Close();
        }
    }

    /// <summary>
    /// 屏幕震动
    /// </summary>
    public void ShakeScreen()
    {
        if (shakeObj != null)
        {
            Debug.Log("shakeScreen");
            iTween.ShakePosition(shakeObj, new Vector3(0.1f, 0.2f, 0f), 0.2f);
        }
    }

    /// <summary>
    /// 进入界面
    /// </summary>
    private void ShowPage()
    {
        LTUIInterface.instance.SetLastTimeOpen(true, luckType);       //修改页面上次打开的状态
        ShowTime();
        CreateButton();
    }

    /// <summary>
    /// 显示时间
    /// </summary>
    private void ShowTime()
    {
        timeLabel.gameObject.SetActive(true);
        System.DateTime nowTime = System.DateTime.Now;
        //改为设置时间
        totalTime = LTUIInterface.instance.GetLuckTotalTime();
        beginTime = LTUIInterface.instance.GetLuckBeginTime(luckType);
        // A saved start older than totalTime restarts the countdown now, e.g. total 600 with a
        // start 700 s ago; a start 100 s ago resumes with 500 s left.
        if ((nowTime - beginTime).TotalSeconds >= totalTime)
        {
            beginTime = nowTime;
            LTUIInterface.instance.SetLuckBeginTime(nowTime, luckType);    //重新设置时间
        }
        timeBegin = true;
    }

    /// <summary>
    /// 创建按钮
    /// </summary>
    private void CreateButton()
    {
        Debug.Log("createButton");
        if (IsFirstIn)
        {
            // The half-second delay applies only to the first show on this component; later
            // refreshes animate at once.
            Invoke("ShowBtnAni", 0.5f);
            IsFirstIn = false;
        }
        else
        {
            ShowBtnAni();
        }
    }

    /// <summary>
    /// 显示按钮动画
    /// </summary>
    private void ShowBtnAni()
    {
        // Resetting before activation makes the scale tween replay from its start on every show.
        ts.ResetToBeginning();
        luckBtn.SetActive(true);
        ts.PlayForward();
    }

    void Update()
    {
        if (timeBegin) //开启计时了
        {
            System.DateTime nowTime = System.DateTime.Now;
            // Elapsed seconds are truncated toward zero; e.g. totalTime 600 and 125.7 s elapsed
            // gives 475, shown as "07:55".
            int remainTime = totalTime - (int)(nowTime - beginTime).TotalSeconds;
            if (remainTime > 0)
            {
                timeLabel.text = (remainTime / 60).ToString("D2") + ":" + (remainTime % 60).ToString("D2");
            }
            else//幸运界面消失
            {
                // The flag is cleared first so Close runs only once per countdown.
                timeBegin = false;
                Close();
            }
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        timeLabel.gameObject.SetActive(false);
        luckBtn.SetActive(false);

        if (callBack != null)
            callBack(false);
    }

    public void OnBuyClick()
    {
        Debug.Log("OnBuyClick");
        //payReason为支付方式宠物
        int payReason = (int)PayReason.Pet;

        //PayPos为今日特惠支付位置
        int payPos = (int)PayPos.TodaySale;

        //如果是购买武器礼包修改支付方式
        switch (luckType)
        {
            case UILuckType.BuyEquip:
                payPos = (int)PayPos.CrazyBuySuit;
                break;
            case UILuckType.BuyEquipGif:
                payPos = (int)PayPos.BuyEquipGif;
                break;
            case UILuckType.BuyRole:
                payPos = (int)PayPos.CrazyBuyPet;
                break;
            case UILuckType.BuyVip:
                payPos = (int)PayPos.VIPGift;
                break;
            case UILuckType.UpgradeWeapon:
                payReason = (int)PayReason.Equip;
                payPos = (int)PayPos.UpgradeWeapon;
                break;
        }

        // Any other luckType keeps the Pet reason and TodaySale position; only UpgradeWeapon also
        // changes the reason.
        LogSender.SaveIntentPayInfo((PayReason)payReason, itemid, -1, -1, (PayPos)payPos);
        //支付的标签名 逻辑还是幸运礼包 之后如果换标签统一改为读取配置
        PaymentManager.instance.StartPayByTag(-1, "newPlayerGift", 1, OnBuyResult);
    }

    /// <summary>
    /// A failed payment does nothing; BuyRole and BuyEquip both add one of itemid.
    /// </summary>
    private void OnBuyResult(bool result, int cid, int num)
    {
        if (result)
        {
            MusicManager.instance.PlayTenChou();
            switch (luckType)
            {
                case UILuckType.BuyRole:
                case UILuckType.BuyEquip:
                    ItemManager.instance.AddItem(itemid, 1);
                    break;
                case UILuckType.BuyEquipGif:
                    EquipGiftUI.instance.BuyFightGitResult(true);
                    break;
                case UILuckType.BuyVip:
                    UI_VIPShowPanel.instance.OnBuyResult(true);
                    break;
                case UILuckType.UpgradeWeapon://升级武器的礼包弹窗
                    UIWeaponManager.instance.AddEvoLevel(itemid);
                    break;
            }
        }
    }
}
