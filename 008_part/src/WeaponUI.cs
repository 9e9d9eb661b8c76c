/*
 * Drives a weapon panel for one weapon id at a time, kept in a static field. RefreshPage pulls
 * config, level and item data from UIWeaponManager and ItemManager, then fills the attribute
 * block, the name and the one-key price. Upgrade events from GameEventDispatcher refresh the page
 * and move sliderPercent, and Update eases the level slider toward that value. The next and
 * previous buttons cycle the id through a contiguous range starting at 1100. The purchase buttons
 * hand the id and the recorded PayPos to the weapon manager.
 */
using UnityEngine;
using LitJson;

public class WeaponUI : MonoBehaviour
{
    public Transform equipmentPos;
    public GameObject normalAttribute;
    public GameObject maxAttaribute;
    public GameObject evoAttribute;
    /// <summary>
    /// Where the panel was opened from; any value other than Normal makes OnClose resume the game
    /// and push the new weapon level.
    /// </summary>
    private EnterWeaponFrom froms;
    public GameObject modelShow;
    public GameObject modelHide;

    /// <summary>
    /// When true, the next RefreshAttribute snaps the slider straight to the current progress
    /// instead of animating. It is set on enable and on weapon switches, and cleared after the
    /// snap.
    /// </summary>
    public bool isFirstIn = true;

    public UILabel nameLabel;

    public UISlider levelSlider;

    /// <summary>
    /// Target value for levelSlider; Update moves the slider toward it every frame until it snaps.
    /// </summary>
    public float sliderPercent = 0.5f;

    public UILabel levelProcessLabel;

    public PriceItem upgradePriceItem;

    public UILabel nowLevel;

    public UI_SpriteLabel nowLevelLabel;

    public Hearts nowStar;

    public UILabel nextLevel;

    public UI_SpriteLabel nextLevelLabel;

    public Hearts nextStar;

    public UILabel nowDemage;

    public UILabel nextDamage;

    public UISprite nowQuality;

    public UISprite nextQuality;

    public Transform nowGun;

    public Transform nextGun;

    public UILabel maxBtnLabel;

    public UILabel maxLevel;

    public UILabel maxDamage;

    public UILabel evoDesLabel;

    public PriceItem evoPriceItem;

    public UIPayLabel oneKeyPrice;

    public UIPayLabel modelOneKeyPrice;

    public UIOpenEggEnter mOpenEggEnter;

    public Transform gunPos1;

    public Transform gunPos2;

    public const string Name = "WeaponPanel";

    private Item equipItem;

    private EquipmentManager equipManager;

    private UIWeaponManager weaponManager;

    private UIWeaponConfig weapon;

    private UIWeaponLevelConfig levelConfig;

    /// <summary>
    /// Static so Show can set it before the panel is refreshed. The next and previous handlers keep
    /// it between 1100 and 1100 + EquipCount - 1.
    /// </summary>
    private static int weaponId = 1100;

    public static WeaponUI instance;

    public LuckButton luckButton;

    public GameObject showModel;

    public GameObject showPanel;
    public GameObject prePlayerPos;
    public GameObject preOneKeyBtn;

    public GameObject preViewPrefab;
    public GameObject preViewObj;
    
    /// <summary>
    /// The one live driver model under equipmentPos; CreateDriver destroys the old one before
    /// creating a new one.
    /// </summary>
    private GameObject driverModel;
    private WeaponDriver weaponDriver;
    /// <summary>
    /// 统计是从哪个接口跳转
    /// </summary>
    private PayPos openPageFrom;

    public UILabel OneKeyPriceLbl;
    public UILabel ModelOneKeyPriceLbl;
    public GameObject ModelOneKeyPriceObj;
    public PriceItem m_OnekeyPrice;
    private GameObject rolePreModel;

    /// <summary>
    /// Requires instance to have been set in Awake. froms and openPageFrom are assigned after
    /// ShowPanel and ShowPage, so code running inside those calls still sees the previous values.
    /// </summary>
    public static void Show(int id,PayPos _openFrom = PayPos.MainUIWeapon, EnterWeaponFrom _from = EnterWeaponFrom.Normal, int depth = 0)
    {
        weaponId = id;
        UIManager.instance.ShowPanel(Name, depth);
        MusicManager.instance.PlayWeaponOpen();
        instance.ShowPage();
        instance.froms = _from;
        instance.openPageFrom = _openFrom;
    }

    private void ShowPage()
    {
        mOpenEggEnter.Init(weaponId, -1, 0, true, OpenEggFrom.Weapon, false);
    }

