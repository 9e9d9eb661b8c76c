/*
 * Runs the pet selection panel. The static Show sets the pet id, builds the page, then turns saved
 * fragments into pets. The A/D keys, horizontal swipes and the arrow buttons move through pet ids
 * 31 to 35. When not every pet is owned, they also pass through a -1 slot that shows the gift
 * bundle page. SetPetChoice loads the pet's attribute, item and pay config into fields that
 * Refresh, the click handlers and the payment callbacks all read. Refresh shows one of four
 * sub-panels and rebuilds the three model copies only when the id has changed. Item, upgrade and
 * download events refresh the page again.
 */
using System;
using Spine.Unity;
using UnityEngine;

public class PetChooseUI : MonoBehaviour {
    public const string Name = "PetChoosePanel";
    /// <summary>
    /// Id of the pet on screen, from 31 to 35, or -1 while the gift bundle page is shown.
    /// </summary>
    private int petId = 0;

    private StartSceneCtrl scenceCtrl;
    public GameObject modelShow;
    public GameObject maxObj;

    public GameObject buyAttribute;
    public GameObject upgradeAttribute;
    public GameObject evoAttribute;
    public GameObject maxAttribute;

    public UILabel chatgeBtnLabel;
    public UILabel fragmentCountLabel;

    public Transform leftModelPos;
    public Transform rightModelPos;

    public UILabel upgradeFightLabel;
    public UILabel evoFightLabel;
    public UILabel maxFightLabel;

    public GameObject downLoadBtn;

    public UILabel skillNameLabel;
    public UILabel skillNameLbl2;
    [SerializeField]
    public UISprite skillSprite;
    public UISprite skillSprite2;

    public GameObject skill2Lock;
    public GameObject Skill2Obj;

    public string[] SkillNames;
    public string[] SkillIcons;

    /// <summary>
    /// Screen position where the current touch began. Vector2.zero means no start point has been
    /// recorded yet.
    /// </summary>
    Vector2 mouse = Vector2.zero;
    /// <summary>
    /// Reference direction for the swipe angle test. A swipe counts as horizontal when its
    /// direction is far enough from this vector.
    /// </summary>
    Vector2 mouseUp = Vector2.up;

    public UIOpenEggEnter eggEnter;

    /// <summary>
    /// Limit on the dot product of the swipe direction with straight up. A value inside ±0.6 means
    /// the swipe is mostly sideways.
    /// </summary>
    float angleValue = 0.6f;
    /// <summary>
    /// Smallest horizontal distance, in pixels, that counts as a swipe.
    /// </summary>
    float length = 20;
    /// <summary>
    /// Lets only one page change happen per touch. It is cleared once a swipe fires and set again
    /// when all fingers lift.
    /// </summary>
    bool activeT = false;
    bool canBuy = true;
    /// <summary>
    /// Set while another panel is on top. The first frame after this panel is back on top then
    /// resets the touch state and does not use a stale start point.
    /// </summary>
    bool lockPos = false;

    public UISprite curQuality;
    public UISprite nextQuality;

    public GameObject upgradeParticle;

    public GameObject commonPartObj;
    public UILabel buyPetNameLabel;
    public UILabel buyTargetRoleLabel;
    public UILabel buySkillNameLabel;
    public UILabel buySkillDesLabel;

    public PriceItem buyPrice;

    public UILabel upPetName;
    public Hearts nowStars;
    public Hearts nexstarts;

    public UILabel nowCD;
    public UILabel nextCD;
    public UILabel levelProcess;
    public UISlider levelSlider;
    public PriceItem upgradePrice;
    public PriceItem evoPrice;

    public GameObject OneKeyBtn;
    public UILabel OneKeyLbl;
    public GameObject upgradeBtn;
    public PriceItem oneKeyPriceItem;
    public PriceItem onekeyEvoItem;
    public GameObject oneKeyEvoBtn;

    public UILabel maxPetLabel;
    public UILabel maxPetLevel;
    public UILabel maxSkillCD;

    public GameObject petGifObj;
    public PriceItem gifPriceItem;

    public GameObject petModel;
    public Transform petPos;
    public PetAnimsCtrl petAni;
    private SkeletonAnimation skeLection;

    public UILabel petName;
    public UILabel petLevel;

    /// <summary>
    /// Pet id the models were last built for. -1 forces CreatePetModel to rebuild them.
    /// </summary>
    int prePetID = -1;

    private PetManager pmr;

    PetAttribute petAttribute;
    Item petItem;

    /// <summary>
    /// Assigned only in Awake, so Show works only once the panel object has woken.
    /// </summary>
    public static PetChooseUI instance;

    PayConfigItem payConfig;

