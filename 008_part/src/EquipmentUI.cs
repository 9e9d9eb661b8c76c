/*
 * Shows one equipment at a time, chosen by the static equipId, which runs from 850 to 850 +
 * EquipCount - 1. The panel shows its 3D model, quality, name and one of three attribute views:
 * buy, upgrade or maxed. Show sets the id and entry type and opens the panel. RefreshPage re-reads
 * the config and item for the current id and rebuilds the views. It runs on enable, on item count
 * or level events, after navigation and after a buy or one-key max. Swipes, the A and D keys and
 * the next/previous buttons all step the id with wrap-around.
 */
using UnityEngine;

public class EquipmentUI : MonoBehaviour
{
    public const string Name = "EquipmentPanel";

    /// <summary>
    /// Static so Show can set it before the panel is enabled; OnEnable's RefreshPage then reads the
    /// new id.
    /// </summary>
    private static int equipId = 850;


    /// <summary>
    /// Touch start position of the current swipe; Vector2.zero means no start has been recorded
    /// yet.
    /// </summary>
    private Vector2 mouse = Vector2.zero;
    /// <summary>
    /// Allows at most one page change per touch: cleared after a swipe fires, set again only once
    /// all fingers are lifted.
    /// </summary>
    private bool activeT = false;
    private Vector2 mouseUp = Vector2.up;
    /// <summary>
    /// Set while another panel is on top, so the next frame that this panel is on top starts from a
    /// clean swipe state.
    /// </summary>
    private bool  lockPos = false;
    /// <summary>
    /// Limit on the dot product with the up vector; drags within about 37 degrees of horizontal
    /// count as swipes.
    /// </summary>
    private float angleValue = 0.6f;
    /// <summary>
    /// Minimum horizontal drag in screen pixels before a swipe turns the page.
    /// </summary>
    private float length = 20f;

    public Transform equipmentPos;
    public GameObject buyAttribute;
    public GameObject normalAttribute;
    public GameObject maxAttaribute;

    public UILabel descriptionLabel;
    public UISprite qualitySprite;
    public PriceItem buyPrice;
    public UILabel nameLabel;
    public GameObject particlePos;
    public GameObject UpgradeParticle;

    public PriceItem oneKeyCurrency;
    public UIPayLabel mQuickPayAnnotate;
    private GameObject equipModel;
    /// <summary>
    /// Id of the model now shown; 0 matches no equipment id, so the first CreateModel always builds
    /// one.
    /// </summary>
    private int lastModelId = 0;
    private EquipmentConfig equip;
    private Item equipItem;
    private EquipmentManager equipManager;
    public UILabel skillName;
    public UILabel BtnLabel;

    public static EquipmentUI instance;
    public PriceItem upgradePriceItem;
    public UILabel maxBtnLabel;
    public UILabel upgradeLabel;
    public Hearts nowStars;
    public Hearts nextStars;
    public UILabel nowCd;
    public UILabel nextCd;
    public UILabel nowDemage;
    public UILabel nextDamage;

    public GameObject upgradeGroup;
    public UILabel maxCd;
    public UILabel maxDamage;

    public UIOpenEggEnter mOpenEggEnter;

    //获取幸运操作
    public LuckButton luckButton;

    //狩猎界面购买武器设计
    public enum EnterEquipType
    {
        normal = 1, //常规界面购买武器
        gamerun = 2, //狩猎中购买武器,购买完成需恢复游戏运行
    }
    /// <summary>
    /// Decides in OnClose whether the game is resumed on exit.
    /// </summary>
    EnterEquipType enterType;

    public static void Show(int id, int depth = 0, EnterEquipType _type = EnterEquipType.normal)
    {
        // Set before ShowPanel so the refresh run by enabling the panel already uses this id.
        equipId = id;

        UIManager.instance.ShowPanel(Name, depth);

        MusicManager.instance.PlayEquipOpen();

        // instance is only assigned in Awake, so these calls rely on the panel having been created
        // by ShowPanel or earlier.
        instance.enterType = _type;

        instance.ShowPage();
    }

