/*
 * Offers one pet during a run in one of two layouts: PushJDPanel for Normal mode and PushJDPanelV2
 * for Endless. Show records the pet id and mode, and initPage builds the model and the buy or call
 * buttons. Endless mode adds a fragment counter, a boss reward animation and unlocking by
 * fragments. Buying or unlocking ends in BuyResult, which calls pet 31 at once and sends other
 * pets through downloadPet. downloadPet calls the pet if its game model is loaded and otherwise
 * downloads it through DownloadPetUI and PetModelManager first. callPet selects and reloads the
 * pet, refreshes the skill buttons, hides the panel and resumes the game.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using System.Collections.Generic;

public class PushJDPanel : MonoBehaviour
{
    public enum EnterPushMode
    {
        Normal,
        Endless,
    }
    private const string Name = "PushJDPanel";
    public static PushJDPanel instance;
    public PriceItem buyPrice;
    public GameObject PriceLabel;
    public UILabel PetName;
    public GameObject BtnBuy;
    public GameObject BtnCall;
    public UILabel BtnBuyLbl;
    public GameObject DescribeLab;
    public Transform PetModelPos;

    private int curPushPetId = 0;

    private EnterPushMode pushMode;
    /// <summary>
    /// Static so that Hide and the static Show share the layout name chosen by the latest Show.
    /// </summary>
    private static string panelName;


    private const string NameV2 = "PushJDPanelV2";

    public UIOpenEggEnter EggEnter;
    public GameObject UnlockBtn;
    public GameObject OpenEggBtn;
    public UISprite FrgmIcon;
    public UILabel FrgmNeedCountLbl;
    public RotateLblNum[] RotateNums;
    public IconRewardItem IconReward;

    public UISprite PetIconBtm;
    public UILabel PetNameBtm;
    public TweenPosition[] TpCurves;
    public TweenScale TsCurvePetModel;
    public UIPanel RotateNumPanel;
    public UILabel BottemBuyLbl;

    PetAttribute petAttr;
    Item rewardItem;
    /// <summary>
    /// In Endless mode, close, buy and unlock are ignored until the reward animation sets this;
    /// OnUnlockPet checks it in both modes.
    /// </summary>
    bool rewardAniEnd = false;

    void Awake()
    {
        instance = this;
    }

    public void OnClose()
    {
        if (pushMode == EnterPushMode.Endless && !rewardAniEnd)
            return;
        LTUIInterface.instance.ResumeGame();
        UIManager.instance.HidePanel(panelName, false);
        GameRunUI.instance.RefreshSkillBtn();
    }

    void OnEnable()
    {
        // Listening only while enabled keeps the fragment counter in step with item changes made
        // while the panel is open.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    public static void Show(int pushPetId, EnterPushMode pushMode = EnterPushMode.Normal)
    {
        panelName = pushMode == EnterPushMode.Normal ? Name : NameV2;
        // Placed 100 above the current top panel so it covers whatever is showing.
        UIManager.instance.ShowPanel(panelName, UIManager.instance.GetTopPanelZ() + 100);
        instance.curPushPetId = pushPetId;
        instance.pushMode = pushMode;
        // The id and mode must be set before initPage, which reads both.
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(panelName, false);
    }

    private void initPage()
    {
        PetModelPos.localScale = Vector3.one * 160;
        Item item = ItemManager.instance.GetItem(curPushPetId);
        CreatePet();
        PetName.text = item.name;
        // Owned pets get only the call button; otherwise the price and a mode-specific label
        // appear, with Normal using BtnBuyLbl and Endless using BottemBuyLbl.
        if (item.Count > 0)
        {
            BtnCall.SetActive(true);
            BtnBuy.SetActive(false);
            DescribeLab.SetActive(false);
            PriceLabel.SetActive(false);
        }
        else
        {
            BtnBuy.SetActive(true);
            DescribeLab.SetActive(true);
            PriceLabel.SetActive(true);
            BtnCall.SetActive(false);

            int payId = PetManager.SharedPetManager().GetPetAttribute(curPushPetId).m_Config.payConfigId;
            instance.buyPrice.Refresh(payId);
            if (EndlessManager.instance.IsShowValidateUI())
            {
                PayPrice p = PayTools.GetPrice(payId);
                // Money prices read like "12元购买" plus the pet name; other pay types show just 购买.
                if (p.payType == PayType.Money)
                {
                    if(pushMode == EnterPushMode.Normal)
                        BtnBuyLbl.text = p.payNum + "元购买" + item.name;
                    else
                        BottemBuyLbl.text = p.payNum + "元购买\n" + item.name;

                }
                else
                {
                    if (pushMode == EnterPushMode.Normal)
                        BtnBuyLbl.text = "购买";
                    else
                        BottemBuyLbl.text = "购买";
                }
            }
            else
            {
                if (pushMode == EnterPushMode.Normal)
                    BtnBuyLbl.text = "获得";
                else
                    BottemBuyLbl.text = "获得";
            }
        }

        if (pushMode == EnterPushMode.Endless)
        {
            petAttr = PetManager.SharedPetManager().GetPetAttribute(curPushPetId);
            Item chargeItem = petAttr.GetChargeCostItem();
            FrgmIcon.spriteName = chargeItem.spriteName;
            FrgmNeedCountLbl.text = "/" + chargeItem.Count;
            int chargeNum = ItemManager.instance.GetItem(chargeItem.itemId).Count;
            // Shows two digits at most: 47 splits into 4 and 7, while 7 hides the tens digit and
            // shows 7 alone. Red means fewer fragments than needed.
            if (chargeNum > 99) chargeNum = 99;
            Color col = (chargeNum < chargeItem.Count)? Color.red : Color.green;
            RotateNums[0].SetNumColor(col);
            RotateNums[1].SetNumColor(col);
            if (chargeNum > 9)
            {
                RotateNums[0].gameObject.SetActive(true);
                RotateNums[0].SetNum(chargeNum / 10);
                RotateNums[1].SetNum(chargeNum % 10);
            }
            else
            {
                RotateNums[0].gameObject.SetActive(false);
                RotateNums[0].SetNum(0);
                RotateNums[1].SetNum(chargeNum);
            }

            // Flips the sign of the clip x offset on each show, e.g. 1 to -1 and back; 0 is
            // treated as 1.
            float orgX = RotateNumPanel.clipOffset.x;
            if (orgX == 0) orgX = 1;
            RotateNumPanel.clipOffset = new Vector2(orgX * -1, 0);

            // A pending boss reward is consumed here so the next show does not replay it; without
            // one, the buttons work at once.
            if (UIEndlessGamePanel.instance.GetReward)
            {
                UIEndlessGamePanel.instance.GetReward = false;
                rewardAniEnd = false;
                showRewardAni();
            }
            else
            {
                rewardAniEnd = true;
            }
            PetIconBtm.spriteName = item.spriteName;
            PetNameBtm.text = item.name;
            // Endless mode hides the Normal buttons and replays the curve tweens; the pet model's
            // scale tween waits until the reward finishes.
            BtnBuy.SetActive(false);
            BtnCall.SetActive(false);
            DescribeLab.SetActive(false);
            TsCurvePetModel.ResetToBeginning();
            TsCurvePetModel.enabled = false;
            foreach(TweenPosition tp in TpCurves)
            {
                tp.ResetToBeginning();
                tp.PlayForward();
            }
        }
    }

    private void showRewardAni()
    {
        int bossId = UIEndlessGamePanel.instance.LastBossId;

        rewardItem = EndlessManager.instance.GetBossReward(bossId);
        int iconId = curPushPetId - 31 + 1040;
        IconReward.gameObject.SetActive(true);
        // The item is granted only in onRewardAniEnd, after the animation finishes.
        IconReward.Show(rewardItem, onRewardAniEnd);
    }

    private void onRewardAniEnd()
    {
        rewardAniEnd = true;
        IconReward.gameObject.SetActive(false);
        // Grants the reward, records the boss kill, and only then starts the pet model scale
        // tween.
        ItemManager.instance.AddItem(rewardItem.itemId, rewardItem.Count);
        int bossId = UIEndlessGamePanel.instance.LastBossId;
        EndlessManager.instance.UpdateKillBossCount(bossId);        
        TsCurvePetModel.ResetToBeginning();
        TsCurvePetModel.PlayForward();
    }

    private void refreshFrgms()
    {
        Item chargeItem = petAttr.GetChargeCostItem();        
        FrgmIcon.spriteName = chargeItem.spriteName;
        FrgmNeedCountLbl.text = "/" + chargeItem.Count;
        int chargeNum = ItemManager.instance.GetItem(chargeItem.itemId).Count;
        if (chargeNum > 99) chargeNum = 99;
        Color col = (chargeNum < chargeItem.Count) ? Color.red : Color.green;
        RotateNums[0].SetNumColor(col);
        RotateNums[1].SetNumColor(col);
        // Uses the same digit split as initPage, but written to TargetNum.
        if (chargeNum > 9)
        {
            RotateNums[0].gameObject.SetActive(true);
            RotateNums[0].TargetNum = chargeNum / 10;
            RotateNums[1].TargetNum = chargeNum % 10;
        }
        else
        {
            RotateNums[0].gameObject.SetActive(false);            
            RotateNums[1].TargetNum = chargeNum;
        }
        // When short of fragments, both buttons hide and EggEnter is set up with the pet, the
        // fragment id and the needed count; enough fragments shows the unlock button.
        if (chargeNum < chargeItem.Count)
        {
            UnlockBtn.SetActive(false);
            OpenEggBtn.SetActive(false);
            EggEnter.Init(curPushPetId, petAttr.GetChargeCostItem().itemId, petAttr.GetChargeCostItem().Count, false, OpenEggFrom.PetView_TurnBnt, true);
        }
        else
        {
            UnlockBtn.SetActive(true);
            OpenEggBtn.SetActive(false);
        }
    }

    private GameObject CreatePet()
    {
        GameObject target = null;
        GameRunUI.instance.deleteAllChild(PetModelPos);
        // Pet 31 uses the hall model with PetAnimsCtrl and a 180° turn of PetModelPos. Other pets
        // use a Spine that plays zhaohuan once, then loops daiji2 for pet 33 or daiji otherwise.
        if(curPushPetId == 31)
        {
            target = PetModelManager.SharedPetModelManager().GetPetModel(curPushPetId, ModelType._Hall);

            target.transform.parent = PetModelPos;

            GameRunUI.instance.resetTransform(target.transform);
            PetModelPos.localEulerAngles = new Vector3(0f, -180f, 0f);
            PetAnimsCtrl rp = target.GetComponent<PetAnimsCtrl>();
            if (rp != null)
            {
                rp.PlayUISelect(curPushPetId);
            }
        }
        else
        {
            target = PetModelManager.SharedPetModelManager().getPetSpine(curPushPetId);

            target.transform.parent = PetModelPos;
            GameRunUI.instance.resetTransform(target.transform);
            PetModelPos.localRotation = Quaternion.identity;

            SkeletonAnimation spine = target.GetComponent<SkeletonAnimation>();
            if (spine != null)
            {
                spine.state.SetAnimation(0, "zhaohuan", false);

                if (curPushPetId == 33)
                {
                    spine.state.AddAnimation(0, "daiji2", true, 0f);
                }
                else
                {
                    spine.state.AddAnimation(0, "daiji", true, 0f);
                }
            }
        }

        return target;
    }

    public void OnBuyClick()//点击购买
    {
        if (pushMode == EnterPushMode.Endless && !rewardAniEnd)
            return;
        if (pushMode == EnterPushMode.Endless)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "无尽模式宠物推送界面", "点击购买按钮", "");
        }
        // The pay id comes from the pet's config; BuyResult is the completion callback.
        int payId = PetManager.SharedPetManager().GetPetAttribute(curPushPetId).m_Config.payConfigId;
        PayTools.BuyItem(curPushPetId, payId, 1, PayPos.PetView_JDPush, BuyResult);
    }

    public void BuyResult(bool result)
    {
        if (result)
        {
            if (curPushPetId == 31)//罗小黑直接召唤
                callPet();
            else//其他宠物检查资源并召唤
            {
                downloadPet();
            }
        }
    }

    public void OnCallPetClick()//召唤宠物出战
    {
        // m_PetGameModels is indexed by id minus 31, so pet 33 checks slot 2; an empty slot means
        // download first.
        if (PetModelManager.SharedPetModelManager().m_PetGameModels[curPushPetId - 31] == null)
        {
            downloadPet();
        }
        else//已下载，召唤宠物
        {
            callPet();
        }
    }

    private void downloadPet()
    {
        if (PetModelManager.SharedPetModelManager().m_PetGameModels[curPushPetId - 31] == null)
        {
            // Without internet, an Endless run closes the panel, hides the pet tip icon and
            // resumes; Normal mode only shows the tip and stays open.
            if (!PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                UIManager.instance.showAlertTip("网络未连接");
                if (pushMode == EnterPushMode.Endless)
                {
                    UIManager.instance.HidePanel(panelName, false);
                    GameRunUI.instance.RefreshSkillBtn();
                    UIEndlessGamePanel.instance.HidePetTipsIcon();
                    LTUIInterface.instance.ResumeGame();
                }
            }
            else
                StartCoroutine("download", curPushPetId);
            
        }
        else
        {
            callPet();
        }
    }

    /// <summary>
    /// Started by its name from downloadPet, so that string must match this method's name.
    /// </summary>
    private IEnumerator download(int petId)
    {
        // The progress panel goes 700 above the top panel, over this panel's +100.
        DownloadPetUI.Show(OpenDownloadUIFrom.购买游戏中推送宠物, UIManager.instance.GetTopPanelZ() + 700);
        // Waits for the manager's LoadPetAsset coroutine, run on the manager's object, before
        // calling the pet.
        yield return PetModelManager.SharedPetModelManager().StartCoroutine("LoadPetAsset", petId);
        Debug.Log("下载完成");
        callPet();
    }

    private void callPet()//下载成功显示召唤宠物
    {
        Debug.Log("召唤宠物出战");
        // The selected id is written to game data and PetManager before the running game reloads
        // the pet and the skill UI refreshes.
        GameDataManager.setVal(G_DataType.SelectPetId, curPushPetId);
        PetManager.SharedPetManager().SetSelectedPetId(curPushPetId);
        LTUIInterface.instance.mInf.ReloadPet(curPushPetId);
        UIManager.instance.HidePanel(panelName, false);
        GameRunUI.instance.refreshPetSkillSprite(curPushPetId);
        GameRunUI.instance.RefreshSkillBtn();
        if (pushMode == EnterPushMode.Endless)
            UIEndlessGamePanel.instance.HidePetTipsIcon();
        LTUIInterface.instance.ResumeGame();
    }

    public int getCurPushPetId()
    {
        return curPushPetId;
    }

    public void OnUnlockPet()
    {
        if (!rewardAniEnd)
            return;
        AldeniaManager.instance.logSender.SendPageLog(false, "无尽模式宠物推送界面", "解锁宠物按钮", "");
        Item chargeItem = petAttr.GetChargeCostItem();
        // With enough fragments, they are spent and the pet is added only if not already owned;
        // either way, BuyResult(true) calls or downloads the pet.
        if (ItemManager.instance.GetItem(chargeItem.itemId).Count >= chargeItem.Count)
        {
            if (ItemManager.instance.GetItem(curPushPetId).Count == 0)
            {
                ItemManager.instance.UseItem(chargeItem.itemId, chargeItem.Count);
                ItemManager.instance.AddItem(curPushPetId, 1);
            }
            BuyResult(true);
        }
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        // The fragment id is the pet id minus 31 plus 1040, e.g. pet 33 maps to 1042.
        int chargeItemId = curPushPetId - 31 + 1040;
        if ((int)e.itemId == chargeItemId)
        {
            refreshFrgms();
        }
        // In Endless mode, receiving the pet item itself sends it straight into the call path.
        if ((int)e.itemId == curPushPetId && pushMode == EnterPushMode.Endless)
        {
            BuyResult(true);
        }
    }

    void Update()
    {
        // Pressing Z shows the reward icon for item 1041 with no end callback, so rewardAniEnd is
        // not set.
        if (Input.GetKeyDown(KeyCode.Z))
        {
            IconReward.gameObject.SetActive(true);
            int rewardId = 1041;
            Item Iconitem = ItemManager.instance.CloneItem(rewardId, 1);
            IconReward.Show(Iconitem, null);
        }
    }
}