    /// <summary>
    /// ShowPanel is called before instance is used. The fields are filled in by ShowPage before
    /// checkFragments runs.
    /// </summary>
    public static void Show(int petid) {
        UIManager.instance.ShowPanel(Name, 100);
        instance.petId = petid;
        instance.ShowPage();
        instance.checkFragments();
    }

    void ShowPage() {
        pmr = PetManager.SharedPetManager();
        // The start-scene controller is looked up once and cached. OnClose uses it to put the
        // selected pet back into the scene.
        if (scenceCtrl == null) { scenceCtrl = GameObject.Find("Start").GetComponent<StartSceneCtrl>(); }
        SetPetChoice(petId);
    }

    /// <summary>
    /// For each pet it does not own, it buys the pet with fragments if enough are held. The
    /// fragment id comes from the pet id: pet 33 gives 33 - 31 + 1040 = 1042. If 1042 holds at
    /// least the charge cost count, that many fragments are used and one pet 33 is added.
    /// </summary>
    void checkFragments() {
        for (int i = 31; i < 31 + PetManager.SharedPetManager().GetPetCount(); i++) {
            int fragmentid = i - 31 + 1040;
            Item petitem = ItemManager.instance.GetItem(i);
            if (petitem.Count == 0) {
                PetAttribute petAttr = PetManager.SharedPetManager().GetPetAttribute(petitem.itemId);
                if (ItemManager.instance.GetItem(fragmentid).Count >= petAttr.GetChargeCostItem().Count) {
                    ItemManager.instance.UseItem(fragmentid, petAttr.GetChargeCostItem().Count);
                    ItemManager.instance.AddItem(i, 1);
                }
            }
        }
    }

    void Update() {
        SlideMonitor();
    }

    /// <summary>
    /// Changes page from the keyboard or from a one-finger horizontal swipe, but only while this
    /// panel is the top panel.
    /// </summary>
    void SlideMonitor() {
        // Another panel covers this one, so touches are ignored. lockPos makes the next frame on
        // top start from a clean state.
        if (UIManager.instance.GetTopPanel() != gameObject) {
            lockPos = true;
            return;
        }
        if (Input.GetKeyDown(KeyCode.A)) {
            PreBtnClick();
        } else if (Input.GetKeyDown(KeyCode.D)) {
            NextBtnClick();
        }

        int touches = Input.touchCount;
        // With no touch, or on the first frame after being covered, the start point is cleared and
        // swiping is enabled again.
        if (touches == 0 || lockPos) {
            mouse = Vector2.zero;
            activeT = true;
            lockPos = false;
            return;
        }
        if (touches == 1 && activeT) {
            Debug.Log("TOUCH1111 : ");
            Touch touch = Input.GetTouch(0);
            // The first frame of a touch only records the start point. Later frames compare the
            // current position against it.
            if (mouse != Vector2.zero) {
                Vector2 mouseCur = touch.position;

                // Worked example: moving from (100,100) to (70,105) gives the direction (-0.986,
                // 0.164). Its dot product with up is 0.164, which is inside ±0.6, so the swipe is
                // horizontal. It moved 30 ≥ 20 to the left, which calls NextBtnClick.
                float angle = Vector2.Dot(mouseUp, (mouseCur - mouse).normalized);
                if (angle > -angleValue && angle < angleValue) {
                    // A leftward swipe goes to the next pet and a rightward one to the previous
                    // pet. activeT is then cleared, so holding the finger down does not keep
                    // flipping pages.
                    if (mouse.x - mouseCur.x >= length) {
                        Debug.Log("left!!!!!" + (mouse.x - mouseCur.x));
                        NextBtnClick();
                        activeT = false;
                        return;
                    } else if (mouseCur.x - mouse.x >= length) {
                        Debug.Log("right!!!!!" + (mouseCur.x - mouse.x));
                        PreBtnClick();
                        activeT = false;
                        return;
                    }
                }
            } else {
                mouse = touch.position;
            }
        }
    }

    void OnEnable() {
        if (!DataController.IsIos)
            GMGSDKAssist.AndroidPlayVideo(6);
        ShowGiftsBoxManager.Instance.TryShow(ShowGiftsPushPageId.宠物界面);
    }

    public void OnClose() {
        UIManager.instance.HidePanel(Name);
        int curOnboatPetId = PetManager.SharedPetManager().m_OnBoatPetId == -1 ? 0 : PetManager.SharedPetManager().m_OnBoatPetId;
        prePetID = -1;
        // A selected id above 0 is spawned in the start scene. Otherwise any pet shown there is
        // removed.
        if (pmr.GetSelectedPetId() > 0) { scenceCtrl.CreatePet(pmr.GetSelectedPetId()); }
        else { scenceCtrl.DeletePet(); }
    }