    private void ShowPage()
    {
        mQuickPayAnnotate.needShowCurrency = true;
    }

    private void Awake()
    {
        instance = this;
        // Every item count change or upgrade event rebuilds the page for the current equipment;
        // OnDestroy removes both listeners.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemLevelChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemLevelChange);
    }

    public void OnItemLevelChange(object sender, GameEvent evt)
    {
        // Spawns the upgrade particle under particlePos before the page shows the new level.
        NGUITools.AddChild(particlePos,UpgradeParticle);
        RefreshPage();
    }

    private void OnEnable()
    {
        RefreshPage();
        AldeniaManager.instance.aldeniaSDK.ShowInitAdBuyPosition(2);
        if (!DataController.IsIos)
        {
            GMGSDKAssist.AndroidPlayVideo(5, 0, 0);
        }
    }

    private void Update()
    {
        SlideMonitor();
    }

    public void OnItemCountChange(object sender, GameEvent evt)
    {
        RefreshPage();
    }

    private void SlideMonitor()
    {
        // Swipes and keys are ignored while another panel is on top, and the swipe state is marked
        // for a reset.
        if (UIManager.instance.GetTopPanel() != gameObject)
        {
            lockPos = true;
            return;
        }
        // The A and D keys give the same previous/next stepping as swipes.
        if (Input.GetKeyDown(KeyCode.A))
        {
            OnPreClick();
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            OnNextClick();
        }
        int count = Input.touchCount;
        // With no touch, or after the lock, the swipe start is cleared and a new swipe is allowed.
        if (count == 0 || lockPos)
        {
            mouse = Vector2.zero;
            activeT = true;
            lockPos = false;
        }
        else if (count == 1 && activeT)
        {
            Touch touch = Input.GetTouch(0);
            if (mouse != Vector2.zero)
            {
                Vector2 nowPos = touch.position;
                // Dot of the up vector with the drag direction is the sine of the drag's angle
                // above or below horizontal.
                float value = Vector2.Dot(mouseUp, (nowPos - mouse).normalized);
                if (value > -angleValue && value < angleValue)
                {
                    // Example: start (100,200), now (70,205) gives direction about (-0.99,0.16)
                    // and dot 0.16, inside the limit; 100 - 70 = 30 >= 20, so a leftward drag goes
                    // to the next equipment.
                    if ((mouse.x - nowPos.x) >= length)
                    {
                        OnNextClick();
                        activeT = false;
                    }
                    else if ((nowPos.x - mouse.x) >= length)
                    {
                        OnPreClick();
                        activeT = false;
                    }
                }
            }
            else
            {
                // The first frame of a touch only records its start position.
                mouse = touch.position;
            }
        }
    }

    private void RefreshPage()
    {
        // Config and item are fetched again each time, so every view below reflects the current
        // equipId and counts.
        equipManager = EquipmentManager.instance;
        equip = equipManager.GetEquipConfig(equipId);
        equipItem = ItemManager.instance.GetItem(equipId);
        RefreshAttribute();
        RefreshEquipInformation();
        CreateModel();

        // The egg entry is optional and is set up for the current equipment whenever it is
        // present.
        if(mOpenEggEnter != null)
        {
            mOpenEggEnter.Init(equipId,-1, 0, true, OpenEggFrom.Select_Equipment, false);
        }
    }

    public void CreateModel()
    {
        // The model is only rebuilt when the id changed; refreshes for count or level changes keep
        // the existing one.
        if (equipId != lastModelId)
        {
            if (equipModel != null)
            {
                Destroy(equipModel);
            }
            equipModel = equipManager.GetEquipModel(equipId);
            // The new model is placed under equipmentPos with local position, scale and rotation
            // reset.
            equipModel.transform.parent = equipmentPos;
            equipModel.transform.localPosition = Vector3.zero;
            equipModel.transform.localScale = Vector3.one;
            equipModel.transform.localRotation = Quaternion.identity;
            lastModelId = equipId;
        }
    }

