/*
 * Runs a timed tap-to-revive panel: the player must reach limitClickTimes taps before limitTime
 * seconds pass. ShowPreDieUI uses the server DeadGiftBox setting, purchase history and role to
 * decide whether to open it. OnEnable resets counters and labels, fillBtn counts each tap and
 * fills the bar, and Update runs the countdown and calls onSuccess or OnFailed. A gift offer
 * appears at a tap count taken from the server setting, and a successful purchase grants items.
 */
using UnityEngine;
using System.Collections;

//点击复活计时复活UI
public class New_ClickResurrectionUI : MonoBehaviour
{
    public const string Name = "Panel_NewResurrectionUI";
    public static New_ClickResurrectionUI instance;

    public float limitClickTimes = 30f;//点击复活取1次点击次数

    public float limitTime = 5f; //设定复活点击的计时时间
    public UILabel timerlabel;
    public UILabel RoleTypeLabel;
    public UISprite fillcontent;
    public UILabel fillamountPercent;
    public UISprite warningMask;
    public TweenScale heart_TW_Scale;
    public UISprite fillContent_Front;
    public UnityEngine.GameObject fingerguide;

    public bool is_ShowDeadGiftBox = false; //是否达到显示死亡新手礼包条件
    public UILabel m_DribbletGiftLab;
    public UnityEngine.GameObject BuyLbl;
    private int m_ShowDeadGiftBoxClickCount = 0;//显示礼包时对应的点击次数
    public static string giftTag = "newPlayerGift";
    /// <summary>
    /// Static, so it counts every OnEnable across panel instances; IsShowDeadGiftBox compares it
    /// with the third server field.
    /// </summary>
    static int newReeurrectionTimes = 0;//免费复活次数
    private static string ServerDeadGiftBox = ""; //服务器下发的死亡礼包参数
    private bool isPopedCharge = false;//判断死亡礼包是否在本局弹起过，确保一局游戏只能弹起一次
    private int DeadGiftBoxShowTimes = 0;//死亡礼包在一局游戏中显示的次数
    private int ClickCount;
    private float timer;
    private int passedTime = 0;
    private bool isOutOfTime;
    private float changeCurveTimeBetween = 1f;
    bool isRessurectionFailed = false;
    bool isStartTiming = false;