    /// <summary>
    /// An id outside 31 to 35, which includes the gift page -1, jumps to 35. From 31 it wraps to 35
    /// only when every pet is owned; otherwise it goes to the gift page. Example with pets still
    /// missing: 31 → -1 → 35.
    /// </summary>
    public void PreBtnClick() {
        if (petId < 31 || petId > 35) {
            SetPetChoice(35);
        } else if (petId == 31) {
            if (pmr.IsAllPetGot()) {
                SetPetChoice(35);
            } else {
                SetPetChoice(-1);
            }
        } else {
            SetPetChoice(petId - 1);
        }
    }

    /// <summary>
    /// This mirrors PreBtnClick. Outside the range it jumps to 31, and at 35 it wraps to 31 or to
    /// the gift page -1.
    /// </summary>
    public void NextBtnClick() {
        if (petId < 31 || petId > 35) {
            SetPetChoice(31);
        } else if (petId == 35) {
            if (pmr.IsAllPetGot()) {
                SetPetChoice(31);
            } else {
                SetPetChoice(-1);
            }
        } else {
            SetPetChoice(petId + 1);
        }
    }

    /// <summary>
    /// For -1 only the gift page is shown. petAttribute, petItem and payConfig keep the values of
    /// the previous pet.
    /// </summary>
    void SetPetChoice(int petId) {
        if (petId == -1) {
            this.petId = petId;
            prePetID = petId;
            RefreshPetGif();

            MusicManager.instance.PlayPetGif();
            return;
        }

        MusicManager.instance.PlayPetSelect(petId);
        this.petId = petId;
        petAttribute = pmr.GetPetAttribute(petId);
        petItem = pmr.GetPetItem(petId);
        payConfig = PayConfigManager.getPayConfig(petAttribute.m_Config.payConfigId);
        // canBuy is false when no coin, diamond or money price is set. CallPet then takes the
        // fragment route instead.
        canBuy = (payConfig.priceInCoin > 0 || payConfig.priceInDiamond > 0 || payConfig.priceInMoney > 0);

        Refresh();
    }