    private void RefreshAttribute()
    {
        // All three views are hidden first, so exactly one of them ends up active.
        buyAttribute.SetActive(false);
        maxAttaribute.SetActive(false);
        normalAttribute.SetActive(false);
        skillName.text = equip.skillName;
        if(mOpenEggEnter != null)
        {
            mOpenEggEnter.gameObject.SetActive(equipItem.Count <= 0);
        }
        // Not owned gives the buy view, level at or above EquipMaxLeve gives the max view,
        // otherwise the upgrade view.
        if (equipItem.Count <= 0)
        {
            buyAttribute.SetActive(true);
            InitBuyAttribute();
        }else if(equipItem.Level >= EquipmentManager.instance.EquipMaxLeve)
        {
            // The luck button is closed in the owned views; only the buy view refreshes it.
            luckButton.Close();
            maxAttaribute.SetActive(true);
            InitMaxAttribute();
        }else
        {
            luckButton.Close();
            normalAttribute.SetActive(true);
            InitNormalAttribute();
        }
    }

    public void RefreshEquipInformation()
    {
        qualitySprite.spriteName = equipManager.GetQualitySpriteName(equipItem.quality);
        qualitySprite.MakePixelPerfect();
        nameLabel.text = equipItem.name;
    }

    private void InitBuyAttribute()
    {
        descriptionLabel.text = equipItem.description;
        UnityEngine.Debug.LogError("装备价格ID: " +  equip.priceID);
        PayPrice price = PayTools.GetPrice(equip.priceID);
        buyPrice.Refresh(price);
        luckButton.Close();
        // Closed and then refreshed for this equipment's item, with no result callback.
        luckButton.RefreshBtn(null, equip.itemID);
        BtnLabel.text = EndlessManager.instance.IsShowValidateUI() ? "购买" : "获得";
    }

    private void InitMaxAttribute()
    {
        maxCd.text = equip.GetLevelCd(equipItem.Level) + "秒";
        maxDamage.text = equip.GetLevelDamage(equipItem.Level) + "";
    }

    private void InitNormalAttribute()
    {
        // Shows current and next level side by side: stars, cooldown and damage for Level and
        // Level + 1.
        int currentLeve = equipItem.Level;

        nowStars.UpdateStarts(currentLeve);
        nextStars.UpdateStarts(currentLeve + 1);
        nowCd.text = equip.GetLevelCd(currentLeve) + "秒";
        nextCd.text = equip.GetLevelCd(currentLeve + 1) + "秒";
        nowDemage.text = equip.GetLevelDamage(currentLeve) + "";
        nextDamage.text = equip.GetLevelDamage(currentLeve + 1) + "";

        // The upgrade price id depends on the current level, so it changes after each upgrade.
        int price = equip.GetLevelUpgradePrice(currentLeve);

        PayPrice priceObj = PayTools.GetPrice(price);
        upgradePriceItem.Refresh(priceObj);
        // Only at level 2 is there a special caption; with a cash price it depends on whether the
        // validation UI is shown.
        if(currentLeve == 2)
        {
            if(priceObj.payType == PayType.Cash)
            {
                upgradeLabel.text = EndlessManager.instance.IsShowValidateUI() ? "3元升级到3级" : "装备升到3级";
            }else
            {
                upgradeLabel.text = "装备升到3级";
            }
            
        }else
        {
            upgradeLabel.text = "升  级";
        }
        
        int oneKeyID = equip.oneKeyPriceID;
        PayConfigItem oneKeyPig = PayConfigManager.getPayConfig(oneKeyID);
        // On iOS the one-key caption uses the first positive price among coin, diamond and money,
        // in that order; with none positive it shows the plain caption.
        if(DataController.IsIos)
        {
            if(oneKeyPig.priceInCoin > 0)
            {
                maxBtnLabel.text = oneKeyPig.priceInCoin + "金币\n一键满级";
            }
            else if(oneKeyPig.priceInDiamond > 0)
            {
                maxBtnLabel.text = oneKeyPig.priceInDiamond + "钻石\n一键满级";
            }
            else if(oneKeyPig.priceInMoney > 0)
            {
                maxBtnLabel.text = oneKeyPig.priceInMoney + "元购买\n一键满级";
            }
            else
            {
                maxBtnLabel.text = "一键满级";
            }
            mQuickPayAnnotate.gameObject.SetActive(false);
        }
        else
        {
            mQuickPayAnnotate.BindData(oneKeyPig);
            // Visibility set here is replaced by the SetActive below, which runs on every channel.
            if (GameDataManager.getCurrentChannel() == GameChannel.Channel_jinritoutiao)
            {
                mQuickPayAnnotate.gameObject.SetActive(true);
            }
            maxBtnLabel.text = EndlessManager.instance.IsShowValidateUI() ? oneKeyPig.priceInMoney + "元购买\n一键满级" : "一键满级";
            // The annotation is shown exactly when the validation UI is not shown.
            mQuickPayAnnotate.gameObject.SetActive(!EndlessManager.instance.IsShowValidateUI());
        }
    }