    /// <summary>
    /// 显示不是第一次游戏且免费次数未用完的
    /// </summary>
    /// <returns></returns>
    public static bool ShowPreDieUI()
    {
        // DeadGiftBox is read as underscore-separated integers: field 0 is a percent chance, field
        // 1 is the ClickCount at which payment starts, and field 2 is the maximum number of
        // showings. For example, "30_10_2" opens the gift.
        ServerDeadGiftBox = ServerData.GetStringParam("DeadGiftBox", "");
        Debug.Log("DeadGiftBox:" + ServerDeadGiftBox);
        bool isOpenGift;
        //服务器下发全局开关为1,并且点击总的活动次数>0
        if (string.IsNullOrEmpty(ServerDeadGiftBox))
            isOpenGift = false;
        else
        {
            string[] config = ServerDeadGiftBox.Split('_');
            isOpenGift = int.Parse(config[1]) > 0;
        }

        //是否已经在商店购买过该商品
        if (isOpenGift)
        {
            ChargeItem item = PaymentManager.instance.FindChargeItemByTag(giftTag);
            if (item == null)
            {
                isOpenGift = false;
            }
            else
            {
                // A gift that has already been bought once is not offered again.
                if (PaymentManager.instance.GetPaySuccessTimes(item.content[0].chargeId) > 0)
                    isOpenGift = false;
            }
        }

        bool isDraGonLock = true;

        int _roleId = GameDataManager.getCurrentRoleId();
        // Role 100 at level 1 or lower never gets the panel.
        if (_roleId == 100 && ItemManager.instance.GetItem(_roleId).Level <= 1)
        {
            isDraGonLock = false;
        }

        // Returns true only after the panel is opened at depth 300.
        if (isOpenGift && isDraGonLock && IsShowDeadGiftBox(newReeurrectionTimes))
        {
            UIManager.instance.ShowPanel(New_ClickResurrectionUI.Name, 300);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 判断服务器下发开关是否开启显示死亡礼包 （true：开启 false：关闭）
    /// </summary>
    /// <returns></returns>
    public static bool IsShowDeadGiftBox(int _showTimes)
    {
        if ((LTUIInterface.instance.IsGetNewPlayerGift()))
            return false;

        if (string.IsNullOrEmpty(ServerDeadGiftBox))
            return false;
        string[] config = ServerDeadGiftBox.Split('_');
        // Both the chance and the tap count must be positive. Random.Range(0, 100) yields 0..99
        // and the test is <=, so "30_10_2" passes for 31 of the 100 values, and only while
        // _showTimes is below 2.
        if (int.Parse(config[0]) > 0 && int.Parse(config[1]) > 0)
        {
            if (_showTimes >= int.Parse(config[2]))
                return false;
            int probability = Random.Range(0, 100);
            if (probability <= int.Parse(config[0]))
                return true;
            else
                return false;
        }
        else
            return false;

    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示礼包时对应的点击次数
    /// </summary>
    /// <returns></returns>
    public int ShowDeadGiftBoxClickTimes()
    {
        // Returns -1 when no setting is stored, so the gift checks in fillBtn never match a
        // ClickCount.
        if (string.IsNullOrEmpty(ServerDeadGiftBox))
            return -1;
        string[] config = ServerDeadGiftBox.Split('_');
        return int.Parse(config[1]);
    }
    void OnEnable()
    {
        if (m_DribbletGiftLab != null)
        {
            m_DribbletGiftLab.gameObject.SetActive(false);
            BuyLbl.SetActive(false);
        }
        m_ShowDeadGiftBoxClickCount = ShowDeadGiftBoxClickTimes();
        isOutOfTime = false;
        isRessurectionFailed = false;
        isPopedCharge = false;

        // Counted here, after ShowPreDieUI has checked it, so each opening uses up one of the
        // allowed showings.
        newReeurrectionTimes++;
        heart_TW_Scale.duration = 1;
        // With limitTime 5 the label reads 00:05; a value of 10 or more gets no padding zero.
        if (limitTime / 10 >= 1)
        {
            timerlabel.text = "00:" + limitTime.ToString();
        }
        else
        {
            timerlabel.text = "00:0" + limitTime.ToString();
        }
        fillContent_Front.fillAmount = 0;
        ClickCount = 0;
        timer = 0.0f;
        PlayerUtils.Save("ClickLimitCounts", limitClickTimes);
        isStartTiming = true;
        RoleTypeLabel.text = ItemManager.instance.GetItem(GameDataManager.getCurrentRoleId()).name;
    }

    public void fillBtn()
    {
        // Each third of limitClickTimes adds a different share: with 30 taps, taps 1-10 add 0.05
        // each, taps 11-20 add 0.03 and the rest add 0.02, so the bar reaches 1.0 exactly at tap
        // 30.
        if (ClickCount < (int)(limitClickTimes / 3))
        {
            fillContent_Front.fillAmount += 0.5f / ((float)limitClickTimes / 3);
        }
        else if (ClickCount >= (int)(limitClickTimes / 3) && ClickCount < (int)(limitClickTimes / 3) * 2)
        {
            fillContent_Front.fillAmount += 0.3f / ((float)limitClickTimes / 3);
        }
        else if (ClickCount >= (int)(limitClickTimes / 3) * 2)
        {
            fillContent_Front.fillAmount += 0.2f / ((float)limitClickTimes / 3);
        }

        //点击复活界面  预点击次数显示礼包
        if (ClickCount == m_ShowDeadGiftBoxClickCount - 1 && m_DribbletGiftLab != null)
        {
            m_DribbletGiftLab.gameObject.SetActive(true);
            BuyLbl.SetActive(true);
        }

        // With a setting of 10, the tap made at ClickCount 9 shows the offer label, and the next
        // tap starts payment and hides the label.
        if (ClickCount == m_ShowDeadGiftBoxClickCount)
        {
            PaymentManager.instance.StartPayByTag(-1, giftTag, 1, OnBuyGiftResult);
            if (m_DribbletGiftLab != null)
            {
                m_DribbletGiftLab.gameObject.SetActive(false);
                BuyLbl.SetActive(false);
            }
        }
        ClickCount++;
    }

    //死亡礼包购买结果
    private void OnBuyGiftResult(bool result, int param1, int param2)
    {
        // On success grants the listed items and marks the new-player gift as taken, which makes
        // IsShowDeadGiftBox return false from then on.
        if (result)
        {
            ItemManager.instance.AddItem(ItemID.POWER, 20);
            ItemManager.instance.AddItem(ItemID.MONEY, 5000);
            ItemManager.instance.AddItem(ItemID.FIRE, 2);
            ItemManager.instance.AddItem(1300, 2);
            ItemManager.instance.AddItem(1301, 2);

            LTUIInterface.instance.SetNewPlayerGift();
            UIManager.instance.showAlertTip("恭喜你获得新手礼包");
        }
    }

    private IEnumerator m_timer(int _limitTime)//免费复活购买计时器
    {
        yield return new WaitForSeconds(1);
        passedTime++;
        int leftTime = _limitTime - passedTime;
    }

    void Update()
    {

        if (isStartTiming)
        {
            timer += Time.deltaTime;
            // The shown second is floor(remaining + 1): at timer 0.3 with limitTime 5 it shows
            // 00:05, and it shows 00:01 during the last second.
            if (System.Math.Floor(limitTime - timer + 1) / 10 >= 1)
            {
                timerlabel.text = "00:" + System.Math.Floor(limitTime - timer + 1).ToString();
            }
            else
            {
                timerlabel.text = "00:0" + System.Math.Floor(limitTime - timer + 1).ToString();
            }

            // Remaining time drives the ring fill and the percent; with 2 of 5 seconds left it
            // shows 40%.
            float fillAmount = limitTime - timer;
            fillcontent.fillAmount = fillAmount / limitTime;
            fillamountPercent.text = ((int)((fillAmount / limitTime) * 100)).ToString() + "%";

            // Once per second the heart tween is shortened in step with elapsed time: at timer 2.5
            // of 5 its duration becomes 0.5.
            changeCurveTimeBetween -= Time.deltaTime;
            if (changeCurveTimeBetween <= 0)
            {
                heart_TW_Scale.duration = (1 - (timer / limitTime)) * 1;
                changeCurveTimeBetween = 1;
            }

            // With under 3 seconds left the warning mask pulses, with alpha = |sin(remaining ×
            // 3)|.
            if (fillAmount < 3)
            {
                var colorSpeed = 3;
                warningMask.gameObject.SetActive(true);
                warningMask.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(fillAmount * colorSpeed)));
            }
        }

        // Runs every frame even when not timing, so reaching limitTime marks the timeout and hides
        // the mask.
        if (timer >= limitTime)
        {
            isOutOfTime = true;
            warningMask.gameObject.SetActive(false);
        }
        else
        {
            isOutOfTime = false;
        }

        // Success needs limitClickTimes taps before time runs out, and a limitClickTimes of 0
        // never succeeds. Failure is a timeout short of taps or an earlier failure flag.
        if (!isOutOfTime && ClickCount >= limitClickTimes && limitClickTimes > 0)
        {
            onSuccess();
        }
        else if ((isOutOfTime && ClickCount < limitClickTimes) || isRessurectionFailed)
        {
            OnFailed();
        }
    }

    public void onSuccess()//复活成功
    {
        UIManager.instance.showAlertTip("恭喜复活成功！");
        OnResurrectSuccess();
        UIManager.instance.HidePanel(Name, false);

    }

    void OnFailed() //复活失败
    {
        isRessurectionFailed = true;
        UIManager.instance.showAlertTip("复活失败");
        ShowDieUI();
        UIManager.instance.HidePanel(Name, false);
    }

    void ShowDieUI()
    {
        UIManager.instance.ShowPanel("ResurrectPanel", 0);
    }
    /// <summary>
    /// 游戏复活处理
    /// </summary>
    private void OnResurrectSuccess()
    {
        // Adds one to the revive counter in game data before the game resurrects the player.
        GameDataManager.addVal(G_DataType.CurReviveTimes, 1);
        LTUIInterface.instance.PlayerResurrection();
    }

    public void OnClose()
    {
        // Closing counts as a failed revive, which opens ResurrectPanel.
        OnFailed();
    }

}