    /// <summary>
    /// These listeners are removed again in OnDestroy with the same names and handlers. Keep the
    /// two lists in step.
    /// </summary>
    void Awake() {
        instance = this;
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCoutEvent);
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnPetUpgradeEvent);
        GameEventDispatcher.addListener("PetUpgradeChangeEventTag", UpgradeCountChangeEvent);
        GameEventDispatcher.addListener("PetUIDowloadEvent", OnDownloadEvent);
    }
    void OnDestroy() {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCoutEvent);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnPetUpgradeEvent);
        GameEventDispatcher.removeListener("PetUpgradeChangeEventTag", UpgradeCountChangeEvent);
        GameEventDispatcher.removeListener("PetUIDowloadEvent", OnDownloadEvent);
    }

    public void Refresh() {
        RefreshPage();
        RefreshModel();
    }

    public UILabel BtnBuyNameLbl;
    public UILabel BtnBuyGiftLbl;

    /// <summary>
    /// All sub-panels are hidden first, then exactly one is shown, in this order of checks: not
    /// owned → buy, max level → max, evolvable → evolve, otherwise → upgrade.
    /// </summary>
    void RefreshPage() {
        commonPartObj.SetActive(true);
        petGifObj.SetActive(false);
        buyAttribute.SetActive(false);
        maxAttribute.SetActive(false);
        upgradeAttribute.SetActive(false);
        evoAttribute.SetActive(false);
        RefreshCommonPart();
        if (petItem.Count <= 0) {
            buyAttribute.SetActive(true);
            RefreshBuyAttribute();
        } else if (pmr.IsPetMaxLevel(petId)) {
            maxAttribute.SetActive(true);
            RefreshMaxAttribute();
        } else if (pmr.IsPetEvolvable(petId)) {
            evoAttribute.SetActive(true);
            RefreshEvoAttribute();
        } else {
            upgradeAttribute.SetActive(true);
            RefreshUpgradeAttribute();
        }
    }

    public void ShowUpgradeBtn() {
        OneKeyBtn.SetActive(false);
        upgradeBtn.SetActive(true);
    }

    /// <summary>
    /// The one-key button only appears for an owned pet below its maximum evolution level. In every
    /// other case the current buttons are left as they are.
    /// </summary>
    public void ShowOneKeyBtn() {
        if (petItem.Count <= 0) {
            return;
        }
        if (petAttribute.m_EvoLevel >= petAttribute.GetMaxEvoLevel()) {
            return;
        }
        OneKeyBtn.SetActive(true);
        upgradeBtn.SetActive(false);
        oneKeyPriceItem.Refresh(petAttribute.GetOneKeyEvoPrice());
        // When IsShowValidateUI is true, the real-money amount is put in front of the button
        // caption.
        if (EndlessManager.instance.IsShowValidateUI()) {
            PayPrice needPrice = PayTools.GetPrice(petAttribute.GetOneKeyEvoPrice());
            OneKeyLbl.text = needPrice.payNum + "元购买\n一键进化";
        } else {
            OneKeyLbl.text = "一键进化";
        }
    }

    /// <summary>
    /// For an owned pet, the payment intent is logged and then the one-key upgrade starts. For an
    /// unowned pet, the egg-opening entry is used instead.
    /// </summary>
    public void OneKeyUpgrade() {
        if (petItem.Count > 0) {
            LogSender.SaveIntentPayInfo(PayReason.宠物升级, petId, petItem.Level, petAttribute.GetEvoTargetLevel(petAttribute.m_EvoLevel), PayPos.宠物界面);
            petAttribute.OneKeyUpgradePet(PayPos.宠物界面);
        } else {
            eggEnter.OnOpenPet();
        }
    }

    void RefreshCommonPart() {
        if (eggEnter != null) {
            // The egg entry is only visible while the pet is not owned, but it is set up every
            // time.
            eggEnter.gameObject.SetActive(petItem.Count <= 0);
            eggEnter.Init(petId, petAttribute.m_Config.buyFragmentId, petAttribute.m_Config.priceInFragement, false, OpenEggFrom.宠物界面);
        }
        string tagStr;
        // All three fight labels get the same caption. The caption depends on whether this pet is
        // the selected pet, so a click on the same pet toggles it.
        if (PetManager.SharedPetManager().GetSelectedPetId() == petId) { upgradeFightLabel.text = evoFightLabel.text = maxFightLabel.text = tagStr = "休  息"; } else { upgradeFightLabel.text = evoFightLabel.text = maxFightLabel.text = tagStr = "出  战"; }

        if (PetModelManager.SharedPetModelManager().IsLoadPetModel(petId)) {
            downLoadBtn.SetActive(false);
        } else {
            downLoadBtn.SetActive(true);
        }

        // For an unowned pet these give the "have/need" fragment text. For example, 7 held against
        // a cost of 20 shows 7/20.
        Item costItem = petAttribute.GetChargeCostItem();
        int currentCount = ItemManager.instance.GetItem(costItem.itemId).Count;

        if (petItem.Count > 0) {
            fragmentCountLabel.gameObject.SetActive(false);
            if (petAttribute.m_EvoLevel < petAttribute.GetMaxEvoLevel()) {
                oneKeyEvoBtn.SetActive(true);
                onekeyEvoItem.gameObject.SetActive(true);
                int priceID = petAttribute.GetOneKeyEvoPrice();
                PayPrice needPrice2 = PayTools.GetPrice(priceID);
                chatgeBtnLabel.text = EndlessManager.instance.IsShowValidateUI() ? needPrice2.payNum + "元购买\n一键进化" : "一键进化";
                onekeyEvoItem.Refresh(priceID);
                modelShow.SetActive(true);
                maxObj.SetActive(false);
            } else {
                modelShow.SetActive(false);
                maxObj.SetActive(true);
                oneKeyEvoBtn.SetActive(false);
            }
        } else {
            modelShow.SetActive(true);
            maxObj.SetActive(false);
            oneKeyEvoBtn.SetActive(false);
            onekeyEvoItem.gameObject.SetActive(false);
            fragmentCountLabel.gameObject.SetActive(true);
            fragmentCountLabel.text = currentCount + "/" + costItem.Count;
            if (costItem.Count > currentCount) {
                chatgeBtnLabel.text = "获得碎片";
            } else {
                chatgeBtnLabel.text = "获得碎片";
            }
        }

        skillNameLabel.text = petAttribute.m_PetSkill.m_Name;
        skillSprite.spriteName = petAttribute.m_PetSkill.skillSpriteName;

        // The second skill name is only shown at max level. SkillNames and SkillIcons are indexed
        // by petId - 31, so they need one entry per pet from 31 to 35; pet 35 reads index 4.
        if (pmr.IsPetMaxLevel(petId)) {
            skill2Lock.SetActive(false);
            skillNameLbl2.gameObject.SetActive(true);
            skillNameLbl2.text = SkillNames[(petId - 31)];
        } else {
            skill2Lock.SetActive(true);
            skillNameLbl2.gameObject.SetActive(false);
        }
        skillSprite2.spriteName = SkillIcons[(petId - 31)];
        Skill2Obj.SetActive(ItemManager.instance.GetItem(petId).Count > 0);

        // The evolution level picks the current and next quality sprites. Level 3 and anything not
        // 1 or 2 show the same sprite for both.
        if (petAttribute.m_EvoLevel == 1) {
            curQuality.spriteName = "pt_bji";
            nextQuality.spriteName = "pt_aji";
        } else if (petAttribute.m_EvoLevel == 2) {
            curQuality.spriteName = "pt_aji";
            nextQuality.spriteName = "pt_sji";
        } else if (petAttribute.m_EvoLevel == 3) {
            curQuality.spriteName = "pt_sji";
            nextQuality.spriteName = "pt_sji";
        } else {
            curQuality.spriteName = "pt_sji";
            nextQuality.spriteName = "pt_sji";
        }
    }

    void RefreshBuyAttribute() {
        buyPetNameLabel.text = petItem.name;
        buySkillDesLabel.text = petAttribute.m_PetSkill.m_Description;
        buyTargetRoleLabel.text = ItemManager.instance.GetItem(petAttribute.m_Config.targetRoleId).name;
        buySkillNameLabel.text = petAttribute.m_PetSkill.m_Name;
        buyPrice.Refresh(petAttribute.m_Config.payConfigId);

        // The buy button caption has three cases. If IsShowValidateUI is false it uses one fixed
        // caption. If it is true, a real-money price shows the amount and pet name; any other pay
        // type shows a plain buy caption.
        PayPrice needPrice = PayTools.GetPrice(petAttribute.m_Config.payConfigId);
        if (EndlessManager.instance.IsShowValidateUI()) {
            if (needPrice.payType == PayType.RealMoney) {
                BtnBuyNameLbl.text = needPrice.payNum + "元购买" + petItem.name;
            } else {
                BtnBuyNameLbl.text = "购买";
            }
        } else {
            BtnBuyNameLbl.text = "获得";
        }
    }

    void RefreshMaxAttribute() {
        maxPetLabel.text = petItem.name;
        maxPetLevel.text = petAttribute.Level + "";
        maxSkillCD.text = petAttribute.GetSkillCD(petAttribute.Level) + "秒";
    }

    void RefreshEvoAttribute() {
        int priceID = petAttribute.GetEvoPriceId();
        evoPrice.Refresh(priceID);
    }

    void RefreshUpgradeAttribute() {
        OneKeyBtn.SetActive(false);
        upgradeBtn.SetActive(true);
        upPetName.text = petItem.name;
        int curlv = petItem.Level;
        // Stars are level modulo 5. Level 7 shows 2 stars now and 3 next. Level 4 shows 4 now and
        // 5 next. Level 10 shows 0 now and 1 next.
        int curstars = curlv % 5;
        nowStars.UpdateStarts(curstars);
        nexstarts.UpdateStarts(curstars == 4 ? 5 : curstars + 1);
        nowCD.text = petAttribute.GetSkillCD(curlv) + "秒";
        nextCD.text = petAttribute.GetSkillCD(curlv + 1) + "秒";
        PetLevel nowLv = petAttribute.GetNowPetLevel();

        PayPrice petPrice = new PayPrice(petAttribute.GetPetUpgradeItem());
        upgradePrice.Refresh(petPrice);
        levelProcess.text = petAttribute.UpgradeCount + "/" + petAttribute.GetNowPetLevel().upgradeCount;
        // Both counts are cast to float so the result is not integer division. For example, 3 of
        // 10 gives 0.3 and not 0.
        levelSlider.value = (float)petAttribute.UpgradeCount / (float)petAttribute.GetNowPetLevel().upgradeCount;
    }

    /// <summary>
    /// CreatePetModel reads prePetID before it is updated here, so models are rebuilt only when the
    /// id differs from the last build.
    /// </summary>
    void RefreshModel() {
        CreatePetModel();
        if (prePetID == petId) {
            Debug.Log("dont create pet and id is " + petId);
        }
        prePetID = petId;
    }
    void RefreshNodes() { }

    /// <summary>
    /// Shows only the gift bundle page, priced from price id 52. The same id is used for both the
    /// price item and the button caption.
    /// </summary>
    void RefreshPetGif() {
        petGifObj.SetActive(true);
        commonPartObj.SetActive(false);
        upgradeAttribute.SetActive(false);
        buyAttribute.SetActive(false);
        evoAttribute.SetActive(false);
        maxAttribute.SetActive(false);
        gifPriceItem.Refresh(52);
        PayPrice gifGiftPrice = PayTools.GetPrice(52);
        BtnBuyGiftLbl.text = EndlessManager.instance.IsShowValidateUI() ? gifGiftPrice.payNum + "元购买\n宠物大礼包" : "获得";
    }

    public void BuyPetGif() {
        LogSender.SaveIntentPayInfo(PayReason.购买宠物, 1503, -1, -1, PayPos.宠物界面);
        PaymentManager.instance.StartPayByTag(-1, "petPackageGift", 1, BuyEquipGifResult);
    }

    /// <summary>
    /// A successful purchase adds one of every pet id from 31 to 31 + count - 1. NextBtnClick then
    /// moves from the gift page (-1) to pet 31.
    /// </summary>
    void BuyEquipGifResult(bool result, int cid, int num) {
        if (result) {
            for (int i = 0; i < pmr.GetPetCount(); i++) {
                ItemManager.instance.AddItem(31 + i, 1);
            }
            NextBtnClick();
        }
    }

    /// <summary>
    /// Three copies of the model are built, at the left, right and centre positions. Only the
    /// centre copy's controller is kept in petAni for the upgrade animations.
    /// </summary>
    public void CreatePetModel() {
        if (petId != prePetID) {
            CreateModel(leftModelPos);
            CreateModel(rightModelPos);
            petAni = CreateModel(petPos);
        }
    }

    /// <summary>
    /// Clears the old children of pos and parents a fresh model there with an identity local
    /// transform. If m_PetGameModels holds this pet, the PetAnimsCtrl path is used. Otherwise the
    /// model is driven as a Spine skeleton and null is returned, which leaves petAni null and makes
    /// PlayUpgrade do nothing.
    /// </summary>
    PetAnimsCtrl CreateModel(Transform pos) {
        UI_TransformExtension.DeleteAllChild(pos);
        GameObject temp = PetModelManager.SharedPetModelManager().GetPetModel(petId, ModelType.sceneModel);
        if (PetModelManager.SharedPetModelManager().m_PetGameModels[petId - 31] != null) {
            temp.transform.parent = pos;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localRotation = Quaternion.identity;
            temp.transform.localScale = Vector3.one;
            PetAnimsCtrl pet = temp.GetComponent<PetAnimsCtrl>();
            if (pet != null) { pet.PlayUISelect(petId); }
            return pet;
        } else {
            temp.transform.parent = pos;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localRotation = Quaternion.identity;
            temp.transform.localScale = Vector3.one;
            // skeLection is overwritten on every call. After CreatePetModel it refers to the
            // centre copy, because petPos is built last.
            skeLection = temp.GetComponent<SkeletonAnimation>();
            if (petPos == pos) {
                PlaySkeSelect();
            } else {
                PlaySkeIdle();
            }
            return null;
        }
    }

    void PlaySkeIdle() {
        if (skeLection != null) {
            // Pet 33 uses a different idle animation name from all other pets.
            if (petId == 33) {
                skeLection.state.SetAnimation(0, "daiji2", true);
            } else {
                skeLection.state.SetAnimation(0, "daiji", true);
            }
        }
    }
    void PlaySkeSelect() {
        if (skeLection != null) {
            // The select animation plays once on track 0. The idle loop is queued after it with no
            // delay.
            skeLection.state.SetAnimation(0, "zhaohuan", false);
            if (petId == 33) {
                skeLection.state.AddAnimation(0, "daiji2", true, 0);
            } else {
                skeLection.state.AddAnimation(0, "daiji", true, 0);
            }
        }
    }

    public void PlayUpgrade() {
        if (petAni != null) {
            petAni.PlayUpgrade(petId);
        }
    }

    public void ShowSkillDes() {
        MusicManager.instance.StopUIMusic();
        MusicManager.instance.PlayPetSkill(petId);
        // An owned pet gets a plain skill tip. An unowned pet gets a notice that shows the price,
        // and confirming it runs OnBuyClick.
        if (petItem.Count > 0) {
            TipUI.Show(petAttribute.m_PetSkill.m_Name, petAttribute.m_PetSkill.m_Description);
        } else {
            PayConfigItem payConfig = PayConfigManager.getPayConfig(petAttribute.m_Config.payConfigId);
            NoticeUI.Show(petAttribute.m_PetSkill.m_Description, (isrelived) => {
                if (isrelived) { OnBuyClick(); }
            }, payConfig, isShowPrice: true, ForceUIZ: 0, okButtonText: "确定");
        }
    }

    /// <summary>
    /// Only acts when the game model for this pet has not been loaded and a connection is
    /// available. When OpenEgg returns false, the download panel is shown instead. BuyPetResult
    /// closes the panels afterwards.
    /// </summary>
    public void OnDownLoadPet() {
        if (PetModelManager.SharedPetModelManager().m_PetGameModels[petId - 31] == null) {
            if (!PaymentManager.instance.paymentSdk.isHaveInternet) {
                UIManager.instance.showAlertTip("网络未连接");
            } else {
                if (!PetRewardManager.SharedPetRewardManager().OpenEgg(petId, BuyPetResult)) {
                    DownloadPetUI.Show(OpenDownloadUIFrom.默认);
                }
            }
        } else {
            Debug.Log("宠物已下载");
        }
    }

    /// <summary>
    /// An owned pet whose model is loaded becomes the selected pet. If the model is missing, it
    /// needs a connection and then tries OpenEgg, falling back to the loading panel. An unowned pet
    /// goes through CallPet.
    /// </summary>
    public void OnBuyClick() {
        Item item = PetManager.SharedPetManager().GetPetItem(petId);
        if (item.Count > 0) {
            if (PetModelManager.SharedPetModelManager().m_PetModels[petId - 31] != null) {
                pmr.SetSelectedPetId(petId);
            } else {
                if (!PaymentManager.instance.paymentSdk.isHaveInternet) {
                    UIManager.instance.showAlertTip("网络未连接");
                    return;
                } else {
                    if (!PetRewardManager.SharedPetRewardManager().OpenEgg(petId, BuyPetResult)) {
                        UIManager.instance.ShowPanel(LoadingPetAssetUI.Name, 900);
                    }
                }
            }
        } else {
            CallPet(item);
        }
    }

    public void OnUpgradeClick() {
        LogSender.SaveIntentPayInfo(PayReason.宠物升级, petId, petItem.Level + 1, petItem.Level, PayPos.宠物界面);
        petAttribute.OnBuyUpgradeCount();
    }

    /// <summary>
    /// Clicking an owned, loaded pet toggles it: the selected pet is cleared to -1, or any other
    /// pet is selected, saved and animated. RefreshCommonPart then updates the fight label.
    /// </summary>
    public void CallPetBtnClick() {
        Item item = pmr.GetPetItem(petId);
        if (item.Count > 0) {
            if (PetModelManager.SharedPetModelManager().m_PetGameModels[petId - 31] != null) {
                if (PetManager.SharedPetManager().GetSelectedPetId() == petId) {
                    Debug.Log("PETID IS" + -1);
                    PetManager.SharedPetManager().SetSelectedPetId(-1);
                } else {
                    PetManager.SharedPetManager().SetSelectedPetId(petId);
                    Debug.Log("PETID IS" + petId);
                    GameDataManager.setVal(G_DataType.CurPetId, petId);
                    if (petAni != null) { petAni.PlayUpgrade(petId); }
                }
                RefreshCommonPart();
            } else {
                if (!PaymentManager.instance.paymentSdk.isHaveInternet) {
                    UIManager.instance.showAlertTip("网络未连接");
                    return;
                } else {
                    if (!PetRewardManager.SharedPetRewardManager().OpenEgg(petId, BuyPetResult)) {
                        DownloadPetUI.Show(OpenDownloadUIFrom.默认);
                    }
                }
            }
        } else {
            CallPet(item);
        }
    }

    /// <summary>
    /// Gets the pet in one of these ways: with fragments when it has no price, with coins or
    /// diamonds when enough are held, or through a payment flow. The payment callbacks come back
    /// into this method.
    /// </summary>
    void CallPet(Item pet, bool force = false) {
        PetConfig config = petAttribute.m_Config;
        if (!canBuy) {
            // UseItem returning false means too few fragments. The lack-fragment panel then opens
            // 500 above the top panel.
            if (ItemManager.instance.UseItem(payConfig.buyInFragmentId, payConfig.priceInFragment)) {
                PetManager.SharedPetManager().AddItem(pet.itemId, 1);
                if (!PetRewardManager.SharedPetRewardManager().OpenEgg(petId, BuyPetResult)) {
                    DownloadPetUI.Show(OpenDownloadUIFrom.默认);
                }
            } else {
                int fragmentToBuy = petId;
                // Ids below 31 are raised by 31 before they are passed to the lack-fragment panel.
                if (fragmentToBuy < 31) { fragmentToBuy += 31; }
                UILackPetFrgmtPanel.Show(fragmentToBuy, UIManager.instance.GetTopPanelZ() + 500);
            }
        } else {
            LogSender.SaveIntentPayInfo(PayReason.购买宠物, pet.itemId, 1, -1, PayPos.宠物界面);
            ItemID needItemId = ItemID.NULL;
            int price = 0;
            // A coin price is used before a diamond price. With neither, needItemId stays NULL.
            if (payConfig.priceInCoin > 0) {
                needItemId = ItemID.金币;
                price = payConfig.priceInCoin;
            } else if (payConfig.priceInDiamond > 0) {
                needItemId = ItemID.钻石;
                price = payConfig.priceInDiamond;
            }

            // Spends the currency when enough is held. With force and no currency price, the pet
            // is granted without spending anything; LackOfPetResult uses this after a real-money
            // payment.
            if (needItemId > ItemID.NULL || force) {
                if ((needItemId == ItemID.NULL && force) || ItemManager.instance.UseItem(needItemId, price)) {
                    if (needItemId == ItemID.钻石) {
                        //购买宠物消费钻石，统计钻石消费
                        ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.购买物品);
                    }
                    PetManager.SharedPetManager().AddItem(pet.itemId, 1); if (!PetRewardManager.SharedPetRewardManager().OpenEgg(petId, BuyPetResult)) { DownloadPetUI.Show(OpenDownloadUIFrom.默认); }
                    return;
                }
            }
            // If the currency could not be spent, a money price starts a pet purchase that returns
            // to LackOfPetResult. Otherwise priceInLess of the needed currency is bought, and
            // LackOfMoneyResult then tries CallPet again.
            if (payConfig.priceInMoney > 0) {
                PaymentManager.instance.StartBuyItem(-1, petId, 1, LackOfPetResult);
            } else {
                PaymentManager.instance.StartBuyItem(140, (int)needItemId, payConfig.priceInLess, LackOfMoneyResult);
            }
        }
    }

    /// <summary>
    /// CallPet is only retried while the pet is still unowned, so a pet that was already granted is
    /// not bought a second time.
    /// </summary>
    void LackOfMoneyResult(bool isPayOK, int cid, int num) {
        if (isPayOK) {
            Item item = PetManager.SharedPetManager().GetPetItem(petId);
            if (item.Count <= 0) {
                CallPet(item);
            }
        }
    }

    /// <summary>
    /// After a real-money payment, an unowned pet goes through CallPet with force. With no coin or
    /// diamond price, needItemId is NULL, so the pet is granted directly. An owned pet only has its
    /// assets opened.
    /// </summary>
    void LackOfPetResult(bool isPayOK, int cid, int num) {
        if (isPayOK) {
            Item item = PetManager.SharedPetManager().GetPetItem(petId);
            if (item.Count <= 0) {
                CallPet(item, true);
            } else {
                if (!PetRewardManager.SharedPetRewardManager().OpenEgg(petId, BuyPetResult)) {
                    DownloadPetUI.Show(OpenDownloadUIFrom.默认);
                }
            }
        }
    }

    /// <summary>
    /// Callback from OpenEgg. It closes the download and loading panels and redraws the page for
    /// the new state.
    /// </summary>
    void BuyPetResult() {
        DownloadPetUI.Hide();
        UIManager.instance.HidePanel(LoadingPetAssetUI.Name, false);
        Refresh();
    }

    void DoNo() {
        UIManager.instance.ShowPanel(PetAtlasUI.Name, 0);
    }

    public void BuyGoodsInStore() {
        UIManager.instance.ShowPanel("StorePanel", UIManager.instance.GetTopPanelZ() + 1000);
    }

    /// <summary>
    /// Only items tagged as fragments or pets refresh the page. On the gift page (-1) nothing is
    /// refreshed, so that page is not replaced by a pet page.
    /// </summary>
    public void OnItemCoutEvent(object sender, GameEvent evt) {
        ItemCountChangeEvent itemEvent = (ItemCountChangeEvent)evt;
        int itemId = (int)itemEvent.itemId;
        Item item = ItemManager.instance.GetItem(itemId);
        if (item.tag == "fragment") {
            if (petId == -1) {
                return;
            }
            Refresh();
        } else if (item.tag == "pet") {
            if (petId == -1) {
                return;
            }
            Refresh();
        }
    }

    /// <summary>
    /// Spends the charge cost in fragments and adds one of this pet. If UseItem fails, nothing is
    /// added.
    /// </summary>
    public void ChargePet() {
        Item item = petAttribute.GetChargeCostItem();
        if (ItemManager.instance.UseItem(item.itemId, item.Count)) {
            ItemManager.instance.AddItem(petId, 1);
        }
    }

    /// <summary>
    /// Sound, centre-model animation and refresh are all done for the pet on screen, whichever pet
    /// item raised the event.
    /// </summary>
    public void OnPetUpgradeEvent(object sender, GameEvent evt) {
        ItemUpgradeEvent itemEvent = (ItemUpgradeEvent)evt;
        int itemId = (int)itemEvent.itemId;
        Item item = ItemManager.instance.GetItem(itemId);
        if (item.tag == "pet") {
            MusicManager.instance.PlayPetUpgrade(petId);
            if (petAni != null) { petAni.PlayUpgrade(petId); }
            Refresh();
        }
    }

    void ShowUpgradeParticle() {
        NGUITools.AddChild(petPos.gameObject, upgradeParticle);
    }

    public void OnEvoPet() {
        petAttribute.AddEvoLevel(PayPos.宠物界面);
    }

    /// <summary>
    /// Redraws only the page and not the models. It is skipped while the panel is inactive.
    /// </summary>
    public void UpgradeCountChangeEvent(object sender, GameEvent evt) {
        if (!gameObject.activeSelf) { return; }
        PetUpgradeChangeEvent changeEvt = (PetUpgradeChangeEvent)evt;
        RefreshPage();
    }

    public void OnDownloadEvent(object sender, GameEvent evt) {
        if (!gameObject.activeSelf) { return; }
        PetUIDowloadEvent downEvt = (PetUIDowloadEvent)evt;
        if (downEvt.petId == petId) {
            // Resetting prePetID makes RefreshModel rebuild the models from the newly downloaded
            // assets, even though the id has not changed.
            prePetID = -1;
            RefreshModel();
        }
    }

    public void RefreshPet() {
    }
}