    public void OpenSkillDes()
    {
        MusicManager.instance.StopUIMusic();
        // Skill voice index is the offset from 850, so equipment 852 plays index 2.
        MusicManager.instance.PlayRoleSkill(equipId - 850); // 播放装备技能语音
        // Owners get a plain skill tip; others get a notice with the price whose confirmation
        // starts the purchase.
        if (equipItem.Count > 0)
        {
            TipUI.Show(equip.skillName, equip.skillDescription);
        }
        else
        {
            PayConfigItem itemPrice = PayConfigManager.getPayConfig(equip.priceID);
            NoticeUI.Show(equip.skillDescription, (bool result) =>
            {
                if (result)
                {
                    OnBuyEquipment();
                }
            }, itemPrice, true, 150, "确定");
        }
    }

    public void OnClose()
    {
        //狩猎中购买,恢复游戏运行
        if (UIManager.instance.GetPanel("GameRunPanel") != null && enterType == EnterEquipType.gamerun)
        {
            LTUIInterface.instance.ResumeGame();
        }
        UIManager.instance.HidePanel(Name, false);
    }

    public void OnBuyEquipment()
    {
        // The page is refreshed right after the buy call, and again by the item count listener if
        // the count changes.
        PayTools.BuyItem(equip.itemID, equip.priceID, 1, PayPos.BuyEquip);
        RefreshPage();
    }

    public void OnUpgradeEquip()
    {
        // Upgrades to Level + 1 at the price for the current level; the page is refreshed by the
        // event listeners from Awake.
        int currentLeve = equipItem.Level;
        int price = equip.GetLevelUpgradePrice(currentLeve);
        PayTools.UpgradeItem(equipId, price, currentLeve + 1,PayPos.BuyEquip);
    }

    public void OnNextClick()
    {
        Debug.Log("OnnextClick");
        // Wraps around: with EquipCount 5 the ids are 850 to 854, and next from 854 returns to
        // 850.
        if (equipId < 850 + equipManager.EquipCount - 1)
        {
            equipId++;
        }
        else {
            equipId = 850;
        }
        MusicManager.instance.StopUIMusic();
        MusicManager.instance.PlayEquipSelect(equipId - 850);
        RefreshPage();
    }

    public void OnPreClick()
    {
        // Wraps the other way: previous from 850 goes to 850 + EquipCount - 1.
        if (equipId > 850)
        {
            equipId--;
        }
        else
        {
            equipId = 850 + equipManager.EquipCount - 1;
        }
        MusicManager.instance.StopUIMusic();
        MusicManager.instance.PlayEquipSelect(equipId - 850);
        RefreshPage();
    }

    public void OnUpgradeMax()
    {
        // Upgrades straight to EquipMaxLeve with the one-key price id, then refreshes.
        PayTools.UpgradeMaxItem(equipId, equip.oneKeyPriceID, equipManager.EquipMaxLeve, PayPos.BuyEquip);
        RefreshPage();
    }
}
