/*
 * Runs the store screen. Awake parses the store entries. Start places one prefab copy per entry
 * under parentTransform, in pages of six (two columns by three rows). The paging buttons spring
 * DragPanel by iconwidth per page, and Update keeps the panel's clip offset in step. OnEnable
 * decides which promo entries to show for the current channel and platform. Each purchase first
 * logs a pay intent through LogSender and then goes to PaymentManager, and canClose blocks closing
 * while the coin animation runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;


public class StoreUI : MonoBehaviour
{
    public Transform DragPanel;
    public int curColumnId = 0;
    int preColumnId = 0;
    int ColumnNum;
    public UIButton doubleCoinButton;
    public UILabel doubleCoinPriceLabel;
    /// <summary>
    /// Panel x distance between pages; page n rests at x = -660 * n.
    /// </summary>
    float iconwidth = 660f;
    public float pageWidth = 2;
    /// <summary>
    /// Horizontal spacing between item columns; multiplied by pageWidth it also gives the page
    /// offset, while height below is the row spacing.
    /// </summary>
    int width = 315;//暂定
    int height = 230;//暂定
    /// <summary>
    /// Parsed store entries in parser order; OnInitStoreUI and BuyGood(int) index it directly by
    /// position.
    /// </summary>
    private List<StoreItemModel> listItems = new List<StoreItemModel>();

    /// <summary>
    /// Same length as listItems, but slot i holds the entry whose ID is i+1, or null if there is
    /// none; only its length is read here.
    /// </summary>
    private StoreItemModel[] infos;
    /// <summary>
    /// Spawned item objects, indexed like listItems; null when none exist.
    /// </summary>
    GameObject[] storeItemList = null;

    public Transform parentTransform;
    public Transform upPos;

    public static StoreUI instance;

    public GameObject newPlayerGif;

    public GameObject objPreferenceGift;

    // 大额计费点
    public GameObject LargeItem;
    public Transform PosA;
    public Transform PosB;
    public UILabel LItemNameLbl;
    public UILabel LItemCountLbl;
    /// <summary>
    /// Parsed by ConfigAnalyse.ChangeStringToItems; only the first resulting item is shown and
    /// granted.
    /// </summary>
    [UniName("大额计费点物品(ID_Count)")]
    public string LItemInfo;

    /// <summary>
    /// Page index that DragIcon derives from the drag position; AdjustIconsAfterDrag snaps to
    /// curBoxId.
    /// </summary>
    int preBoxId;
    int curBoxId;

    void Awake()
    {
        // Single static handle; the last store to wake overwrites it.
        instance = this;
        ParserUtil parserUtil = new ParserUtil();
        listItems = parserUtil.parserStoreItems();
        infos = new StoreItemModel[listItems.Count];
        // Fills infos by ID rather than by list position, so infos[0] is the entry with ID 1, and
        // a gap in the IDs leaves that slot null.
        for (int i = 0; i < listItems.Count; i++)
        {
            infos[i] = GetItemModel(i);
        }
    }
    void OnEnable()
    {
        LTUIInterface.instance.OpenQhDiscountPage(5);

        // Channel CMPA and iOS never show the new-player gift; elsewhere it shows until it has
        // been claimed.
        if(GameDataManager.getCurrentChannel() == GameChannel.CMPA || DataController.IsIos)
        {
            newPlayerGif.SetActive(false);
        }
        else
        {
            newPlayerGif.SetActive(!LTUIInterface.instance.IsGetNewPlayerGift());
        }
        RefreshPreferenceGift();

        // Runs after newPlayerGif is set, because showLargeItem picks PosA or PosB from that
        // object's active state.
        showLargeItem();
        CheckHandle();
        // Turning the grid root off and on makes Unity run OnDisable and then OnEnable again on
        // its active children.
        parentTransform.gameObject.SetActive(false);
        parentTransform.gameObject.SetActive(true);
    }

    /// <summary>
    /// Always reports true; assigned values are discarded.
    /// </summary>
    bool IsShowPropInStore
    {
        get
        {
            return true;
        }
        set
        {
            ;
        }
    }
    void Start()
    {

        // Page count at six items per page: 8 items give 8/6+1 = 2 pages, and 12 items give 3.
        ColumnNum = infos.Length / 6 + 1;
        OnInitStoreUI();
        RefreshNewPlayerGif();
    }
    public void ShowNewPlayerGif()
    {
        int z = UIManager.instance.GetTopPanelZ() + 500;
        UIManager.instance.ShowPanel("PropGiftPanel", z);
    }

    public void RefreshNewPlayerGif()
    {
        if (GameDataManager.getCurrentChannel() == GameChannel.CMPA || DataController.IsIos)
        {
            newPlayerGif.SetActive(false);
        }
        else
        {
            newPlayerGif.SetActive(!LTUIInterface.instance.IsGetNewPlayerGift());
        }
        showLargeItem();
    }

    void Update()
    {
        // Negated because dragging the content left makes localPosition.x negative while the
        // visible window must move right.
        DragPanel.GetComponent<UIPanel>().clipOffset = new Vector2(-DragPanel.localPosition.x, 0);//更新clipOffset与localPosition一致
    }

    /// <summary>
    /// Linear search where position id maps to ID id+1; returns null when no entry has that ID.
    /// </summary>
    private StoreItemModel GetItemModel(int id)
    {
        for (int i = 0; i < listItems.Count; i++)
        {
            if (listItems[i].ID == id + 1)
            {
                return listItems[i];
            }
        }
        return null;
    }

    void OnInitStoreUI()
    {
        // Removes any earlier copies, so a repeated call does not stack duplicates.
        DestroyRankItem();
        if (infos == null) { return; }
        StoreItemModel infoTemp = null;
        GameObject objResource = (GameObject)Resources.Load("UI/StoreItem",
            typeof(GameObject));
        storeItemList = new GameObject[infos.Length];
        StoreUIItem itemUI = null;
        for (int i = 0; i < infos.Length; i++)
        {
            infoTemp = listItems[i];
            GameObject obj = (GameObject)Instantiate(objResource);//把UI界面加到这个UI根节点下
            itemUI = obj.GetComponent<StoreUIItem>();
            itemUI.m_Index = i;
            storeItemList[i] = obj;
            // The name goodN (N = i+1) is what BuyGood(GameObject) parses back to pick the
            // product.
            obj.name = "good" + (i + 1);
            obj.SetActive(true);
            obj.transform.parent = this.parentTransform.transform;

            // Page offset plus column offset: for i = 7 on page 1, column 1, with pageWidth 2 and
            // width 315, x = upPos.x + 1*2*315 + 315 = upPos.x + 945.
            float pos_x = upPos.localPosition.x + (i / 6) * pageWidth * width + (i % 2) * width;
            // Row within the page: i = 5 gives (5%6)/2 = 2, the third row, which sits 460 below
            // upPos when height is 230.
            int rowFlag = (i % 6) / 2;
            float pos_y = upPos.localPosition.y - (rowFlag) * height;


            obj.transform.localPosition = new Vector3(pos_x, pos_y, 0);
            obj.transform.localScale = Vector3.one;
            itemUI.SpIcon.spriteName = infoTemp.bigIconName;
            itemUI.SpIcon.MakePixelPerfect();
            itemUI.LabDescribe.text = infoTemp.description == null ? "" : infoTemp.description;
            itemUI.LabPrice.text = infoTemp.price;
            // A non-empty small-icon name switches the card to a name-plus-amount layout, with the
            // description as the amount; otherwise those two labels are hidden.
            if (infoTemp.smallIconName.Length > 0)
            {
                itemUI.LabSmallIconName.text = infoTemp.smallIconName;
                itemUI.LabDescribe.gameObject.SetActive(false);
                itemUI.labNumLab.text = infoTemp.description;
            }
            else
            {
                itemUI.LabSmallIconName.gameObject.SetActive(false);
                itemUI.labNumLab.gameObject.SetActive(false);
            }
            // A button icon moves the price onto the button label and hides the separate price
            // label.
            if (infoTemp.buttonIconName.Length > 0)
            {
                itemUI.SpButtonIcon.gameObject.SetActive(true);
                itemUI.SpButtonIcon.spriteName = infoTemp.buttonIconName;
                itemUI.LabButtonLabel.gameObject.SetActive(true);
                itemUI.LabButtonLabel.text = infoTemp.price;
                itemUI.LabPrice.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Destroys every spawned item and nulls the array, so a second call does nothing.
    /// </summary>
    public void DestroyRankItem()
    {
        if (storeItemList != null)
        {
            for (int i = 0; i < storeItemList.Length; i++)
            {
                GameObject.Destroy(storeItemList[i]);
            }
            storeItemList = null;
        }
    }

    /// <summary>
    /// Maps the drag position to a page; x above 0 gives page 0. Otherwise the half-page shift
    /// rounds to the nearest page: x = -700 gives |floor((-700+330)/660)| = |floor(-0.56)| = 1, and
    /// x = -200 gives floor(0.197) = 0. The result is capped at ColumnNum-1.
    /// </summary>
    void DragIcon()
    {
        int boxId;
        if (DragPanel.localPosition.x > 0)
        {
            boxId = 0;
        }
        else
        {
            boxId = Mathf.Abs(Mathf.FloorToInt((DragPanel.localPosition.x + iconwidth / 2) / iconwidth));
        }
        boxId = boxId > ColumnNum - 1 ? ColumnNum - 1 : boxId;
        if (boxId != curBoxId)
        {
            preBoxId = curBoxId;
            curBoxId = boxId;
        }
    }

    /// <summary>
    /// Makes the page DragIcon last computed the current one and springs the panel there.
    /// </summary>
    void AdjustIconsAfterDrag()
    {
        if (curColumnId != curBoxId)
        {
            preColumnId = curColumnId;
            curColumnId = curBoxId;
        }
        DragPanel.GetComponent<SpringPanel>().CancelInvoke();
        DragPanel.GetComponent<SpringPanel>().target = new Vector3(-iconwidth * curColumnId, 0, 0);
        DragPanel.GetComponent<SpringPanel>().enabled = true;//恢复springpannel才会起作用
    }
    /// <summary>
    /// Always re-targets the spring, so a panel dragged partway is snapped back even when already
    /// on the last page.
    /// </summary>
    public void NextBtnClick()
    {
        //当前列如果是最后一列的话，直接更新Goods位置
        //如果不是最后一列，原列数加1,更改目标列后更新Goods位置
        if (curColumnId < ColumnNum - 1)
        {
            preColumnId = curColumnId;
            curColumnId++;
            UpdateGoods();
        }
        else
        {
            UpdateGoods();
        }
    }

    public void PreBtnClick()
    {
        //如果是第一列，直接更新Goods位置
        //如果不是第一列，原列数减一，更新Goods位置
        if (curColumnId > 0)
        {
            preColumnId = curColumnId;
            curColumnId--;
            UpdateGoods();
        }
        else
        {
            UpdateGoods();
        }
    }

    /// <summary>
    /// Springs the panel to -iconwidth * curColumnId, so page 2 goes to x = -1320.
    /// </summary>
    void UpdateGoods()
    {
        DragPanel.GetComponent<SpringPanel>().CancelInvoke();
        DragPanel.GetComponent<SpringPanel>().target = new Vector3(-iconwidth * curColumnId, 0, 0);
        DragPanel.GetComponent<SpringPanel>().enabled = true;//恢复springpannel才会起作用
    }

    float upTime = 0.0f;
    public AnimationCurve aniCurve;
    /// <summary>
    /// Coins one animation run grants when the curve ends at 1 or above.
    /// </summary>
    int target = 50000;
    int cur = 0;
    /// <summary>
    /// False while showDoubleCoin runs; OnClose does nothing until it is true again.
    /// </summary>
    bool canClose = true;

    public GameObject doubleCoinObj;
    public UISprite coinObj;
    float p;
    public GameObject goldIcon;
    /// <summary>
    /// pre holds the coins granted so far in this run and add holds the step's delta, so a run
    /// grants the curve's final value, not the sum of every value.
    /// </summary>
    int pre, add;
    /// <summary>
    /// Running sum of granted coins, logged at the end; only its initializer sets it, so it keeps
    /// counting across runs.
    /// </summary>
    int total = 0;

    /// <summary>
    /// 显示金币动画
    /// </summary>

    public void ShowCoinAnim()
    {
        StartCoroutine("showDoubleCoin");
    }

    IEnumerator showDoubleCoin()
    {
        canClose = false;
        doubleCoinObj.SetActive(true);
        coinObj.gameObject.SetActive(true);
        // Converts the gold icon's world position into the local space of the coin sprite's
        // parent, which TweenPosition works in; the tween loops every 0.1 s.
        Vector3 targetPos = coinObj.parent.transform.InverseTransformPoint(goldIcon.transform.position);
        TweenPosition.Begin(coinObj.gameObject, 0.1f, targetPos).style = UITweener.Style.Loop;
        upTime = 0f;
        pre = 0;
        while (upTime < 1.0f)
        {
            // About 200 steps of 0.005, each after a 0.01 s scaled wait, so at least 2 s of scaled
            // time.
            upTime += 0.005f;
            // Clamped to 0..1, so a run grants at most target coins; if the curve falls, add turns
            // negative and coins are taken back.
            p = Mathf.Clamp01(aniCurve.Evaluate(upTime));
            cur = Mathf.FloorToInt(target * p);
            add = cur - pre;
            pre = cur;
            total += add;
            // Coins arrive in increments: with p at 0.3 and then 0.5, the steps add 15000 and then
            // 10000.
            ItemManager.instance.AddItem(ItemID.COIN, add);

            yield return new WaitForSeconds(0.01f);

        }

        Debug.Log(total);
        canClose = true;
        cur = 0;
        doubleCoinObj.SetActive(false);
        coinObj.gameObject.SetActive(false);
    }
    /// <summary>
    /// 本页面的关闭函数
    /// </summary>
    public void OnClose()
    {
        // Blocks closing while the coin animation runs; onClose below closes unconditionally.
        if (canClose)
            onClose();
    }

    public void onClose()
    {
        UIManager.instance.HidePanel("StorePanel", false);
        LTUIInterface.instance.CloseStoreUI();
    }
    //商店的购买
    ItemID[] ids = new ItemID[] { ItemID.DIAMOND, ItemID.DIAMOND, ItemID.DIAMOND, ItemID.DIAMOND, ItemID.COIN, ItemID.COIN, ItemID.COIN, ItemID.COIN };
    int[] nums = new int[] { 20, 70, 180, 600, 10000, 60000, 150000, 500000 };
    public void BuyGood(GameObject good)
    {
        // Takes the text after the first four characters of the name, so good3 gives 3.
        int i = int.Parse(good.name.Substring(4));
        // An energy purchase is dropped while the player still holds any energy.
        if (ids[i - 1] == ItemID.ENERGY && ItemManager.instance.GetItem(ItemID.ENERGY).Count > 0)
        {
            return;
        }
        LogSender.SaveIntentPayInfo(
            PayReason.Store,
            (int)ids[i - 1],
            nums[i - 1],
            12,
            PayPos.Store,
            "");
        // Energy goes through the shop-item call mode, and everything else through the channel
        // mode.
        if (ids[i - 1] == ItemID.ENERGY)
        {
            PaymentManager.instance.StartBuyItem(
                PaymentCallMode.CHANNEL_SHOP_ITEM,
                ids[i - 1],
                nums[i - 1]
            );
        }
        else
        {
            PaymentManager.instance.StartBuyItem(
                PaymentCallMode.CHANNEL,
                ids[i - 1],
                nums[i - 1]
            );
        }
    }
    //商店的购买
    public void BuyGood(int _index)
    {
        Debug.LogError("进入buygood方法-------------");
        StoreItemModel info = listItems[_index];
        int id = info.ID;
        ItemID currencyId = 0;
        int num = int.Parse(info.description);

        if (info.smallIconName.CompareTo("钻石") == 0)
        {
            currencyId = ItemID.DIAMOND;
        }
        else if (info.smallIconName.CompareTo("金币") == 0)
        {
            currencyId = ItemID.COIN;
        }
        else
        {
            // An unknown currency name leaves currencyId at 0, and the method still goes on to log
            // and start the purchase.
            Debug.LogError("wrong !");
        }

        LogSender.SaveIntentPayInfo(
            PayReason.Store,
            (int)currencyId,
            num,
            12,
            PayPos.Store,
            "");
        PaymentManager.instance.StartBuyItem(
          PaymentCallMode.CHANNEL,
          currencyId,
          num
          );
        Debug.LogError("运行StartBuyItem方法");
    }

    void BuyResult()
    {
    }

    /// <summary>
    /// The number after the first four characters picks the prop: 9 is Shield, 10 StartRideShark
    /// and 11 Magnet; any other number returns without buying.
    /// </summary>
    public void BuyProp(GameObject prop)
    {
        Debug.Log(prop.name);
        int i = int.Parse(prop.name.Substring(4));
        PropType type = PropType.DoubleCoin;
        switch (i)
        {
            case 9:
                type = PropType.Shield;
                break;
            case 10:
                type = PropType.StartRideShark;
                break;
            case 11:
                type = PropType.Magnet;
                break;
            default:
                return;
        }

        LTUIInterface.instance.PayBuyPropInStore(type, PayPos.Store);
    }

    // 大额计费点
    private void showLargeItem()
    {
        // Hidden on iOS or when the payment layer reports no largeItemCharge; otherwise shows the
        // first item parsed from LItemInfo.
        if (!PaymentManager.instance.HasLargeCharge("largeItemCharge") || DataController.IsIos)
        {
            LargeItem.SetActive(false);
        }
        else
        {
            LargeItem.SetActive(true);
            // tLargeItem is assigned only here, yet BuyLargeItem and buyLargeResult read it, so
            // this branch must run before a large purchase.
            tLargeItem = ConfigAnalyse.ChangeStringToItems(LItemInfo)[0];
            LItemNameLbl.text = tLargeItem.name;
            LItemCountLbl.text = tLargeItem.Count + "";
            // Sits under PosB while the new-player gift is showing and under PosA otherwise;
            // ResetTransform is then applied under the new parent.
            LargeItem.transform.parent = newPlayerGif.activeSelf ? PosB : PosA;
            LargeItem.transform.ResetTransform();
        }
    }
    Item tLargeItem;
    public void BuyLargeItem()
    {
        Debug.Log("购买大额计费点");
        LogSender.SaveIntentPayInfo(
            PayReason.Store,
            tLargeItem.itemId,
            tLargeItem.Count,
            -1,
            PayPos.Store,
            ""
        );
        // buyLargeResult receives the outcome: on success it adds the configured item and count,
        // and on failure it shows an alert.
        PaymentManager.instance.StartLargePayment("largeItemCharge", new CallBack_Void_BII(buyLargeResult), "CHANNEL");
    }

    void buyLargeResult(bool result, int cid, int num)
    {
        if (result)
        {
            Debug.Log("result is " + result + "  cid is " + cid + "  num is " + num);
            ItemManager.instance.AddItem(tLargeItem.itemId, tLargeItem.Count);
        }
        else
        {
            UIManager.instance.showAlertTip("购买失败！");
        }
    }

    public GameObject objAndroidVideoBtn;
    public GameObject objIosVideoBtn;
    /// <summary>
    /// iOS shows only the iOS video button. Android and the editor show the Android button only
    /// when the SDK reports that the entry can be displayed. On any other platform neither button
    /// is changed.
    /// </summary>
    void CheckHandle()
    {
        if (DataController.IsIos)
        {
            objIosVideoBtn.SetActive(true);
            objAndroidVideoBtn.SetActive(false);
        }
        else if (Application.platform == RuntimePlatform.Android || Application.isEditor)
        {
            int videoType = -5;
            Debug.LogError("广告 " + videoType.ToString() + " " + GMGSDK.checkCanDisplayVideoEnter(videoType));
            if (GMGSDK.checkCanDisplayVideoEnter(videoType))
            {
                objAndroidVideoBtn.SetActive(true);
                objIosVideoBtn.SetActive(false);
            }
            else
            {
                objAndroidVideoBtn.SetActive(false);
                objIosVideoBtn.SetActive(false);
            }
        }
    }

    public void OnClickAndroidVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "商店界面", "android视频按钮", "");
        GMGSDKAssist.AndroidPlayVideo(-5, 1, 10);
    }


    public void OnClickIosVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "商店界面", "iOS视频按钮", "");
        IosFreeVideoManager.PlayVideo(IosVideoType.商店界面, 1, 10);
    }

    public void OnClickPreferenceGift()
    {
        int z = UIManager.instance.GetTopPanelZ() + 500;
        UIManager.instance.ShowPanel("PreferenceGiftPanel", z);
    }

    public void RefreshPreferenceGift()
    {
        // Hidden on iOS, for users the payment SDK does not report as CM, and for CU users;
        // otherwise it shows until the gift has been bought.
        if (DataController.IsIos || PaymentManager.instance.paymentSdk.IsCMUser() == false || 
            AldeniaManager.instance.aldeniaSDK.IsCU())
        {
            objPreferenceGift.SetActive(false);
        }
        else
        {
            objPreferenceGift.SetActive(!DataController.instance.IsPreferenceGiftBuy());
        }
    }
}