    void Awake()
    {
        instance = this;
        // Registered in Awake and removed in OnDestroy, so both handlers also fire while the panel
        // is hidden.
        GameEventDispatcher.addListener(GameEventLibrary.ItemUpgradeEvent, OnDriverUpgrade);
        GameEventDispatcher.addListener(GameEventLibrary.OnEquipmentUpgradeEvent, OnUpgradeCountAdd);
    }

    void OnEnable()
    {
        // RefreshPage must run before CreateWeapons and CreateDriver, because they use equipItem
        // and weaponManager, which it assigns.
        isFirstIn = true;
        RefreshPage();
        CreateWeapons();
        CreateDriver();
        showPanel.SetActive(false);
        if (preViewObj != null)
        {
            Destroy(preViewObj);
        }

        AldeniaManager.instance.aldeniaSDK.ShowInitAdBuyPosition((int)PayPos.MainUIWeapon);
    }

    void Update()
    {
        // Eases the slider toward sliderPercent at rate 5 per second. Once the value is within
        // 0.05 below the target, it snaps the slider and label to the real upgrade count. If the
        // slider is above the target, the difference is negative, so it snaps on the first frame.
        if (levelSlider.value != sliderPercent)
        {
            levelSlider.value = Mathf.Lerp(levelSlider.value, sliderPercent, Time.deltaTime * 5);
            if (sliderPercent - levelSlider.value <= 0.05f)
            {
                float a = (float)levelConfig.upgradeCount;
                int upgradeCount = weaponManager.GetUpgradeCount(weaponId);
                levelProcessLabel.text = upgradeCount + "/" + a;
                // Example: after a level-up the count is 0, so ShowSliderAni sets the target to 1.
                // The bar fills, and this snap then resets it to 0/upgradeCount = 0.
                levelSlider.value = upgradeCount/a;
                sliderPercent = upgradeCount / a;
            }
        }
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(GameEventLibrary.ItemUpgradeEvent, OnDriverUpgrade);
        GameEventDispatcher.removeListener(GameEventLibrary.OnEquipmentUpgradeEvent, OnUpgradeCountAdd);
    }

    private void OnDriverUpgrade(object sender, GameEvent evt)
    {
        // RefreshPage runs first so that levelConfig holds the new level before ShowSliderAni
        // divides by its upgradeCount.
        RefreshPage();
        weaponDriver.PlayUpgeade();

        ShowSliderAni();
        // The preview is updated only if it is already open, and it then shows the next evolution.
        if (showPanel.activeSelf)
        {
            ShowNextLvelWwapon();
        }
    }

    void OnUpgradeCountAdd(object sender, GameEvent evt)
    {
        // The cast assumes that this event id only ever carries OnEquipmentUpgradeEvent objects.
        OnEquipmentUpgradeEvent e = (OnEquipmentUpgradeEvent)evt;

        // Only the displayed weapon triggers a page refresh, but the slider target is recomputed
        // for every upgrade event.
        if (e.EquipId == weaponId)
        {
            RefreshPage();
        }

        ShowSliderAni();
    }

    private void CreateDriver()
    {
        if (driverModel != null)
        {
            Destroy(driverModel);
        }

        // Parents the model under equipmentPos on the UI layer at 1870 times scale, then plays the
        // animation for the current weaponId.
        driverModel = weaponManager.GetWeaponDriverModel();
        driverModel.transform.parent = equipmentPos;
        NGUITools.SetChildLayer(driverModel.transform, LayerMask.NameToLayer("UI"));
        driverModel.transform.localPosition = Vector3.zero;
        driverModel.transform.localScale = Vector3.one*1870.0f;
        driverModel.transform.localRotation = Quaternion.identity;

        weaponDriver = driverModel.GetComponent<WeaponDriver>();
        weaponDriver.PlayAni(weaponId);
    }

    public void CreateWeapons()
    {
        // Places the current-level model under gunPos1 and the next-level model under gunPos2,
        // with both Animators disabled. Both models need an Animator, because CreateWeaponModel
        // returns null otherwise and enabled is set on the result.
        var evo_animator = CreateWeaponModel(equipItem.Level, gunPos1);
        evo_animator.enabled = false;

        evo_animator = CreateWeaponModel(equipItem.Level + 1, gunPos2);
        evo_animator.enabled = false;
    }

