/*
 * Shows a chest gift offer from a LevelChestGiftConfig and either grants it for free or routes it
 * through a purchase. initPage picks free or buy buttons from PriceId, lays out the gift icons
 * hidden, and plays the first TpObj tween. A chain of public methods then reveals the middle, left
 * and right role tweens, then the lights, then the gifts with staggered scale tweens. Claiming or
 * buying ends in Close, which plays the second TpObj tween. ClosePanel hides the panel and fires
 * the close callback. Three gift ids take the VIP purchase path instead of PayTools.BuyItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIChestGiftPanel : MonoBehaviour
{
    private const string Name = "UIChestGiftPanel";
    /// <summary>
    /// Set in Awake; Show and Hide rely on it.
    /// </summary>
    static UIChestGiftPanel instance;
    public GameObject FreeGetBtn;
    public GameObject BuyBtn;
    public GameObject ChestGiftPrefab;
    public UIGrid Grid;
    public PriceItem Price;

    public GameObject TpObj;
    public GameObject CloseBtn;

    public TweenPosition TpRoleL, TpRoleR, TpRoleM;
    public GameObject LightsBg;
    public TweenAlpha TaLight;
    public UISprite TitleIcon;
    public Transform GiftsMore;

    [UniName("关闭按钮延迟出现时间")]
    public float DelayTime = 2f;
    public GameObject[] GiftPos;

    public UILabel BtnName;
    CallBack_Void closeCallback;
    List<Item> Gifts;
    /// <summary>
    /// TweenPosition components of TpObj. Index 0 plays on open and index 1 on Close, so TpObj
    /// needs at least two.
    /// </summary>
    TweenPosition[] TpCurves;
    int priceId;
    /// <summary>
    /// One scale tween per gift, in gift order, played by showRewards.
    /// </summary>
    TweenScale[] tsCurves;
    LevelChestGiftConfig giftCfg;
    PayPos payPos;

    private void Awake()
    {
        instance = this;
    }

    public static void Show(LevelChestGiftConfig config, PayPos paypos, CallBack_Void callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage(config, paypos, callback);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    void initPage(LevelChestGiftConfig config, PayPos paypos, CallBack_Void callback)
    {
        giftCfg = config;
        payPos = paypos;
        playGiftSound();

        TpCurves = TpObj.GetComponents<TweenPosition>();
        TpCurves[0].ResetToBeginning();
        TpCurves[0].PlayForward();

        closeCallback = callback;
        Gifts = config.GetRewards();
        priceId = config.PriceId;
        TitleIcon.spriteName = config.TitleIconName;
        TitleIcon.SetMaxScale(475);
        createGifts();
        // A PriceId of 0 means the gift is free.
        bool free = priceId == 0;
        FreeGetBtn.SetActive(free);
        BuyBtn.SetActive(!free);

        Price.Refresh(priceId);
        Price.gameObject.SetActive(!free);

        Grid.gameObject.SetActive(false);
        GiftsMore.gameObject.SetActive(false);

        // Free gifts get no close button. Paid ones show it at once on the isOperators or is4399
        // SDK channels, otherwise only after DelayTime.
        if (priceId == 0)
        {
            CloseBtn.SetActive(false);
        }
        else
        {
            if (AldeniaManager.instance.aldeniaSDK.isOperators()
                || AldeniaManager.instance.aldeniaSDK.is4399())
            {
                CloseBtn.SetActive(true);
            }
            else
            {
                CloseBtn.SetActive(false);
                // Started by name, so renaming showCloseBtn would leave the button hidden with no
                // compile error.
                StartCoroutine("showCloseBtn");
            }

            var chargeCfg = PayTools.GetPrice(priceId);
            // With the validation UI on, a REAL pay type shows the yuan price (payNum 6 → "6元购买")
            // and other types a plain buy label. Without it, a "get" label is shown.
            if (EndlessManager.instance.IsShowValidateUI())
            {
                if (chargeCfg.payType == PayType.REAL)
                {
                    BtnName.text = chargeCfg.payNum + "元购买";
                }
                else
                {
                    BtnName.text = "购买";
                }
            }
            else
            {
                BtnName.text = "获得";
            }
        }

        // These stay hidden until the animation chain switches them on.
        LightsBg.SetActive(false);
        TpRoleL.gameObject.SetActive(false);
        TpRoleR.gameObject.SetActive(false);
        TpRoleM.gameObject.SetActive(false);
    }

    void Update()
    {
    }

    void createGifts()
    {
        // More than five gifts use the fixed GiftPos anchors instead of Grid. With exactly six,
        // gift i goes to GiftPos[i + 1] and GiftsMore shifts to x = −128. With seven or more, gift
        // i goes to GiftPos[i] and the shift is −100.
        bool more = Gifts.Count > 5;
        if(more)
        {
            if(Gifts.Count == 6)
            {
                GiftsMore.localPosition = new Vector3(-128, 0, 0);
            }
            else
            {
                GiftsMore.localPosition = new Vector3(-100, 0, 0);
            }
           
        }
        tsCurves = new TweenScale[Gifts.Count];

        for (int i = 0; i < Gifts.Count; i++)
        {
            GameObject go;
            if (more)
            {
                if (Gifts.Count == 6)
                {
                    go = NGUITools.AddChild(GiftPos[i + 1], ChestGiftPrefab);
                }
                else
                {
                    go = NGUITools.AddChild(GiftPos[i], ChestGiftPrefab);
                }
                
            }
            else
            {
                go = NGUITools.AddChild(Grid.gameObject, ChestGiftPrefab);
            }

            var script = go.GetComponent<ChestGiftItem>();
            script.Show(Gifts[i]);
            // Clears the prefab's own offset so the icon sits exactly on its anchor or grid cell.
            go.transform.ResetTransform();
            tsCurves[i] = go.GetComponent<TweenScale>();
        }
        if (!more)
        {
            Grid.Reposition();
        }
    }

    /// <summary>
    /// Grants every gift, advances LevelChestGiftIndex and starts the closing tween. Also the
    /// success path of a normal purchase.
    /// </summary>
    public void OnFreeGet()
    {
        for (int i = 0; i < Gifts.Count; i++)
        {
            ItemManager.instance.AddItem(Gifts[i].itemId, Gifts[i].Count);
        }
        EndlessManager.instance.LevelChestGiftIndex++;
        Close();
    }

    public void OnBuyClick()
    {
        if (payPos == PayPos.LEVEL_CHEST)
        {
			// Page log is sent only for the level chest pay position.
			AldeniaManager.instance.logSender.SendPageLog(false, "运行界面", "购买游戏内宝箱礼包按钮", "");
        }

        // These three gift ids buy a VIP level rather than the listed items.
        if (giftCfg.GiftID == (int)ChestGiftIDs.普通礼包 || giftCfg.GiftID == (int)ChestGiftIDs.白金VIP
            || giftCfg.GiftID == (int)ChestGiftIDs.钻石VIP)
        {
            buyVIPGift();
        }
        else
        {
            // Buys one unit at priceId; buyResult grants the gifts only on success.
            PayTools.BuyItem(1521, priceId, 1, payPos, buyResult);
        }
    }

    void buyResult(bool success)
    {
        if (success)
        {
            OnFreeGet();
        }
    }

    void buyVIPGift()
    {
        if (payPos == PayPos.VIP_CHEST)
        {
			AldeniaManager.instance.logSender.SendPageLog (false, "关卡结束开宝箱界面", "购买VIP按钮", "");
        }

        // Intent info is saved only when a higher VIP level exists, targeting the current level +
        // 1.
        if (VipManager.instance.hasNextLevel())
        {
            LogSender.SaveIntentPayInfo(PayReason.VIP_CHANGE, 803, VipManager.instance.getVipLevel() + 1, -1, payPos, "");
        }
        
        var chargeCfg = PayConfigManager.getPayConfig(giftCfg.PriceId);
        //充值购买
        if (chargeCfg.priceInMoney > 0)
        {
            PaymentManager.instance.StartBuyItem(-1, 803, VipManager.instance.getVipLevel() + 1, onBuyVIPResult);
        }
    }

    /// <summary>
    /// Success raises the VIP level and closes. This path never adds the Gifts items.
    /// </summary>
    void onBuyVIPResult(bool result, int cid, int num)
    {
        if (result)
        {
            VipManager.instance.levelUp();
            Close();
        }
    }

    /// <summary>
    /// Only plays the closing tween; the panel stays shown until ClosePanel runs.
    /// </summary>
    public void Close()
    {
        TpCurves[1].ResetToBeginning();
        TpCurves[1].PlayForward();
    }

    /// <summary>
    /// Hides first, then invokes the optional close callback.
    /// </summary>
    public void ClosePanel()
    {
        Hide();
        if (closeCallback != null)
        {
            closeCallback();
        }
    }

    public void StartMove()
    {
        TpRoleM.ResetToBeginning();
        TpRoleM.gameObject.SetActive(true);
        TpRoleM.PlayForward();
    }

    public void OnTpMEnd()
    {
        TpRoleL.ResetToBeginning();
        TpRoleL.gameObject.SetActive(true);
        TpRoleL.PlayForward();
    }

    public void OnTpLEnd()
    {
        TpRoleR.ResetToBeginning();
        TpRoleR.gameObject.SetActive(true);
        TpRoleR.PlayForward();
    }

    public void OnTpREnd()
    {
        LightsBg.SetActive(true);
        TaLight.ResetToBeginning();
        TaLight.PlayForward();
    }

    public void OnTaEnd()
    {
        showRewards();
    }

    void showRewards()
    {
        GiftsMore.gameObject.SetActive(true);

        Grid.gameObject.SetActive(true);
        for (int i = 0; i < tsCurves.Length; i++)
        {
            // Staggers the gifts: gift i starts 0.1·i seconds after its delay, e.g. the fourth (i
            // = 3) 0.3 s later.
            tsCurves[i].delay += 0.1f * i;
            tsCurves[i].ResetToBeginning();
            tsCurves[i].PlayForward();
        }
    }

    IEnumerator showCloseBtn()
    {
        yield return new WaitForSeconds(DelayTime);
        CloseBtn.SetActive(true);
    }

    void playGiftSound()
    {
        // Gift ids not listed here play no sound. Free and normal gifts use VIP sound 0, and the
        // VIP ids use the current VIP level.
        switch ((ChestGiftIDs)giftCfg.GiftID)
        {
            case ChestGiftIDs.奥特曼家族:
                MusicManager.instance.PlayUltraManGif();
                break;
            case ChestGiftIDs.宠物大礼包:
                MusicManager.instance.PlayPetGif();
                break;
            case ChestGiftIDs.武器大礼包:
                MusicManager.instance.PlayWeaponGif();
                break;
            case ChestGiftIDs.免费礼包:
            case ChestGiftIDs.普通礼包:
                MusicManager.instance.PlayVIPsound(0);
                break;
            case ChestGiftIDs.黄金VIP:
            case ChestGiftIDs.白金VIP:
            case ChestGiftIDs.钻石VIP:
                MusicManager.instance.PlayVIPsound(VipManager.instance.getVipLevel());
                break;
        }
    }
}