    private void RefreshPage()
    {
        // Fetches managers, configs and the item fresh on every call; the three refresh steps
        // below read these fields, so they must stay after this block.
        equipManager = EquipmentManager.instance;
        weaponManager = UIWeaponManager.instance;
        weapon = weaponManager.GetWeaponConfig(weaponId);
        levelConfig = weapon.GetLevelConfig(weaponManager.GetWeaponLevel(weaponId));
        equipItem = ItemManager.instance.GetItem(weaponId);
        Debug.Log("Level is " + equipItem.Level);

        RefreshAttribute();
        RefreshEquipInformation();
        ShowOneKeyPrice();
    }

    public void OnMaxWeaponClick()
    {

    }

    #region 刷新属性
    public Animator CreateWeaponModel(int level, Transform parentPos)
    {
        GameObject modelGo = weaponManager.GetLevelModel(level);
        // Clears the slot's existing children first, so repeated calls replace the model instead
        // of stacking models.
        parentPos.DeleteAllChild();
        modelGo.transform.parent = parentPos;
        modelGo.transform.localPosition = Vector3.zero;
        modelGo.transform.localScale = Vector3.one;
        modelGo.transform.localRotation = Quaternion.identity;
        if (modelGo.GetComponent<Animator>() != null)
        {
            return modelGo.GetComponent<Animator>();
        }

        return null;
    }

    private void RefreshAttribute()
    {
        maxAttaribute.SetActive(false);
        normalAttribute.SetActive(false);
        evoAttribute.SetActive(false);
        // The egg entry is visible only when the weapon can still evolve.
        mOpenEggEnter.gameObject.SetActive(weaponManager.GetCanEvolve(weaponId));

        int curLevel = weaponManager.GetWeaponLevel(weaponId);
        int evoLevel = weaponManager.GetEvoLevel(weaponId);

        float a = (float)levelConfig.upgradeCount;
        int upgradeCount = weaponManager.GetUpgradeCount(weaponId);
        // Only on first entry does the slider jump straight to progress; later refreshes leave the
        // movement to Update.
        if (isFirstIn)
        {
            levelProcessLabel.text = upgradeCount + "/" + a;
            levelSlider.value = upgradeCount / a;
            sliderPercent = upgradeCount / a;
            isFirstIn = false;
        }

        nowQuality.spriteName = weaponManager.GetQualitySprite(levelConfig.quality);
        nowQuality.MakePixelPerfect();

        // The next-quality sprite comes from the level one past the cap for the current evolution,
        // for example level 11 if that cap is 10. If that level has no config, nextQuality keeps
        // its old sprite.
        int maxLevel = weaponManager.GetWeaponMaxLevel(evoLevel) + 1;
        UIWeaponLevelConfig nextLevelConfig = weaponManager.GetLevelConfig(weaponId, maxLevel);
        if (nextLevelConfig != null)
        {
	        nextQuality.spriteName = weaponManager.GetQualitySprite(nextLevelConfig.quality);  
	     }
        nextQuality.MakePixelPerfect();

        // Chooses one block. At or above the evolution-3 cap the max block shows; at or above the
        // current evolution's cap the evolve block shows; otherwise the normal block shows.
        // Example: with caps 10 and 30, level 10 shows evolve and level 30 shows max.
        if (curLevel >= weaponManager.GetWeaponMaxLevel(3))
        {
            maxAttaribute.SetActive(true);
            InitMaxAttribute();
        }
        else if (curLevel >= weaponManager.GetWeaponMaxLevel(evoLevel))
        {
            evoAttribute.SetActive(true);
            InitEvoAttribute();
        }
        else
        {
            normalAttribute.SetActive(true);
            InitNormalAttribute();
        }

        // At the maximum evolution the model-show object is hidden and the luck button closed.
        // Below it, the luck button is offered only at level 1 or lower.
        if (evoLevel >= weaponManager.GetWeaponMaxEvoLevel())
        {
            modelShow.SetActive(false);
            modelHide.SetActive(true);
            luckButton.Close();
        }
        else
        {
            modelShow.SetActive(true);
            modelHide.SetActive(false);
            if (curLevel <= 1)
            {
                luckButton.RefreshBtn(ShowLuckResult, weaponId);
             }
            else
            {
                luckButton.Close();
            }
        }
    }

    private void ShowLuckResult(bool success)
    {
        // A successful luck result hides the one-key price, and a failed one shows it.
        oneKeyPrice.gameObject.SetActive(!success);
    }

    private void ShowOneKeyPrice()
    {
        Debug.Log("ShowOneKeyPrice");
        oneKeyPrice.needShowCurrency = true;
        modelOneKeyPrice.needShowCurrency = true;
        // The one-key price id depends on the current evolution level, so it changes after each
        // evolution.
        int itemId = UIWeaponManager.instance.GetWeaponOneKeyEvoPrice(weaponId, weaponManager.GetEvoLevel(weaponId));
        PayConfigItem payInfo = PayConfigManager.getPayConfig(itemId);
        oneKeyPrice.BindData(payInfo);
        modelOneKeyPrice.BindData(payInfo);

        // In validate-UI mode both labels show the money price inline and the separate price
        // widgets are hidden. Otherwise the price widget shows the price and the labels show only
        // the action text.
        if (EndlessManager.instance.IsShowValidateUI())
        {
            ModelOneKeyPriceObj.SetActive(false);
            OneKeyPriceLbl.text = payInfo.priceInMoney + "元购买\n一键进化";
            ModelOneKeyPriceLbl.text = payInfo.priceInMoney + "元购买\n一键进化";
            m_OnekeyPrice.gameObject.SetActive(false);
        }
        else
        {
            m_OnekeyPrice.Refresh(itemId);
            m_OnekeyPrice.gameObject.SetActive(true);
            ModelOneKeyPriceObj.SetActive(true);
            OneKeyPriceLbl.text = "一键进化";
            ModelOneKeyPriceLbl.text = "一键进化";
        }
    }

    public  void RefreshEquipInformation()
    {
        nameLabel.text = equipItem.name;
    }

    /// <summary>
    /// 播放滑槽动效
    /// </summary>
    public void ShowSliderAni()
    {
        float a = (float)weaponManager.GetUpgradeCount(weaponId);
        // The target is count over the required count, so 4 of 10 gives 0.4. A count of 0 is
        // treated as a just-filled bar and set to 1, which Update later snaps back to 0.
        sliderPercent = a / levelConfig.upgradeCount;
        Debug.Log("sliderPercent  " + sliderPercent);
        if (sliderPercent == 0)
        {
            sliderPercent = 1.0f;
        }
    }

    /// <summary>
    ///  初始化满级界面
    /// </summary>
    void InitMaxAttribute()
    {
        maxLevel.text = equipItem.Level.ToString();
        maxDamage.text = weaponManager.GetLevelDemage(weaponId, weaponManager.GetWeaponLevel(weaponId)) + "";
    }

    private void InitNormalAttribute()
    {
        int level = weaponManager.GetWeaponLevel(weaponId);

        nowLevelLabel.mText = levelConfig.starCount.ToString();
        nowLevelLabel.CreateLabel();
        nowStar.UpdateStarts(levelConfig.starCount);


        maxBtnLabel.text = ButtonText.OneKeyUpgradeWeapon;

        // The next-level labels and stars are simply starCount + 1; they are not read from the
        // next level's config.
        nextLevelLabel.mText = (levelConfig.starCount + 1).ToString();
        nextLevelLabel.CreateLabel();
        nextStar.UpdateStarts(levelConfig.starCount + 1);

        nowDemage.text = weaponManager.GetLevelDemage(weaponId, level) + "";
        nextDamage.text = weaponManager.GetLevelDemage(weaponId, level + 1) + "";

        // The upgrade price is the item attached to the current level, wrapped as a PayPrice.
        Item nowLevelUpgradePrice = weaponManager.GetLevelUpgradeItem(weaponId, level);
        PayPrice p = new PayPrice(nowLevelUpgradePrice);
        upgradePriceItem.Refresh(p);
    }

    private void InitEvoAttribute()
    {
        int evoLevel = weaponManager.GetEvoLevel(weaponId);
        // The evolve price id depends on the current evolution level.
        int priceId = weaponManager.GetWeaponEvoPriceId(weaponId,evoLevel);
        PayPrice price = PayTools.GetPrice(priceId);
        evoPriceItem.Refresh(price);
        evoDesLabel.text = weaponManager.GetWeaponConfig(weaponId).weaponDes;
    }
#endregion

    /// <summary>
    /// 展示当前等级的武器
    /// </summary>
    public void ShowNowLvelWeapon()
    {
        showPanel.SetActive(true);
        CreateRoleModel();
        Debug.Log("ShowNowLvelWeapon1");
        int evoLevel = weaponManager.GetEvoLevel(weaponId);
        preOneKeyBtn.SetActive(false);
        int roleId = UIWeaponManager.instance.GetRoleIdByWeapon(weaponId);
        LTUIInterface.instance.mInf.PreViewWeapon(evoLevel, roleId);
    }

    /// <summary>
    /// 展示下一等级的武器
    /// </summary>
    public void ShowNextLvelWwapon()
    {
        showPanel.SetActive(true);
        CreateRoleModel();
        Debug.Log("ShowNextLvelWwapon2");
        int evoLevel = weaponManager.GetEvoLevel(weaponId);
        // The preview's one-key button appears only below evolution 3. The preview shows the next
        // evolution capped at 3, so evolution 1 previews 2 and evolution 3 previews 3.
        preOneKeyBtn.SetActive(evoLevel<3);
        int roleId = UIWeaponManager.instance.GetRoleIdByWeapon(weaponId);
        LTUIInterface.instance.mInf.PreViewWeapon(evoLevel < 3 ? evoLevel + 1 : 3, roleId);
    }

    /// <summary>
    /// 创建武器展示模型
    /// </summary>
    private void CreateRoleModel()
    {
        // Destroys any previous preview before instantiating, so at most one preview object exists
        // at a time.
        if (preViewObj != null)
        {
            Destroy(preViewObj);
        }

        preViewObj = Instantiate(preViewPrefab);
    }

    /// <summary>
    /// 关闭武器查看页面
    /// </summary>
    public void CloseShowPanel()
    {
        showPanel.SetActive(false);
        if (preViewObj != null)
        {
            Destroy(preViewObj);
        }
    }

    public void OnClose()
    {
        // Any entry other than Normal resumes the game, updates the running game UI and sends it
        // the equipment weapon level before the panel hides.
        if (froms != EnterWeaponFrom.Normal)
        {
            LTUIInterface.instance.ResumeGame();
            GameRunUI.instance.UpdateWeaponLevel();//通知主界面
            LTUIInterface.instance.mInf.UpGradeWeapon(EquipmentManager.instance.GetWeaponLevel());
            GameRunUI.gameIsPause = false;
        }

        CloseShowPanel();
        UIManager.instance.HidePanel(Name, false);
    }

    #region 升级武器相关的按钮方法

    /// <summary>
    /// 武器升级按钮
    /// </summary>
    public void OnUpgradeEquip()
    {
        UIWeaponManager.instance.OnBuyUpgradeCount(weaponId, openPageFrom);
    }

    public void OnEvoWeapon()
    {
        UIWeaponManager.instance.OnBuyEvoLevel(weaponId, openPageFrom);
    }

    /// <summary>
    /// 一键进化
    /// </summary>
    public void OnKeyEvoWeapon()
    {
        weaponManager.OnBuyOneKeyEvole(weaponId, openPageFrom);
        RefreshPage();
    }

    /// <summary>
    /// 切换到下一武器
    /// </summary>
    public void OnNextClick()
    {
        // Wraps from the last id back to 1100. With EquipCount 4 the ids run 1100 to 1103, and
        // next on 1103 gives 1100.
        if (weaponId >= 1100 + equipManager.EquipCount - 1)
        {
            weaponId = 1100;
        }
        else
        {
            weaponId++;
        }
        // Resets isFirstIn so the slider jumps to the new weapon's progress, then rebuilds both
        // models and the driver for the new id.
        isFirstIn = true;
        RefreshPage();
        CreateWeapons();
        CreateDriver();
    }

    /// <summary>
    /// 切换到上一武器
    /// </summary>
    public void OnPreClick()
    {
        // Wraps from 1100 to the last id, for example to 1103 when EquipCount is 4.
        if (weaponId <= 1100)
        {
            weaponId = 1100 + equipManager.EquipCount - 1;
        }
        else
        {
            weaponId--;
        }
        isFirstIn = true;
        RefreshPage();
        CreateWeapons();
        CreateDriver();
    }

    /// <summary>
    /// 一键升到满级
    /// </summary>
    public void OnUpgradeMax()
    {
        // Logs the pay intent before paying. The price id is the same one-key evolution price that
        // ShowOneKeyPrice displays for the current evolution level.
        LogSender.SaveIntentPayInfo(PayReason.音效不足界面, weaponId, 3, -1, PayPos.MainUIWeapon, "");

        int priceId = UIWeaponManager.instance.GetWeaponOneKeyEvoPrice(weaponId, weaponManager.GetEvoLevel(weaponId));

        PayTools.UpgradeMaxLevel(weaponId, equipManager.EquipMaxLeve,priceId);
        RefreshPage();
    }
    #endregion
}
